using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

/// <summary>
/// Represents a complete file or folder path browser control.
/// </summary>
[DefaultEvent("TextUpdated")]
[DefaultProperty("Text")]
sealed class FilePickerControl : UserControl {
	PickerMode _kind;
	string _title = string.Empty;
	/// <summary>
	/// The default filter text comes from the string table. SetFilter replaces it, and the value
	/// goes unchanged to the file dialogs' Filter property, which throws ArgumentException on a
	/// malformed filter string.
	/// </summary>
	string _filter = StringLookup.GetString(-1911955724);
	int _filterIndex = 0;
	string _initialDirectory = string.Empty;
	bool _validateNames = true;
	bool _overwritePrompt = true;
	bool _checkFileExists = true;
	EventHandler _fileSelected;
	EventHandler _textUpdated;
	IContainer components;
	Button _buttonBrowse;
	ComboBox _comboBoxBrowse;
	ToolTip _tooltip;
	TableLayoutPanel _tableLayoutPanel;

	/// <summary>
	/// Initializes a new instance of the FilePickerControl class.
	/// </summary>
	public FilePickerControl() {
		InitializeComponent();
	}

	/// <summary>
	/// Raises the TextUpdated event.
	/// </summary>
	/// <param name="e">An EventArgs that contains the event data.</param>
	protected void OnTextUpdated(EventArgs e) {
		// The delegate is null while no handler is attached, so the check keeps the call from
		// throwing NullReferenceException.
		if (_textUpdated != null) {
			_textUpdated(this, e);
		}
	}

	/// <summary>
	/// Raises the FileSelected event.
	/// </summary>
	/// <param name="e">An EventArgs that contains the event data.</param>
	protected void OnFileSelected(EventArgs e) {
		if (_fileSelected != null) {
			_fileSelected(this, e);
		}
	}

	/// <summary>
	/// Gets whether the control browses for a file to open, a file to save or a folder.
	/// </summary>
	public PickerMode GetPickerMode() {
		return _kind;
	}

	/// <summary>
	/// Sets whether the control browses for a file to open, a file to save or a folder.
	/// </summary>
	public void SetPickerMode(PickerMode value) {
		_kind = value;
	}

	/// <summary>
	/// Gets the OpenFileDialog or FolderBrowserDialog title or description text.
	/// </summary>
	public string GetDialogTitle() {
		return _title;
	}

	/// <summary>
	/// Sets the OpenFileDialog or FolderBrowserDialog title or description text.
	/// </summary>
	public void SetDialogTitle(string value) {
		_title = value;
	}

	/// <summary>
	/// Gets the FileDialog file filters.
	/// </summary>
	public string GetFilter() {
		return _filter;
	}

	/// <summary>
	/// Sets the FileDialog file filters.
	/// </summary>
	public void SetFilter(string value) {
		_filter = value;
	}

	/// <summary>
	/// Gets the FileDialog file filter index.
	/// </summary>
	public int GetFilterIndex() {
		return _filterIndex;
	}

	/// <summary>
	/// Sets the FileDialog file filter index.
	/// </summary>
	public void SetFilterIndex(int value) {
		_filterIndex = value;
	}

	/// <summary>
	/// Gets the OpenFileDialog or FolderBrowserDialog initial directory.
	/// </summary>
	public string GetInitialDirectory() {
		return _initialDirectory;
	}

	/// <summary>
	/// Sets the OpenFileDialog or FolderBrowserDialog initial directory.
	/// </summary>
	public void SetInitialDirectory(string value) {
		_initialDirectory = value;
	}

	/// <summary>
	/// Gets the OpenFileDialog or SaveFileDialog validation of names.
	/// </summary>
	public bool GetValidateNames() {
		return _validateNames;
	}

	/// <summary>
	/// Sets the OpenFileDialog or SaveFileDialog validation of names.
	/// </summary>
	public void SetValidateNames(bool value) {
		_validateNames = value;
	}

	/// <summary>
	/// Gets the SaveFileDialog overwrite prompt.
	/// </summary>
	public bool GetOverwritePrompt() {
		return _overwritePrompt;
	}

	/// <summary>
	/// Sets the SaveFileDialog overwrite prompt.
	/// </summary>
	public void SetOverwritePrompt(bool value) {
		_overwritePrompt = value;
	}

	/// <summary>
	/// Gets the check file exists flag.
	/// </summary>
	public bool GetCheckFileExists() {
		return _checkFileExists;
	}

	/// <summary>
	/// Sets the check file exists flag.
	/// </summary>
	public void SetCheckFileExists(bool value) {
		_checkFileExists = value;
	}

	/// <summary>
	/// Gets the Browse button image.
	/// </summary>
	public Image GetButtonImage() {
		return _buttonBrowse.Image;
	}

	/// <summary>
	/// Sets the Browse button image.
	/// </summary>
	public void SetButtonImage(Image value) {
		_buttonBrowse.Image = value;
	}

	/// <summary>
	/// Gets the Browse button tooltip.
	/// </summary>
	public string GetButtonTooltip() {
		return _tooltip.GetToolTip(_buttonBrowse);
	}

	/// <summary>
	/// Sets the Browse button tooltip.
	/// </summary>
	public void SetButtonTooltip(string value) {
		_tooltip.SetToolTip(_buttonBrowse, value);
	}

	/// <summary>
	/// Gets the path combo box.
	/// </summary>
	public ComboBox GetPathBox() {
		return _comboBoxBrowse;
	}

	/// <summary>
	/// Adds a handler that is called when a file or folder was selected by browsing.
	/// </summary>
	public void AddFileSelected(EventHandler value) {
		_fileSelected += value;
	}

	/// <summary>
	/// Removes a handler that is called when a file or folder was selected by browsing.
	/// </summary>
	public void RemoveFileSelected(EventHandler value) {
		_fileSelected -= value;
	}

	private void _buttonBrowse_Click(object sender, EventArgs e) {
		Browse();
	}

	/// <summary>
	/// Browses through dialogs for a file or folder.
	/// </summary>
	public void Browse() {
		// Each mode shows its own dialog, and any other PickerMode value shows nothing. Only the
		// save dialog receives the overwrite prompt. The folder dialog receives only the title and
		// the initial directory.
		if (_kind == PickerMode.File) {
			OpenFileDialog dlg = new OpenFileDialog();

			dlg.Title = _title;
			dlg.Filter = _filter;
			dlg.FilterIndex = _filterIndex;
			dlg.InitialDirectory = _initialDirectory;
			dlg.ValidateNames = _validateNames;
			dlg.CheckFileExists = _checkFileExists;

			if (dlg.ShowDialog() == DialogResult.OK) {
				// When the text differs, SetPath raises TextUpdated through the combo box's
				// TextChanged, so handlers see TextUpdated before FileSelected.
				SetPath(dlg.FileName);
				// The next browse starts in the folder that held the chosen file, e.g. C:\Data for
				// C:\Data\bookmarks.html.
				_initialDirectory = System.IO.Path.GetDirectoryName(dlg.FileName);

				OnFileSelected(EventArgs.Empty);
			}
		} else if (_kind == PickerMode.SaveFile) {
			SaveFileDialog dlg = new SaveFileDialog();

			dlg.Title = _title;
			dlg.Filter = _filter;
			dlg.FilterIndex = _filterIndex;
			dlg.InitialDirectory = _initialDirectory;
			dlg.ValidateNames = _validateNames;
			dlg.OverwritePrompt = _overwritePrompt;

			if (dlg.ShowDialog() == DialogResult.OK) {
				SetPath(dlg.FileName);
				_initialDirectory = System.IO.Path.GetDirectoryName(dlg.FileName);

				OnFileSelected(EventArgs.Empty);
			}
		} else if (_kind == PickerMode.Directory) {
			FolderBrowserDialog dlg = new FolderBrowserDialog();

			dlg.Description = _title;
			// The stored directory also serves as the preselected folder. After a selection it
			// becomes the chosen folder itself rather than its parent.
			dlg.SelectedPath = _initialDirectory;

			if (dlg.ShowDialog() == DialogResult.OK) {
				SetPath(dlg.SelectedPath);
				_initialDirectory = dlg.SelectedPath;

				OnFileSelected(EventArgs.Empty);
			}
		}
	}

	/// <summary>
	/// Gets the path text.
	/// </summary>
	public string GetPath() {
		return _comboBoxBrowse.Text;
	}

	/// <summary>
	/// Sets the path text.
	/// </summary>
	public void SetPath(string value) {
		_comboBoxBrowse.Text = value;
	}

	/// <summary>
	/// Adds a handler that is called when the path text changes.
	/// </summary>
	public void AddTextUpdated(EventHandler value) {
		_textUpdated += value;
	}

	/// <summary>
	/// Removes a handler that is called when the path text changes.
	/// </summary>
	public void RemoveTextUpdated(EventHandler value) {
		_textUpdated -= value;
	}

	/// <summary>
	/// Typing and programmatic SetPath both arrive here, but only when the text actually changes.
	/// </summary>
	private void _comboBoxBrowse_TextChanged(object sender, EventArgs e) {
		OnTextUpdated(e);
	}

	/// <summary>
	/// Committing a list selection raises TextUpdated here and usually again through TextChanged,
	/// so handlers should tolerate repeated calls for one change.
	/// </summary>
	private void _comboBoxBrowse_SelectionChangeCommitted(object sender, EventArgs e) {
		OnTextUpdated(e);
	}

	private void _control_DragDrop(object sender, DragEventArgs e) {
		// Only the first dropped path is taken and any others are ignored. An empty list leaves
		// the path as it is. A drop sets the text but never raises FileSelected.
		if (e.Data.GetDataPresent(DataFormats.FileDrop, false)) {
			string[] files = (string[])e.Data.GetData(DataFormats.FileDrop);

			if (files.Length > 0) {
				SetPath(files[0]);
			}
		}
	}

	private void _control_DragEnter(object sender, DragEventArgs e) {
		// Unless Effect is set, it stays None and the drop is refused, so only file lists can be
		// dropped.
		if (e.Data.GetDataPresent(DataFormats.FileDrop, false)) {
			e.Effect = DragDropEffects.All;
		}
	}

	private void _control_Layout(object sender, LayoutEventArgs e) {
		// BoundsSpecified.Height applies only the height and ignores x, y and width. This keeps
		// the control exactly as tall as its table panel, e.g. 23 pixels with the designer sizes.
		SetBounds(0, 0, 0, _tableLayoutPanel.Height, BoundsSpecified.Height);
	}

	/// <summary>
	/// Releases the unmanaged resources used by the control and optionally
	/// releases the managed resources.
	/// </summary>
	/// <param name="disposing">true to release both managed and unmanaged resources;
	/// false to release only unmanaged resources.</param>
	protected override void Dispose(bool disposing) {
		// components owns the tooltip created in InitializeComponent, so disposing it releases the
		// tooltip as well.
		if (disposing && (components != null)) {
			components.Dispose();
		}

		base.Dispose(disposing);
	}

	private void InitializeComponent() {
		components = new Container();
		ComponentResourceManager resources = new ComponentResourceManager(typeof(FilePickerControl));
		_comboBoxBrowse = new ComboBox();
		_buttonBrowse = new Button();
		_tooltip = new ToolTip(components);
		_tableLayoutPanel = new TableLayoutPanel();
		_tableLayoutPanel.SuspendLayout();
		SuspendLayout();

		_comboBoxBrowse.Anchor = AnchorStyles.Left | AnchorStyles.Right;
		_comboBoxBrowse.FormattingEnabled = true;
		_comboBoxBrowse.Location = new Point(0, 1);
		_comboBoxBrowse.Margin = new Padding(0);
		_comboBoxBrowse.Name = StringLookup.GetString(-1911955758);
		_comboBoxBrowse.Size = new Size(479, 21);
		_comboBoxBrowse.TabIndex = 1;
		_comboBoxBrowse.SelectionChangeCommitted += new EventHandler(_comboBoxBrowse_SelectionChangeCommitted);
		_comboBoxBrowse.TextChanged += new EventHandler(_comboBoxBrowse_TextChanged);

		_buttonBrowse.Anchor = AnchorStyles.Right;
		_buttonBrowse.FlatAppearance.BorderColor = SystemColors.ControlDark;
		_buttonBrowse.Image = (Image)resources.GetObject(StringLookup.GetString(-1911955770));
		_buttonBrowse.Location = new Point(485, 0);
		_buttonBrowse.Margin = new Padding(6, 0, 0, 0);
		_buttonBrowse.Name = StringLookup.GetString(-1911955779);
		_buttonBrowse.Size = new Size(26, 23);
		_buttonBrowse.TabIndex = 1;
		_tooltip.SetToolTip(_buttonBrowse, StringLookup.GetString(-1911955818));
		_buttonBrowse.UseVisualStyleBackColor = true;
		_buttonBrowse.Click += new EventHandler(_buttonBrowse_Click);

		_tableLayoutPanel.AutoSize = true;
		_tableLayoutPanel.AutoSizeMode = AutoSizeMode.GrowAndShrink;
		_tableLayoutPanel.ColumnCount = 2;
		_tableLayoutPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
		_tableLayoutPanel.ColumnStyles.Add(new ColumnStyle());
		_tableLayoutPanel.Controls.Add(_comboBoxBrowse, 0, 0);
		_tableLayoutPanel.Controls.Add(_buttonBrowse, 1, 0);
		_tableLayoutPanel.Dock = DockStyle.Fill;
		_tableLayoutPanel.Location = new Point(0, 0);
		_tableLayoutPanel.Margin = new Padding(0);
		_tableLayoutPanel.Name = StringLookup.GetString(-1911955837);
		_tableLayoutPanel.RowCount = 2;
		_tableLayoutPanel.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
		_tableLayoutPanel.RowStyles.Add(new RowStyle());
		_tableLayoutPanel.Size = new Size(511, 23);
		_tableLayoutPanel.TabIndex = 3;

		AllowDrop = true;
		AutoScaleDimensions = new SizeF(6F, 13F);
		AutoScaleMode = AutoScaleMode.Font;
		AutoSizeMode = AutoSizeMode.GrowAndShrink;
		Controls.Add(_tableLayoutPanel);
		DoubleBuffered = true;
		Name = StringLookup.GetString(-1911955853);
		Size = new Size(511, 23);
		Layout += new LayoutEventHandler(_control_Layout);
		DragDrop += new DragEventHandler(_control_DragDrop);
		DragEnter += new DragEventHandler(_control_DragEnter);
		_tableLayoutPanel.ResumeLayout(false);
		ResumeLayout(false);
		PerformLayout();
	}
}
