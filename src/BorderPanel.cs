/*
 * Draws a panel split into a nine-cell grid: four corners, four edges sized by the top, right,
 * bottom and left thicknesses, and a center that takes whatever space is left. Each cell has four
 * caller-supplied inputs: a fill style, a color, an image and a brush. Every setter of those
 * inputs calls OnPanelBackgroundChanged, which disposes the cell's derived fill brush and rebuilds
 * it from whichever input the style selects. OnPaint then lays out the nine rectangles from the
 * current Width and Height and paints each cell's fill through an offscreen bitmap. The thickness
 * setters only store values, and layout is recomputed from them on every paint.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

internal sealed partial class BorderPanel : Panel {

	/// <summary>
	/// The styles make the control repaint fully on resize, paint in a single pass, double-buffer
	/// to cut flicker, and accept a BackColor with alpha; UpdateStyles applies them to the existing
	/// window.
	/// </summary>
	public BorderPanel() {
		SetStyle(ControlStyles.ResizeRedraw | ControlStyles.SupportsTransparentBackColor | ControlStyles.AllPaintingInWmPaint |
		ControlStyles.DoubleBuffer | ControlStyles.OptimizedDoubleBuffer, true);
		this.UpdateStyles();
	}

	/// <summary>
	/// Thicknesses in pixels of the four edges. Corner cells take their size from the two adjacent
	/// edges, e.g. the top-left cell is left width by top height. A value of zero or less skips
	/// painting that edge and the corners that share it.
	/// </summary>
	private int _topHeight;
	private int _rightWidth;
	private int _bottomHeight;
	private int _leftWidth;
	/// <summary>
	/// Per-cell state, repeated for each of the nine cells. Style picks the source; Color, Image
	/// and Brush are the caller's sources; Fill is the brush actually painted, owned by the panel
	/// and rebuilt from the sources.
	/// </summary>
	private FillMode _topLeftStyle = FillMode.None;
	/// <summary>
	/// Derived brush for this cell. SetBorderBrush disposes the old one before replacing it, so it
	/// must not be shared with callers.
	/// </summary>
	private Brush _topLeftFill;
	private Brush _topLeftBrush;
	/// <summary>
	/// Nullable so that "no color" is distinct from any real color; a null color under SolidAndFlat
	/// yields no fill.
	/// </summary>
	private Color? _topLeftColor;
	private Image _topLeftImage;
	private FillMode _topStyle = FillMode.None;
	private Brush _topFill;
	private Brush _topBrush;
	private Color? _topColor;
	private Image _topImage;
	private FillMode _topRightStyle = FillMode.None;
	private Brush _topRightFill;
	private Brush _topRightBrush;
	private Color? _topRightColor;
	private Image _topRightImage;
	private FillMode _rightStyle = FillMode.None;
	private Brush _rightFill;
	private Brush _rightBrush;
	private Color? _rightColor;
	private Image _rightImage;
	private FillMode _bottomRightStyle = FillMode.None;
	private Brush _bottomRightFill;
	private Brush _bottomRightBrush;
	private Color? _bottomRightColor;
	private Image _bottomRightImage;
	private FillMode _bottomStyle = FillMode.None;
	private Brush _bottomFill;
	private Brush _bottomBrush;
	private Color? _bottomColor;
	private Image _bottomImage;
	private FillMode _bottomLeftStyle = FillMode.None;
	private Brush _bottomLeftFill;
	private Brush _bottomLeftBrush;
	private Color? _bottomLeftColor;
	private Image _bottomLeftImage;
	private FillMode _leftStyle = FillMode.None;
	private Brush _leftFill;
	private Brush _leftBrush;
	private Color? _leftColor;
	private Image _leftImage;
	/// <summary>
	/// The center cell uses the same five fields, but its rectangle is whatever the four
	/// thicknesses leave, so it has no size of its own.
	/// </summary>
	private FillMode _centerStyle = FillMode.None;
	private Brush _centerFill;
	private Brush _centerBrush;
	private Color? _centerColor;
	private Image _centerImage;

	public int GetTopHeight() {
		return this._topHeight;
	}

	/// <summary>
	/// Only stores the value. The next paint, including the automatic one on resize, uses it to lay
	/// out the edges, corners and center.
	/// </summary>
	public void SetTopHeight(int value) {
		this._topHeight = value;
	}

	public int GetRightWidth() {
		return this._rightWidth;
	}

	public void SetRightWidth(int value) {
		this._rightWidth = value;
	}

	public int GetBottomHeight() {
		return this._bottomHeight;
	}

	public void SetBottomHeight(int value) {
		this._bottomHeight = value;
	}

	public int GetLeftWidth() {
		return this._leftWidth;
	}

	public void SetLeftWidth(int value) {
		this._leftWidth = value;
	}

	public FillMode GetTopLeftStyle() {
		return this._topLeftStyle;
	}

	/// <summary>
	/// Each public input setter stores its value and then rebuilds this cell's fill. Setting a
	/// source that the current style ignores still rebuilds the fill from the selected source.
	/// </summary>
	public void SetTopLeftStyle(FillMode value) {
		this._topLeftStyle = value;
		this.OnPanelBackgroundChanged(Region2.TopLeft);
	}

	protected Brush GetTopLeftFill() {
		return this._topLeftFill;
	}

	/// <summary>
	/// Protected fill setters replace the derived brush directly, bypassing
	/// OnPanelBackgroundChanged. A later change to any public input of the cell disposes this brush
	/// and replaces it.
	/// </summary>
	protected void SetTopLeftFill(Brush value) {
		this._topLeftFill = value;
	}

	public Brush GetTopLeftBrush() {
		return this._topLeftBrush;
	}

	/// <summary>
	/// Under DisabledPicture style the fill becomes a clone of this brush, so the caller keeps
	/// ownership of the brush it passed.
	/// </summary>
	public void SetTopLeftBrush(Brush value) {
		this._topLeftBrush = value;
		this.OnPanelBackgroundChanged(Region2.TopLeft);
	}

	public Color? GetTopLeftColor() {
		return this._topLeftColor;
	}

	/// <summary>
	/// Under SolidAndFlat style a non-null color becomes a new SolidBrush fill; null clears the
	/// fill.
	/// </summary>
	public void SetTopLeftColor(Color? value) {
		this._topLeftColor = value;
		this.OnPanelBackgroundChanged(Region2.TopLeft);
	}

	public Image GetTopLeftImage() {
		return this._topLeftImage;
	}

	/// <summary>
	/// Under Picture style a non-null image becomes a tiled TextureBrush fill. The field keeps the
	/// reference passed in, and each rebuild creates a new TextureBrush from it.
	/// </summary>
	public void SetTopLeftImage(Image value) {
		this._topLeftImage = value;
		this.OnPanelBackgroundChanged(Region2.TopLeft);
	}

	public FillMode GetTopStyle() {
		return this._topStyle;
	}

	public void SetTopStyle(FillMode value) {
		this._topStyle = value;
		this.OnPanelBackgroundChanged(Region2.Top);
	}

	protected Brush GetTopFill() {
		return this._topFill;
	}

	protected void SetTopFill(Brush value) {
		this._topFill = value;
	}

	public Brush GetTopBrush() {
		return this._topBrush;
	}

	public void SetTopBrush(Brush value) {
		this._topBrush = value;
		this.OnPanelBackgroundChanged(Region2.Top);
	}

	public Color? GetTopColor() {
		return this._topColor;
	}

	public void SetTopColor(Color? value) {
		this._topColor = value;
		this.OnPanelBackgroundChanged(Region2.Top);
	}

	public Image GetTopImage() {
		return this._topImage;
	}

	public void SetTopImage(Image value) {
		this._topImage = value;
		this.OnPanelBackgroundChanged(Region2.Top);
	}

	public FillMode GetTopRightStyle() {
		return this._topRightStyle;
	}

	/// <summary>
	/// Same pattern as the top-left setters, tagged Region2.TopRight so only this cell's fill is
	/// rebuilt.
	/// </summary>
	public void SetTopRightStyle(FillMode value) {
		this._topRightStyle = value;
		this.OnPanelBackgroundChanged(Region2.TopRight);
	}

	protected Brush GetTopRightFill() {
		return this._topRightFill;
	}

	protected void SetTopRightFill(Brush value) {
		this._topRightFill = value;
	}

	public Brush GetTopRightBrush() {
		return this._topRightBrush;
	}

	public void SetTopRightBrush(Brush value) {
		this._topRightBrush = value;
		this.OnPanelBackgroundChanged(Region2.TopRight);
	}

	public Color? GetTopRightColor() {
		return this._topRightColor;
	}

	public void SetTopRightColor(Color? value) {
		this._topRightColor = value;
		this.OnPanelBackgroundChanged(Region2.TopRight);
	}

	public Image GetTopRightImage() {
		return this._topRightImage;
	}

	public void SetTopRightImage(Image value) {
		this._topRightImage = value;
		this.OnPanelBackgroundChanged(Region2.TopRight);
	}

	public FillMode GetRightStyle() {
		return this._rightStyle;
	}

	/// <summary>
	/// Tagged Region2.Right; the right edge's fill is rebuilt from its own four inputs only.
	/// </summary>
	public void SetRightStyle(FillMode value) {
		this._rightStyle = value;
		this.OnPanelBackgroundChanged(Region2.Right);
	}

	protected Brush GetRightFill() {
		return this._rightFill;
	}

	protected void SetRightFill(Brush value) {
		this._rightFill = value;
	}

	public Brush GetRightBrush() {
		return this._rightBrush;
	}

	public void SetRightBrush(Brush value) {
		this._rightBrush = value;
		this.OnPanelBackgroundChanged(Region2.Right);
	}

	public Color? GetRightColor() {
		return this._rightColor;
	}

	public void SetRightColor(Color? value) {
		this._rightColor = value;
		this.OnPanelBackgroundChanged(Region2.Right);
	}

	public Image GetRightImage() {
		return this._rightImage;
	}

	public void SetRightImage(Image value) {
		this._rightImage = value;
		this.OnPanelBackgroundChanged(Region2.Right);
	}

	public FillMode GetBottomRightStyle() {
		return this._bottomRightStyle;
	}

	/// <summary>
	/// Same pattern, tagged Region2.BottomRight.
	/// </summary>
	public void SetBottomRightStyle(FillMode value) {
		this._bottomRightStyle = value;
		this.OnPanelBackgroundChanged(Region2.BottomRight);
	}

	protected Brush GetBottomRightFill() {
		return this._bottomRightFill;
	}

	protected void SetBottomRightFill(Brush value) {
		this._bottomRightFill = value;
	}

	public Brush GetBottomRightBrush() {
		return this._bottomRightBrush;
	}

	public void SetBottomRightBrush(Brush value) {
		this._bottomRightBrush = value;
		this.OnPanelBackgroundChanged(Region2.BottomRight);
	}

	public Color? GetBottomRightColor() {
		return this._bottomRightColor;
	}

	public void SetBottomRightColor(Color? value) {
		this._bottomRightColor = value;
		this.OnPanelBackgroundChanged(Region2.BottomRight);
	}

	public Image GetBottomRightImage() {
		return this._bottomRightImage;
	}

	public void SetBottomRightImage(Image value) {
		this._bottomRightImage = value;
		this.OnPanelBackgroundChanged(Region2.BottomRight);
	}

	public FillMode GetBottomStyle() {
		return this._bottomStyle;
	}

	public void SetBottomStyle(FillMode value) {
		this._bottomStyle = value;
		this.OnPanelBackgroundChanged(Region2.Bottom);
	}

	protected Brush GetBottomFill() {
		return this._bottomFill;
	}

	protected void SetBottomFill(Brush value) {
		this._bottomFill = value;
	}

	public Brush GetBottomBrush() {
		return this._bottomBrush;
	}

	public void SetBottomBrush(Brush value) {
		this._bottomBrush = value;
		this.OnPanelBackgroundChanged(Region2.Bottom);
	}

	public Color? GetBottomColor() {
		return this._bottomColor;
	}

	public void SetBottomColor(Color? value) {
		this._bottomColor = value;
		this.OnPanelBackgroundChanged(Region2.Bottom);
	}

	public Image GetBottomImage() {
		return this._bottomImage;
	}

	public void SetBottomImage(Image value) {
		this._bottomImage = value;
		this.OnPanelBackgroundChanged(Region2.Bottom);
	}

	public FillMode GetBottomLeftStyle() {
		return this._bottomLeftStyle;
	}

	/// <summary>
	/// Same pattern, tagged Region2.BottomLeft.
	/// </summary>
	public void SetBottomLeftStyle(FillMode value) {
		this._bottomLeftStyle = value;
		this.OnPanelBackgroundChanged(Region2.BottomLeft);
	}

	protected Brush GetBottomLeftFill() {
		return this._bottomLeftFill;
	}

	protected void SetBottomLeftFill(Brush value) {
		this._bottomLeftFill = value;
	}

	public Brush GetBottomLeftBrush() {
		return this._bottomLeftBrush;
	}

	public void SetBottomLeftBrush(Brush value) {
		this._bottomLeftBrush = value;
		this.OnPanelBackgroundChanged(Region2.BottomLeft);
	}

	public Color? GetBottomLeftColor() {
		return this._bottomLeftColor;
	}

	public void SetBottomLeftColor(Color? value) {
		this._bottomLeftColor = value;
		this.OnPanelBackgroundChanged(Region2.BottomLeft);
	}

	public Image GetBottomLeftImage() {
		return this._bottomLeftImage;
	}

	public void SetBottomLeftImage(Image value) {
		this._bottomLeftImage = value;
		this.OnPanelBackgroundChanged(Region2.BottomLeft);
	}

	public FillMode GetLeftStyle() {
		return this._leftStyle;
	}

	public void SetLeftStyle(FillMode value) {
		this._leftStyle = value;
		this.OnPanelBackgroundChanged(Region2.Left);
	}

	protected Brush GetLeftFill() {
		return this._leftFill;
	}

	protected void SetLeftFill(Brush value) {
		this._leftFill = value;
	}

	public Brush GetLeftBrush() {
		return this._leftBrush;
	}

	public void SetLeftBrush(Brush value) {
		this._leftBrush = value;
		this.OnPanelBackgroundChanged(Region2.Left);
	}

	public Color? GetLeftColor() {
		return this._leftColor;
	}

	public void SetLeftColor(Color? value) {
		this._leftColor = value;
		this.OnPanelBackgroundChanged(Region2.Left);
	}

	public Image GetLeftImage() {
		return this._leftImage;
	}

	public void SetLeftImage(Image value) {
		this._leftImage = value;
		this.OnPanelBackgroundChanged(Region2.Left);
	}

	public FillMode GetCenterStyle() {
		return this._centerStyle;
	}

	/// <summary>
	/// Same pattern for the center, tagged Region2.Center.
	/// </summary>
	public void SetCenterStyle(FillMode value) {
		this._centerStyle = value;
		this.OnPanelBackgroundChanged(Region2.Center);
	}

	protected Brush GetCenterFill() {
		return this._centerFill;
	}

	protected void SetCenterFill(Brush value) {
		this._centerFill = value;
	}

	public Brush GetCenterBrush() {
		return this._centerBrush;
	}

	public void SetCenterBrush(Brush value) {
		this._centerBrush = value;
		this.OnPanelBackgroundChanged(Region2.Center);
	}

	public Color? GetCenterColor() {
		return this._centerColor;
	}

	public void SetCenterColor(Color? value) {
		this._centerColor = value;
		this.OnPanelBackgroundChanged(Region2.Center);
	}

	public Image GetCenterImage() {
		return this._centerImage;
	}

	public void SetCenterImage(Image value) {
		this._centerImage = value;
		this.OnPanelBackgroundChanged(Region2.Center);
	}

	/// <summary>
	/// Paint order decides which cell wins where rectangles overlap: side edges and center first,
	/// then the bottom row, then the top row last. When the thicknesses fit inside the control, the
	/// nine rectangles do not overlap and the order has no visible effect.
	/// </summary>
	protected override void OnPaint(PaintEventArgs e) {
		this.PaintRightBorder(e);
		this.PaintCenter(e);
		this.PaintLeftBorder(e);
		this.PaintBottomRightBorder(e);
		this.PaintBottomBorder(e);
		this.PaintBottomLeftBorder(e);
		this.PaintTopRightBorder(e);
		this.PaintTopBorder(e);
		this.PaintTopLeftBorder(e);
	}

	/// <summary>
	/// Fills a bitmap of the rectangle's size starting at its own origin, then draws that bitmap at
	/// the rectangle, so a texture brush tiles from the cell's top-left rather than the control's.
	/// A null brush or a width or height of zero or less skips the cell. For example, with Width 20
	/// and side edges of 10 each, the top edge's width is 0.
	/// </summary>
	private void PaintBackground(PaintEventArgs e, Brush brush, Rectangle rectangle) {
		if (brush != null && rectangle.Width > 0 && rectangle.Height > 0) {
			using ( Bitmap panelBit = new Bitmap(rectangle.Width, rectangle.Height) ) {
				using ( Graphics panel = Graphics.FromImage(panelBit) ) {
					panel.FillRectangle(brush, new Rectangle(0, 0, rectangle.Width, rectangle.Height));
				}
				// The bitmap already has the destination's size, so drawing it into the rectangle
				// involves no scaling.
				e.Graphics.DrawImage(panelBit, rectangle);
			}
		}
	}

	private void PaintTopLeftBorder(PaintEventArgs e) {
		if (this.GetLeftWidth() > 0 && this.GetTopHeight() > 0) {
			Rectangle rectangle = new Rectangle(0, 0, this.GetLeftWidth(), this.GetTopHeight());
			this.PaintBackground(e, this.GetTopLeftFill(), rectangle);
		}
	}

	private void PaintTopBorder(PaintEventArgs e) {
		if (this.GetTopHeight() > 0) {
			// With Width 100, left 10 and right 20, the top edge runs from x 10 with width 70,
			// leaving the corners to the corner cells.
			Rectangle rectangle = new Rectangle(this.GetLeftWidth(), 0, this.Width - this.GetLeftWidth() - this.GetRightWidth(), this.GetTopHeight());
			this.PaintBackground(e, this.GetTopFill(), rectangle);
		}
	}

	private void PaintTopRightBorder(PaintEventArgs e) {
		if (this.GetRightWidth() > 0 && this.GetTopHeight() > 0) {
			// The corner sits flush with the right side: with Width 100 and right 20 it starts at
			// x 80.
			Rectangle rectangle = new Rectangle(this.Width - this.GetRightWidth(), 0, this.GetRightWidth(), this.GetTopHeight());
			this.PaintBackground(e, this.GetTopRightFill(), rectangle);
		}
	}

	private void PaintRightBorder(PaintEventArgs e) {
		if (this.GetRightWidth() > 0) {
			// Vertical edges span only between the top and bottom rows: with Height 50, top 5 and
			// bottom 8, the right edge starts at y 5 and is 37 high.
			Rectangle rectangle = new Rectangle(this.Width - this.GetRightWidth(), this.GetTopHeight(), this.GetRightWidth(), this.Height - this.GetTopHeight() - this.GetBottomHeight());
			this.PaintBackground(e, this.GetRightFill(), rectangle);
		}
	}

	private void PaintBottomRightBorder(PaintEventArgs e) {
		if (this.GetRightWidth() > 0 && this.GetBottomHeight() > 0) {
			Rectangle rectangle = new Rectangle(this.Width - this.GetRightWidth(), this.Height - this.GetBottomHeight(), this.GetRightWidth(), this.GetBottomHeight());
			this.PaintBackground(e, this.GetBottomRightFill(), rectangle);
		}
	}

	private void PaintBottomBorder(PaintEventArgs e) {
		if (this.GetBottomHeight() > 0) {
			// The bottom edge starts at Height minus its thickness and, like the top edge, is
			// inset by both side widths.
			Rectangle rectangle = new Rectangle(this.GetLeftWidth(), this.Height - this.GetBottomHeight(), this.Width - this.GetLeftWidth() - this.GetRightWidth(), this.GetBottomHeight());
			this.PaintBackground(e, this.GetBottomFill(), rectangle);
		}
	}

	private void PaintBottomLeftBorder(PaintEventArgs e) {
		if (this.GetLeftWidth() > 0 && this.GetBottomHeight() > 0) {
			Rectangle rectangle = new Rectangle(0, this.Height - this.GetBottomHeight(), this.GetLeftWidth(), this.GetBottomHeight());
			this.PaintBackground(e, this.GetBottomLeftFill(), rectangle);
		}
	}

	private void PaintLeftBorder(PaintEventArgs e) {
		if (this.GetLeftWidth() > 0) {
			Rectangle rectangle = new Rectangle(0, this.GetTopHeight(), this.GetLeftWidth(), this.Height - this.GetTopHeight() - this.GetBottomHeight());
			this.PaintBackground(e, this.GetLeftFill(), rectangle);
		}
	}

	private void PaintCenter(PaintEventArgs e) {
		// The center has no thickness check of its own; when the edges leave no room, its width or
		// height is zero or less and PaintBackground skips it. Width 100, left 10, right 20,
		// Height 50, top 5 and bottom 8 give a 70 by 37 rectangle at 10,5.
		Rectangle rectangle = new Rectangle(this.GetLeftWidth(), this.GetTopHeight(), this.Width - this.GetLeftWidth() - this.GetRightWidth(), this.Height - this.GetTopHeight() - this.GetBottomHeight());
		this.PaintBackground(e, this.GetCenterFill(), rectangle);
	}

	/// <summary>
	/// Reads the named cell's style and sources and rebuilds only that cell's fill. None clears it,
	/// SolidAndFlat uses the color, Picture the image, and DisabledPicture a clone of the brush. A
	/// style outside these four leaves the existing fill untouched, and a Region2 value outside the
	/// nine cells changes nothing. The next paint picks up the new fill.
	/// </summary>
	private void OnPanelBackgroundChanged(Region2 panel) {
		Color? intensity = null;
		FillMode style = FillMode.None;
		Image image = null;
		Brush brush = null;
		if (panel.Equals(Region2.TopLeft)) {
			intensity = this._topLeftColor;
			style = this._topLeftStyle;
			image = this._topLeftImage;
			brush = this._topLeftBrush;
			// Each branch passes the fill field by ref so the overload can dispose and replace the
			// stored brush in place.
			if (style == FillMode.None) {
				this.SetBorderBrush(ref this._topLeftFill);
			} else if (style == FillMode.SolidAndFlat) {
				this.SetBorderBrush(ref this._topLeftFill, intensity);
			} else if (style == FillMode.Picture) {
				this.SetBorderBrush(ref this._topLeftFill, image);
			} else if (style == FillMode.DisabledPicture) {
				this.SetBorderBrush(ref this._topLeftFill, brush);
			}
		} else if (panel.Equals(Region2.Top)) {
			intensity = this._topColor;
			style = this._topStyle;
			image = this._topImage;
			brush = this._topBrush;
			if (style == FillMode.None) {
				this.SetBorderBrush(ref this._topFill);
			} else if (style == FillMode.SolidAndFlat) {
				this.SetBorderBrush(ref this._topFill, intensity);
			} else if (style == FillMode.Picture) {
				this.SetBorderBrush(ref this._topFill, image);
			} else if (style == FillMode.DisabledPicture) {
				this.SetBorderBrush(ref this._topFill, brush);
			}
		} else if (panel.Equals(Region2.TopRight)) {
			intensity = this._topRightColor;
			style = this._topRightStyle;
			image = this._topRightImage;
			brush = this._topRightBrush;
			if (style == FillMode.None) {
				this.SetBorderBrush(ref this._topRightFill);
			} else if (style == FillMode.SolidAndFlat) {
				this.SetBorderBrush(ref this._topRightFill, intensity);
			} else if (style == FillMode.Picture) {
				this.SetBorderBrush(ref this._topRightFill, image);
			} else if (style == FillMode.DisabledPicture) {
				this.SetBorderBrush(ref this._topRightFill, brush);
			}
		} else if (panel.Equals(Region2.Right)) {
			intensity = this._rightColor;
			style = this._rightStyle;
			image = this._rightImage;
			brush = this._rightBrush;
			if (style == FillMode.None) {
				this.SetBorderBrush(ref this._rightFill);
			} else if (style == FillMode.SolidAndFlat) {
				this.SetBorderBrush(ref this._rightFill, intensity);
			} else if (style == FillMode.Picture) {
				this.SetBorderBrush(ref this._rightFill, image);
			} else if (style == FillMode.DisabledPicture) {
				this.SetBorderBrush(ref this._rightFill, brush);
			}
		} else if (panel.Equals(Region2.BottomRight)) {
			intensity = this._bottomRightColor;
			style = this._bottomRightStyle;
			image = this._bottomRightImage;
			brush = this._bottomRightBrush;
			if (style == FillMode.None) {
				this.SetBorderBrush(ref this._bottomRightFill);
			} else if (style == FillMode.SolidAndFlat) {
				this.SetBorderBrush(ref this._bottomRightFill, intensity);
			} else if (style == FillMode.Picture) {
				this.SetBorderBrush(ref this._bottomRightFill, image);
			} else if (style == FillMode.DisabledPicture) {
				this.SetBorderBrush(ref this._bottomRightFill, brush);
			}
		} else if (panel.Equals(Region2.Bottom)) {
			intensity = this._bottomColor;
			style = this._bottomStyle;
			image = this._bottomImage;
			brush = this._bottomBrush;
			if (style == FillMode.None) {
				this.SetBorderBrush(ref this._bottomFill);
			} else if (style == FillMode.SolidAndFlat) {
				this.SetBorderBrush(ref this._bottomFill, intensity);
			} else if (style == FillMode.Picture) {
				this.SetBorderBrush(ref this._bottomFill, image);
			} else if (style == FillMode.DisabledPicture) {
				this.SetBorderBrush(ref this._bottomFill, brush);
			}
		} else if (panel.Equals(Region2.BottomLeft)) {
			intensity = this._bottomLeftColor;
			style = this._bottomLeftStyle;
			image = this._bottomLeftImage;
			brush = this._bottomLeftBrush;
			if (style == FillMode.None) {
				this.SetBorderBrush(ref this._bottomLeftFill);
			} else if (style == FillMode.SolidAndFlat) {
				this.SetBorderBrush(ref this._bottomLeftFill, intensity);
			} else if (style == FillMode.Picture) {
				this.SetBorderBrush(ref this._bottomLeftFill, image);
			} else if (style == FillMode.DisabledPicture) {
				this.SetBorderBrush(ref this._bottomLeftFill, brush);
			}
		} else if (panel.Equals(Region2.Left)) {
			intensity = this._leftColor;
			style = this._leftStyle;
			image = this._leftImage;
			brush = this._leftBrush;
			if (style == FillMode.None) {
				this.SetBorderBrush(ref this._leftFill);
			} else if (style == FillMode.SolidAndFlat) {
				this.SetBorderBrush(ref this._leftFill, intensity);
			} else if (style == FillMode.Picture) {
				this.SetBorderBrush(ref this._leftFill, image);
			} else if (style == FillMode.DisabledPicture) {
				this.SetBorderBrush(ref this._leftFill, brush);
			}
		} else if (panel.Equals(Region2.Center)) {
			intensity = this._centerColor;
			style = this._centerStyle;
			image = this._centerImage;
			brush = this._centerBrush;
			if (style == FillMode.None) {
				this.SetBorderBrush(ref this._centerFill);
			} else if (style == FillMode.SolidAndFlat) {
				this.SetBorderBrush(ref this._centerFill, intensity);
			} else if (style == FillMode.Picture) {
				this.SetBorderBrush(ref this._centerFill, image);
			} else if (style == FillMode.DisabledPicture) {
				this.SetBorderBrush(ref this._centerFill, brush);
			}
		}
	}

	/// <summary>
	/// Disposes the current fill and sets the field to null, so a later paint skips the cell
	/// instead of using a disposed brush.
	/// </summary>
	private void SetBorderBrush(ref Brush brush1) {
		if (brush1 != null) {
			brush1.Dispose();
		}
		brush1 = null;
	}

	/// <summary>
	/// Clones the source so the panel owns its fill; disposing the fill later leaves the caller's
	/// brush usable. A null source clears the fill.
	/// </summary>
	private void SetBorderBrush(ref Brush brush1, Brush brush2) {
		if (brush1 != null) {
			brush1.Dispose();
		}
		if (brush2 != null) {
			brush1 = (Brush) brush2.Clone();
		} else {
			brush1 = null;
		}
	}

	/// <summary>
	/// Disposes the old fill first. A null color clears the field; otherwise a new SolidBrush in
	/// that color replaces it.
	/// </summary>
	private void SetBorderBrush(ref Brush brush1, Color? intensity) {
		if (brush1 != null) {
			brush1.Dispose();
		}
		if (intensity != null) {
			brush1 = new SolidBrush((Color) intensity);
		} else {
			brush1 = null;
		}
	}

	/// <summary>
	/// Tiles the image across the cell. Because PaintBackground fills from 0,0 of its bitmap,
	/// tiling restarts at each cell's top-left. A null image clears the fill.
	/// </summary>
	private void SetBorderBrush(ref Brush brush1, Image image) {
		if (brush1 != null) {
			brush1.Dispose();
		}
		if (image != null) {
			brush1 = new TextureBrush(image, System.Drawing.Drawing2D.WrapMode.Tile);
		} else {
			brush1 = null;
		}
	}

}
