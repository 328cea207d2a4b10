/*
 * Reads the text of a DescriptionAttribute for an object. The attribute comes from the object
 * itself when it can carry attributes, from the matching field of an enum value, or from the
 * runtime type of anything else. TryGetDescription wraps GetDescription in TryInvoke, so a missing
 * attribute yields false instead of an exception.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Reflection;

internal static class Descriptions
{
    public static bool TryInvoke<T>(ValueFactory<T> factory, out T result)
    {
        // The null check runs before the try block, so whatever it raises reaches the caller
        // rather than becoming a false result.
        Guard.ThrowIfNull(factory, StringLookup.GetString(-1911982235));
        try
        {
            result = factory.Invoke();
            return true;
        }
        catch
        {
            // Any exception from the factory is swallowed here, and result falls back to
            // default(T), which is null for strings.
            result = default(T);
            return false;
        }
    }

    public static bool TryGetDescription(object value, out string description)
    {
        return TryInvoke((ValueFactory<string>)(() => GetDescription(value)), out description);
    }

    public static string GetDescription(object value)
    {
        Guard.ThrowIfNull(value, StringLookup.GetString(-1911966558));
        ICustomAttributeProvider provider = value as ICustomAttributeProvider;
        if (provider == null)
        {
            Type type = value.GetType();
            if (type.IsEnum)
            {
                // An enum value maps to the field whose name equals its ToString text, so a value
                // Color.Red is looked up on the field Red.
                provider = type.GetField(value.ToString());
            }
            else
            {
                provider = type;
            }
        }
        DescriptionAttribute attribute = TypeHelpers.GetCustomAttribute<DescriptionAttribute>(provider);
        if (attribute != null)
        {
            return attribute.Description;
        }
        // Reached when no attribute is found; the message is formatted with the runtime type of
        // the value.
        throw new Exception(string.Format(StringLookup.GetString(-1911982249), value.GetType()));
    }

    public static IList<string> GetDescriptions(IList values)
    {
        Guard.ThrowIfNull(values, StringLookup.GetString(-1911982273));
        string[] descriptions = new string[values.Count];
        int index = 0;
        while (index < values.Count)
        {
            // Entries are filled in order. The first value without a description throws out of the
            // whole call, so a partial list is never returned.
            descriptions[index] = GetDescription(values[index]);
            index++;
        }
        return descriptions;
    }

    public static string ToDisplayString(object value)
    {
        if (value == null)
        {
            return StringLookup.GetString(-1911982296);
        }
        return value.ToString();
    }
}
