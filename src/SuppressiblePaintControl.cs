using System.Windows.Forms;
using PrileDex.Transmute.Bookmarks.Structure;

/// <summary>
/// A collapsible group box whose border painting can be suppressed.
/// </summary>
internal sealed class SuppressiblePaintControl : CollapsibleGroupBox
{
	#region "Constructors"

	/// <summary>
	/// Creates a new class instance.
	/// </summary>
	public SuppressiblePaintControl()
	{
		// intentionally left blank
	}

	#endregion

	#region "Properties - Public Instance - Mutable"

	public bool IsPaintSuppressed()
	{
		return m_paintSuppressed;
	}

	public void SetPaintSuppressed(bool aValue)
	{
		m_paintSuppressed = aValue;
	}

	private bool m_paintSuppressed;

	#endregion

	#region "Methods - Protected Instance - Paint"

	/// <summary>
	/// The border is skipped while painting is suppressed or the box is collapsed. Suppression is
	/// off by default, so borders paint until it is turned on.
	/// </summary>
	protected override void PaintBorder(PaintEventArgs e)
	{
		if (this.IsPaintSuppressed())
		{
			return;
		}

		if (this.GetIsCollapsed())
		{
			return;
		}

		base.PaintBorder(e);
	}

	#endregion
}
