/*
 * Writes a DateTime as a JavaScript-millisecond date string and reads such a value back as local
 * time.
 */
using System;
using System.Globalization;

sealed class DateTimeConverter : ObjectSerializer
{

    public override void Serialize(JsonTextWriter writer, object value)
    {
        long num = TicksConverter.ToJavaScriptMilliseconds((DateTime)value);
        writer.WriteValue("\\/Date(" + num.ToString(null, CultureInfo.InvariantCulture) + ")\\/");
    }

    public override object Deserialize(JsonReader reader, Type objectType)
    {
        string e = (string)reader.GetValue();
        // Drops the first and last characters and parses the rest as a 64-bit millisecond count.
        e = e.Substring(1, e.Length - 2);
        return TicksConverter.JavaScriptMillisecondsToLocalTime(Convert.ToInt64(e));
    }

    public override bool SupportsType(Type objectType)
    {
        return typeof(DateTime).IsAssignableFrom(objectType);
    }

}
