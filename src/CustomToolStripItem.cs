/// <summary>
/// Marks tool strip items that MenuRenderer draws without a background, underlined when selected.
/// </summary>
internal interface CustomToolStripItem
{
}
