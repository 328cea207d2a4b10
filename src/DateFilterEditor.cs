using System;
using System.Windows.Forms;
using PrileDex.Transmute.Bookmarks.Filtering;

/// <summary>
/// Editor for one date/time comparison Expression. Combo index 0-7 maps to Less, LessOrEqual,
/// Equal, NotEqual, GreaterOrEqual, Greater, BetweenInc and BetweenNonInc, both in BuildExpression
/// and in LoadExpression.
/// </summary>
internal sealed class DateFilterEditor : UserControl, IExpressionEditor
{
	private System.ComponentModel.IContainer components;
	private TableLayoutPanel mainLayout;
	private ComboBox operatorComboBox;
	private TableLayoutPanel valuesLayout;
	private Label andLabel;
	private CheckBox dateCheckBox;
	private DateTimePicker fromTimePicker;
	private CheckBox timeCheckBox;
	private Button fromNowButton;
	private Button toNowButton;
	private DateTimePicker fromDatePicker;
	private DateTimePicker toDatePicker;
	private DateTimePicker toTimePicker;

	public DateFilterEditor()
	{
		InitializeComponent();
		LocalizeControls();
		operatorComboBox.SelectedIndex = 0;
		// SelectionChangeCommitted is raised only by user input, so the handler is called here by
		// hand to hide the second row for index 0.
		OperatorComboBox_SelectionChangeCommitted(this, EventArgs.Empty);
		fromDatePicker.Value = fromTimePicker.Value = toDatePicker.Value = toTimePicker.Value = DateTime.Now;
	}

	private void LocalizeControls()
	{
		// This order must match the index-to-operator mapping in BuildExpression and
		// LoadExpression. The items replace the ones added in InitializeComponent.
		int[] operatorKeys = new int[]
		{
			-1911992652, -1911992670, -1911992664, -1911992682,
			-1911992676, -1911992694, -1911992720, -1911992706
		};

		operatorComboBox.Items.Clear();
		foreach (int key in operatorKeys)
		{
			operatorComboBox.Items.Add(Localizer.Translate(StringLookup.GetString(key)));
		}

		fromNowButton.Text = Localizer.Translate(StringLookup.GetString(-1911992732));
		toNowButton.Text = Localizer.Translate(StringLookup.GetString(-1911992732));
	}

	private void OperatorComboBox_SelectionChangeCommitted(object sender, EventArgs e)
	{
		mainLayout.SuspendLayout();
		valuesLayout.SuspendLayout();

		// Only the two Between operators use the second row.
		bool isRange = operatorComboBox.SelectedIndex == 7 || operatorComboBox.SelectedIndex == 6;
		andLabel.Visible = toDatePicker.Visible = toTimePicker.Visible = toNowButton.Visible = isRange;

		valuesLayout.ResumeLayout(true);
		mainLayout.ResumeLayout(true);
	}

	private void DateCheckBox_CheckedChanged(object sender, EventArgs e)
	{
		fromDatePicker.Enabled = toDatePicker.Enabled = dateCheckBox.Checked;
		// At least one of date and time always stays checked. Clearing the last one checks the
		// other, which also raises that box's handler.
		if (!dateCheckBox.Checked && !timeCheckBox.Checked)
		{
			timeCheckBox.Checked = true;
		}
	}

	private void TimeCheckBox_CheckedChanged(object sender, EventArgs e)
	{
		fromTimePicker.Enabled = toTimePicker.Enabled = timeCheckBox.Checked;
		if (!timeCheckBox.Checked && !dateCheckBox.Checked)
		{
			dateCheckBox.Checked = true;
		}
	}

	private void FromNowButton_Click(object sender, EventArgs e)
	{
		fromDatePicker.Value = fromTimePicker.Value = DateTime.Now;
	}

	private void ToNowButton_Click(object sender, EventArgs e)
	{
		toDatePicker.Value = toTimePicker.Value = DateTime.Now;
	}

	public Expression BuildExpression()
	{
		Expression expression = new Expression();
		switch (operatorComboBox.SelectedIndex)
		{
			case 0:
				expression.ComparisonOperator = ComparisonOperator.Less;
				WriteValues(expression, false);
				break;
			case 1:
				expression.ComparisonOperator = ComparisonOperator.LessOrEqual;
				WriteValues(expression, false);
				break;
			case 2:
				expression.ComparisonOperator = ComparisonOperator.Equal;
				WriteValues(expression, false);
				break;
			case 3:
				expression.ComparisonOperator = ComparisonOperator.NotEqual;
				WriteValues(expression, false);
				break;
			case 4:
				expression.ComparisonOperator = ComparisonOperator.GreaterOrEqual;
				WriteValues(expression, false);
				break;
			case 5:
				expression.ComparisonOperator = ComparisonOperator.Greater;
				WriteValues(expression, false);
				break;
			case 6:
				expression.ComparisonOperator = ComparisonOperator.BetweenInc;
				WriteValues(expression, true);
				break;
			case 7:
				expression.ComparisonOperator = ComparisonOperator.BetweenNonInc;
				WriteValues(expression, true);
				break;
		}
		return expression;
	}

	public void LoadExpression(Expression expression)
	{
		switch (expression.ComparisonOperator)
		{
			case ComparisonOperator.Less:
				operatorComboBox.SelectedIndex = 0;
				ReadValues(expression, false);
				break;
			case ComparisonOperator.LessOrEqual:
				operatorComboBox.SelectedIndex = 1;
				ReadValues(expression, false);
				break;
			case ComparisonOperator.Equal:
				operatorComboBox.SelectedIndex = 2;
				ReadValues(expression, false);
				break;
			case ComparisonOperator.NotEqual:
				operatorComboBox.SelectedIndex = 3;
				ReadValues(expression, false);
				break;
			case ComparisonOperator.GreaterOrEqual:
				operatorComboBox.SelectedIndex = 4;
				ReadValues(expression, false);
				break;
			case ComparisonOperator.Greater:
				operatorComboBox.SelectedIndex = 5;
				ReadValues(expression, false);
				break;
			case ComparisonOperator.BetweenInc:
				operatorComboBox.SelectedIndex = 6;
				ReadValues(expression, true);
				break;
			case ComparisonOperator.BetweenNonInc:
				operatorComboBox.SelectedIndex = 7;
				ReadValues(expression, true);
				break;
		}
		OperatorComboBox_SelectionChangeCommitted(this, EventArgs.Empty);
	}

	/// <summary>
	/// Values are stored in UTC. In Date mode local midnight is converted first, so 5 March in
	/// UTC+2 is stored as 4 March 22:00. RightValue2 is set only for ranges.
	/// </summary>
	private void WriteValues(Expression expression, bool writeSecondValue)
	{
		string format = StringLookup.GetString(-1911972944);

		if (dateCheckBox.Checked && timeCheckBox.Checked)
		{
			expression.RightValueKind = Expression.ValueKind.DateAndTime;
			expression.RightValue1 = (fromDatePicker.Value.Date + fromTimePicker.Value.TimeOfDay).ToUniversalTime().ToString(format);
			if (writeSecondValue)
			{
				expression.RightValue2 = (toDatePicker.Value.Date + toTimePicker.Value.TimeOfDay).ToUniversalTime().ToString(format);
			}
		}
		else if (dateCheckBox.Checked && !timeCheckBox.Checked)
		{
			expression.RightValueKind = Expression.ValueKind.Date;
			expression.RightValue1 = fromDatePicker.Value.Date.ToUniversalTime().ToString(format);
			if (writeSecondValue)
			{
				expression.RightValue2 = toDatePicker.Value.Date.ToUniversalTime().ToString(format);
			}
		}
		else if (!dateCheckBox.Checked && timeCheckBox.Checked)
		{
			expression.RightValueKind = Expression.ValueKind.Time;
			expression.RightValue1 = fromTimePicker.Value.ToUniversalTime().ToString(format);
			if (writeSecondValue)
			{
				expression.RightValue2 = toTimePicker.Value.ToUniversalTime().ToString(format);
			}
		}
	}

	/// <summary>
	/// An unknown value kind leaves every control unchanged, and a value that fails to parse leaves
	/// its picker as it was.
	/// </summary>
	private void ReadValues(Expression expression, bool readSecondValue)
	{
		DateTimePicker fromPicker;
		DateTimePicker toPicker;

		if (expression.RightValueKind == Expression.ValueKind.DateAndTime)
		{
			dateCheckBox.Checked = true;
			timeCheckBox.Checked = true;
			fromPicker = fromDatePicker;
			toPicker = toDatePicker;
		}
		else if (expression.RightValueKind == Expression.ValueKind.Date)
		{
			dateCheckBox.Checked = true;
			timeCheckBox.Checked = false;
			fromPicker = fromDatePicker;
			toPicker = toDatePicker;
		}
		else if (expression.RightValueKind == Expression.ValueKind.Time)
		{
			// Time is checked before date is cleared. In the opposite order the date handler would
			// see both boxes clear and check date again.
			timeCheckBox.Checked = true;
			dateCheckBox.Checked = false;
			fromPicker = fromTimePicker;
			toPicker = toTimePicker;
		}
		else
		{
			return;
		}

		DateTime value;
		if (DateTime.TryParse(expression.RightValue1, out value))
		{
			fromPicker.Value = value;
			// With date and time both shown, the time picker shows the time part of the value.
			if (timeCheckBox.Checked)
			{
				fromTimePicker.Value = value;
			}
		}
		if (readSecondValue && DateTime.TryParse(expression.RightValue2, out value))
		{
			toPicker.Value = value;
			if (timeCheckBox.Checked)
			{
				toTimePicker.Value = value;
			}
		}
	}

	protected override void Dispose(bool disposing)
	{
		if (disposing && components != null)
		{
			components.Dispose();
		}
		base.Dispose(disposing);
	}

	private void InitializeComponent()
	{
		mainLayout = new TableLayoutPanel();
		operatorComboBox = new ComboBox();
		valuesLayout = new TableLayoutPanel();
		fromTimePicker = new DateTimePicker();
		andLabel = new Label();
		dateCheckBox = new CheckBox();
		timeCheckBox = new CheckBox();
		fromNowButton = new Button();
		toNowButton = new Button();
		fromDatePicker = new DateTimePicker();
		toDatePicker = new DateTimePicker();
		toTimePicker = new DateTimePicker();
		mainLayout.SuspendLayout();
		valuesLayout.SuspendLayout();
		this.SuspendLayout();
		// 
		// mainLayout
		// 
		mainLayout.AutoSize = true;
		mainLayout.AutoSizeMode = AutoSizeMode.GrowAndShrink;
		mainLayout.ColumnCount = 2;
		mainLayout.ColumnStyles.Add(new ColumnStyle());
		mainLayout.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100f));
		mainLayout.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 20f));
		mainLayout.Controls.Add(operatorComboBox, 0, 0);
		mainLayout.Controls.Add(valuesLayout, 1, 0);
		mainLayout.Dock = DockStyle.Fill;
		mainLayout.Location = new System.Drawing.Point(0, 0);
		mainLayout.Name = StringLookup.GetString(-1911955837);
		mainLayout.RowCount = 1;
		mainLayout.RowStyles.Add(new RowStyle());
		mainLayout.Size = new System.Drawing.Size(548, 52);
		mainLayout.TabIndex = 0;
		// 
		// operatorComboBox
		// 
		operatorComboBox.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
		operatorComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
		operatorComboBox.FormattingEnabled = true;
		operatorComboBox.Items.AddRange(new object[]
		{
			StringLookup.GetString(-1911992750),
			StringLookup.GetString(-1911992737),
			StringLookup.GetString(-1911992782),
			StringLookup.GetString(-1911992773),
			StringLookup.GetString(-1911992796),
			StringLookup.GetString(-1911992806),
			StringLookup.GetString(-1911992826),
			StringLookup.GetString(-1911992328)
		});
		operatorComboBox.Location = new System.Drawing.Point(3, 0);
		operatorComboBox.Margin = new Padding(3, 0, 3, 0);
		operatorComboBox.Name = StringLookup.GetString(-1911992601);
		operatorComboBox.Size = new System.Drawing.Size(110, 21);
		operatorComboBox.TabIndex = 0;
		operatorComboBox.SelectionChangeCommitted += new EventHandler(OperatorComboBox_SelectionChangeCommitted);
		// 
		// valuesLayout
		// 
		valuesLayout.AutoSize = true;
		valuesLayout.AutoSizeMode = AutoSizeMode.GrowAndShrink;
		valuesLayout.ColumnCount = 5;
		valuesLayout.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 40f));
		valuesLayout.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100f));
		valuesLayout.ColumnStyles.Add(new ColumnStyle());
		valuesLayout.ColumnStyles.Add(new ColumnStyle());
		valuesLayout.ColumnStyles.Add(new ColumnStyle());
		valuesLayout.Controls.Add(fromTimePicker, 3, 0);
		valuesLayout.Controls.Add(andLabel, 0, 1);
		valuesLayout.Controls.Add(dateCheckBox, 0, 0);
		valuesLayout.Controls.Add(timeCheckBox, 2, 0);
		valuesLayout.Controls.Add(fromNowButton, 4, 0);
		valuesLayout.Controls.Add(toNowButton, 4, 1);
		valuesLayout.Controls.Add(fromDatePicker, 1, 0);
		valuesLayout.Controls.Add(toDatePicker, 1, 1);
		valuesLayout.Controls.Add(toTimePicker, 3, 1);
		valuesLayout.Dock = DockStyle.Fill;
		valuesLayout.Location = new System.Drawing.Point(116, 0);
		valuesLayout.Margin = new Padding(0);
		valuesLayout.Name = StringLookup.GetString(-1911992342);
		valuesLayout.RowCount = 2;
		valuesLayout.RowStyles.Add(new RowStyle());
		valuesLayout.RowStyles.Add(new RowStyle());
		valuesLayout.Size = new System.Drawing.Size(432, 52);
		valuesLayout.TabIndex = 2;
		// 
		// fromTimePicker
		// 
		fromTimePicker.Anchor = AnchorStyles.Left | AnchorStyles.Right;
		fromTimePicker.Format = DateTimePickerFormat.Time;
		fromTimePicker.Location = new System.Drawing.Point(278, 1);
		fromTimePicker.Margin = new Padding(3, 0, 3, 3);
		fromTimePicker.Name = StringLookup.GetString(-1911992355);
		fromTimePicker.ShowUpDown = true;
		fromTimePicker.Size = new System.Drawing.Size(100, 20);
		fromTimePicker.TabIndex = 4;
		// 
		// andLabel
		// 
		andLabel.Anchor = AnchorStyles.Right;
		andLabel.AutoSize = true;
		andLabel.Location = new System.Drawing.Point(24, 34);
		andLabel.Margin = new Padding(3, 3, 3, 0);
		andLabel.Name = StringLookup.GetString(-1911992369);
		andLabel.Size = new System.Drawing.Size(13, 13);
		andLabel.TabIndex = 0;
		andLabel.Text = StringLookup.GetString(-1911992389);
		andLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
		// 
		// dateCheckBox
		// 
		dateCheckBox.Anchor = AnchorStyles.Right;
		dateCheckBox.AutoSize = true;
		dateCheckBox.Checked = true;
		dateCheckBox.CheckState = CheckState.Checked;
		dateCheckBox.Location = new System.Drawing.Point(22, 4);
		dateCheckBox.Margin = new Padding(3, 0, 3, 3);
		dateCheckBox.Name = StringLookup.GetString(-1911992416);
		dateCheckBox.Size = new System.Drawing.Size(15, 14);
		dateCheckBox.TabIndex = 1;
		dateCheckBox.UseVisualStyleBackColor = true;
		dateCheckBox.CheckedChanged += new EventHandler(DateCheckBox_CheckedChanged);
		// 
		// timeCheckBox
		// 
		timeCheckBox.Anchor = AnchorStyles.Right;
		timeCheckBox.AutoSize = true;
		timeCheckBox.Checked = true;
		timeCheckBox.CheckState = CheckState.Checked;
		timeCheckBox.Location = new System.Drawing.Point(257, 4);
		timeCheckBox.Margin = new Padding(11, 0, 3, 3);
		timeCheckBox.Name = StringLookup.GetString(-1911992427);
		timeCheckBox.Size = new System.Drawing.Size(15, 14);
		timeCheckBox.TabIndex = 3;
		timeCheckBox.UseVisualStyleBackColor = true;
		timeCheckBox.CheckedChanged += new EventHandler(TimeCheckBox_CheckedChanged);
		// 
		// fromNowButton
		// 
		fromNowButton.Anchor = AnchorStyles.Left;
		fromNowButton.AutoSize = true;
		fromNowButton.Location = new System.Drawing.Point(389, 0);
		fromNowButton.Margin = new Padding(8, 0, 3, 3);
		fromNowButton.Name = StringLookup.GetString(-1911992434);
		fromNowButton.Size = new System.Drawing.Size(40, 23);
		fromNowButton.TabIndex = 5;
		fromNowButton.Text = StringLookup.GetString(-1911992453);
		fromNowButton.UseVisualStyleBackColor = true;
		fromNowButton.Click += new EventHandler(FromNowButton_Click);
		// 
		// toNowButton
		// 
		toNowButton.Anchor = AnchorStyles.Left;
		toNowButton.AutoSize = true;
		toNowButton.Location = new System.Drawing.Point(389, 29);
		toNowButton.Margin = new Padding(8, 3, 3, 0);
		toNowButton.Name = StringLookup.GetString(-1911992479);
		toNowButton.Size = new System.Drawing.Size(40, 23);
		toNowButton.TabIndex = 8;
		toNowButton.Text = StringLookup.GetString(-1911992453);
		toNowButton.UseVisualStyleBackColor = true;
		toNowButton.Click += new EventHandler(ToNowButton_Click);
		// 
		// fromDatePicker
		// 
		fromDatePicker.Anchor = AnchorStyles.Left | AnchorStyles.Right;
		fromDatePicker.Location = new System.Drawing.Point(43, 1);
		fromDatePicker.Margin = new Padding(3, 0, 3, 3);
		fromDatePicker.Name = StringLookup.GetString(-1911992494);
		fromDatePicker.Size = new System.Drawing.Size(200, 20);
		fromDatePicker.TabIndex = 2;
		// 
		// toDatePicker
		// 
		toDatePicker.Anchor = AnchorStyles.Left | AnchorStyles.Right;
		toDatePicker.Location = new System.Drawing.Point(43, 30);
		toDatePicker.Margin = new Padding(3, 3, 3, 0);
		toDatePicker.Name = StringLookup.GetString(-1911992484);
		toDatePicker.Size = new System.Drawing.Size(200, 20);
		toDatePicker.TabIndex = 6;
		// 
		// toTimePicker
		// 
		toTimePicker.Anchor = AnchorStyles.Left | AnchorStyles.Right;
		toTimePicker.Format = DateTimePickerFormat.Time;
		toTimePicker.Location = new System.Drawing.Point(278, 30);
		toTimePicker.Margin = new Padding(3, 3, 3, 0);
		toTimePicker.Name = StringLookup.GetString(-1911992498);
		toTimePicker.ShowUpDown = true;
		toTimePicker.Size = new System.Drawing.Size(100, 20);
		toTimePicker.TabIndex = 7;
		// 
		// DateFilterEditor
		// 
		this.AutoScaleDimensions = new System.Drawing.SizeF(6f, 13f);
		this.AutoScaleMode = AutoScaleMode.Font;
		this.AutoSize = true;
		this.AutoSizeMode = AutoSizeMode.GrowAndShrink;
		this.Controls.Add(mainLayout);
		this.Margin = new Padding(0);
		this.Name = StringLookup.GetString(-1911992520);
		this.Size = new System.Drawing.Size(548, 52);
		this.Layout += new LayoutEventHandler((sender, e) =>
		{
			this.SetBounds(0, 0, 0, mainLayout.Height, BoundsSpecified.Height);
		});
		mainLayout.ResumeLayout(false);
		mainLayout.PerformLayout();
		valuesLayout.ResumeLayout(false);
		valuesLayout.PerformLayout();
		this.ResumeLayout(false);
		this.PerformLayout();
	}
}
