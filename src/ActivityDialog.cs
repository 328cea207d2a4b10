/*
 * Lets the user edit one activity in either a detailed panel or a simpler editor, switching
 * between them with the toggle button. The caller sets an activity and the current editor works on
 * a clone of it. Only the OK button copies the edited result back into the caller's object. The
 * chosen view is kept in a static field, so the next dialog opens in the same view.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Windows.Forms.VisualStyles;
using PrileDex.Transmute.Bookmarks.Porting;

/// <summary>
/// The dialog to edit an activity, in a simple or a detailed view.
/// </summary>
internal sealed class ActivityDialog : Form {
	/// <summary>
	/// The edit mode last used (0 for the detailed view).
	/// </summary>
	private static int editMode;

	/// <summary>
	/// The activity being edited.
	/// </summary>
	private Activity activity;

	/// <summary>
	/// The editor currently shown.
	/// </summary>
	private IActivityEditor editor;

	/// <summary>
	/// Whether the children are being validated.
	/// </summary>
	private bool validating;

	/// <summary>
	/// Whether the detailed view is shown.
	/// </summary>
	private bool showDetails;

	private IContainer components;
	private DoubleBufferedTablePanel layoutPanel;
	private TableLayoutPanel buttonPanel;
	private Button cancelButton;
	private Button okButton;
	private Button toggleButton;
	private DoubleBufferedPanel editorPanel;

	/// <summary>
	/// Initialize the ActivityDialog.
	/// </summary>
	public ActivityDialog() {
		// The order matters: the controls must exist before ApplyEditMode sets the toggle text and
		// fills the editor panel, and ApplyEditMode creates the first editor, which SetActivity
		// later reaches through GetEditor.
		InitializeComponent();
		Localize();
		ApplyEditMode();
	}

	private void Localize() {
		this.Text = string.Format(Localizer.Translate(StringLookup.GetString(-1911995168)), LicenseStore.GetStoredValue());
		okButton.Text = Localizer.Translate(StringLookup.GetString(-1911948255));
		cancelButton.Text = Localizer.Translate(StringLookup.GetString(-1911948241));
	}

	/// <summary>
	/// The mode is static, so every dialog instance shares it; ApplyEditMode treats 0 as the
	/// detailed view and any other value as the simple one.
	/// </summary>
	public static int GetEditMode() {
		return editMode;
	}

	public static void SetEditMode(int value) {
		editMode = value;
	}

	private void ApplyEditMode() {
		if (GetEditMode() == 0) {
			SetShowDetails(true);
			return;
		}
		SetShowDetails(false);
	}

	internal Activity GetActivity() {
		return activity;
	}

	/// <summary>
	/// Keeps the caller's object but gives the editor a clone, so edits made before Cancel never
	/// reach the original.
	/// </summary>
	internal void SetActivity(Activity value) {
		activity = value;
		LoadActivity(value);
	}

	internal IActivityEditor GetEditor() {
		return editor;
	}

	internal void SetEditor(IActivityEditor value) {
		editor = value;
	}

	private void LoadActivity(Activity value) {
		if (value == null) {
			ClearEditor();
			return;
		}
		GetEditor().SetActivity((Activity)value.Clone());
	}

	private void ClearEditor() {
		GetEditor().SetActivity(null);
	}

	/// <summary>
	/// A null activity is replaced by a new one; otherwise Copy overwrites the caller's own
	/// instance, so the caller sees the result without getting a new reference.
	/// </summary>
	private void OnOkClick(object sender, EventArgs e) {
		DialogResult = DialogResult.OK;
		if (activity == null)
			activity = new Activity();
		activity.Copy(GetEditor().GetActivity(true));
		Close();
	}

	private void OnCancelClick(object sender, EventArgs e) {
		DialogResult = DialogResult.Cancel;
		Close();
	}

	protected bool IsValidating() {
		return validating;
	}

	protected void SetValidating(bool value) {
		validating = value;
	}

	private void OnToggleClick(object sender, EventArgs e) {
		SetShowDetails(!IsShowingDetails());
	}

	private bool IsShowingDetails() {
		return showDetails;
	}

	/// <summary>
	/// Builds the editor for the requested view, then records it as mode 0 (detailed) or 1 (simple)
	/// for later dialogs.
	/// </summary>
	private void SetShowDetails(bool value) {
		showDetails = value;
		ShowEditor(value);
		if (IsShowingDetails()) {
			SetEditMode(0);
			return;
		}
		SetEditMode(1);
	}

	/// <summary>
	/// Each toggle creates a fresh editor, moves the activity out of the current editor into it,
	/// empties the old editor and swaps the panel's content; on the first call there is no editor
	/// yet, so the new one starts with null.
	/// </summary>
	private void ShowEditor(bool details) {
		Control control = null;
		if (details) {
			toggleButton.Text = Localizer.Translate(StringLookup.GetString(-1911995154));
			DetailEditPanel panel = new DetailEditPanel();
			panel.Dock = DockStyle.Fill;
			if (GetEditor() != null) {
				panel.SetActivity(GetEditor().GetActivity(false));
				GetEditor().SetActivity(null);
			}
			else {
				panel.SetActivity(null);
			}
			control = panel;
			SetEditor(panel);
		}
		else {
			toggleButton.Text = Localizer.Translate(StringLookup.GetString(-1911995180));
			ActivityEditor activityEditor = new ActivityEditor();
			activityEditor.Dock = DockStyle.Fill;
			if (GetEditor() != null) {
				activityEditor.SetActivity(GetEditor().GetActivity(false));
				GetEditor().SetActivity(null);
			}
			else {
				activityEditor.SetActivity(null);
			}
			control = activityEditor;
			SetEditor(activityEditor);
		}
		editorPanel.Controls.Clear();
		if (control != null)
			editorPanel.Controls.Add(control);
	}

	/// <summary>
	/// Draws a dark line with a light line under it across the top two pixels of the button panel
	/// as a separator; when visual styles are on, the dark colour follows the group box border.
	/// </summary>
	private void OnButtonPanelPaint(object sender, PaintEventArgs e) {
		Color dark = Color.FromKnownColor(KnownColor.ControlDark);
		Color light = Color.FromKnownColor(KnownColor.ControlLightLight);
		if (VisualStyleRenderer.IsSupported && VisualStyleInformation.IsEnabledByUser && VisualStyleRenderer.IsElementDefined(VisualStyleElement.Button.GroupBox.Normal)) {
			VisualStyleRenderer renderer = new VisualStyleRenderer(VisualStyleElement.Button.GroupBox.Normal);
			dark = renderer.GetColor(ColorProperty.BorderColorHint);
		}
		using (Pen darkPen = new Pen(dark)) {
			using (Pen lightPen = new Pen(light)) {
				e.Graphics.DrawLine(darkPen, 0, 0, buttonPanel.Width - 1, 0);
				e.Graphics.DrawLine(lightPen, 0, 1, buttonPanel.Width - 1, 1);
			}
		}
	}

	protected override void Dispose(bool disposing) {
		if (disposing && components != null)
			components.Dispose();
		base.Dispose(disposing);
	}

	private void InitializeComponent() {
		ComponentResourceManager resources = new ComponentResourceManager(typeof(ActivityDialog));
		layoutPanel = new DoubleBufferedTablePanel();
		buttonPanel = new TableLayoutPanel();
		toggleButton = new Button();
		cancelButton = new Button();
		okButton = new Button();
		editorPanel = new DoubleBufferedPanel();
		layoutPanel.SuspendLayout();
		buttonPanel.SuspendLayout();
		this.SuspendLayout();
		// 
		// layoutPanel
		// 
		layoutPanel.ColumnCount = 1;
		layoutPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100f));
		layoutPanel.Controls.Add(buttonPanel, 0, 1);
		layoutPanel.Controls.Add(editorPanel, 0, 0);
		layoutPanel.Dock = DockStyle.Fill;
		layoutPanel.Location = new Point(3, 3);
		layoutPanel.Name = StringLookup.GetString(-1911995198);
		layoutPanel.RowCount = 2;
		layoutPanel.RowStyles.Add(new RowStyle(SizeType.Percent, 100f));
		layoutPanel.RowStyles.Add(new RowStyle());
		layoutPanel.RowStyles.Add(new RowStyle(SizeType.Absolute, 20f));
		layoutPanel.Size = new Size(808, 368);
		layoutPanel.TabIndex = 3;
		// 
		// buttonPanel
		// 
		buttonPanel.AutoSize = true;
		buttonPanel.AutoSizeMode = AutoSizeMode.GrowAndShrink;
		buttonPanel.ColumnCount = 3;
		buttonPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100f));
		buttonPanel.ColumnStyles.Add(new ColumnStyle());
		buttonPanel.ColumnStyles.Add(new ColumnStyle());
		buttonPanel.Controls.Add(toggleButton, 0, 0);
		buttonPanel.Controls.Add(cancelButton, 2, 0);
		buttonPanel.Controls.Add(okButton, 1, 0);
		buttonPanel.Dock = DockStyle.Fill;
		buttonPanel.Location = new Point(6, 326);
		buttonPanel.Margin = new Padding(6, 2, 6, 3);
		buttonPanel.Name = StringLookup.GetString(-1911947860);
		buttonPanel.Padding = new Padding(0, 8, 0, 0);
		buttonPanel.RowCount = 1;
		buttonPanel.RowStyles.Add(new RowStyle(SizeType.Percent, 100f));
		buttonPanel.Size = new Size(796, 39);
		buttonPanel.TabIndex = 4;
		buttonPanel.Paint += new PaintEventHandler(OnButtonPanelPaint);
		// 
		// toggleButton
		// 
		toggleButton.Anchor = AnchorStyles.Left;
		toggleButton.AutoSize = true;
		toggleButton.Location = new Point(0, 12);
		toggleButton.Margin = new Padding(0, 3, 12, 3);
		toggleButton.Name = StringLookup.GetString(-1911995212);
		toggleButton.Padding = new Padding(20, 0, 20, 0);
		toggleButton.Size = new Size(130, 23);
		toggleButton.TabIndex = 2;
		toggleButton.Text = StringLookup.GetString(-1911995231);
		toggleButton.UseVisualStyleBackColor = true;
		toggleButton.Click += new EventHandler(OnToggleClick);
		// 
		// cancelButton
		// 
		cancelButton.Anchor = AnchorStyles.Right;
		cancelButton.DialogResult = DialogResult.Cancel;
		cancelButton.Location = new Point(721, 11);
		cancelButton.Margin = new Padding(12, 3, 0, 3);
		cancelButton.Name = StringLookup.GetString(-1911947915);
		cancelButton.Size = new Size(75, 25);
		cancelButton.TabIndex = 1;
		cancelButton.Text = StringLookup.GetString(-1911947932);
		cancelButton.UseVisualStyleBackColor = true;
		cancelButton.Click += new EventHandler(OnCancelClick);
		// 
		// okButton
		// 
		okButton.Anchor = AnchorStyles.Right;
		okButton.Location = new Point(634, 11);
		okButton.Margin = new Padding(12, 3, 0, 3);
		okButton.Name = StringLookup.GetString(-1911947903);
		okButton.Size = new Size(75, 25);
		okButton.TabIndex = 0;
		okButton.Text = StringLookup.GetString(-1911947892);
		okButton.UseVisualStyleBackColor = true;
		okButton.Click += new EventHandler(OnOkClick);
		// 
		// editorPanel
		// 
		editorPanel.Dock = DockStyle.Fill;
		editorPanel.Location = new Point(3, 3);
		editorPanel.Name = StringLookup.GetString(-1911995244);
		editorPanel.Size = new Size(802, 318);
		editorPanel.TabIndex = 5;
		// 
		// ActivityDialog
		// 
		this.AutoScaleDimensions = new SizeF(6f, 13f);
		this.AutoScaleMode = AutoScaleMode.Font;
		this.ClientSize = new Size(814, 374);
		this.Controls.Add(layoutPanel);
		this.DoubleBuffered = true;
		FormBorderStyle = FormBorderStyle.FixedDialog;
		Icon = (Icon)resources.GetObject(StringLookup.GetString(-1911948718));
		MaximizeBox = false;
		this.Name = StringLookup.GetString(-1911995276);
		this.Padding = new Padding(3);
		ShowInTaskbar = false;
		StartPosition = FormStartPosition.CenterParent;
		this.Text = StringLookup.GetString(-1911995283);
		layoutPanel.ResumeLayout(false);
		layoutPanel.PerformLayout();
		buttonPanel.ResumeLayout(false);
		buttonPanel.PerformLayout();
		this.ResumeLayout(false);
	}
}
