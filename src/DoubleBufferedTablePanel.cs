/*
 * A TableLayoutPanel that turns on double buffering in its constructor, so repaints are drawn off
 * screen first.
 */
using System.Windows.Forms;

internal sealed class DoubleBufferedTablePanel : TableLayoutPanel
{
    public DoubleBufferedTablePanel() : base() { DoubleBuffered = true; }
}
