/*
 * Writes Color values into JSON as HTML color strings: known colors by name, others as #RRGGBB
 * without alpha.
 */
using System;
using System.Drawing;

internal sealed class ColorHtmlSerializer : ObjectSerializer
{
    public ColorHtmlSerializer()
    {
    }

    public override void Serialize(JsonTextWriter writer, object value)
    {
        writer.WriteValue(ColorTranslator.ToHtml((Color) value));
    }

    public override bool SupportsType(Type type)
    {
        return typeof(Color).IsAssignableFrom(type);
    }
}
