using System.Windows.Forms;
using System.ComponentModel;

sealed partial class ControlStack
{
    /// <summary>
    /// Required Designer variable.
    /// </summary>
    private System.ComponentModel.IContainer components = null;

    private RowEditorPanel tableLayoutPanel;

    #region Windows Form Designer generated code

    /// <summary>
    /// 
    /// </summary>
    private void InitializeComponent()
    {
        this.tableLayoutPanel = new RowEditorPanel();
        this.SuspendLayout();
        this.tableLayoutPanel.AutoSize = true;              // This is very important, so that the table's height grows to match the number of rows we add.
        this.tableLayoutPanel.ColumnCount = 4;
        this.tableLayoutPanel.ColumnStyles.Add(new ColumnStyle(SizeType.AutoSize));
        this.tableLayoutPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
        this.tableLayoutPanel.ColumnStyles.Add(new ColumnStyle(SizeType.AutoSize));
        this.tableLayoutPanel.ColumnStyles.Add(new ColumnStyle(SizeType.AutoSize));
        this.tableLayoutPanel.Dock = DockStyle.Top;
        this.tableLayoutPanel.Location = new System.Drawing.Point(0, 0);
        this.tableLayoutPanel.Name = "tableLayoutPanel";
        this.tableLayoutPanel.RowCount = 1;
        this.tableLayoutPanel.RowStyles.Add(new RowStyle(SizeType.AutoSize));
        this.tableLayoutPanel.Size = new System.Drawing.Size(400, 26);
        this.tableLayoutPanel.TabIndex = 0;
        // 
        // ControlStack
        // 
        this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
        this.AutoScaleMode = AutoScaleMode.Font;
        this.AutoScroll = true;
        this.Controls.Add(this.tableLayoutPanel);
        this.DoubleBuffered = true;
        this.Name = "TPOptionBox";
        this.Size = new System.Drawing.Size(400, 200);
        this.ResumeLayout(false);
        this.PerformLayout();
    }

    #endregion
}
