/*
 * Draws a row of star images in a Windows Forms control and lets the user pick a fractional rating
 * with the mouse or with the Up, Down and Delete keys. Slot 0 on the left is a clear slot, and
 * slots 1 to the star count hold the stars. GetStarBounds lays the slots out, and FindStarIndex
 * with GetRatingAt turns a pointer position into a rating rounded up to a step of 1 divided by the
 * precision. OnMouseMove stores that as the hover rating, and a left click copies it into the
 * rating through SetRating, which raises the cancelable ValueChanging event before ValueChanged.
 * OnPaint builds each star with GetStarImage, which splits a fill image and a clear image at a
 * fill percentage, and disposes each image after drawing it.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.Threading;

internal sealed class RatingControl
	: UserControl
{
	#region - Constructor -
	/// <summary>
	/// Runs once before the type is first used; if a default image string fails to decode, the
	/// exception surfaces as a type initialization error on first use of the class.
	/// </summary>
	static RatingControl()
	{
		__InitializeDefaultImages();
	}

	public RatingControl()
	{
		__BuildRatingControl();
		// Double buffering makes the slot-by-slot drawing in OnPaint appear at once, which matters
		// because every hover change repaints.
		DoubleBuffered = true;
	}
	#endregion
	#region - GET/SET STATEMENTS -
	/// <summary>
	/// Gets the displayed rating.
	/// </summary>
	public float? GetRating()
	{
		return __rating;
	}
	
	/// <summary>
	/// Sets the displayed rating.
	/// </summary>
	public void SetRating( float? value )
	{
		// ValueChanging is raised before the range check, so a handler can cancel any value; when
		// it cancels, the rating, the display and ValueChanged are all left untouched.
		CancelEventArgs e = new CancelEventArgs();
		OnValueChanging( e );
		if ( !e.Cancel )
		{
			// Null passes this check because a lifted comparison with null is false, so null is
			// how the rating is cleared; zero and negative values throw.
			if( value <= 0f )
				throw new ArgumentOutOfRangeException();
			
			__rating = value;
			Invalidate();
			OnValueChanged( EventArgs.Empty );
		}
	}
	
	protected float? GetHoverRating()
	{
		return __hover;
	}

	protected void SetHoverRating( float? value )
	{
		// Only a changed value marks the tooltip as pending, so OnMouseMove refreshes the tooltip
		// once per new hover value rather than on every movement.
		if ( __hover != value )
		{
			__hover = value;
			SetTooltipPending( true );
			Invalidate();
		}
	}
	
	public int GetStarCount()
	{
		return _itmQty;
	}
	
	public void SetStarCount( int value )
	{
		if( value <= 0 )
			throw new ArgumentOutOfRangeException();
		
		_itmQty = value;
	}
	
	public int GetPrecision()
	{
		return _precision;
	}
	
	/// <summary>
	/// Precision is steps per star: the step is 1/precision, so 2 gives halves and 4 gives
	/// quarters, in rounding, stepping and hit testing alike.
	/// </summary>
	public void SetPrecision( int value )
	{
		if( value <= 0 )
			throw new ArgumentOutOfRangeException();
		
		_precision = value;
	}
	
	public bool IsReadOnly()
	{
		return _readOnly;
	}
	
	public void SetReadOnly( bool value )
	{
		_readOnly = value;
	}
	
	protected bool IsTooltipPending()
	{
		return _hovCh;
	}
	
	protected void SetTooltipPending( bool value )
	{
		_hovCh = value;
	}
	
	public Size GetStarSize()
	{
		return _pctSize;
	}
	
	public void SetStarSize( Size value )
	{
		_pctSize = value;
	}
	
	public int GetSpacing()
	{
		return _pctSpacing;
	}
	
	public void SetSpacing( int value )
	{
		_pctSpacing = value;
	}
	
	public string GetClearText()
	{
		return _clearText;
	}
	
	/// <summary>
	/// Write-only designer property for the clear-slot tooltip text; GetClearText reads it back.
	/// </summary>
	[DefaultValue( "Unrated" )]
	[Localizable( true )]
	[Category( "Appearance" )]
	public string ClearText
	{
		set
		{
			_clearText = value;
		}
	}

	public Image GetForegroundImage()
	{
		return _foreground;
	}
	
	public void SetForegroundImage( Image value )
	{
		_foreground = value;
	}
	
	public Image GetHoverForegroundImage()
	{
		return _hoverForeground;
	}
	
	public void SetHoverForegroundImage( Image value )
	{
		_hoverForeground = value;
	}
	
	public Image GetForegroundOverlayImage()
	{
		return _foregroundOverlay;
	}
	
	public void SetForegroundOverlayImage( Image value )
	{
		_foregroundOverlay = value;
	}
	
	public Image GetBackgroundImage()
	{
		return _background;
	}
	
	public void SetBackgroundImage( Image value )
	{
		_background = value;
	}
	
	public Image GetHoverBackgroundImage()
	{
		return _hoverBackground;
	}
	
	public void SetHoverBackgroundImage( Image value )
	{
		_hoverBackground = value;
	}

	public static Image GetDefaultForegroundImage()
	{
		return _dfForeground;
	}
	
	protected static void SetDefaultForegroundImage( Image value )
	{
		_dfForeground = value;
	}

	public static Image GetDefaultHoverForegroundImage()
	{
		return _dfHoverForeground;
	}
	
	protected static void SetDefaultHoverForegroundImage( Image value )
	{
		_dfHoverForeground = value;
	}

	public static Image GetDefaultOverlayImage()
	{
		return _dfOverlay;
	}
	
	protected static void SetDefaultOverlayImage( Image value )
	{
		_dfOverlay = value;
	}

	public static Image GetDefaultBackgroundImage()
	{
		return _dfBackground;
	}
	
	protected static void SetDefaultBackgroundImage( Image value )
	{
		_dfBackground = value;
	}

	public static Image GetDefaultHoverBackgroundImage()
	{
		return _dfHoverBackground;
	}
	
	protected static void SetDefaultHoverBackgroundImage( Image value )
	{
		_dfHoverBackground = value;
	}

	public void AddValueChanged( EventHandler handler )
	{
		// Lock-free subscription: the combined delegate is stored only if the field still holds
		// the list it was built from, otherwise the loop retries with the newer list so no
		// concurrent add or remove is lost.
		EventHandler current = _valueChanged;
		EventHandler previous;
		do
		{
			previous = current;
			EventHandler combined = ( EventHandler )Delegate.Combine( previous, handler );
			current = Interlocked.CompareExchange( ref _valueChanged, combined, previous );
		}
		while ( current != previous );
	}
	
	public void RemoveValueChanged( EventHandler handler )
	{
		// Same compare-and-retry loop with Delegate.Remove; removing a handler that is not
		// subscribed leaves the list as it was.
		EventHandler current = _valueChanged;
		EventHandler previous;
		do
		{
			previous = current;
			EventHandler reduced = ( EventHandler )Delegate.Remove( previous, handler );
			current = Interlocked.CompareExchange( ref _valueChanged, reduced, previous );
		}
		while ( current != previous );
	}
	
	protected void OnValueChanged( EventArgs e )
	{
		// Raised only when at least one handler is subscribed.
		if ( _valueChanged != null )
			_valueChanged( this, e );
	}
	
	public void AddValueChanging( CancelEventHandler handler )
	{
		// Same compare-and-retry pattern for the cancelable ValueChanging list.
		CancelEventHandler current = _valueChanging;
		CancelEventHandler previous;
		do
		{
			previous = current;
			CancelEventHandler combined = ( CancelEventHandler )Delegate.Combine( previous, handler );
			current = Interlocked.CompareExchange( ref _valueChanging, combined, previous );
		}
		while ( current != previous );
	}
	
	public void RemoveValueChanging( CancelEventHandler handler )
	{
		CancelEventHandler current = _valueChanging;
		CancelEventHandler previous;
		do
		{
			previous = current;
			CancelEventHandler reduced = ( CancelEventHandler )Delegate.Remove( previous, handler );
			current = Interlocked.CompareExchange( ref _valueChanging, reduced, previous );
		}
		while ( current != previous );
	}
	
	protected void OnValueChanging( CancelEventArgs e )
	{
		// All handlers share one CancelEventArgs, so any handler that sets Cancel stops SetRating.
		if ( _valueChanging != null )
			_valueChanging( this, e );
	}
	#endregion
	#region - FIELD -
	private int
		_itmQty = 5
	;
	private int
		_precision = 2
	;
	private bool
		_readOnly
	;
	/// <summary>
	/// Null means unrated; otherwise a positive value that may end in a fraction of a star.
	/// </summary>
	private float?
		__rating
	;
	/// <summary>
	/// Rating under the pointer: 0 over the clear slot, null when the pointer is over no slot or
	/// has left the control.
	/// </summary>
	private float?
		__hover
	;
	/// <summary>
	/// Set when the hover rating changes and cleared once OnMouseMove has refreshed the tooltip.
	/// </summary>
	private bool
		_hovCh
	;
	private Size
		_pctSize = new Size( 16, 16 )
	;
	private int
		_pctSpacing = 4
	;
	private string
		_clearText = StringLookup.GetString( -1911951781 )
	;
	private static Image
		_dfForeground = null
	;
	private static Image
		_dfHoverForeground = null
	;
	private static Image
		_dfOverlay = null
	;
	private static Image
		_dfBackground = null
	;
	private static Image
		_dfHoverBackground = null
	;
	/// <summary>
	/// A null instance image falls back to the static defaults in GetStarImage.
	/// </summary>
	private Image
		_foreground = null
	;
	private Image
		_hoverForeground = null
	;
	private Image
		_foregroundOverlay = null
	;
	private Image
		_background = null
	;
	private Image
		_hoverBackground = null
	;
	private static string
		_dfForegroundS = StringLookup.GetString( -1911956502 )
	;
	private static string
		_dfOverlayS = StringLookup.GetString( -1911954251 )
	;
	private static string
		_dfBackgroundS = StringLookup.GetString( -1911954532 )
	;
	private EventHandler
		_valueChanged
	;
	private CancelEventHandler
		_valueChanging
	;
	private IContainer
		components
	;
	private ToolTip
		__defTooltip
	;
	#endregion
	#region - CONSTRUCTOR -
	private void __BuildRatingControl()
	{
		this.components = new Container();
		__defTooltip = new ToolTip( this.components );
		this.SuspendLayout();
		this.__defTooltip.AutoPopDelay = 5000;
		this.__defTooltip.InitialDelay = 1;
		this.__defTooltip.ReshowDelay = 1;
		this.__defTooltip.UseAnimation = false;
		this.__defTooltip.UseFading = false;
		this.AutoScaleDimensions = new SizeF( 6F, 13F );
		this.AutoScaleMode = AutoScaleMode.Font;
		this.Name = StringLookup.GetString( -1911951822 );
		// 116 matches GetPreferredSize for the defaults: 5 gaps of 4 plus 6 slots of 16 gives 20 +
		// 96 = 116.
		this.Size = new Size( 116, 16 );
		// Enter and Leave only repaint, because OnPaint draws the focus rectangle while focused.
		this.Enter += delegate( object a, EventArgs e )
		{
			Invalidate();
		};
		this.MouseDown += this.__MouseDown;
		this.Leave += delegate( object a, EventArgs e )
		{
			Invalidate();
		};
		// Up and Down move one precision step and Delete clears; each does nothing in read-only
		// mode, and a step that would leave the range is ignored because the bool result is
		// discarded.
		this.KeyDown += delegate( object a, KeyEventArgs e )
		{
			if ( e.KeyCode == Keys.Up )
			{
				if ( IsReadOnly() )
					return;
				IncrementRating();
			}
			
			else if ( e.KeyCode == Keys.Down )
			{
				if ( IsReadOnly() )
					return;
				DecrementRating();
			}
			
			if ( e.KeyCode == Keys.Delete )
			{
				if ( IsReadOnly() )
					return;
				SetRating( null );
			}
		};
		this.ResumeLayout( false );
	}

	private static Bitmap __ConvertToBitmap( string b64image )
	{
		return new Bitmap( new System.IO.MemoryStream( Convert.FromBase64String( b64image ) ) );
	}

	private static void __InitializeDefaultImages()
	{
		// Each decoded image is redrawn at 16 by 16 whatever its own size; the hover defaults stay
		// null so hover drawing falls back to the normal images.
		SetDefaultForegroundImage( new Bitmap( RatingControl.__ConvertToBitmap( _dfForegroundS ), 16, 16 ) );
		SetDefaultHoverForegroundImage( null );
		SetDefaultOverlayImage( new Bitmap( RatingControl.__ConvertToBitmap( _dfOverlayS ), 16, 16 ) );
		SetDefaultBackgroundImage( new Bitmap( RatingControl.__ConvertToBitmap( _dfBackgroundS ), 16, 16 ) );
		SetDefaultHoverBackgroundImage( null );
	}

	protected override void Dispose( bool disposing )
	{
		// components owns the tooltip, so disposing it also disposes the tooltip.
		if ( disposing && this.components != null )
			this.components.Dispose();
		
		base.Dispose( disposing );
	}
	#endregion
	#region - METHODS -
	/// <summary>
	/// t picks the part, p is the fill percentage from 0 to 100, h selects hover images and d the
	/// grayed look, which takes precedence over hover. The caller owns the returned image and must
	/// dispose it.
	/// </summary>
	protected Image GetStarImage( StarPart t, float p, bool h, bool d )
	{
		Image fill, clear;
		switch ( t )
		{
			case StarPart.Background:
				
				if ( d == true )
				{
					// The background uses one image as both fill and clear, so the percentage does
					// not change its look; the intermediate partial image is disposed once its
					// grayed copy exists.
					fill = clear = GetBackgroundImage() ?? GetDefaultBackgroundImage();
					using ( Image partial = CreatePartialImage( fill, clear, p ) )
						return CreateDisabledImage( partial );
				}
				
				else if ( h == true )
				{
					// Hover background falls back to the default hover image and then to the
					// default background, since the default hover images are null.
					fill = clear = GetHoverBackgroundImage() ?? GetDefaultHoverBackgroundImage() ?? GetDefaultBackgroundImage();
					return CreatePartialImage( fill, clear, p );
				}
				
				else
				{
					fill = clear = GetBackgroundImage() ?? GetDefaultBackgroundImage();
				}
				
				return CreatePartialImage( fill, clear, p );
				
				
			case StarPart.Foreground:
				
				if ( d == true )
				{
					// A foreground star shows the fill image on its filled part and the overlay
					// image on the rest.
					fill = GetForegroundImage() ?? GetDefaultForegroundImage();
					clear = GetForegroundOverlayImage() ?? GetDefaultOverlayImage();
					using ( Image partial = CreatePartialImage( fill, clear, p ) )
						return CreateDisabledImage( partial );
				}
				
				else if ( h == true )
				{
					fill = GetHoverForegroundImage() ?? GetDefaultHoverForegroundImage() ?? GetDefaultForegroundImage();
					clear = GetForegroundOverlayImage() ?? GetDefaultOverlayImage();
					return CreatePartialImage( fill, clear, p );
				}
				
				else
				{
					fill = GetForegroundImage() ?? GetDefaultForegroundImage();
					clear = GetForegroundOverlayImage() ?? GetDefaultOverlayImage();
				}
				
				return CreatePartialImage( fill, clear, p );
				
				
			default:
				// Only the two StarPart values are handled.
				throw new Exception();
		}
	}
	
	protected Image CreateDisabledImage( Image src )
	{
		// Returns a new bitmap of src's size holding a grayed rendering of it; src itself is not
		// disposed here.
		Image destination = new Bitmap( src.Width, src.Height );
		using ( Graphics gfxDest = Graphics.FromImage( destination ) )
		{
			ControlPaint.DrawImageDisabled( gfxDest, src, 0, 0, Color.Transparent );
		}
		return destination;
	}
	
	protected Image CreatePartialImage( Image fil, Image clr, float col )
	{
		// col is a percentage: the left part comes from fil and the rest from clr. Example: width
		// 16 at 50 gives iL = 8, so columns 0–7 from fil and 8–15 from clr; at 30 it gives
		// ceil(4.8) = 5 fill columns. A null clr becomes a blank bitmap, leaving the unfilled part
		// transparent.
		if ( fil == null )
			throw new ArgumentNullException();
		
		if ( clr == null )
			clr = new Bitmap( fil.Width, fil.Height );
		
		// Exactly 100 and 0 return plain copies without compositing.
		if ( col == 100f )
			return new Bitmap( fil );
		
		if ( col == 0f )
			return new Bitmap( clr );
		
		int iL = ( int )Math.Ceiling( fil.Width * col / 100 );
		int iR = fil.Width - iL;
		Image destination = new Bitmap( fil.Width, fil.Height );
		using ( Graphics g = Graphics.FromImage( destination ) )
		{
			g.DrawImageUnscaledAndClipped( fil, new Rectangle( 0, 0, iL, fil.Height ) );
			// clr is drawn over the whole rectangle but clipped to the right iR columns, so it
			// never covers the filled part.
			g.SetClip( new Rectangle( fil.Width - iR, 0, iR, clr.Height ) );
			g.DrawImageUnscaledAndClipped( clr, new Rectangle( 0, 0, clr.Width, clr.Height ) );
		}
		return destination;
	}
	
	/// <summary>
	/// Calculates the rating for the nearest <see cref="GetPrecision" /> position from an exact click and sets the rating.
	/// </summary>
	public void SetRoundedRating( float? val )
	{
		SetRoundedRating( val, false );
	}
	
	/// <summary>
	/// Calculates the rating for the nearest <see cref="GetPrecision" /> position from an exact click and sets the rating.
	/// </summary>
	public void SetRoundedRating( float? val, bool can )
	{
		if ( val == null )
		{
			SetRating( null );
			return;
		}
		
		if( can == true )
			SetRating( val.Value );
		
		// steps is one precision step, e.g. 0.5 for precision 2. Values below one step become one
		// step so a set rating never reaches zero, values above the star count are capped, and
		// values already on a step are kept.
		float steps = 1f * 100f / GetPrecision() / 100f;
		if ( val.Value == 0 || val.Value < steps )
			SetRating( steps );
		
		else if ( val > GetStarCount() )
			SetRating( GetStarCount() );
		
		else if ( val.Value % steps == 0f )
			SetRating( val );
		
		else
		{
			// Otherwise round to the nearer step, ties going up. Example with steps 0.5: 2.3 has
			// low 2.0 and high 2.5 at distances 0.3 and 0.2, so 2.5; 2.2 gives 2.0.
			float closestHigh = steps * ( float )Math.Ceiling( val.Value / steps );
			float closestLow = steps * ( float )Math.Floor( val.Value / steps );
			float distHigh = closestHigh - val.Value;
			float distLow = val.Value - closestLow;
			
			if ( closestLow <= 0f )
				SetRating( closestHigh );
			
			else if ( distLow < distHigh )
				SetRating( closestLow );
			
			else
				SetRating( closestHigh );
		}
	}
	
	/// <summary>
	/// Calculates the rating at a point of the control, rounded up to the <see cref="GetPrecision" /> step.
	/// </summary>
	protected float? GetRatingAt( Point p )
	{
		Rectangle rec = default( Rectangle );
		// Hit testing uses the slack to the right of each slot; the clear slot yields 0, which
		// callers treat as clearing.
		int? index = FindStarIndex( p, ref rec, true );
		if ( index == null )
			return null;
		
		if ( index == 0 )
			return 0f;
		
		// offset counts pixels from the slot's left edge, 1 to rec.Width, clamped so a point in
		// the gap to the right counts as a full star. Example: precision 2, width 16, offset 5 in
		// slot 3: ceil(5/16/0.5) = 1, giving 2 + 0.5 = 2.5; offset 9 gives 3.
		int offset = Math.Min( p.X, rec.Right - 1 ) - rec.X + 1;
		float steps = 1f * 100f / GetPrecision() / 100f;
		int count = ( int )Math.Ceiling( ( float )offset / ( float )rec.Width / steps );
		return index.Value - 1f + count * steps;
	}
	
	/// <summary>
	/// Sets the rating to the next greatest <see cref="GetPrecision" /> high.
	/// </summary>
	/// <returns>
	/// Returns true if the new rating is valid and the rating was set.
	/// </returns>
	public bool IncrementRating()
	{
		// An unrated control counts as 0, so the first Up sets one step.
		float prec = GetRating() ?? 0f;
		
		float steps = 1f * 100f / GetPrecision() / 100f;
		// On a step, move up one step; between steps, round up to the next. Example with 5 stars
		// and steps 0.5: 4.5 becomes 5, while 5 would become 5.5 and returns false.
		if ( prec % steps == 0f )
		{
			float val = prec + steps;
			if ( val > GetStarCount() )
				return false;
			else
			{
				SetRating( val );
				return true;
			}
		}
		
		else
		{
			float closestHigh = steps * ( float )Math.Ceiling( prec / steps );
			if ( closestHigh > GetStarCount() )
				return false;
			else
			{
				SetRating( closestHigh );
				return true;
			}
		}
	}

	/// <summary>
	/// Sets the rating to the next greatest <see cref="GetPrecision" /> low.
	/// </summary>
	/// <returns>
	/// Returns true if the new rating is valid and the rating was set.
	/// </returns>
	public bool DecrementRating()
	{
		if ( GetRating() == null )
			return false;
		float val = GetRating().Value;
		
		float steps = 1f * 100f / GetPrecision() / 100f;
		// Never reaches zero: the lowest reachable rating is one step, and clearing needs Delete
		// or SetRating(null). Example: 1.3 with steps 0.5 floors to 1.0.
		if ( val % steps == 0f )
		{
			float newVal = val - steps;
			if ( newVal <= 0f )
				return false;
			else
			{
				SetRating( newVal );
				return true;
			}
		}
		
		else
		{
			float closestLow = steps * ( float )Math.Floor( val / steps );
			if ( closestLow <= 0f )
				return false;
			else
			{
				SetRating( closestLow );
				return true;
			}
		}
	}
	
	public Rectangle GetStarBounds( int index )
	{
		// Valid indexes run from 0, the clear slot, to the star count, one more than the number of
		// stars. Each slot takes spacing plus width, so with defaults index 2 starts 40 pixels
		// after the left padding.
		if ( index < 0 || index > GetStarCount() )
			throw new IndexOutOfRangeException();
		
		int left = this.Padding.Left + index * GetSpacing() + index * GetStarSize().Width;
		int top = this.Padding.Top;
		return new Rectangle( left, top, GetStarSize().Width, GetStarSize().Height );
	}
	
	protected int? FindStarIndex( Point p, ref Rectangle rec, bool x )
	{
		// Scans slots left to right and returns the first holding p, leaving its bounds in rec, or
		// null if none does. With x set, a point up to 4 pixels right of a slot also counts,
		// covering the default 4-pixel gap.
		int i = 0;
		for( i = 0; i <= GetStarCount(); i++ )
		{
			rec = GetStarBounds( i );
			if ( rec.Contains( p ) )
				return i;
			
			else if ( x == true )
			{
				Point slack = p;
				slack.Offset( -4, 0 );
				if ( rec.Contains( slack ) )
					return i;
			}
		}
		
		return null;
	}
	#endregion
	#region - EVENT HANDLERS -
	private void __MouseDown( object sender, MouseEventArgs e )
	{
		// Only left clicks outside read-only mode act, committing the hover rating from the last
		// mouse move: the clear slot clears the rating, a star sets it, and a click over no slot
		// changes nothing.
		if ( e.Button != MouseButtons.Left )
			return;

		if ( IsReadOnly() )
			return;

		if ( GetHoverRating() != null )
		{
			if ( GetHoverRating() == 0f )
			{
				SetRating( null );
				return;
			}
			
			SetRating( GetHoverRating() );
		}
	}
	
	protected override void OnPaint( PaintEventArgs e )
	{
		base.OnPaint( e );
		
		int ptr;
		Image image;
		int xPnt;
		Image bgr;
		float mix;
		xPnt = this.Padding.Left;
		int yPnt = this.Padding.Top;
		// The clear slot is drawn grayed when disabled, with the hover image while the pointer is
		// on it, and otherwise with the normal background.
		if ( Enabled == false )
			bgr = GetStarImage( StarPart.Background, 100f, false, true );
		
		else if ( GetHoverRating() != null && GetHoverRating().Value == 0f )
			bgr = GetStarImage( StarPart.Background, 100f, true, false );
		
		else
			bgr = GetStarImage( StarPart.Background, 100f, false, false );
		
		using ( bgr )
			e.Graphics.DrawImage( bgr, new Rectangle( new Point( xPnt, yPnt ), _pctSize ) );
		for ( ptr = 0; ptr < GetStarCount(); ptr++ )
		{
			image = null;
			// Star ptr sits in slot ptr + 1, to the right of the clear slot.
			xPnt = this.Padding.Left + ( ptr + 1 ) * GetSpacing() + ( ptr + 1 ) * GetStarSize().Width;
			// While the pointer is over a slot, the hover rating is previewed instead of the
			// stored rating.
			if ( GetHoverRating() != null )
			{
				// mix is this star's filled fraction. Example: rating 2.5 gives 1 for stars 0 and
				// 1, 0.5 for star 2 and 0 from star 3 on.
				mix = Math.Max(
					0f,
					( float )Math.Min( 1, ( GetHoverRating() ?? 0f ) - ptr )
				);
				
				image = GetStarImage(
					StarPart.Foreground,
					mix * 100f,
					true,
					( Enabled == false ? true : false )
				);
			}
			
			else
			{
				mix = Math.Max(
					0f,
					( float )Math.Min( 1, ( GetRating() ?? 0f ) - ptr )
				);
				
				image = GetStarImage(
					StarPart.Foreground,
					mix * 100f,
					false,
					( Enabled == false ? true : false )
				);
			}
			
			if ( image != null )
				using ( image )
					e.Graphics.DrawImage( image, new Rectangle( new Point( xPnt, yPnt ), _pctSize ) );
		}
		
		if ( Focused )
			ControlPaint.DrawFocusRectangle( e.Graphics, this.ClientRectangle );
	}
	
	protected override void OnMouseMove( MouseEventArgs e )
	{
		// In read-only mode the hover rating is never set, so previews, tooltips and clicks stay
		// inactive.
		if ( !IsReadOnly() )
		{
			SetHoverRating( GetRatingAt( e.Location ) );
			if ( IsTooltipPending() )
			{
				__defTooltip.Hide( this );
				if ( GetHoverRating() != null )
				{
					// The clear slot shows the clear text, or a fallback string when it is null; a
					// star shows the hover value formatted for the current culture. Each tooltip
					// appears 20 pixels above the control for one second.
					if ( GetHoverRating().Value == 0f )
						__defTooltip.Show( GetClearText() ?? StringLookup.GetString( -1911955633 ), this, 0, -20, 1000 );
					
					else
						__defTooltip.Show( GetHoverRating().Value.ToString( StringLookup.GetString( -1911951803 ), Thread.CurrentThread.CurrentCulture ), this, 0, -20, 1000 );
				}
				SetTooltipPending( false );
			}
		}

		base.OnMouseMove( e );
	}
	
	protected override void OnMouseLeave( EventArgs e )
	{
		SetHoverRating( null );
		base.OnMouseLeave( e );
	}
	
	protected override bool IsInputKey( Keys keyData )
	{
		// Up and Down would otherwise count as navigation keys; the match is exact, so
		// combinations with modifier keys go to the base check.
		switch( keyData )
		{
			case Keys.Delete:
			case Keys.Up:
			case Keys.Down:
			
				return true;
		}
		return base.IsInputKey( keyData );
	}
	
	public override Size GetPreferredSize( Size prop )
	{
		// Width fits star count + 1 slots and star count gaps plus padding, and any border is
		// taken as the difference between the outer and client size, measured only once ClientSize
		// is nonempty.
		int borderWidth = 0;
		int borderHeight = 0;
		if ( !this.ClientSize.IsEmpty )
		{
			borderWidth = Math.Max( 0, this.Width - this.ClientSize.Width );
			borderHeight = Math.Max( 0, this.Height - this.ClientSize.Height );
		}
		return new Size(
			this.Padding.Horizontal + borderWidth + GetStarCount() * GetSpacing() + ( GetStarCount() + 1 ) * GetStarSize().Width,
			this.Padding.Vertical + borderHeight + GetStarSize().Height );
	}
	#endregion

	/// <summary>
	/// Selects which image set GetStarImage composes.
	/// </summary>
	public enum StarPart : int
	{
		/// <summary>
		/// For background images.
		/// </summary>
		Background,
		/// <summary>
		/// For foreground images.
		/// </summary>
		Foreground
	}
}
