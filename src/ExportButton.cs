/*
 * Tool strip button that adds no members beyond its base types.
 */
using System.Windows.Forms;

internal sealed class ExportButton : ToolStripButton, CustomToolStripItem
{
    public ExportButton()
    {

    }
}
