partial class MessageBar
{
    /// <summary>
    /// Required designer variable.
    /// </summary>
    private System.ComponentModel.IContainer components = null;

    #region Component Designer generated code

    /// <summary> 
    /// Required method for Designer support - do not modify 
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
        System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MessageBar));
        this.layoutPanel = new System.Windows.Forms.TableLayoutPanel();
        this.iconPictureBox = new System.Windows.Forms.PictureBox();
        this.msgLabel = new System.Windows.Forms.Label();
        this.closeButton = new System.Windows.Forms.Button();
        this.layoutPanel.SuspendLayout();
        ((System.ComponentModel.ISupportInitialize)(this.iconPictureBox)).BeginInit();
        this.SuspendLayout();
        // 
        // layoutPanel
        // 
        this.layoutPanel.AutoSize = true;
        this.layoutPanel.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
        this.layoutPanel.BackColor = System.Drawing.Color.Transparent;
        this.layoutPanel.ColumnCount = 3;
        this.layoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
        this.layoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
        this.layoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
        this.layoutPanel.Controls.Add(this.iconPictureBox, 0, 0);
        this.layoutPanel.Controls.Add(this.msgLabel, 1, 0);
        this.layoutPanel.Controls.Add(this.closeButton, 2, 0);
        this.layoutPanel.Dock = System.Windows.Forms.DockStyle.Fill;
        this.layoutPanel.Location = new System.Drawing.Point(0, 0);
        this.layoutPanel.Name = "layoutPanel";
        this.layoutPanel.RowCount = 1;
        this.layoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
        this.layoutPanel.Size = new System.Drawing.Size(65, 22);
        this.layoutPanel.TabIndex = 4;
        // 
        // iconPictureBox
        // 
        this.iconPictureBox.Anchor = System.Windows.Forms.AnchorStyles.Left;
        this.iconPictureBox.Location = new System.Drawing.Point(3, 3);
        this.iconPictureBox.Name = "iconPictureBox";
        this.iconPictureBox.Size = new System.Drawing.Size(16, 16);
        this.iconPictureBox.TabIndex = 0;
        this.iconPictureBox.TabStop = false;
        // 
        // msgLabel
        // 
        this.msgLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
        this.msgLabel.AutoEllipsis = true;
        this.msgLabel.AutoSize = true;
        this.msgLabel.Location = new System.Drawing.Point(25, 4);
        this.msgLabel.Name = "msgLabel";
        this.msgLabel.Size = new System.Drawing.Size(16, 13);
        this.msgLabel.TabIndex = 1;
        this.msgLabel.Text = "...";
        this.msgLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
        // 
        // closeButton
        // 
        this.closeButton.Anchor = System.Windows.Forms.AnchorStyles.Right;
        this.closeButton.AutoSize = true;
        this.closeButton.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
        this.closeButton.FlatAppearance.BorderSize = 0;
        this.closeButton.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
        this.closeButton.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
        this.closeButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
        this.closeButton.Image = ((System.Drawing.Image)(resources.GetObject("closeButton.Image")));
        this.closeButton.Location = new System.Drawing.Point(47, 3);
        this.closeButton.Name = "closeButton";
        this.closeButton.Size = new System.Drawing.Size(15, 15);
        this.closeButton.TabIndex = 2;
        this.closeButton.UseVisualStyleBackColor = true;
        this.closeButton.Click += new System.EventHandler(this.closeButton_Click);
        // 
        // MessageBar
        // 
        this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        this.AutoSize = true;
        this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
        this.Controls.Add(this.layoutPanel);
        this.Name = "TPStatusStrip";
        this.Size = new System.Drawing.Size(65, 22);
        this.layoutPanel.ResumeLayout(false);
        this.layoutPanel.PerformLayout();
        ((System.ComponentModel.ISupportInitialize)(this.iconPictureBox)).EndInit();
        this.ResumeLayout(false);
        this.PerformLayout();

    }

    #endregion

    private System.Windows.Forms.TableLayoutPanel layoutPanel;
    private System.Windows.Forms.PictureBox iconPictureBox;
    private System.Windows.Forms.Label msgLabel;
    private System.Windows.Forms.Button closeButton;
}
