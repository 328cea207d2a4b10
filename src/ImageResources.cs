using System.Drawing;

/// <summary>
/// The product logo. The art is not part of the source: a blank 48x48 placeholder.
/// </summary>
internal static class ImageResources
{
	public static Image GetLogo()
	{
		return new Bitmap(48, 48);
	}
}
