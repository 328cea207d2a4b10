/*
 * A button that shows an attached ContextMenuStrip below itself and displays the text and image of
 * the item last picked from it. Clicking it or pressing Down opens the menu, while Page Up, Page
 * Down, Home and End step through the menu's top-level items without opening it. A static field
 * remembers which button last opened a menu, so when several buttons share one strip only that
 * button reacts to its ItemClicked. Every selection goes through SetSelectedItem, which raises
 * SelectedItemChanged only when the item differs and raises the pressed event on every accepted
 * call.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;

[DefaultEvent("SelectedItemChanged")]
[DefaultProperty("Text")]
internal sealed class DropDownButton : Button {
	#region Static Fields
	/// <summary>
	/// Shared by all instances. ShowDropDown sets it and OnContextMenuStrip_ItemClicked compares
	/// against it, so a click in a strip shared by several buttons updates only the button that
	/// opened it.
	/// </summary>
	private static DropDownButton selectedControl = null;
	#endregion
	#region Private Instance Fields
	private ContextMenuStrip mContextMenuStrip = null;
	private ToolStripItem mSelectedItem = null;
	/// <summary>
	/// When false, an exception from a SelectedItemChanged or pressed handler is rethrown and later
	/// handlers do not run. When true, it is swallowed and the remaining handlers are still called.
	/// </summary>
	private bool catchSelectedItemChangedEventHandlerExceptions = false;
	/// <summary>
	/// Backing delegates for the two events, changed only through the Add and Remove methods below.
	/// </summary>
	private EventHandler SelectedItemChangedEvent = null;
	private EventHandler PressedEvent = null;
	#endregion
	#region Constructors
	public DropDownButton() {}
	static DropDownButton() {}
	#endregion
	#region Private Instance Methods
	private static DropDownButton GetSelectedControl() {
		return selectedControl;
	}
	private static void SetSelectedControl(DropDownButton ME) {
		selectedControl = ME;
	}
	#endregion
	#region Public Instance Methods
	public ContextMenuStrip GetDropDownMenu() {
		return mContextMenuStrip;
	}
	public void SetDropDownMenu(ContextMenuStrip p_ContextMenuStrip) {
		// Passing the strip already attached does nothing, so the click handler is never
		// subscribed twice.
		if (mContextMenuStrip != p_ContextMenuStrip) {
			// The old strip is unsubscribed and the selection is cleared, because the selected
			// item belongs to the old strip. Clearing raises SelectedItemChanged if something was
			// selected, and always raises the pressed event.
			if (mContextMenuStrip != null) {
				mContextMenuStrip.ItemClicked -= new ToolStripItemClickedEventHandler(OnContextMenuStrip_ItemClicked);
				SetSelectedItem(null);
			}
			if (p_ContextMenuStrip != null) {
				p_ContextMenuStrip.ItemClicked += new ToolStripItemClickedEventHandler(OnContextMenuStrip_ItemClicked);
			}
			mContextMenuStrip = p_ContextMenuStrip;
		}
	}
	public ToolStripItem GetSelectedItem() {
		return mSelectedItem;
	}
	/// <summary>
	/// A non-null item must be among the menu's top-level Items, otherwise an exception is thrown
	/// and nothing changes. Null clears the text and image. Choosing the same item again raises
	/// only the pressed event, because the change check compares references.
	/// </summary>
	public void SetSelectedItem(ToolStripItem p_ToolStripItem) {
		ToolStripItem oldSelectedItem = mSelectedItem;
		if (p_ToolStripItem != null) {
			if (GetDropDownMenu() != null && GetDropDownMenu().Items.Contains(p_ToolStripItem)) {
				Text = p_ToolStripItem.Text;
				Image = p_ToolStripItem.Image;
				mSelectedItem = p_ToolStripItem;
				if (p_ToolStripItem != oldSelectedItem) {
					OnSelectedItemChanged(this);
				}
				OnPressed(this);
			}
			else {
				throw new Exception(StringLookup.GetString(-1911959223));
			}
		}
		else {
			Text = string.Empty;
			Image = null;
			mSelectedItem = p_ToolStripItem;
			if (p_ToolStripItem != oldSelectedItem) {
				OnSelectedItemChanged(this);
			}
			OnPressed(this);
		}
	}
	/// <summary>
	/// Returns the flag that the two raise methods read; true means handler exceptions are caught.
	/// </summary>
	protected bool GetThrowOnHandlerError() {
		return catchSelectedItemChangedEventHandlerExceptions;
	}
	protected void SetThrowOnHandlerError(bool p_CatchExceptions) {
		catchSelectedItemChangedEventHandlerExceptions = p_CatchExceptions;
	}
	private void OnContextMenuStrip_ItemClicked(object sender, ToolStripItemClickedEventArgs e) {
		// Only the button that last opened a menu acts, so other buttons subscribed to the same
		// strip ignore the click.
		if (DropDownButton.GetSelectedControl() == this) {
			SetSelectedItem(e.ClickedItem);
		}
	}
	protected override void OnCreateControl() {
		base.OnCreateControl();
		ConfigureAppearance();
	}
	protected override void OnPaint(PaintEventArgs e) {
		base.OnPaint(e);
		Rectangle lv_Rectangle = ClientRectangle;
		// The arrow takes the rightmost 14 pixels over the full height; for a 75x23 button that is
		// x 61 to 75. It is drawn only when a menu is attached, on top of the normal button
		// painting.
		Rectangle lv_DropDownArrowRectangle = new Rectangle(lv_Rectangle.Right - 14, 0, 14, lv_Rectangle.Height);
		if (GetDropDownMenu() != null) {
			PaintDropDownArrow(e.Graphics, lv_DropDownArrowRectangle);
		}
	}
	protected override void OnClick(EventArgs e) {
		base.OnClick(e);
		ShowDropDown();
	}
	protected override void OnKeyDown(KeyEventArgs e) {
		base.OnKeyDown(e);
		// Prior and Next are Page Up and Page Down. Any other key keeps the default button
		// behaviour.
		if (e.KeyCode == Keys.Down) {
			ShowDropDown();
		}
		else if (e.KeyCode == Keys.Prior) {
			SelectPrevious();
		}
		else if (e.KeyCode == Keys.Next) {
			SelectNext();
		}
		else if (e.KeyCode == Keys.Home) {
			SelectFirst();
		}
		else if (e.KeyCode == Keys.End) {
			SelectLast();
		}
	}
	public void AddSelectedItemChanged(EventHandler p_SelectedItemChangedEventHandler) {
		EventHandler lv_OldValue;
		EventHandler lv_NewValue;
		// Lock-free subscribe: it reads the current delegate, builds the combined one, and retries
		// if another thread replaced the field in between, so no subscription is lost.
		do {
			lv_OldValue = SelectedItemChangedEvent;
			lv_NewValue = (EventHandler) Delegate.Combine(lv_OldValue, p_SelectedItemChangedEventHandler);
		}
		while (System.Threading.Interlocked.CompareExchange<EventHandler>(ref SelectedItemChangedEvent, lv_NewValue, lv_OldValue) != lv_OldValue);
	}
	public void RemoveSelectedItemChanged(EventHandler p_SelectedItemChangedEventHandler) {
		EventHandler lv_OldValue;
		EventHandler lv_NewValue;
		do {
			lv_OldValue = SelectedItemChangedEvent;
			// Delegate.Remove yields null once the last handler is gone, which makes the raise
			// method skip its loop.
			lv_NewValue = (EventHandler) Delegate.Remove(lv_OldValue, p_SelectedItemChangedEventHandler);
		}
		while (System.Threading.Interlocked.CompareExchange<EventHandler>(ref SelectedItemChangedEvent, lv_NewValue, lv_OldValue) != lv_OldValue);
	}
	private void OnSelectedItemChanged(object e) {
		if (SelectedItemChangedEvent != null) {
			// Handlers are invoked one at a time from the invocation list, so that when exceptions
			// are caught a failing handler does not stop the ones after it. The sender is always
			// this button, with empty args.
			foreach (EventHandler lv_SelectedItemChangedEventHandler in SelectedItemChangedEvent.GetInvocationList()) {
				try {
					lv_SelectedItemChangedEventHandler(this, EventArgs.Empty);
				}
				catch {
					if (!GetThrowOnHandlerError()) {
						throw; // Just rethrow the exception from this event handler
					}
				}
			}
		}
	}
	public void AddSelectionUpdated(EventHandler p_PressedEventHandler) {
		EventHandler lv_OldValue;
		EventHandler lv_NewValue;
		do {
			lv_OldValue = PressedEvent;
			lv_NewValue = (EventHandler) Delegate.Combine(lv_OldValue, p_PressedEventHandler);
		}
		while (System.Threading.Interlocked.CompareExchange<EventHandler>(ref PressedEvent, lv_NewValue, lv_OldValue) != lv_OldValue);
	}
	public void RemoveSelectionUpdated(EventHandler p_PressedEventHandler) {
		EventHandler lv_OldValue;
		EventHandler lv_NewValue;
		do {
			lv_OldValue = PressedEvent;
			lv_NewValue = (EventHandler) Delegate.Remove(lv_OldValue, p_PressedEventHandler);
		}
		while (System.Threading.Interlocked.CompareExchange<EventHandler>(ref PressedEvent, lv_NewValue, lv_OldValue) != lv_OldValue);
	}
	private void OnPressed(object e) {
		if (PressedEvent != null) {
			// Same per-handler invocation and exception rule as OnSelectedItemChanged.
			foreach (EventHandler lv_PressedEventHandler in PressedEvent.GetInvocationList()) {
				try {
					lv_PressedEventHandler(this, EventArgs.Empty);
				}
				catch {
					if (!GetThrowOnHandlerError()) {
						throw; // Just rethrow the exception from this event handler
					}
				}
			}
		}
	}
	#endregion
	#region Protected Instance Methods
	protected void ConfigureAppearance() {
		ImageAlign = ContentAlignment.MiddleLeft;
		TextAlign = ContentAlignment.MiddleLeft;
		TextImageRelation = TextImageRelation.ImageBeforeText;
		Padding = new Padding(3);
	}
	protected void ShowDropDown() {
		// The button is recorded before the strip is shown, and even when there is no menu, so an
		// item click from the shown strip is routed to this button.
		DropDownButton.SetSelectedControl(this);
		if (GetDropDownMenu() != null) {
			// The point (0, Height) in button coordinates puts the menu's top-left corner at the
			// button's bottom-left corner.
			GetDropDownMenu().Show(this, new Point(0, Height), ToolStripDropDownDirection.BelowRight);
		}
	}
	protected void SelectPrevious() {
		if (GetDropDownMenu() != null) {
			// With nothing selected, the first item is chosen rather than stepping back.
			if (GetSelectedItem() == null) {
				if (GetDropDownMenu().Items.Count > 0) {
					SetSelectedItem(GetDropDownMenu().Items[0]);
				}
			}
			else if (GetDropDownMenu().Items.Contains(GetSelectedItem())) {
				int lv_SelectedItemIndex = GetDropDownMenu().Items.IndexOf(GetSelectedItem());
				// At index 0 the selection stays, with no wrap-around. If the selected item is no
				// longer in the menu, nothing happens.
				if (lv_SelectedItemIndex - 1 >= 0) {
					SetSelectedItem(GetDropDownMenu().Items[lv_SelectedItemIndex - 1]);
				}
			}
		}
	}
	protected void SelectNext() {
		if (GetDropDownMenu() != null) {
			if (GetSelectedItem() == null) {
				if (GetDropDownMenu().Items.Count > 0) {
					SetSelectedItem(GetDropDownMenu().Items[0]);
				}
			}
			else if (GetDropDownMenu().Items.Contains(GetSelectedItem())) {
				int lv_SelectedItemIndex = GetDropDownMenu().Items.IndexOf(GetSelectedItem());
				// The selection stops at the last item. With 3 items at index 2, the test 3 > 3
				// fails and the selection stays.
				if (GetDropDownMenu().Items.Count > lv_SelectedItemIndex + 1) {
					SetSelectedItem(GetDropDownMenu().Items[lv_SelectedItemIndex + 1]);
				}
			}
		}
	}
	protected void SelectFirst() {
		if (GetDropDownMenu() != null) {
			if (GetDropDownMenu().Items.Count > 0) {
				SetSelectedItem(GetDropDownMenu().Items[0]);
			}
		}
	}
	protected void SelectLast() {
		if (GetDropDownMenu() != null) {
			if (GetDropDownMenu().Items.Count > 0) {
				SetSelectedItem(GetDropDownMenu().Items[GetDropDownMenu().Items.Count - 1]);
			}
		}
	}
	private void PaintDropDownArrow(Graphics g, Rectangle r) {
		// Integer centre of the rectangle, with X moved right by 1 for an odd width. For a 14x23
		// strip starting at x 61, the centre is (68, 11), and X is unchanged because 14 % 2 is 0.
		Point lv_Point = new Point(Convert.ToInt32(r.Left + r.Width / 2), Convert.ToInt32(r.Top + r.Height / 2));
		lv_Point.X += r.Width % 2;
		// A downward triangle 5 pixels wide at the top and 3 high. For centre (68, 11) the points
		// are (66,10), (71,10) and (68,13).
		Point[] lv_Pointers = new Point[] {
			new Point(lv_Point.X - 2, lv_Point.Y - 1),
			new Point(lv_Point.X + 3, lv_Point.Y - 1),
			new Point(lv_Point.X, lv_Point.Y + 2)
		};
		// The arrow is greyed with the shadow colour when the button is disabled.
		if (Enabled) {
			g.FillPolygon(SystemBrushes.ControlText, lv_Pointers);
		}
		else {
			g.FillPolygon(SystemBrushes.ButtonShadow, lv_Pointers);
		}
	}
	#endregion
}
