/*
 * A group box whose header carries a toggle glyph that collapses the box to its header height and
 * expands it back, hiding or showing every child control. Mouse events over the fixed glyph
 * rectangle drive a Normal/Hover/Pressed state. A left-button release inside the glyph flips the
 * collapsed flag through SetIsCollapsed, which resizes the box, switches AutoSize and raises the
 * collapsed-changed event. OnResize keeps collapsedHeight in step with the height while expanded,
 * so the next expand restores it. All painting is done here: border, overridable overlay, header
 * text, then the glyph on top.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using System.Windows.Forms.VisualStyles;
internal class CollapsibleGroupBox : System.Windows.Forms.GroupBox {
    /// <summary>
    /// Visual state of the expand glyph under the mouse; it changes only through SetMouseState,
    /// which repaints on a real change.
    /// </summary>
    protected enum ButtonMouseState {
        Normal,
        Hover,
        Pressed,
    }

    private bool isCollapsed;
    /// <summary>
    /// Height the box returns to when expanded; OnResize overwrites it with every height seen while
    /// not collapsed, and null means no height is known yet.
    /// </summary>
    private System.Nullable<int> collapsedHeight;
    /// <summary>
    /// Height used while collapsed; null means the header height, which is one line of the font.
    /// </summary>
    private System.Nullable<int> expandedHeight;
    /// <summary>
    /// Value given to AutoSize while expanded; while collapsed AutoSize is forced off so the small
    /// height sticks.
    /// </summary>
    private bool autoSizeWhenExpanded = true;
    public CollapsibleGroupBox() {
        InitializeComponent();
        // Double buffering reduces flicker from the frequent Invalidate calls made as the mouse
        // moves over the glyph.
        this.DoubleBuffered = true;
    }

    public bool GetAutoSizeWhenExpanded() {
        return autoSizeWhenExpanded;
    }

    public void SetAutoSizeWhenExpanded(bool e) {
        if (e != autoSizeWhenExpanded) {
            this.autoSizeWhenExpanded = e;
            // While expanded, the stored expanded height is reapplied before AutoSize changes, so
            // turning AutoSize off leaves the box at its last expanded height; while collapsed
            // only the field changes, and it takes effect on the next expand.
            if (!isCollapsed) {
                this.Height = collapsedHeight.HasValue ? collapsedHeight.GetValueOrDefault() : this.Height;
                this.AutoSize = autoSizeWhenExpanded;
            }
        }
    }

    public bool GetIsCollapsed() {
        return isCollapsed;
    }

    public void SetIsCollapsed(bool e) {
        // Repeated calls with the current value do nothing, so neither the resize nor the event
        // happens twice.
        if (e != isCollapsed) {
            // The flag is set before Height changes because the resulting OnResize reads it: while
            // collapsing, the header height must not be recorded into collapsedHeight.
            this.isCollapsed = e;
            if (!isCollapsed) {
                if (!collapsedHeight.HasValue) {
                    // With no height recorded, expanding falls back to 150 pixels.
                    collapsedHeight = 150;
                }
                this.AutoSize = autoSizeWhenExpanded;
                this.Height = collapsedHeight.Value;
            }
            else {
                if (!collapsedHeight.HasValue) {
                    // Records the current height when none is stored yet, so the next expand can
                    // return to it.
                    collapsedHeight = Height;
                }
                var header = GetHeaderRectangle();
                // AutoSize is switched off first so that automatic sizing does not govern the
                // explicit small height set next.
                this.AutoSize = false;
                this.Height = expandedHeight.HasValue ? expandedHeight.GetValueOrDefault() : header.Height;
            }

            // Children are hidden while collapsed and shown on expand; every child gets the same
            // value, so any Visible setting a child had before collapsing is overwritten.
            foreach (var control in this.Controls) {
                ((Control)control).Visible = !isCollapsed;
            }
            this.Invalidate();
            OnCollapsedChanged(EventArgs.Empty);
        }
    }

    public System.Nullable<int> GetCollapsedHeight() {
        return collapsedHeight;
    }

    public void SetCollapsedHeight(System.Nullable<int> e) {
        // Counts as a change when the values differ or only one side has a value; for example null
        // against 0 both read 0 through GetValueOrDefault but differ in HasValue, so that is a
        // change.
        if (e.GetValueOrDefault() != collapsedHeight.GetValueOrDefault() || (e.HasValue && !collapsedHeight.HasValue || !e.HasValue && collapsedHeight.HasValue)) {
            this.collapsedHeight = e;
            // A new value applies at once only while expanded; clearing it to null leaves the
            // current height unchanged.
            if (!isCollapsed && collapsedHeight.HasValue) {
                this.Height = collapsedHeight.Value;
            }
        }
    }

    public System.Nullable<int> GetExpandedHeight() {
        return expandedHeight;
    }

    public void SetExpandedHeight(System.Nullable<int> e) {
        if (e.GetValueOrDefault() != expandedHeight.GetValueOrDefault() || (e.HasValue && !expandedHeight.HasValue || !e.HasValue && expandedHeight.HasValue)) {
            this.expandedHeight = e;
            // Applies at once only while collapsed; null falls back to the header height of one
            // font line.
            if (isCollapsed) {
                this.Height = expandedHeight.HasValue ? expandedHeight.GetValueOrDefault() : GetHeaderRectangle().Height;
            }
        }
    }

    private bool hasExpandButton = true;

    public bool GetHasExpandButton() {
        return hasExpandButton;
    }

    public void SetHasExpandButton(bool e) {
        if (e != hasExpandButton) {
            this.hasExpandButton = e;
            this.Invalidate();
        }
    }

    private ButtonMouseState mouseState;

    protected ButtonMouseState GetMouseState() {
        return mouseState;
    }

    protected void SetMouseState(ButtonMouseState e) {
        // Invalidates only on a real change, so mouse moves within the same region cause no
        // repaint.
        if (e != this.mouseState) {
            this.mouseState = e;
            this.Invalidate();
        }
    }

    private System.Nullable<System.Drawing.Color> enabledTextColor;

    public System.Drawing.Color GetEnabledTextColor() {
        // A null or Color.Empty value means no override. The themed group box text color is used
        // when visual styles are supported, enabled and define the element; otherwise the system
        // ControlText color is used. Setting Color.Empty therefore restores the default.
        if (!enabledTextColor.HasValue || enabledTextColor.Value.IsEmpty) {
            if (VisualStyleRenderer.IsSupported && VisualStyleInformation.IsEnabledByUser && VisualStyleRenderer.IsElementDefined(VisualStyleElement.Button.GroupBox.Normal)) {
                VisualStyleRenderer renderer = new VisualStyleRenderer(VisualStyleElement.Button.GroupBox.Normal);
                return renderer.GetColor(ColorProperty.TextColor);
            }
            return Color.FromKnownColor(KnownColor.ControlText);
        }
        else {
            return enabledTextColor.Value;
        }
    }

    public void SetEnabledTextColor(System.Drawing.Color e) {
        enabledTextColor = e;
        // Refresh repaints at once instead of queueing a repaint as Invalidate does.
        this.Refresh();
    }

    private System.Nullable<System.Drawing.Color> disabledTextColor;

    public System.Drawing.Color GetDisabledTextColor() {
        // Same fallback as the enabled color, using the disabled group box element and
        // ControlDark.
        if (!disabledTextColor.HasValue || disabledTextColor.Value.IsEmpty) {
            if (VisualStyleRenderer.IsSupported && VisualStyleInformation.IsEnabledByUser && VisualStyleRenderer.IsElementDefined(VisualStyleElement.Button.GroupBox.Disabled)) {
                VisualStyleRenderer renderer = new VisualStyleRenderer(VisualStyleElement.Button.GroupBox.Disabled);
                return renderer.GetColor(ColorProperty.TextColor);
            }
            return Color.FromKnownColor(KnownColor.ControlDark);
        }
        else {
            return disabledTextColor.Value;
        }
    }

    public void SetDisabledTextColor(System.Drawing.Color e) {
        disabledTextColor = e;
        this.Refresh();
    }

    private System.EventHandler<System.EventArgs> collapsedChanged;

    /// <summary>
    /// Lock-free subscription: combines the new handler with the current list and publishes it only
    /// if the field still holds the list it was built from. If another thread changed it in
    /// between, CompareExchange returns that newer list and the loop retries with it.
    /// </summary>
    public void AddCollapsedChanged(System.EventHandler<System.EventArgs> value) {
        EventHandler<EventArgs> handler2;
        EventHandler<EventArgs> handler = this.collapsedChanged;
        do {
            handler2 = handler;
            EventHandler<EventArgs> handler3 = (EventHandler<EventArgs>)System.Delegate.Combine(handler2, value);
            handler =
                System.Threading.Interlocked.CompareExchange(ref this.collapsedChanged, handler3, handler2);
        } while ((object)handler != (object)handler2);
    }

    /// <summary>
    /// Same retry loop as AddCollapsedChanged; removing a handler that is not subscribed leaves the
    /// list as it was.
    /// </summary>
    public void RemoveCollapsedChanged(System.EventHandler<System.EventArgs> value) {
        EventHandler<EventArgs> handler2;
        EventHandler<EventArgs> handler = this.collapsedChanged;
        do {
            handler2 = handler;
            EventHandler<EventArgs> handler3 = (EventHandler<EventArgs>)System.Delegate.Remove(handler2, value);
            handler =
                System.Threading.Interlocked.CompareExchange(ref this.collapsedChanged, handler3, handler2);
        } while ((object)handler != (object)handler2);
    }

    /// <summary>
    /// Raised by SetIsCollapsed after resizing, child visibility and invalidation, with this box as
    /// sender; nothing happens when there are no subscribers.
    /// </summary>
    protected virtual void OnCollapsedChanged(System.EventArgs e) {
        if (collapsedChanged != null) {
            collapsedChanged(this, e);
        }
    }
    /// <summary>
    /// Draws everything itself: border, overlay and text first, then the glyph last so it lies over
    /// the border line.
    /// </summary>
    protected override void OnPaint(PaintEventArgs e) {
        PaintContent(e);
        if (GetHasExpandButton()) {
            PaintExpandButton(e);
        }
    }

    protected override void OnResize(EventArgs e) {
        // Tracks the expanded height through manual and layout resizes; while collapsed, resizes
        // are not recorded, so the header height never replaces it.
        if (!GetIsCollapsed()) {
            collapsedHeight = Height;
        }
        base.OnResize(e);
    }

    protected override void OnMouseLeave(EventArgs e) {
        // Leaving the control resets the glyph to Normal so a Hover look is not left behind.
        if (GetHasExpandButton()) {
            SetMouseState(ButtonMouseState.Normal);
        }
        base.OnMouseLeave(e);
    }

    protected override void OnMouseDown(MouseEventArgs e) {
        if (e.Button == MouseButtons.Left && GetHasExpandButton()) {
            if (this.GetExpandButtonRectangle().Contains(e.Location)) {
                SetMouseState(ButtonMouseState.Pressed);
            }
        }
        base.OnMouseDown(e);
    }

    protected override void OnMouseMove(MouseEventArgs e) {
        // Inside the glyph, a held left button shows Pressed and no button shows Hover; anywhere
        // else the state returns to Normal, even when the glyph is hidden.
        if (GetHasExpandButton() && this.GetExpandButtonRectangle().Contains(e.Location)) {
            if (e.Button == MouseButtons.Left) {
                SetMouseState(ButtonMouseState.Pressed);
            }
            else {
                SetMouseState(ButtonMouseState.Hover);
            }
        }
        else {
            SetMouseState(ButtonMouseState.Normal);
        }
        base.OnMouseMove(e);
    }

    protected override void OnMouseUp(MouseEventArgs e) {
        if (e.Button == MouseButtons.Left && GetHasExpandButton()) {
            // Only the release position decides: a left-button release inside the glyph toggles
            // the collapsed state and leaves the glyph in Hover, since the pointer is still over
            // it.
            if (this.GetExpandButtonRectangle().Contains(e.Location)) {
                SetMouseState(ButtonMouseState.Hover);
                SetIsCollapsed(!GetIsCollapsed());
            }
            else {
                SetMouseState(ButtonMouseState.Normal);
            }
        }
        base.OnMouseUp(e);
    }

    protected Rectangle GetHeaderRectangle() {
        // The header band is one font line high across the full client width; SetIsCollapsed and
        // SetExpandedHeight use its height as the collapsed height.
        return new Rectangle(0, 0, ClientRectangle.Width, this.Font.Height);
    }

    protected Rectangle GetFallbackHeaderRectangle() {
        return new Rectangle(0, 0, ClientRectangle.Width, Font.Height);
    }

    protected virtual Rectangle GetExpandButtonRectangle() {
        // Fixed 11 by 11 glyph at (8, 2) in client coordinates, used both for painting and for
        // mouse hit testing, so overriding it moves both together.
        return new Rectangle(8, 2, 11, 11);
    }

    protected virtual Rectangle GetTextRectangle(PaintEventArgs e) {
        int x = ClientRectangle.X;
        int y = ClientRectangle.Y + 6;
        int width = ClientRectangle.Width;

        Rectangle bounds = new Rectangle(x, y, width,
        ClientRectangle.Height - 6);
        // Text starts 8 pixels right of the client left edge; with the glyph shown it moves right
        // by the glyph width plus 2, so with the default glyph it starts at 8 + 11 + 2 = 21.
        int textLeft = bounds.X + 8;
        if (GetHasExpandButton()) {
            int left = textLeft;
            bounds = this.GetExpandButtonRectangle();
            textLeft = left + (bounds.Width + 2);
        }
        int textWidth;
        // Width comes from MeasureString, truncated to whole pixels and never negative; for
        // example a measured 57.6 gives 57. The rectangle is anchored at the top and is one font
        // line tall.
        var textSize = e.Graphics.MeasureString(Text, this.Font);
        textWidth = (int)textSize.Width;
        textWidth = textWidth < 0 ? 0 : textWidth;
        return new Rectangle(textLeft, 0, textWidth, Font.Height);
    }

    protected virtual void PaintContent(PaintEventArgs e) {
        // Order matters: the border is drawn first, then the overlay hook, then the text on top.
        this.PaintBorder(e);
        this.PaintOverlay(e);
        PaintText(e);
    }

    /// <summary>
    /// Empty hook for derived classes to draw between the border and the text.
    /// </summary>
    protected virtual void PaintOverlay(PaintEventArgs e) {
    }

    protected virtual void PaintExpandButton(PaintEventArgs e) {
        if (GetHasExpandButton()) {
            VisualStyleElement glyph = null;
            if (GetIsCollapsed()) {
                glyph = VisualStyleElement.TreeView.Glyph.Closed;
            }
            else {
                glyph = VisualStyleElement.TreeView.Glyph.Opened;
            }
            // Uses the themed tree view glyph when rendering with visual styles and the element
            // exists; otherwise draws the bundled images unscaled and clipped to the glyph
            // rectangle.
            if (Application.RenderWithVisualStyles && VisualStyleRenderer.IsElementDefined(glyph)) {
                VisualStyleRenderer renderer = new VisualStyleRenderer(glyph);
                renderer.DrawBackground(e.Graphics, GetExpandButtonRectangle());
            }
            else {
                if (GetIsCollapsed()) {
                    e.Graphics.DrawImageUnscaledAndClipped(IconResources.GetCollapsedGlyph(),
                    GetExpandButtonRectangle());
                }
                else {
                    e.Graphics.DrawImageUnscaledAndClipped(IconResources.GetExpandedGlyph(),
                    GetExpandButtonRectangle());
                }
            }
        }
    }

    protected virtual void PaintText(PaintEventArgs e) {
        var textBounds = GetTextRectangle(e);
        // Picks the enabled or disabled color; the getters supply theme defaults when no color was
        // set.
        if (this.Enabled) {
            TextRenderer.DrawText(e.Graphics, this.Text, this.Font, textBounds, GetEnabledTextColor());
        }
        else {
            TextRenderer.DrawText(e.Graphics, this.Text, this.Font, textBounds, GetDisabledTextColor());
        }
    }

    protected virtual void PaintBorder(PaintEventArgs e) {
        Rectangle border;
        // The frame starts 6 pixels down so its top edge runs through the header instead of along
        // the top of the control.
        border = new Rectangle(this.ClientRectangle.X, ClientRectangle.Y + 6,
        ClientRectangle.Width,
        ClientRectangle.Height - 6);
        var oldClip = e.Graphics.Clip;
        // Excluding the text rectangle from the clip leaves a gap in the top line behind the
        // caption. The previous clip is restored afterwards so later painting, such as the glyph,
        // is not clipped.
        e.Graphics.SetClip(GetTextRectangle(e), System.Drawing.Drawing2D.CombineMode.Exclude);
        GroupBoxRenderer.DrawGroupBox(e.Graphics,
        border, ((Enabled) ? GroupBoxState.Normal : GroupBoxState.Disabled));
        e.Graphics.Clip = oldClip;
    }

    private System.ComponentModel.IContainer components = null;

    /// <summary>
    /// The components container is disposed only on explicit disposal, then the base class cleans
    /// up.
    /// </summary>
    protected override void Dispose(bool e) {
        if (e && components != null) {
            components.Dispose();
        }
        base.Dispose(e);
    }

    private void InitializeComponent() {
        components = new System.ComponentModel.Container();
    }
}
