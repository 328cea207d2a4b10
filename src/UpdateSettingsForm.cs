/*
 * Shows and edits the update-check options: whether updates are checked automatically and how
 * often (daily, weekly or every 30 days). The constructor builds the controls, then Localize
 * replaces the drop-down's items, and only then does LoadSettings choose an index, so the
 * selection is made on the final items. OK writes both values back to the application settings and
 * closes; Cancel closes without saving. Drop-down index 0, 1 and 2 stand for 1, 7 and 30 days in
 * both LoadSettings and SaveSettings, so the three lists must stay in the same order.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Windows.Forms.VisualStyles;
using System.ComponentModel;

/// <summary>
/// Global options window.
/// </summary>
internal sealed class UpdateSettingsForm : System.Windows.Forms.Form {
	private System.ComponentModel.IContainer components;
	private System.Windows.Forms.TableLayoutPanel mainLayout;
	private System.Windows.Forms.TableLayoutPanel buttonLayout;
	private System.Windows.Forms.Button cancelButton;
	private System.Windows.Forms.Button okButton;
	private System.Windows.Forms.ListBox areasListBox;
	private System.Windows.Forms.Panel contentPanel;
	private System.Windows.Forms.TableLayoutPanel contentLayout;
	private System.Windows.Forms.GroupBox updatesGroupBox;
	private System.Windows.Forms.TableLayoutPanel updatesLayout;
	private System.Windows.Forms.CheckBox autoCheckBox;
	private System.Windows.Forms.ComboBox frequencyComboBox;

	public UpdateSettingsForm() {
		InitializeComponent();
		Localize();
		LoadSettings();
	}

	private void OnOkClick(object sender, System.EventArgs e)
	{
		SaveSettings();
		Close();
	}

	/// <summary>
	/// Draws an etched separator along the bottom of the content area: a dark line two pixels from
	/// the bottom and a light line on the last pixel row. When visual styles are on and define the
	/// group box element, the dark line takes that theme's border colour.
	/// </summary>
	private void OnContentLayoutPaint(object sender, System.Windows.Forms.PaintEventArgs e)
	{
		Color lineColor = Color.FromKnownColor(KnownColor.ControlDark);
		Color highlightColor = Color.FromKnownColor(KnownColor.ControlLightLight);
		if (VisualStyleRenderer.IsSupported && VisualStyleInformation.IsEnabledByUser && VisualStyleRenderer.IsElementDefined(VisualStyleElement.Button.GroupBox.Normal)) {
			VisualStyleRenderer renderer = new VisualStyleRenderer(VisualStyleElement.Button.GroupBox.Normal);
			lineColor = renderer.GetColor(ColorProperty.BorderColorHint);
		}

		using (Pen linePen = new Pen(lineColor))
		using (Pen highlightPen = new Pen(highlightColor)) {
			e.Graphics.DrawLine(linePen, 0, contentLayout.Height - 2, contentLayout.Width - 1, contentLayout.Height - 2);
			e.Graphics.DrawLine(highlightPen, 0, contentLayout.Height - 1, contentLayout.Width - 1, contentLayout.Height - 1);
		}
	}

	/// <summary>
	/// Loads the settings into the window.
	/// </summary>
	private void LoadSettings() {
		try {
			this.autoCheckBox.Checked = global::PrileDex.TransmutePlus.Properties.Settings.Default.UpdateCheckAutomatically;
		}
		catch (Exception) { }
		// Any stored frequency other than exactly 1, 7 or 30 days, for example 14 days, or a read
		// that throws, selects index 0 (daily).
		try {
			System.TimeSpan frequency = PrileDex.TransmutePlus.Properties.Settings.Default.UpdateCheckFrequency;
			if (frequency.Equals(new System.TimeSpan(1, 0, 0, 0))) {
				this.frequencyComboBox.SelectedIndex = 0;
			}
			else if (frequency.Equals(new System.TimeSpan(7, 0, 0, 0))) {
				this.frequencyComboBox.SelectedIndex = 1;
			}
			else if (frequency.Equals(new System.TimeSpan(30, 0, 0, 0))) {
				this.frequencyComboBox.SelectedIndex = 2;
			}
			else {
				this.frequencyComboBox.SelectedIndex = 0;
			}
		}
		catch (Exception) {
			this.frequencyComboBox.SelectedIndex = 0;
		}
	}

	/// <summary>
	/// Saves the settings.
	/// </summary>
	private void SaveSettings() {
		global::PrileDex.TransmutePlus.Properties.Settings.Default.UpdateCheckAutomatically = this.autoCheckBox.Checked;
		// A failure in this block skips only the frequency; the automatic flag set above is still
		// saved below.
		try {
			System.TimeSpan frequency;
			frequency = default(System.TimeSpan);
			bool try_success = false;
			if (this.frequencyComboBox.SelectedIndex == 0) {
				frequency = new System.TimeSpan(1, 0, 0, 0);
				try_success = true;
			}
			else if (this.frequencyComboBox.SelectedIndex == 1) {
				frequency = new System.TimeSpan(7, 0, 0, 0);
				try_success = true;
			}
			else if (this.frequencyComboBox.SelectedIndex == 2) {
				frequency = new System.TimeSpan(30, 0, 0, 0);
				try_success = true;
			}
			// Reached only when no item is selected; the typed text is parsed as a TimeSpan
			// instead.
			if (!try_success) {
				try_success = TimeSpan.TryParse(this.frequencyComboBox.Text, out frequency);
			}
			// Validate the TimeSpan
			if (try_success) {
				// Intervals below 12 hours are raised to 12 hours, so a parsed "01:00:00" is
				// stored as 12:00:00. If parsing failed, the stored frequency is left as it was.
				if (frequency < new System.TimeSpan(12, 0, 0)) {
					frequency = new System.TimeSpan(12, 0, 0);
				}
				global::PrileDex.TransmutePlus.Properties.Settings.Default.UpdateCheckFrequency = frequency;
			}
		}
		catch (Exception) { }
		global::PrileDex.TransmutePlus.Properties.Settings.Default.Save();
	}

	/// <summary>
	/// Localizes the window.
	/// </summary>
	private void Localize()
	{
		// The window title is a translated format string filled with the value from
		// LicenseStore.GetStoredValue().
		this.Text = string.Format(Localizer.Translate(StringLookup.GetString(-1911986198)), LicenseStore.GetStoredValue());
		this.updatesGroupBox.Text = Localizer.Translate(StringLookup.GetString(-1911986223));
		this.autoCheckBox.Text = Localizer.Translate(StringLookup.GetString(-1911986212));
		// Clearing first replaces the designer's items; the three are added in the order that
		// indexes 0, 1 and 2 stand for.
		this.frequencyComboBox.Items.Clear();
		this.frequencyComboBox.Items.Add(Localizer.Translate(StringLookup.GetString(-1911986229)));
		this.frequencyComboBox.Items.Add(Localizer.Translate(StringLookup.GetString(-1911986250)));
		this.frequencyComboBox.Items.Add(Localizer.Translate(StringLookup.GetString(-1911986243)));
		this.okButton.Text = Localizer.Translate(StringLookup.GetString(-1911948255));
		this.cancelButton.Text = Localizer.Translate(StringLookup.GetString(-1911948241));
	}

	/// <summary>
	/// Clean up any resources being used.
	/// </summary>
	protected override void Dispose( bool disposing ) {
		if ( disposing && components != null ) {
			components.Dispose();
		}
		base.Dispose( disposing );
	}

	#region Windows Form Designer generated code
	/// <summary>
	/// Required method for Designer support - do not modify
	/// the contents of this method with the code editor.
	/// </summary>
	private void InitializeComponent() {
		System.ComponentModel.ComponentResourceManager res = new System.ComponentModel.ComponentResourceManager(typeof(UpdateSettingsForm));
		this.mainLayout = new System.Windows.Forms.TableLayoutPanel();
		this.buttonLayout = new System.Windows.Forms.TableLayoutPanel();
		this.cancelButton = new System.Windows.Forms.Button();
		this.okButton = new System.Windows.Forms.Button();
		this.areasListBox = new System.Windows.Forms.ListBox();
		this.contentPanel = new System.Windows.Forms.Panel();
		this.contentLayout = new System.Windows.Forms.TableLayoutPanel();
		this.updatesGroupBox = new System.Windows.Forms.GroupBox();
		this.updatesLayout = new System.Windows.Forms.TableLayoutPanel();
		this.autoCheckBox = new System.Windows.Forms.CheckBox();
		this.frequencyComboBox = new System.Windows.Forms.ComboBox();
		this.mainLayout.SuspendLayout();
		this.buttonLayout.SuspendLayout();
		this.contentPanel.SuspendLayout();
		this.contentLayout.SuspendLayout();
		this.updatesGroupBox.SuspendLayout();
		this.updatesLayout.SuspendLayout();
		this.SuspendLayout();
		// 
		// mainLayout
		// 
		this.mainLayout.ColumnCount = 2;
		this.mainLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
		this.mainLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
		this.mainLayout.Controls.Add(this.buttonLayout, 0, 1);
		this.mainLayout.Controls.Add(this.areasListBox, 0, 0);
		this.mainLayout.Controls.Add(this.contentPanel, 1, 0);
		this.mainLayout.Dock = System.Windows.Forms.DockStyle.Fill;
		this.mainLayout.Location = new System.Drawing.Point(0, 0);
		this.mainLayout.Name = StringLookup.GetString(-1911947847);
		this.mainLayout.Padding = new System.Windows.Forms.Padding(5);
		this.mainLayout.RowCount = 2;
		this.mainLayout.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
		this.mainLayout.RowStyles.Add(new System.Windows.Forms.RowStyle());
		this.mainLayout.Size = new System.Drawing.Size(394, 318);
		this.mainLayout.TabIndex = 1;
		// 
		// buttonLayout
		// 
		this.buttonLayout.AutoSize = true;
		this.buttonLayout.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
		this.buttonLayout.ColumnCount = 3;
		this.mainLayout.SetColumnSpan(this.buttonLayout, 2);
		this.buttonLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
		this.buttonLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
		this.buttonLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
		this.buttonLayout.Controls.Add(this.cancelButton, 2, 0);
		this.buttonLayout.Controls.Add(this.okButton, 1, 0);
		this.buttonLayout.Dock = System.Windows.Forms.DockStyle.Fill;
		this.buttonLayout.Location = new System.Drawing.Point(5, 290);
		this.buttonLayout.Margin = new System.Windows.Forms.Padding(0, 6, 0, 0);
		this.buttonLayout.Name = StringLookup.GetString(-1911947860);
		this.buttonLayout.RowCount = 1;
		this.buttonLayout.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
		this.buttonLayout.Size = new System.Drawing.Size(384, 23);
		this.buttonLayout.TabIndex = 0;
		// 
		// cancelButton
		// 
		this.cancelButton.AutoSize = true;
		this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
		this.cancelButton.Location = new System.Drawing.Point(306, 0);
		this.cancelButton.Margin = new System.Windows.Forms.Padding(5, 0, 3, 0);
		this.cancelButton.Name = StringLookup.GetString(-1911947915);
		this.cancelButton.Size = new System.Drawing.Size(75, 23);
		this.cancelButton.TabIndex = 1;
		this.cancelButton.Text = StringLookup.GetString(-1911947932);
		this.cancelButton.UseVisualStyleBackColor = true;
		this.cancelButton.Click += delegate (object sender, System.EventArgs e)
		{
			this.Close();
		};
		// 
		// okButton
		// 
		this.okButton.AutoSize = true;
		this.okButton.Location = new System.Drawing.Point(223, 0);
		this.okButton.Margin = new System.Windows.Forms.Padding(5, 0, 3, 0);
		this.okButton.Name = StringLookup.GetString(-1911947903);
		this.okButton.Size = new System.Drawing.Size(75, 23);
		this.okButton.TabIndex = 0;
		this.okButton.Text = StringLookup.GetString(-1911947892);
		this.okButton.UseVisualStyleBackColor = true;
		this.okButton.Click += new System.EventHandler(this.OnOkClick);
		// 
		// areasListBox
		// 
		this.areasListBox.Dock = System.Windows.Forms.DockStyle.Fill;
		this.areasListBox.FormattingEnabled = true;
		this.areasListBox.IntegralHeight = false;
		this.areasListBox.Location = new System.Drawing.Point(8, 8);
		this.areasListBox.Name = StringLookup.GetString(-1911986264);
		this.areasListBox.Size = new System.Drawing.Size(118, 273);
		this.areasListBox.TabIndex = 0;
		this.areasListBox.Visible = false;
		// 
		// contentPanel
		// 
		this.contentPanel.Controls.Add(this.contentLayout);
		this.contentPanel.Dock = System.Windows.Forms.DockStyle.Fill;
		this.contentPanel.Location = new System.Drawing.Point(132, 8);
		this.contentPanel.Name = StringLookup.GetString(-1911986273);
		this.contentPanel.Size = new System.Drawing.Size(254, 273);
		this.contentPanel.TabIndex = 2;
		// 
		// contentLayout
		// 
		this.contentLayout.ColumnCount = 1;
		this.contentLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
		this.contentLayout.Controls.Add(this.updatesGroupBox, 0, 0);
		this.contentLayout.Dock = System.Windows.Forms.DockStyle.Fill;
		this.contentLayout.Location = new System.Drawing.Point(0, 0);
		this.contentLayout.Name = StringLookup.GetString(-1911986292);
		this.contentLayout.RowCount = 2;
		this.contentLayout.RowStyles.Add(new System.Windows.Forms.RowStyle());
		this.contentLayout.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
		this.contentLayout.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
		this.contentLayout.Size = new System.Drawing.Size(254, 273);
		this.contentLayout.TabIndex = 0;
		this.contentLayout.Paint += new System.Windows.Forms.PaintEventHandler(this.OnContentLayoutPaint);
		// 
		// updatesGroupBox
		// 
		this.updatesGroupBox.AutoSize = true;
		this.updatesGroupBox.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
		this.updatesGroupBox.Controls.Add(this.updatesLayout);
		this.updatesGroupBox.Dock = System.Windows.Forms.DockStyle.Fill;
		this.updatesGroupBox.Location = new System.Drawing.Point(3, 11);
		this.updatesGroupBox.Margin = new System.Windows.Forms.Padding(3, 11, 3, 3);
		this.updatesGroupBox.Name = StringLookup.GetString(-1911986330);
		this.updatesGroupBox.Padding = new System.Windows.Forms.Padding(8);
		this.updatesGroupBox.Size = new System.Drawing.Size(248, 83);
		this.updatesGroupBox.TabIndex = 1;
		this.updatesGroupBox.TabStop = false;
		this.updatesGroupBox.Text = StringLookup.GetString(-1911986339);
		// 
		// updatesLayout
		// 
		this.updatesLayout.AutoSize = true;
		this.updatesLayout.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
		this.updatesLayout.ColumnCount = 1;
		this.updatesLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
		this.updatesLayout.Controls.Add(this.autoCheckBox, 0, 0);
		this.updatesLayout.Controls.Add(this.frequencyComboBox, 0, 1);
		this.updatesLayout.Dock = System.Windows.Forms.DockStyle.Fill;
		this.updatesLayout.Location = new System.Drawing.Point(8, 21);
		this.updatesLayout.Name = StringLookup.GetString(-1911986378);
		this.updatesLayout.RowCount = 2;
		this.updatesLayout.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
		this.updatesLayout.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
		this.updatesLayout.Size = new System.Drawing.Size(232, 54);
		this.updatesLayout.TabIndex = 0;
		// 
		// autoCheckBox
		// 
		this.autoCheckBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
		this.autoCheckBox.AutoSize = true;
		this.autoCheckBox.Location = new System.Drawing.Point(22, 5);
		this.autoCheckBox.Margin = new System.Windows.Forms.Padding(22, 3, 3, 3);
		this.autoCheckBox.Name = StringLookup.GetString(-1911986414);
		this.autoCheckBox.Size = new System.Drawing.Size(207, 17);
		this.autoCheckBox.TabIndex = 0;
		this.autoCheckBox.Text = StringLookup.GetString(-1911986422);
		this.autoCheckBox.UseVisualStyleBackColor = true;
		this.autoCheckBox.CheckedChanged += delegate (object sender, System.EventArgs e)
		{
			this.frequencyComboBox.Enabled = this.autoCheckBox.Checked;
		};
		// 
		// frequencyComboBox
		// 
		this.frequencyComboBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
		this.frequencyComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
		this.frequencyComboBox.FormattingEnabled = true;
		this.frequencyComboBox.Items.AddRange(new object[] {
		StringLookup.GetString(-1911986963),
		StringLookup.GetString(-1911986979),
		StringLookup.GetString(-1911987022)});
		this.frequencyComboBox.Location = new System.Drawing.Point(22, 30);
		this.frequencyComboBox.Margin = new System.Windows.Forms.Padding(22, 3, 3, 3);
		this.frequencyComboBox.Name = StringLookup.GetString(-1911987040);
		this.frequencyComboBox.Size = new System.Drawing.Size(207, 21);
		this.frequencyComboBox.TabIndex = 1;
		// 
		// UpdateSettingsForm
		// 
		this.AcceptButton = this.okButton;
		this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
		this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
		this.CancelButton = this.cancelButton;
		this.ClientSize = new System.Drawing.Size(394, 318);
		this.Controls.Add(this.mainLayout);
		this.DoubleBuffered = true;
		this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
		this.Icon = ((System.Drawing.Icon)(res.GetObject(StringLookup.GetString(-1911948718))));
		this.MaximizeBox = false;
		this.MinimizeBox = false;
		this.Name = StringLookup.GetString(-1911987043);
		this.ShowInTaskbar = false;
		this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
		this.Text = StringLookup.GetString(-1911968919);
		this.mainLayout.ResumeLayout(false);
		this.mainLayout.PerformLayout();
		this.buttonLayout.ResumeLayout(false);
		this.buttonLayout.PerformLayout();
		this.contentPanel.ResumeLayout(false);
		this.contentLayout.ResumeLayout(false);
		this.contentLayout.PerformLayout();
		this.updatesGroupBox.ResumeLayout(false);
		this.updatesGroupBox.PerformLayout();
		this.updatesLayout.ResumeLayout(false);
		this.updatesLayout.PerformLayout();
		this.ResumeLayout(false);

	}
	#endregion

}
