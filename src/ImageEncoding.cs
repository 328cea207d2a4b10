/*
 * Converts images to and from base64 text, using PNG when no format is given.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;

internal sealed class ImageEncoding
{
    public ImageEncoding() { }

    public static string ToBase64(Image image) { return ToBase64(image, ImageFormat.Png); }
    public static string ToBase64(Image image, ImageFormat format)
    {
        string result = null;
        using (MemoryStream stream = new MemoryStream())
        {
            image.Save(stream, format);
            // Base64FormattingOptions.None yields one line with no inserted line breaks. The bytes
            // are read out before the using block disposes the stream.
            result = Convert.ToBase64String(stream.ToArray(), Base64FormattingOptions.None);
        }
        return result;
    }
    public static Image FromBase64(string text)
    {
        Image image = null;
        // The stream must stay open for the lifetime of the image.
        MemoryStream stream = new MemoryStream(Convert.FromBase64String(text));
        image = Image.FromStream(stream);
        return image;
    }
}
