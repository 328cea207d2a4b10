/*
 * Edits one filter expression in a single row: a drop-down picks one of twenty comparison kinds,
 * one or two text boxes hold the right-hand values, and a check box sets case sensitivity.
 * BuildExpression reads the controls into a new Expression, and LoadExpression writes one back
 * into them. Both use the same index-to-kind table, so the item order in PopulateKindList, those
 * two methods and the index thresholds in UpdateColumns must stay in step. UpdateColumns runs
 * again whenever the user commits a new kind in the drop-down.
 */
using System;
using System.Windows.Forms;
using PrileDex.Transmute.Bookmarks.Filtering;
using PrileDex.Transmute.Properties;
using Expression = PrileDex.Transmute.Bookmarks.Filtering.Expression;

sealed partial class FilterExpressionEditor : UserControl, IExpressionEditor
{
	public FilterExpressionEditor()
	{
		InitializeComponent();

		// Replaces the designer's item list with localized text. It must run before SelectedIndex
		// is set, because clearing the items also clears the selection.
		PopulateKindList();

		// A fresh editor starts on "contains string", which shows one wide value box and the case
		// check box. The explicit layout call below is still needed for the reason noted in
		// LoadExpression.
		cboKind.SelectedIndex = 0;

		UpdateColumns();
	}

	/// <summary>
	/// Item positions are the contract with BuildExpression and LoadExpression. Items 0-11 are text
	/// comparisons in positive/negative pairs, 12-17 compare a length against one value, and 18 and
	/// 19 are the two between forms.
	/// </summary>
	void PopulateKindList()
	{
		cboKind.Items.Clear();

		cboKind.Items.Add(Resources.S_Contains + @" " + Resources.SString);
		cboKind.Items.Add(Resources.S_DoesNotContain + @" " + Resources.SString);
		cboKind.Items.Add(Resources.S_Is + @" " + Resources.SString);
		cboKind.Items.Add(Resources.S_IsNot + @" " + Resources.SString);
		cboKind.Items.Add(Resources.S_Matches + @" " + Resources.SWildcardPattern);
		cboKind.Items.Add(Resources.S_DoesNotMatch + @" " + Resources.SWildcardPattern);
		cboKind.Items.Add(Resources.S_Matches + @" " + Resources.SRegularExpression);
		cboKind.Items.Add(Resources.S_DoesNotMatch + @" " + Resources.SRegularExpression);
		cboKind.Items.Add(Resources.S_StartsWith + @" " + Resources.SChar + @"(s)");
		cboKind.Items.Add(Resources.S_DoesNotStartWith + @" " + Resources.SChar + @"(s)");
		cboKind.Items.Add(Resources.S_EndsWith + @" " + Resources.SChar + @"(s)");
		cboKind.Items.Add(Resources.S_DoesNotEndWith + @" " + Resources.SChar + @"(s)");
		cboKind.Items.Add(Resources.S_Length + @" " + Resources.SLessThan);
		cboKind.Items.Add(Resources.S_Length + @" " + Resources.SLessThanOrEqualTo);
		cboKind.Items.Add(Resources.S_Length + @" " + Resources.SEqualTo);
		cboKind.Items.Add(Resources.S_Length + @" " + Resources.SNotEqualTo);
		cboKind.Items.Add(Resources.S_Length + @" " + Resources.SGreaterThanOrEqualTo);
		cboKind.Items.Add(Resources.S_Length + @" " + Resources.SGreaterThan);
		cboKind.Items.Add(Resources.S_Length + @" " + Resources.SBetweenInclusive);
		cboKind.Items.Add(Resources.S_Length + @" " + Resources.SBetween);

		// The check box caption is localized here too and replaces the designer text.
		chkCaseSensitive.Text = Resources.SCaseSensitive;
	}

	/// <summary>
	/// Hooked to the control's own Layout event by the designer. With BoundsSpecified.Height only
	/// the height argument is applied, so the control follows the auto-sized table's height while
	/// its position and width stay under the parent's control.
	/// </summary>
	void tableLayout_Layout(object sender, LayoutEventArgs e)
	{
		SetBounds(0, 0, 0, tableLayout.Height, BoundsSpecified.Height);
	}

	/// <summary>
	/// Rebuilds all five column styles from the current kind. Every branch adds exactly five
	/// styles, matching the five cells the designer fills with controls.
	/// </summary>
	void UpdateColumns()
	{
		tableLayout.SuspendLayout();
		tableLayout.ColumnStyles.Clear();

		tableLayout.ColumnStyles.Add(new ColumnStyle(SizeType.AutoSize));

		// For kinds 0-11 the first value box takes all spare width. The "and" label and the second
		// box get 0% so they collapse, and the check box column auto-sizes so it stays visible.
		if (cboKind.SelectedIndex < 12)
		{
			tableLayout.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100));
			tableLayout.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 0));
			tableLayout.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 0));
			tableLayout.ColumnStyles.Add(new ColumnStyle(SizeType.AutoSize));
		}
		else
		{
			// The between kinds split the spare width evenly between the two value boxes, with the
			// "and" label auto-sized between them. For example, 400 pixels left after the
			// auto-sized columns give each box 200.
			if (cboKind.SelectedIndex == 19 || cboKind.SelectedIndex == 18)
			{
				tableLayout.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50));
				tableLayout.ColumnStyles.Add(new ColumnStyle(SizeType.AutoSize));
				tableLayout.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50));
			}
			else
			{
				tableLayout.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100));
				tableLayout.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 0));
				tableLayout.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 0));
			}
				
			// For every length kind the case-sensitive column gets a 0% share, so the check box
			// takes no width.
			tableLayout.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 0));
		}

		// Passing true runs the pending layout immediately, so the new column widths show at once.
		tableLayout.ResumeLayout(true);
	}

	/// <summary>
	/// Maps the selected index to a value kind and an operator and copies the box texts as raw
	/// strings, with no parsing. Only the between kinds read txtValue2, so any text left there for
	/// other kinds is dropped. If no branch matches, as with index -1, the result keeps
	/// Expression's defaults except for CaseSensitive.
	/// </summary>
	public Expression BuildExpression()
	{
		var ce = new Expression();

		if (cboKind.SelectedIndex == 0)
		{
			ce.RightValueKind = Expression.ValueKind.Text;
			ce.ComparisonOperator = ComparisonOperator.Contains;
			ce.RightValue1 = txtValue1.Text;
		}
		else if (cboKind.SelectedIndex == 1)
		{
			ce.RightValueKind = Expression.ValueKind.Text;
			ce.ComparisonOperator = ComparisonOperator.NotContains;
			ce.RightValue1 = txtValue1.Text;
		}
		else if (cboKind.SelectedIndex == 2)
		{
			ce.RightValueKind = Expression.ValueKind.Text;
			ce.ComparisonOperator = ComparisonOperator.Equal;
			ce.RightValue1 = txtValue1.Text;
		}
		else if (cboKind.SelectedIndex == 3)
		{
			ce.RightValueKind = Expression.ValueKind.Text;
			ce.ComparisonOperator = ComparisonOperator.NotEqual;
			ce.RightValue1 = txtValue1.Text;
		}
		else if (cboKind.SelectedIndex == 4)
		{
			ce.RightValueKind = Expression.ValueKind.Text;
			ce.ComparisonOperator = ComparisonOperator.MatchesWildcard;
			ce.RightValue1 = txtValue1.Text;
		}
		else if (cboKind.SelectedIndex == 5)
		{
			ce.RightValueKind = Expression.ValueKind.Text;
			ce.ComparisonOperator = ComparisonOperator.NotMatchesWildcard;
			ce.RightValue1 = txtValue1.Text;
		}
		else if (cboKind.SelectedIndex == 6)
		{
			ce.RightValueKind = Expression.ValueKind.Text;
			ce.ComparisonOperator = ComparisonOperator.MatchesRegEx;
			ce.RightValue1 = txtValue1.Text;
		}
		else if (cboKind.SelectedIndex == 7)
		{
			ce.RightValueKind = Expression.ValueKind.Text;
			ce.ComparisonOperator = ComparisonOperator.NotMatchesRegEx;
			ce.RightValue1 = txtValue1.Text;
		}
		else if (cboKind.SelectedIndex == 8)
		{
			ce.RightValueKind = Expression.ValueKind.Text;
			ce.ComparisonOperator = ComparisonOperator.BeginsWith;
			ce.RightValue1 = txtValue1.Text;
		}
		else if (cboKind.SelectedIndex == 9)
		{
			ce.RightValueKind = Expression.ValueKind.Text;
			ce.ComparisonOperator = ComparisonOperator.NotBeginsWith;
			ce.RightValue1 = txtValue1.Text;
		}
		else if (cboKind.SelectedIndex == 10)
		{
			ce.RightValueKind = Expression.ValueKind.Text;
			ce.ComparisonOperator = ComparisonOperator.EndsWith;
			ce.RightValue1 = txtValue1.Text;
		}
		else if (cboKind.SelectedIndex == 11)
		{
			ce.RightValueKind = Expression.ValueKind.Text;
			ce.ComparisonOperator = ComparisonOperator.NotEndsWith;
			ce.RightValue1 = txtValue1.Text;
		}
		else if (cboKind.SelectedIndex == 12)
		{
			// From index 12 the value kind switches to TextLength. The value is still stored as
			// the unparsed box text.
			ce.RightValueKind = Expression.ValueKind.TextLength;
			ce.ComparisonOperator = ComparisonOperator.Less;
			ce.RightValue1 = txtValue1.Text;
		}
		else if (cboKind.SelectedIndex == 13)
		{
			ce.RightValueKind = Expression.ValueKind.TextLength;
			ce.ComparisonOperator = ComparisonOperator.LessOrEqual;
			ce.RightValue1 = txtValue1.Text;
		}
		else if (cboKind.SelectedIndex == 14)
		{
			// Index 14 reuses the Equal operator of index 2, and only the TextLength kind tells
			// the two apart. This is why LoadExpression tests both fields in every branch.
			ce.RightValueKind = Expression.ValueKind.TextLength;
			ce.ComparisonOperator = ComparisonOperator.Equal;
			ce.RightValue1 = txtValue1.Text;
		}
		else if (cboKind.SelectedIndex == 15)
		{
			ce.RightValueKind = Expression.ValueKind.TextLength;
			ce.ComparisonOperator = ComparisonOperator.NotEqual;
			ce.RightValue1 = txtValue1.Text;
		}
		else if (cboKind.SelectedIndex == 16)
		{
			ce.RightValueKind = Expression.ValueKind.TextLength;
			ce.ComparisonOperator = ComparisonOperator.GreaterOrEqual;
			ce.RightValue1 = txtValue1.Text;
		}
		else if (cboKind.SelectedIndex == 17)
		{
			ce.RightValueKind = Expression.ValueKind.TextLength;
			ce.ComparisonOperator = ComparisonOperator.Greater;
			ce.RightValue1 = txtValue1.Text;
		}
		else if (cboKind.SelectedIndex == 18)
		{
			ce.RightValueKind = Expression.ValueKind.TextLength;
			ce.ComparisonOperator = ComparisonOperator.BetweenInc;
			ce.RightValue1 = txtValue1.Text;
			ce.RightValue2 = txtValue2.Text;
		}
		else if (cboKind.SelectedIndex == 19)
		{
			ce.RightValueKind = Expression.ValueKind.TextLength;
			ce.ComparisonOperator = ComparisonOperator.BetweenNonInc;
			ce.RightValue1 = txtValue1.Text;
			ce.RightValue2 = txtValue2.Text;
		}

		// Case sensitivity is stored for every kind, including the length kinds whose check box
		// column is collapsed.
		ce.CaseSensitive = chkCaseSensitive.Checked;

		return ce;
	}

	/// <summary>
	/// Inverse of BuildExpression: it finds the matching kind/operator pair, selects that index and
	/// fills the boxes. An unmatched pair leaves the selection and both boxes as they were, but
	/// CaseSensitive is still applied. For kinds 0-17 txtValue2 keeps whatever text it already
	/// held.
	/// </summary>
	public void LoadExpression(Expression e)
	{
		if (e.RightValueKind == Expression.ValueKind.Text && e.ComparisonOperator == ComparisonOperator.Contains)
		{
			cboKind.SelectedIndex = 0;
			txtValue1.Text = e.RightValue1;
		}
		else if (e.RightValueKind == Expression.ValueKind.Text && e.ComparisonOperator == ComparisonOperator.NotContains)
		{
			cboKind.SelectedIndex = 1;
			txtValue1.Text = e.RightValue1;
		}
		else if (e.RightValueKind == Expression.ValueKind.Text && e.ComparisonOperator == ComparisonOperator.Equal)
		{
			cboKind.SelectedIndex = 2;
			txtValue1.Text = e.RightValue1;
		}
		else if (e.RightValueKind == Expression.ValueKind.Text && e.ComparisonOperator == ComparisonOperator.NotEqual)
		{
			cboKind.SelectedIndex = 3;
			txtValue1.Text = e.RightValue1;
		}
		else if (e.RightValueKind == Expression.ValueKind.Text && e.ComparisonOperator == ComparisonOperator.MatchesWildcard)
		{
			cboKind.SelectedIndex = 4;
			txtValue1.Text = e.RightValue1;
		}
		else if (e.RightValueKind == Expression.ValueKind.Text && e.ComparisonOperator == ComparisonOperator.NotMatchesWildcard)
		{
			cboKind.SelectedIndex = 5;
			txtValue1.Text = e.RightValue1;
		}
		else if (e.RightValueKind == Expression.ValueKind.Text && e.ComparisonOperator == ComparisonOperator.MatchesRegEx)
		{
			cboKind.SelectedIndex = 6;
			txtValue1.Text = e.RightValue1;
		}
		else if (e.RightValueKind == Expression.ValueKind.Text && e.ComparisonOperator == ComparisonOperator.NotMatchesRegEx)
		{
			cboKind.SelectedIndex = 7;
			txtValue1.Text = e.RightValue1;
		}
		else if (e.RightValueKind == Expression.ValueKind.Text && e.ComparisonOperator == ComparisonOperator.BeginsWith)
		{
			cboKind.SelectedIndex = 8;
			txtValue1.Text = e.RightValue1;
		}
		else if (e.RightValueKind == Expression.ValueKind.Text && e.ComparisonOperator == ComparisonOperator.NotBeginsWith)
		{
			cboKind.SelectedIndex = 9;
			txtValue1.Text = e.RightValue1;
		}
		else if (e.RightValueKind == Expression.ValueKind.Text && e.ComparisonOperator == ComparisonOperator.EndsWith)
		{
			cboKind.SelectedIndex = 10;
			txtValue1.Text = e.RightValue1;
		}
		else if (e.RightValueKind == Expression.ValueKind.Text && e.ComparisonOperator == ComparisonOperator.NotEndsWith)
		{
			cboKind.SelectedIndex = 11;
			txtValue1.Text = e.RightValue1;
		}
		else if (e.RightValueKind == Expression.ValueKind.TextLength && e.ComparisonOperator == ComparisonOperator.Less)
		{
			cboKind.SelectedIndex = 12;
			txtValue1.Text = e.RightValue1;
		}
		else if (e.RightValueKind == Expression.ValueKind.TextLength && e.ComparisonOperator == ComparisonOperator.LessOrEqual)
		{
			cboKind.SelectedIndex = 13;
			txtValue1.Text = e.RightValue1;
		}
		else if (e.RightValueKind == Expression.ValueKind.TextLength && e.ComparisonOperator == ComparisonOperator.Equal)
		{
			cboKind.SelectedIndex = 14;
			txtValue1.Text = e.RightValue1;
		}
		else if (e.RightValueKind == Expression.ValueKind.TextLength && e.ComparisonOperator == ComparisonOperator.NotEqual)
		{
			cboKind.SelectedIndex = 15;
			txtValue1.Text = e.RightValue1;
		}
		else if (e.RightValueKind == Expression.ValueKind.TextLength && e.ComparisonOperator == ComparisonOperator.GreaterOrEqual)
		{
			cboKind.SelectedIndex = 16;
			txtValue1.Text = e.RightValue1;
		}
		else if (e.RightValueKind == Expression.ValueKind.TextLength && e.ComparisonOperator == ComparisonOperator.Greater)
		{
			cboKind.SelectedIndex = 17;
			txtValue1.Text = e.RightValue1;
		}
		else if (e.RightValueKind == Expression.ValueKind.TextLength && e.ComparisonOperator == ComparisonOperator.BetweenInc)
		{
			// Between kinds restore both bounds. For example, RightValue1 "3" and RightValue2 "10"
			// show as 3 and 10 in the two boxes.
			cboKind.SelectedIndex = 18;
			txtValue1.Text = e.RightValue1;
			txtValue2.Text = e.RightValue2;
		}
		else if (e.RightValueKind == Expression.ValueKind.TextLength && e.ComparisonOperator == ComparisonOperator.BetweenNonInc)
		{
			cboKind.SelectedIndex = 19;
			txtValue1.Text = e.RightValue1;
			txtValue2.Text = e.RightValue2;
		}
					
		chkCaseSensitive.Checked = e.CaseSensitive;

		// Setting SelectedIndex in code does not raise SelectionChangeCommitted, so apply the layout here.
		UpdateColumns();
	}

	// overridden
	protected override void Dispose(bool disposing)
	{
		// Designer-held components are released only on an explicit dispose. When disposing is
		// false, managed objects are left alone.
		if (disposing && components != null) 
		{
			components.Dispose();
		}

		// must always call
		base.Dispose(disposing);
	}
}
