/*
 * Toolstrip renderer with rounded edges turned off. It paints backgrounds only for drop-down menus
 * and draws an optional one-pixel bottom line in place of the standard border. It leaves button
 * backgrounds of CustomToolStripItem items unpainted, drawing only the drop-down arrow on such
 * split buttons.
 */
using System.Drawing;
using System.Windows.Forms;

internal sealed class DropDownMenuRenderer : ToolStripProfessionalRenderer
{
    /// <summary>
    /// False by default, in which case no border is drawn at all.
    /// </summary>
    private bool borderEnabled;

    public DropDownMenuRenderer()
    {
        base.RoundedEdges = false;
    }

    public DropDownMenuRenderer(ProfessionalColorTable table) : base(table)
    {
        base.RoundedEdges = false;
    }

    public bool GetBorderEnabled()
    {
        return this.borderEnabled;
    }

    public void SetBorderEnabled(bool enabled)
    {
        this.borderEnabled = enabled;
    }

    protected override void OnRenderToolStripBackground(ToolStripRenderEventArgs e)
    {
        // Other strip types get no background painted here.
        if (e.ToolStrip is ToolStripDropDownMenu)
        {
            base.OnRenderToolStripBackground(e);
        }
    }

    protected override void OnRenderToolStripBorder(ToolStripRenderEventArgs e)
    {
        if (this.borderEnabled)
        {
            // Draws one horizontal line on the last pixel row; bounds of 200x25, for example, give
            // a line from (0,24) to (199,24).
            e.Graphics.DrawLine(new Pen(Color.FromKnownColor(KnownColor.ActiveBorder)), 0, e.AffectedBounds.Height - 1, e.AffectedBounds.Width - 1, e.AffectedBounds.Height - 1);
        }
    }

    protected override void OnRenderButtonBackground(ToolStripItemRenderEventArgs e)
    {
        if (!(e.Item is CustomToolStripItem))
        {
            base.OnRenderButtonBackground(e);
        }
    }

    protected override void OnRenderSplitButtonBackground(ToolStripItemRenderEventArgs e)
    {
        if (!(e.Item is CustomToolStripItem))
        {
            base.OnRenderSplitButtonBackground(e);
        }
        else
        {
            // Only split buttons get the arrow; other custom items end up with no background at
            // all.
            ToolStripSplitButton split = e.Item as ToolStripSplitButton;
            if (split != null)
            {
                Rectangle dropDownButtonBounds = split.DropDownButtonBounds;
                base.DrawArrow(new ToolStripArrowRenderEventArgs(e.Graphics, e.Item, dropDownButtonBounds, split.ForeColor, ArrowDirection.Down));
            }
        }
    }

    protected override void OnRenderArrow(ToolStripArrowRenderEventArgs e)
    {
        // Recolors every arrow, including the one drawn for split buttons above, to the item's
        // text color.
        e.ArrowColor = e.Item.ForeColor;
        base.OnRenderArrow(e);
    }

    protected override void OnRenderDropDownButtonBackground(ToolStripItemRenderEventArgs e)
    {
        if (!(e.Item is CustomToolStripItem))
        {
            base.OnRenderDropDownButtonBackground(e);
        }
    }
}
