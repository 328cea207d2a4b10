/*
 * A numeric filter editor: a drop-down of comparison operators, one or two value boxes and a
 * joining label in a single table row. The operator choice drives both the column layout, which
 * shows or hides the second box, and the Expression built or loaded through IExpressionEditor. Box
 * text is passed through as typed, with no parsing or range check here. Layout is rebuilt only
 * when the user commits a new selection or when code calls OnOperatorChanged itself.
 */
using System.ComponentModel;
using System.Windows.Forms;
using PrileDex.Transmute.Bookmarks.Filtering;
using System;

/// <summary>
/// Combo index maps to operator: 0 Less, 1 LessOrEqual, 2 Equal, 3 NotEqual, 4 GreaterOrEqual, 5
/// Greater, 6 BetweenInc, 7 BetweenNonInc. LoadOperators, OnOperatorChanged, BuildExpression and
/// LoadExpression all rely on this order.
/// </summary>
internal sealed class NumericFilterControl : UserControl, IExpressionEditor {
    private IContainer components;
    private TableLayoutPanel layoutPanel;
    private ComboBox operatorComboBox;
    private Label andLabel;
    private TextBox firstValueTextBox;
    private TextBox secondValueTextBox;
    public NumericFilterControl() {
        InitializeComponent();
        // LoadOperators replaces the placeholder items added by InitializeComponent, so it must
        // run after it and before any SelectedIndex is set.
        LoadOperators();
        operatorComboBox.SelectedIndex = 0;
        // Setting SelectedIndex from code does not raise SelectionChangeCommitted, so the initial
        // single-value layout is applied by calling the handler directly.
        OnOperatorChanged(this, EventArgs.Empty);
    }
    private void LoadOperators() {
        // Clearing first leaves exactly eight items, whose positions match the operator indices.
        operatorComboBox.Items.Clear();
        operatorComboBox.Items.Add(Localizer.Translate(StringLookup.GetString(-1911993200)));
        operatorComboBox.Items.Add(Localizer.Translate(StringLookup.GetString(-1911993186)));
        operatorComboBox.Items.Add(Localizer.Translate(StringLookup.GetString(-1911993212)));
        operatorComboBox.Items.Add(Localizer.Translate(StringLookup.GetString(-1911993230)));
        operatorComboBox.Items.Add(Localizer.Translate(StringLookup.GetString(-1911993224)));
        operatorComboBox.Items.Add(Localizer.Translate(StringLookup.GetString(-1911993242)));
        operatorComboBox.Items.Add(Localizer.Translate(StringLookup.GetString(-1911992720)));
        operatorComboBox.Items.Add(Localizer.Translate(StringLookup.GetString(-1911992706)));
    }
    /// <summary>
    /// Rewrites all four column styles in one suspended pass. For indices 6 and 7 the row becomes
    /// auto, 50%, auto, 50%, so both value boxes share the width around the label. For any other
    /// index the first box takes 100%. The label and second box then sit in absolute columns with
    /// no width given, which leaves them no space.
    /// </summary>
    private void OnOperatorChanged(object sender, EventArgs args) {
        layoutPanel.SuspendLayout();
        layoutPanel.ColumnStyles.Clear();
        layoutPanel.ColumnStyles.Add(new ColumnStyle(SizeType.AutoSize));
        if (operatorComboBox.SelectedIndex == 7 || operatorComboBox.SelectedIndex == 6) {
            layoutPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50));
            layoutPanel.ColumnStyles.Add(new ColumnStyle(SizeType.AutoSize));
            layoutPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50));
        } else {
            layoutPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100));
            layoutPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute));
            layoutPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute));
        }
        // ResumeLayout(true) forces an immediate relayout, so the new column sizes show at once.
        layoutPanel.ResumeLayout(true);
    }
    /// <summary>
    /// Every branch sets Number as the value kind and copies the first box's text. Only the two
    /// between operators also copy the second box. With no selection (index -1), no branch matches
    /// and a default Expression is returned. Example: index 6 with boxes "3" and "9" gives
    /// BetweenInc with values "3" and "9".
    /// </summary>
    public Expression BuildExpression() {
        Expression expression = new Expression();
        if (operatorComboBox.SelectedIndex == 0) {
            expression.RightValueKind = Expression.ValueKind.Number;
            expression.ComparisonOperator = ComparisonOperator.Less;
            expression.RightValue1 = firstValueTextBox.Text;
        } else if (operatorComboBox.SelectedIndex == 1) {
            expression.RightValueKind = Expression.ValueKind.Number;
            expression.ComparisonOperator = ComparisonOperator.LessOrEqual;
            expression.RightValue1 = firstValueTextBox.Text;
        } else if (operatorComboBox.SelectedIndex == 2) {
            expression.RightValueKind = Expression.ValueKind.Number;
            expression.ComparisonOperator = ComparisonOperator.Equal;
            expression.RightValue1 = firstValueTextBox.Text;
        } else if (operatorComboBox.SelectedIndex == 3) {
            expression.RightValueKind = Expression.ValueKind.Number;
            expression.ComparisonOperator = ComparisonOperator.NotEqual;
            expression.RightValue1 = firstValueTextBox.Text;
        } else if (operatorComboBox.SelectedIndex == 4) {
            expression.RightValueKind = Expression.ValueKind.Number;
            expression.ComparisonOperator = ComparisonOperator.GreaterOrEqual;
            expression.RightValue1 = firstValueTextBox.Text;
        } else if (operatorComboBox.SelectedIndex == 5) {
            expression.RightValueKind = Expression.ValueKind.Number;
            expression.ComparisonOperator = ComparisonOperator.Greater;
            expression.RightValue1 = firstValueTextBox.Text;
        } else if (operatorComboBox.SelectedIndex == 6) {
            expression.RightValueKind = Expression.ValueKind.Number;
            expression.ComparisonOperator = ComparisonOperator.BetweenInc;
            expression.RightValue1 = firstValueTextBox.Text;
            expression.RightValue2 = secondValueTextBox.Text;
        } else if (operatorComboBox.SelectedIndex == 7) {
            expression.RightValueKind = Expression.ValueKind.Number;
            expression.ComparisonOperator = ComparisonOperator.BetweenNonInc;
            expression.RightValue1 = firstValueTextBox.Text;
            expression.RightValue2 = secondValueTextBox.Text;
        }
        return expression;
    }
    /// <summary>
    /// Only Number expressions with one of the eight operators are applied. Anything else leaves
    /// the current selection and text unchanged. A null expression fails on the first property
    /// read.
    /// </summary>
    public void LoadExpression(Expression expression) {
        if (expression.RightValueKind == Expression.ValueKind.Number && expression.ComparisonOperator == ComparisonOperator.Less) {
            operatorComboBox.SelectedIndex = 0;
            firstValueTextBox.Text = expression.RightValue1;
            return;
        }
        if (expression.RightValueKind == Expression.ValueKind.Number && expression.ComparisonOperator == ComparisonOperator.LessOrEqual) {
            operatorComboBox.SelectedIndex = 1;
            firstValueTextBox.Text = expression.RightValue1;
            return;
        }
        if (expression.RightValueKind == Expression.ValueKind.Number && expression.ComparisonOperator == ComparisonOperator.Equal) {
            operatorComboBox.SelectedIndex = 2;
            firstValueTextBox.Text = expression.RightValue1;
            return;
        }
        if (expression.RightValueKind == Expression.ValueKind.Number && expression.ComparisonOperator == ComparisonOperator.NotEqual) {
            operatorComboBox.SelectedIndex = 3;
            firstValueTextBox.Text = expression.RightValue1;
            return;
        }
        if (expression.RightValueKind == Expression.ValueKind.Number && expression.ComparisonOperator == ComparisonOperator.GreaterOrEqual) {
            operatorComboBox.SelectedIndex = 4;
            firstValueTextBox.Text = expression.RightValue1;
            return;
        }
        if (expression.RightValueKind == Expression.ValueKind.Number && expression.ComparisonOperator == ComparisonOperator.Greater) {
            operatorComboBox.SelectedIndex = 5;
            firstValueTextBox.Text = expression.RightValue1;
            return;
        }
        if (expression.RightValueKind == Expression.ValueKind.Number && expression.ComparisonOperator == ComparisonOperator.BetweenInc) {
            operatorComboBox.SelectedIndex = 6;
            firstValueTextBox.Text = expression.RightValue1;
            secondValueTextBox.Text = expression.RightValue2;
            // The programmatic SelectedIndex change does not trigger the layout handler. Without
            // this call, the columns would keep whatever layout the previous operator left.
            OnOperatorChanged(this, EventArgs.Empty);
            return;
        }
        if (expression.RightValueKind == Expression.ValueKind.Number && expression.ComparisonOperator == ComparisonOperator.BetweenNonInc) {
            operatorComboBox.SelectedIndex = 7;
            firstValueTextBox.Text = expression.RightValue1;
            secondValueTextBox.Text = expression.RightValue2;
            OnOperatorChanged(this, EventArgs.Empty);
        }
    }
    protected override void Dispose(bool disposing) {
        // Disposes the component container only on explicit disposal and only when one exists.
        // Child controls are released by base.Dispose.
        if (disposing && components != null) {
            components.Dispose();
        }
        base.Dispose(disposing);
    }
    /// <summary>
    /// Places the combo box, first box, label and second box in columns 0 to 3 of one row and wires
    /// SelectionChangeCommitted to OnOperatorChanged. It also hooks Layout so the control's height
    /// always follows the table panel's height, leaving the width to the parent. The eight combo
    /// items added here are replaced by LoadOperators.
    /// </summary>
    private void InitializeComponent() {
        layoutPanel = new TableLayoutPanel();
        operatorComboBox = new ComboBox();
        firstValueTextBox = new TextBox();
        andLabel = new Label();
        secondValueTextBox = new TextBox();
        layoutPanel.SuspendLayout();
        SuspendLayout();
        layoutPanel.AutoSize = true;
        layoutPanel.AutoSizeMode = AutoSizeMode.GrowAndShrink;
        layoutPanel.ColumnCount = 4;
        layoutPanel.ColumnStyles.Add(new ColumnStyle());
        layoutPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50));
        layoutPanel.ColumnStyles.Add(new ColumnStyle());
        layoutPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50));
        layoutPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 20));
        layoutPanel.Controls.Add(operatorComboBox, 0, 0);
        layoutPanel.Controls.Add(firstValueTextBox, 1, 0);
        layoutPanel.Controls.Add(andLabel, 2, 0);
        layoutPanel.Controls.Add(secondValueTextBox, 3, 0);
        layoutPanel.Dock = DockStyle.Fill;
        layoutPanel.Location = new System.Drawing.Point(0, 0);
        layoutPanel.Name = StringLookup.GetString(-1911955837);
        layoutPanel.RowCount = 1;
        layoutPanel.RowStyles.Add(new RowStyle());
        layoutPanel.Size = new System.Drawing.Size(217, 21);
        layoutPanel.TabIndex = 0;
        operatorComboBox.Anchor = AnchorStyles.Left;
        operatorComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
        operatorComboBox.FormattingEnabled = true;
        operatorComboBox.Items.AddRange(new object[]{StringLookup.GetString(-1911979982), StringLookup.GetString(-1911993236), StringLookup.GetString(-1911947305), StringLookup.GetString(-1911993259), StringLookup.GetString(-1911993278), StringLookup.GetString(-1911978712), StringLookup.GetString(-1911992826), StringLookup.GetString(-1911992328)});
        operatorComboBox.Location = new System.Drawing.Point(3, 0);
        operatorComboBox.Margin = new Padding(3, 0, 3, 0);
        operatorComboBox.Name = StringLookup.GetString(-1911992601);
        operatorComboBox.Size = new System.Drawing.Size(110, 21);
        operatorComboBox.TabIndex = 0;
        operatorComboBox.SelectionChangeCommitted += OnOperatorChanged;
        firstValueTextBox.Anchor = (AnchorStyles.Left | AnchorStyles.Right);
        firstValueTextBox.Location = new System.Drawing.Point(119, 0);
        firstValueTextBox.Margin = new Padding(3, 0, 3, 0);
        firstValueTextBox.Name = StringLookup.GetString(-1911993269);
        firstValueTextBox.Size = new System.Drawing.Size(35, 20);
        firstValueTextBox.TabIndex = 1;
        andLabel.Anchor = AnchorStyles.Left;
        andLabel.AutoSize = true;
        andLabel.Location = new System.Drawing.Point(160, 4);
        andLabel.Name = StringLookup.GetString(-1911992369);
        andLabel.Size = new System.Drawing.Size(13, 13);
        andLabel.TabIndex = 2;
        andLabel.Text = StringLookup.GetString(-1911992389);
        secondValueTextBox.Anchor = (AnchorStyles.Left | AnchorStyles.Right);
        secondValueTextBox.Location = new System.Drawing.Point(179, 0);
        secondValueTextBox.Margin = new Padding(3, 0, 3, 0);
        secondValueTextBox.Name = StringLookup.GetString(-1911993286);
        secondValueTextBox.Size = new System.Drawing.Size(35, 20);
        secondValueTextBox.TabIndex = 2;
        AutoScaleDimensions = new System.Drawing.SizeF(6, 13);
        AutoScaleMode = AutoScaleMode.Font;
        AutoSize = true;
        base.AutoSizeMode = AutoSizeMode.GrowAndShrink;
        Controls.Add(layoutPanel);
        Margin = new Padding(0);
        Name = StringLookup.GetString(-1911993307);
        Size = new System.Drawing.Size(217, 21);
        base.Layout += ((object sender, LayoutEventArgs args) => {
            SetBounds(0, 0, 0, layoutPanel.Height, BoundsSpecified.Height);
        });
        layoutPanel.ResumeLayout(false);
        layoutPanel.PerformLayout();
        ResumeLayout(false);
        PerformLayout();
    }
}
