/// <summary>
/// The nine regions of a BorderPanel.
/// </summary>
enum Region2
{
	TopLeft,
	Top,
	TopRight,
	Right,
	BottomRight,
	Bottom,
	BottomLeft,
	Left,
	Center
}
