/*
 * Edits one filter condition as a single row: a clickable icon for the item kind, a sorted
 * drop-down of property descriptors from ConverterRegistry, and an editor chosen by the selected
 * property's value type. Changing the selection swaps the editor in the row's third column, and
 * BuildExpression merges that editor's result with the kind and the property's label.
 */
using PrileDex.Transmute.Bookmarks.Filtering;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using ItemKind = PrileDex.Transmute.Bookmarks.Filtering.Expression.ItemKind;

internal sealed class FilterRowControl : UserControl
{
    public ItemKind Kind;
    private IExpressionEditor editor;
    private IContainer components;

    private TableLayoutPanel layoutPanel;
    private PictureBox kindPictureBox;
    private ComboBox propertyComboBox;
    private ToolTip toolTip;

    public FilterRowControl() : this((Expression) null)
    {
    }

    /// <summary>
    /// Setting SelectedItem raises SelectedIndexChanged, which creates the editor, so
    /// LoadExpression runs on that new editor. If several labels match LeftValue the last one wins;
    /// if none match, the first item is selected and the expression is not loaded.
    /// </summary>
    public FilterRowControl(Expression expression)
    {
        this.InitializeComponent();
        if (expression != null)
            this.SetKind(expression.Scope);
        else
            this.SetKind(ItemKind.Bookmark);
        IPropertyDescriptor selected = null;
        foreach (IPropertyDescriptor descriptor in ConverterRegistry.GetInstance().GetConverters().Values)
        {
            this.propertyComboBox.Items.Add((object) descriptor);
            if (expression != null && descriptor.Label().Equals(expression.LeftValue))
                selected = descriptor;
        }
        if (selected != null)
        {
            this.propertyComboBox.SelectedItem = (object) selected;
            if (this.editor == null)
                return;
            this.editor.LoadExpression(expression);
        }
        else
        {
            if (this.propertyComboBox.Items.Count <= 0)
                return;
            this.propertyComboBox.SelectedIndex = 0;
        }
    }

    public ItemKind GetKind()
    {
      return this.Kind;
    }

    /// <summary>
    /// Kinds outside the four cases keep the previous icon and tooltip.
    /// </summary>
    public void SetKind(ItemKind itemKind)
    {
      this.Kind = itemKind;
      switch (this.Kind)
      {
        case ItemKind.All:
          this.kindPictureBox.Image = (Image) IconResources2.GetAllIcon();
          this.toolTip.SetToolTip((Control) this.kindPictureBox, Localizer.Translate(StringLookup.GetString(-1911992545)));
          break;
        case ItemKind.Folder:
          this.kindPictureBox.Image = (Image) IconResources2.GetFolderIcon();
          this.toolTip.SetToolTip((Control) this.kindPictureBox, Localizer.Translate(StringLookup.GetString(-1911992571)));
          break;
        case ItemKind.Bookmark:
            this.kindPictureBox.Image = (Image) IconResources2.GetBookmarkIcon();
          this.toolTip.SetToolTip((Control) this.kindPictureBox, Localizer.Translate(StringLookup.GetString(-1911993101)));
          break;
        case ItemKind.Separator:
          this.kindPictureBox.Image = (Image) IconResources2.GetSeparatorIcon();
          this.toolTip.SetToolTip((Control) this.kindPictureBox, Localizer.Translate(StringLookup.GetString(-1911993095)));
          break;
      }
    }

    /// <summary>
    /// Matches the row's height to the auto-sized panel, so the row grows or shrinks with its
    /// editor.
    /// </summary>
    private void OnLayoutPanelLayout(object sender, LayoutEventArgs e)
    {
      this.SetBounds(0, 0, 0, this.layoutPanel.Height, BoundsSpecified.Height);
    }

    /// <summary>
    /// Returns null when there is no editor or selected descriptor, or when the editor builds
    /// nothing; otherwise it stamps the row's kind and the descriptor's label onto the expression.
    /// </summary>
    public Expression BuildExpression()
    {
      Expression expression = (Expression) null;
      if (this.editor == null)
        return (Expression) null;
      IPropertyDescriptor descriptor = this.propertyComboBox.SelectedItem as IPropertyDescriptor;
      if (descriptor == null)
        return (Expression) null;
      expression = this.editor.BuildExpression();
      if (expression != null)
      {
        expression.Scope = this.GetKind();
        expression.LeftValue = descriptor.Label();
      }
      return expression;
    }

    /// <summary>
    /// Each click steps All, Bookmark, Folder, Separator and back to All; any other kind stays
    /// unchanged.
    /// </summary>
    private void OnKindPictureBoxClick(object sender, EventArgs e)
    {
        if (this.GetKind() == ItemKind.All)
        {
            this.SetKind(ItemKind.Bookmark);
        }
        else if (this.GetKind() == ItemKind.Bookmark)
        {
            this.SetKind(ItemKind.Folder);
        }
        else if (this.GetKind() == ItemKind.Folder)
        {
            this.SetKind(ItemKind.Separator);
        }
        else
        {
            if (this.GetKind() != ItemKind.Separator)
                return;
            this.SetKind(ItemKind.All);
        }
    }

    protected override void Dispose(bool disposing)
    {
      if (disposing && this.components != null)
        this.components.Dispose();
      base.Dispose(disposing);
    }

    /// <summary>
    /// The selection handler removes the current editor, then picks BooleanFilterEditor for bool,
    /// NumericFilterControl for int, long, float, decimal or double, DateFilterEditor for DateTime
    /// or DateTime?, and FilterExpressionEditor for anything else, placing it in column 2 as the
    /// new editor.
    /// </summary>
    private void InitializeComponent()
    {
      this.components = (IContainer) new System.ComponentModel.Container();
      this.layoutPanel = new TableLayoutPanel();
      this.propertyComboBox = new ComboBox();
      this.kindPictureBox = new PictureBox();
      this.toolTip = new ToolTip(this.components);
      this.layoutPanel.SuspendLayout();
      ((ISupportInitialize) this.kindPictureBox).BeginInit();
      this.SuspendLayout();
      this.layoutPanel.AutoSize = true;
      this.layoutPanel.AutoSizeMode = AutoSizeMode.GrowAndShrink;
      this.layoutPanel.ColumnCount = 3;
      this.layoutPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 22f));
      this.layoutPanel.ColumnStyles.Add(new ColumnStyle());
      this.layoutPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100f));
      this.layoutPanel.Controls.Add((Control) this.propertyComboBox, 1, 0);
      this.layoutPanel.Controls.Add((Control) this.kindPictureBox, 0, 0);
      this.layoutPanel.Dock = DockStyle.Fill;
      this.layoutPanel.Location = new Point(0, 0);
      this.layoutPanel.Name = StringLookup.GetString(-1911955837);
      this.layoutPanel.RowCount = 1;
      this.layoutPanel.RowStyles.Add(new RowStyle());
      this.layoutPanel.Size = new Size(135, 22);
      this.layoutPanel.TabIndex = 0;
      this.layoutPanel.Layout += new LayoutEventHandler(this.OnLayoutPanelLayout);
      this.propertyComboBox.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
      this.propertyComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
      this.propertyComboBox.FormattingEnabled = true;
      this.propertyComboBox.Location = new Point(22, 0);
      this.propertyComboBox.Margin = new Padding(0, 0, 3, 0);
      this.propertyComboBox.Name = StringLookup.GetString(-1911993113);
      this.propertyComboBox.Size = new Size(110, 21);
      this.propertyComboBox.Sorted = true;
      this.propertyComboBox.TabIndex = 0;
        this.propertyComboBox.SelectedIndexChanged += delegate {
            this.SuspendLayout();
            if (this.editor != null && this.editor is Control)
            {
                this.layoutPanel.Controls.Remove((Control)this.editor);
            }
            IPropertyDescriptor descriptor = this.propertyComboBox.SelectedItem as IPropertyDescriptor;
            if (descriptor != null && descriptor.ValueType() != null)
            {
                Control control = null;
                if (descriptor.ValueType() == typeof(bool))
                {
                    control = new BooleanFilterEditor();
                }
                else
                {
                    if ((descriptor.ValueType() == typeof(int) || descriptor.ValueType() == typeof(long)) || ((descriptor.ValueType() == typeof(float) || descriptor.ValueType() == typeof(decimal)) || descriptor.ValueType() == typeof(double)))
                    {
                        control = new NumericFilterControl();
                    }
                    else if (descriptor.ValueType() == typeof(DateTime) || descriptor.ValueType() == typeof(DateTime?))
                    {
                        control = new DateFilterEditor();
                    }
                    else if (descriptor.ValueType() == typeof(string))
                    {
                        control = new FilterExpressionEditor();
                    }
                    else
                    {
                        control = new FilterExpressionEditor();
                    }
                }
                if (control != null && control is IExpressionEditor)
                {
                    control.Anchor = AnchorStyles.Left | AnchorStyles.Right;
                    control.Visible = true;
                    control.Dock = DockStyle.Fill;
                    this.layoutPanel.Controls.Add(control, 2, 0);
                    this.editor = (IExpressionEditor)control;
                }
            }
            this.ResumeLayout(true);
        };
      this.kindPictureBox.Location = new Point(3, 3);
      this.kindPictureBox.Name = StringLookup.GetString(-1911993150);
      this.kindPictureBox.Size = new Size(16, 16);
      this.kindPictureBox.TabIndex = 1;
      this.kindPictureBox.TabStop = false;
      this.kindPictureBox.Click += new EventHandler(this.OnKindPictureBoxClick);
      this.AutoScaleDimensions = new SizeF(6f, 13f);
      this.AutoScaleMode = AutoScaleMode.Font;
      this.AutoSize = true;
      this.AutoSizeMode = AutoSizeMode.GrowAndShrink;
      this.Controls.Add((Control) this.layoutPanel);
      this.Name = StringLookup.GetString(-1911993140);
      this.Size = new Size(135, 22);
      this.layoutPanel.ResumeLayout(false);
      ((ISupportInitialize) this.kindPictureBox).EndInit();
      this.ResumeLayout(false);
      this.PerformLayout();
    }
}
