sealed partial class FilterExpressionEditor
{
	System.ComponentModel.IContainer components;
	System.Windows.Forms.TableLayoutPanel tableLayout;
	System.Windows.Forms.Label lblAnd;
	System.Windows.Forms.TextBox txtValue1;
	System.Windows.Forms.ComboBox cboKind;
	System.Windows.Forms.TextBox txtValue2;
	System.Windows.Forms.CheckBox chkCaseSensitive;

	void InitializeComponent()
	{
		this.tableLayout = new System.Windows.Forms.TableLayoutPanel();
		this.cboKind = new System.Windows.Forms.ComboBox();
		this.txtValue1 = new System.Windows.Forms.TextBox();
		this.lblAnd = new System.Windows.Forms.Label();
		this.txtValue2 = new System.Windows.Forms.TextBox();
		this.chkCaseSensitive = new System.Windows.Forms.CheckBox();
		
		this.tableLayout.SuspendLayout();
		this.SuspendLayout();

		this.tableLayout.AutoSize = true;
		this.tableLayout.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
		this.tableLayout.ColumnCount = 5;
		this.tableLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
		this.tableLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
		this.tableLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
		this.tableLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
		this.tableLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
		this.tableLayout.Controls.Add(this.cboKind, 0, 0);
		this.tableLayout.Controls.Add(this.txtValue1, 1, 0);
		this.tableLayout.Controls.Add(this.lblAnd, 2, 0);
		this.tableLayout.Controls.Add(this.txtValue2, 3, 0);
		this.tableLayout.Controls.Add(this.chkCaseSensitive, 4, 0);
		this.tableLayout.Dock = System.Windows.Forms.DockStyle.Fill;
		this.tableLayout.Location = new System.Drawing.Point(0, 0);
		this.tableLayout.Name = "tableLayout";
		this.tableLayout.RowCount = 1;
		this.tableLayout.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
		this.tableLayout.Size = new System.Drawing.Size(863, 21);
		this.tableLayout.TabIndex = 0;
		
		this.cboKind.Anchor = System.Windows.Forms.AnchorStyles.Left;
		this.cboKind.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
		this.cboKind.FormattingEnabled = true;
		this.cboKind.Items.AddRange(new object[] {
		"Contains string",
		"Does not contain string",
		"Is string",
		"Is not string",
		"Matches wildcard pattern",
		"Does not match wildcard pattern",
		"Matches regular expression",
		"Does not match regular expression",
		"Starts with char(s)",
		"Does not start with char(s)",
		"Ends with char(s)",
		"Does not end with char(s)",
		"Length is < ...",
		"Length is <= ...",
		"Length is = ...",
		"Length is <> ...",
		"Length is >= ...",
		"Length is > ...",
		"Length is between (inclusive) ... and ...",
		"Length is between ... and ..." });
		this.cboKind.Location = new System.Drawing.Point(3, 0);
		this.cboKind.Margin = new System.Windows.Forms.Padding(3, 0, 3, 0);
		this.cboKind.Name = "cboKind";
		this.cboKind.Size = new System.Drawing.Size(190, 21);
		this.cboKind.TabIndex = 0;
		this.cboKind.SelectionChangeCommitted += (sender2, e2) => UpdateColumns();

		this.txtValue1.Anchor = System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
		this.txtValue1.Location = new System.Drawing.Point(199, 0);
		this.txtValue1.Margin = new System.Windows.Forms.Padding(3, 0, 3, 0);
		this.txtValue1.Name = "txtValue1";
		this.txtValue1.Size = new System.Drawing.Size(266, 20);
		this.txtValue1.TabIndex = 1;

		this.lblAnd.Anchor = System.Windows.Forms.AnchorStyles.Left;
		this.lblAnd.AutoSize = true;
		this.lblAnd.Location = new System.Drawing.Point(471, 4);
		this.lblAnd.Name = "lblAnd";
		this.lblAnd.Size = new System.Drawing.Size(13, 13);
		this.lblAnd.TabIndex = 6;
		this.lblAnd.Text = "and";
		
		this.txtValue2.Anchor = System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
		this.txtValue2.Location = new System.Drawing.Point(490, 0);
		this.txtValue2.Margin = new System.Windows.Forms.Padding(3, 0, 3, 0);
		this.txtValue2.Name = "txtValue2";
		this.txtValue2.Size = new System.Drawing.Size(266, 20);
		this.txtValue2.TabIndex = 2;
		
		this.chkCaseSensitive.Anchor = System.Windows.Forms.AnchorStyles.Left;
		this.chkCaseSensitive.AutoSize = true;
		this.chkCaseSensitive.Location = new System.Drawing.Point(764, 2);
		this.chkCaseSensitive.Margin = new System.Windows.Forms.Padding(5, 0, 3, 0);
		this.chkCaseSensitive.Name = "chkCaseSensitive";
		this.chkCaseSensitive.Size = new System.Drawing.Size(96, 17);
		this.chkCaseSensitive.TabIndex = 3;
		this.chkCaseSensitive.Text = "Case sensitive";
		this.chkCaseSensitive.UseVisualStyleBackColor = true;
		
		this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
		this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
		this.AutoSize = true;
		this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
		this.Controls.Add(this.tableLayout);
		this.Margin = new System.Windows.Forms.Padding(0);
		this.Name = "FormattingColumnUserControl2";
		this.Size = new System.Drawing.Size(863, 21);
		this.Layout += new System.Windows.Forms.LayoutEventHandler(this.tableLayout_Layout);
		
		this.tableLayout.ResumeLayout(false);
		this.tableLayout.PerformLayout();
		this.ResumeLayout(false);
		this.PerformLayout();
	}
}
