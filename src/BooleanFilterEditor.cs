/*
 * A WinForms control that edits a boolean filter condition with a two-entry drop-down and converts
 * between that selection and an Expression. BuildExpression produces an Equal comparison against
 * the true or false string. LoadExpression maps both Equal and NotEqual back onto the two entries,
 * so NotEqual False is shown as True.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using PrileDex.Transmute.Bookmarks.Filtering;

// Boolean filter content
sealed class BooleanFilterEditor : UserControl, IExpressionEditor
{
	private IContainer components;
	private TableLayoutPanel tableLayoutPanel;
	private ComboBox comboBoxLabelValueComparisonKind;

	public BooleanFilterEditor()
	{
		// InitializeComponent adds the designer items True and False. They are cleared and
		// replaced by localized labels, which keeps index 0 as true and index 1 as false, the
		// order both conversion methods rely on.
		InitializeComponent();

		comboBoxLabelValueComparisonKind.Items.Clear();
		comboBoxLabelValueComparisonKind.Items.Add(Localizer.Translate("engineFilterBooleanTrueLabel"));
		comboBoxLabelValueComparisonKind.Items.Add(Localizer.Translate("engineFilterBooleanFalseLabel"));

		comboBoxLabelValueComparisonKind.SelectedIndex = 0;
	}

	public Expression BuildExpression()
	{
		var result = new Expression();
		result.RightValueKind = Expression.ValueKind.Boolean;

		//0: Equal / True
		//1: Equal / False
		if (this.comboBoxLabelValueComparisonKind.SelectedIndex == 0)
		{
			result.ComparisonOperator = ComparisonOperator.Equal;
			result.RightValue1 = bool.TrueString;
		}
		else if (this.comboBoxLabelValueComparisonKind.SelectedIndex == 1)
		{
			result.ComparisonOperator = ComparisonOperator.Equal;
			result.RightValue1 = bool.FalseString;
		}

		return result;
	}

	/// <summary>
	/// The argument's RightValueKind is overwritten in place. Any value other than False, compared
	/// case-insensitively, counts as true; for example, NotEqual with True selects index 1.
	/// Operators other than Equal and NotEqual leave the current selection unchanged.
	/// </summary>
	public void LoadExpression(Expression expression)
	{
		expression.RightValueKind = Expression.ValueKind.Boolean;

		//0: Equal / True
		//1: Equal / False
		if (expression.ComparisonOperator == ComparisonOperator.Equal)
		{
			if (expression.RightValue1.Equals(bool.FalseString, StringComparison.InvariantCultureIgnoreCase))
				this.comboBoxLabelValueComparisonKind.SelectedIndex = 1;
			else
				this.comboBoxLabelValueComparisonKind.SelectedIndex = 0;
		}
		else if (expression.ComparisonOperator == ComparisonOperator.NotEqual)
		{
			if (expression.RightValue1.Equals(bool.FalseString, StringComparison.InvariantCultureIgnoreCase))
				this.comboBoxLabelValueComparisonKind.SelectedIndex = 0;
			else
				this.comboBoxLabelValueComparisonKind.SelectedIndex = 1;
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

	/// <summary>
	/// The Layout handler sets the control's height to the table panel's height, so the auto-sized
	/// editor stays exactly one row tall.
	/// </summary>
	private void InitializeComponent()
	{
		this.tableLayoutPanel = new TableLayoutPanel();
		this.comboBoxLabelValueComparisonKind = new ComboBox();
		this.tableLayoutPanel.SuspendLayout();
		this.SuspendLayout();
		// 
		// tableLayoutPanel
		// 
		this.tableLayoutPanel.AutoSize = true;
		this.tableLayoutPanel.AutoSizeMode = AutoSizeMode.GrowAndShrink;
		this.tableLayoutPanel.ColumnCount = 1;
		this.tableLayoutPanel.ColumnStyles.Add(new ColumnStyle());
		this.tableLayoutPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 20F));
		this.tableLayoutPanel.Controls.Add(this.comboBoxLabelValueComparisonKind, 0, 0);
		this.tableLayoutPanel.Dock = DockStyle.Fill;
		this.tableLayoutPanel.Location = new Point(0, 0);
		this.tableLayoutPanel.Name = "tableLayoutPanel";
		this.tableLayoutPanel.RowCount = 1;
		this.tableLayoutPanel.RowStyles.Add(new RowStyle());
		this.tableLayoutPanel.Size = new Size(116, 21);
		this.tableLayoutPanel.TabIndex = 0;
		// 
		// comboBoxLabelValueComparisonKind
		// 
		this.comboBoxLabelValueComparisonKind.Anchor = AnchorStyles.Left;
		this.comboBoxLabelValueComparisonKind.DropDownStyle = ComboBoxStyle.DropDownList;
		this.comboBoxLabelValueComparisonKind.FormattingEnabled = true;
		this.comboBoxLabelValueComparisonKind.Items.AddRange(new object[] {
        "True",
        "False"});
		this.comboBoxLabelValueComparisonKind.Location = new Point(3, 0);
		this.comboBoxLabelValueComparisonKind.Margin = new Padding(3, 0, 3, 0);
		this.comboBoxLabelValueComparisonKind.Name = "comboBoxLabelValueComparisonKind";
		this.comboBoxLabelValueComparisonKind.Size = new Size(110, 21);
		this.comboBoxLabelValueComparisonKind.TabIndex = 1;
		//
		// Root
		// 
		this.AutoScaleDimensions = new SizeF(6F, 13F);
		this.AutoScaleMode = AutoScaleMode.Font;
		this.AutoSize = true;
		this.AutoSizeMode = AutoSizeMode.GrowAndShrink;
		this.Controls.Add(this.tableLayoutPanel);
		this.Margin = new Padding(0);
		this.Name = "Root";
		this.Size = new Size(116, 21);
		this.Layout += delegate
		{
			this.SetBounds(0, 0, 0, this.tableLayoutPanel.Height, BoundsSpecified.Height);
		};
		this.tableLayoutPanel.ResumeLayout(false);
		this.ResumeLayout(false);
		this.PerformLayout();

	}

}
