using System.Windows.Forms;

/// <summary>
/// Panel that overrides the Panel's default behaviour to avoid flicker.
/// </summary>
internal sealed class DoubleBufferedPanel : Panel
{
	/// <summary>
	/// Constructor, doublebuffers for the control.
	/// </summary>
	public DoubleBufferedPanel()
		: base()
	{
		// With UserPaint and AllPaintingInWmPaint the background erase is skipped and everything
		// is drawn in one pass into the buffer, so nothing half-drawn reaches the screen.
		SetStyle(ControlStyles.UserPaint
			| ControlStyles.AllPaintingInWmPaint
			| ControlStyles.DoubleBuffer, true);
		UpdateStyles();
	}
}
