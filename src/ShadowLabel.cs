/*
 * A label that paints its text twice: first in the shadow color, shifted by the shadow offset,
 * then in ForeColor at the normal position. The text therefore sits over a displaced copy of
 * itself. Color and offset changes take effect on the next repaint.
 */
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Text;
using System.Windows.Forms;

internal sealed class ShadowLabel : Label {
    private Color shadowColor = Color.Black;
    /// <summary>
    /// The default offset moves the shadow one pixel right and one pixel down; negative values move
    /// it left or up.
    /// </summary>
    private Point shadowOffset = new Point(1, 1);
    public ShadowLabel() {
    }
    public Color GetShadowColor() {
        return shadowColor;
    }
    public void SetShadowColor(Color value) {
        shadowColor = value;
    }
    public Point GetShadowOffset() {
        return shadowOffset;
    }
    public void SetShadowOffset(Point value) {
        shadowOffset = value;
    }
    /// <summary>
    /// base.OnPaint is not called, so this replaces the label's own text drawing. Text is
    /// left-aligned, vertically centered and unwrapped regardless of TextAlign.
    /// </summary>
    protected override void OnPaint(PaintEventArgs e) {
        StringFormat format = new StringFormat();
        format.Alignment = StringAlignment.Near;
        format.FormatFlags = StringFormatFlags.NoWrap;
        format.LineAlignment = StringAlignment.Center;
        format.Trimming = StringTrimming.None;
        Rectangle shadowBounds = ClientRectangle;
        shadowBounds.Offset(shadowOffset);
        e.Graphics.CompositingQuality = CompositingQuality.HighQuality;
        e.Graphics.CompositingMode = CompositingMode.SourceOver;
        e.Graphics.InterpolationMode = InterpolationMode.HighQualityBicubic;
        e.Graphics.SmoothingMode = SmoothingMode.HighQuality;
        e.Graphics.TextRenderingHint = TextRenderingHint.AntiAliasGridFit;
        e.Graphics.DrawString(Text, Font, new SolidBrush(shadowColor), shadowBounds, format);
        // Drawn second so it covers the shadow wherever the two overlap.
        e.Graphics.DrawString(Text, Font, new SolidBrush(ForeColor), ClientRectangle, format);
    }
}
