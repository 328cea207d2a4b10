/*
 * Professional tool strip renderer with square edges that changes drawing only for
 * CustomToolStripItem. Such items get underlined text when selected and no button backgrounds, and
 * a custom split button shows only its drop-down arrow. A drop-down opened from such an item has
 * its connected area filled with the menu border colour. All other items are drawn by the base
 * class.
 */
using System.Drawing;
using System.Windows.Forms;

/// <summary>
/// A tool strip renderer that draws custom tool strip items flat.
/// </summary>
internal sealed class MenuRenderer : ToolStripProfessionalRenderer
{
	#region "Constructors"

	/// <summary>
	/// Creates a new class instance.
	/// </summary>
	public MenuRenderer()
	{
		// Both constructors turn off rounded edges; this one uses the base renderer's default
		// colour table.
		this.RoundedEdges = false;
	}

	/// <summary>
	/// Creates a new class instance.
	/// </summary>
	/// <param name="aColorTable">the color table</param>
	public MenuRenderer(ProfessionalColorTable aColorTable) : base(aColorTable)
	{
		this.RoundedEdges = false;
	}

	#endregion

	#region "Methods - Protected Instance - Render"

	protected override void OnRenderItemText(ToolStripItemTextRenderEventArgs e)
	{
		if (e.Item.Selected && e.Item is CustomToolStripItem)
		{
			Font underlinedFont = new Font(e.TextFont, FontStyle.Underline);
			// The font is swapped only on the event args, so the item's own Font is unchanged.
			e.TextFont = underlinedFont;
		}
		base.OnRenderItemText(e);
	}

	protected override void OnRenderToolStripBorder(ToolStripRenderEventArgs e)
	{
		// The base border is drawn first and the connected area is then painted over it.
		base.OnRenderToolStripBorder(e);
		if (e.ToolStrip != null && e.ToolStrip.IsDropDown && e.ToolStrip is ToolStripDropDownMenu)
		{
			ToolStripDropDownMenu dropDownMenu = e.ToolStrip as ToolStripDropDownMenu;
			if (dropDownMenu.OwnerItem != null && dropDownMenu.OwnerItem is CustomToolStripItem)
			{
				Brush borderBrush = new SolidBrush(new LightGreenColorTable().MenuBorder);
				// The fill is one pixel shorter than the connected area, so the bottom row keeps
				// what the base drew.
				e.Graphics.FillRectangle(borderBrush, e.ConnectedArea.Left, e.ConnectedArea.Top, e.ConnectedArea.Width, e.ConnectedArea.Height - 1);
			}
		}
	}

	protected override void OnRenderButtonBackground(ToolStripItemRenderEventArgs e)
	{
		if (e.Item is CustomToolStripItem)
		{
			// Returning without calling the base leaves no hover or pressed background behind
			// custom items.
			return;
		}
		base.OnRenderButtonBackground(e);
	}

	protected override void OnRenderDropDownButtonBackground(ToolStripItemRenderEventArgs e)
	{
		if (e.Item is CustomToolStripItem)
		{
			return;
		}
		base.OnRenderDropDownButtonBackground(e);
	}

	protected override void OnRenderSplitButtonBackground(ToolStripItemRenderEventArgs e)
	{
		if (e.Item is CustomToolStripItem)
		{
			ToolStripSplitButton splitButton = e.Item as ToolStripSplitButton;
			if (splitButton != null)
			{
				// Only the down arrow over DropDownButtonBounds is drawn, in the system control
				// text colour. A custom item that is not a split button falls through to the base.
				this.DrawArrow(new ToolStripArrowRenderEventArgs(e.Graphics, splitButton, splitButton.DropDownButtonBounds, SystemColors.ControlText, ArrowDirection.Down));
				return;
			}
		}
		base.OnRenderSplitButtonBackground(e);
	}

	#endregion
}
