using System.Drawing;

/// <summary>
/// The item kind icons of the filter rows. The art is not part of the source; each is a blank
/// placeholder image.
/// </summary>
internal static class IconResources2
{
	private static readonly Image all = new Bitmap(16, 16);
	private static readonly Image folder = new Bitmap(16, 16);
	private static readonly Image bookmark = new Bitmap(16, 16);
	private static readonly Image separator = new Bitmap(16, 16);

	public static Image GetAllIcon()
	{
		return all;
	}

	public static Image GetFolderIcon()
	{
		return folder;
	}

	public static Image GetBookmarkIcon()
	{
		return bookmark;
	}

	public static Image GetSeparatorIcon()
	{
		return separator;
	}
}
