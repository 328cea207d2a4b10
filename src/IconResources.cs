using System.Drawing;

/// <summary>
/// The expanded and collapsed glyphs of CollapsibleGroupBox. The art is not part of the
/// source; both are blank placeholder images.
/// </summary>
internal static class IconResources
{
	private static readonly Image expanded = new Bitmap(16, 16);
	private static readonly Image collapsed = new Bitmap(16, 16);

	public static Image GetExpandedGlyph()
	{
		return expanded;
	}

	public static Image GetCollapsedGlyph()
	{
		return collapsed;
	}
}
