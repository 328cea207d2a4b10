/*
 * Sets the colors that a professional-style ToolStrip renderer draws with, giving menus and tool
 * strips a pale green theme. Hover states use a flat light green, pressed buttons use a stronger
 * green, and pressed menu items use a neutral grey. Check marks are drawn on yellow-olive
 * backgrounds, and any color not overridden here keeps the base table's value.
 */
using System.Windows.Forms;
using System.Drawing;

internal sealed class LightGreenColorTable : ProfessionalColorTable
{
    public override Color ButtonSelectedBorder
    {
        get { return Color.Green; }
    }

    public override Color ButtonSelectedGradientBegin
    {
        // All three stops of each selected-button gradient are the same light green, so a hovered
        // button is filled with a flat color rather than a real gradient.
        get { return Color.FromArgb(232, 249, 209); }
    }

    public override Color ButtonSelectedGradientMiddle
    {
        get { return Color.FromArgb(232, 249, 209); }
    }

    public override Color ButtonSelectedGradientEnd
    {
        get { return Color.FromArgb(232, 249, 209); }
    }

    public override Color ButtonPressedGradientBegin
    {
        // The pressed state uses a more saturated green than the hover color, so a click is
        // visibly distinct from hovering.
        get { return Color.FromArgb(210, 243, 163); }
    }

    public override Color ButtonPressedGradientMiddle
    {
        get { return Color.FromArgb(210, 243, 163); }
    }

    public override Color ButtonPressedGradientEnd
    {
        get { return Color.FromArgb(210, 243, 163); }
    }

    public override Color CheckBackground
    {
        // The check background darkens in steps from plain to selected to pressed, and each step
        // is a slightly deeper yellow-olive.
        get { return Color.FromArgb(246, 246, 100); }
    }

    public override Color CheckSelectedBackground
    {
        get { return Color.FromArgb(208, 208, 85); }
    }

    public override Color CheckPressedBackground
    {
        get { return Color.FromArgb(199, 199, 62); }
    }

    public override Color OverflowButtonGradientBegin
    {
        // The overflow button gradient is fully transparent, so the strip's own background shows
        // through it.
        get { return Color.Transparent; }
    }

    public override Color OverflowButtonGradientMiddle
    {
        get { return Color.Transparent; }
    }

    public override Color OverflowButtonGradientEnd
    {
        get { return Color.Transparent; }
    }

    public override Color MenuItemBorder
    {
        get { return Color.Green; }
    }

    public override Color MenuItemSelected
    {
        get { return Color.FromArgb(232, 249, 209); }
    }

    public override Color MenuItemPressedGradientBegin
    {
        // Pressed menu items use a neutral light grey, unlike the green used for selected menu
        // items.
        get { return Color.FromArgb(240, 240, 240); }
    }

    public override Color MenuItemPressedGradientMiddle
    {
        get { return Color.FromArgb(240, 240, 240); }
    }

    public override Color MenuItemPressedGradientEnd
    {
        get { return Color.FromArgb(240, 240, 240); }
    }

    public override Color MenuItemSelectedGradientBegin
    {
        get { return Color.FromArgb(232, 249, 209); }
    }

    public override Color MenuItemSelectedGradientEnd
    {
        get { return Color.FromArgb(232, 249, 209); }
    }

    public override Color ButtonSelectedHighlightBorder
    {
        get { return Color.Green; }
    }

    public override Color ImageMarginGradientBegin
    {
        // The image margin runs from the light hover green to deeper greens, so this is a true
        // three-stop gradient.
        get { return Color.FromArgb(232, 249, 209); }
    }

    public override Color ImageMarginGradientMiddle
    {
        get { return Color.FromArgb(202, 230, 166); }
    }

    public override Color ImageMarginGradientEnd
    {
        get { return Color.FromArgb(187, 220, 144); }
    }

    public override Color SeparatorLight
    {
        get { return Color.FromArgb(240, 240, 240); }
    }

    public override Color SeparatorDark
    {
        get { return Color.FromArgb(181, 197, 174); }
    }

    public override Color ToolStripGradientBegin
    {
        // The tool strip background and border return Color.Empty, the default Color value, rather
        // than a named color such as Transparent.
        get { return Color.Empty; }
    }

    public override Color ToolStripGradientMiddle
    {
        get { return Color.Empty; }
    }

    public override Color ToolStripGradientEnd
    {
        get { return Color.Empty; }
    }

    public override Color ToolStripBorder
    {
        get { return Color.Empty; }
    }
}
