/*
 * A ToolStripSplitButton that also implements CustomToolStripItem, adding no members of its own.
 */
using System.Windows.Forms;

internal sealed class SplitButtonItem : ToolStripSplitButton, CustomToolStripItem {
    public SplitButtonItem() {
    }
}
