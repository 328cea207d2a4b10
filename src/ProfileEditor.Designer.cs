#pragma warning disable 1591

sealed partial class ProfileEditor : global::System.Windows.Forms.UserControl
{
    private global::System.ComponentModel.IContainer components;

    protected override void Dispose(bool disposing)
    {
        if (disposing
         && (this.components != null))
        {
            this.components.Dispose();
        }
        base.Dispose(disposing);
    }

    private void InitializeComponent()
    {
        global::System.ComponentModel.ComponentResourceManager rss = new global::System.ComponentModel.ComponentResourceManager(typeof(ProfileEditor));
        this.statusStrip = new global::System.Windows.Forms.StatusStrip();
        this.lblProfileFileName = new global::System.Windows.Forms.ToolStripStatusLabel();
        this.barProgress = new global::System.Windows.Forms.ToolStripProgressBar();
        this.lblStatus = new global::System.Windows.Forms.ToolStripStatusLabel();
        this.icoMessageCopy = new global::System.Windows.Forms.ToolStripStatusLabel();
        this.icoMessageHide = new global::System.Windows.Forms.ToolStripStatusLabel();
        this.tableLayoutPanel = new DoubleBufferedTablePanel();
        this.toolStrip1 = new global::System.Windows.Forms.ToolStrip();
        this.btnAdd = new global::System.Windows.Forms.ToolStripButton();
        this.btnClear = new global::System.Windows.Forms.ToolStripButton();
        this.toolStripSeparator4 = new global::System.Windows.Forms.ToolStripSeparator();
        this.btnMoveTop = new global::System.Windows.Forms.ToolStripButton();
        this.btnMoveUp = new global::System.Windows.Forms.ToolStripButton();
        this.btnMoveDown = new global::System.Windows.Forms.ToolStripButton();
        this.btnMoveBottom = new global::System.Windows.Forms.ToolStripButton();
        this.toolStripSeparator1 = new global::System.Windows.Forms.ToolStripSeparator();
        this.btnCheck = new global::System.Windows.Forms.ToolStripButton();
        this.btnUncheck = new global::System.Windows.Forms.ToolStripButton();
        this.toolStrip2 = new global::System.Windows.Forms.ToolStrip();
        this.btnNewProfile = new global::System.Windows.Forms.ToolStripButton();
        this.btnOpenProfile = new global::System.Windows.Forms.ToolStripButton();
        this.btnSaveProfile = new global::System.Windows.Forms.ToolStripSplitButton();
        this.miSaveProfile = new global::System.Windows.Forms.ToolStripMenuItem();
        this.miSaveAsProfile = new global::System.Windows.Forms.ToolStripMenuItem();
        this.toolStripSeparator2 = new global::System.Windows.Forms.ToolStripSeparator();
        this.btnStart = new global::System.Windows.Forms.ToolStripButton();
        this.btnCancel = new global::System.Windows.Forms.ToolStripButton();
        this.bookmarksList = new ActivityListBox();
        this.statusStrip.SuspendLayout();
        this.tableLayoutPanel.SuspendLayout();
        this.toolStrip1.SuspendLayout();
        this.toolStrip2.SuspendLayout();
        this.SuspendLayout();
        // 
        // statusStrip
        // 
        this.statusStrip.BackColor = global::System.Drawing.SystemColors.Control;
        this.statusStrip.Items.AddRange(new global::System.Windows.Forms.ToolStripItem[] {
        this.lblProfileFileName,
        this.barProgress,
        this.lblStatus,
        this.icoMessageCopy,
        this.icoMessageHide});
        this.statusStrip.Location = new global::System.Drawing.Point(0, 579);
        this.statusStrip.Name = "statusStrip";
        this.statusStrip.ShowItemToolTips = true;
        this.statusStrip.Size = new global::System.Drawing.Size(999, 22);
        this.statusStrip.SizingGrip = false;
        this.statusStrip.TabIndex = 1;
        // 
        // lblProfileFileName
        // 
        this.lblProfileFileName.BorderSides = global::System.Windows.Forms.ToolStripStatusLabelBorderSides.Right;
        this.lblProfileFileName.Margin = new global::System.Windows.Forms.Padding(0, 3, 8, 2);
        this.lblProfileFileName.Name = "lblProfileFileName";
        this.lblProfileFileName.Padding = new global::System.Windows.Forms.Padding(0, 0, 8, 0);
        this.lblProfileFileName.Size = new global::System.Drawing.Size(12, 17);
        this.lblProfileFileName.TextAlign = global::System.Drawing.ContentAlignment.MiddleLeft;
        // 
        // barProgress
        // 
        this.barProgress.Name = "barProgress";
        this.barProgress.Size = new global::System.Drawing.Size(100, 16);
        this.barProgress.Visible = false;
        // 
        // lblStatus
        // 
        this.lblStatus.AutoToolTip = true;
        this.lblStatus.Name = "lblStatus";
        this.lblStatus.Size = new global::System.Drawing.Size(793, 17);
        this.lblStatus.Spring = true;
        this.lblStatus.TextAlign = global::System.Drawing.ContentAlignment.MiddleLeft;
        // 
        // icoMessageCopy
        // 
        this.icoMessageCopy.DisplayStyle = global::System.Windows.Forms.ToolStripItemDisplayStyle.Image;
        this.icoMessageCopy.Image = ((global::System.Drawing.Image)(rss.GetObject("icoMessageCopy.Image")));
        this.icoMessageCopy.ImageAlign = global::System.Drawing.ContentAlignment.MiddleRight;
        this.icoMessageCopy.ImageScaling = global::System.Windows.Forms.ToolStripItemImageScaling.None;
        this.icoMessageCopy.Margin = new global::System.Windows.Forms.Padding(3, 3, 0, 2);
        this.icoMessageCopy.Name = "icoMessageCopy";
        this.icoMessageCopy.Size = new global::System.Drawing.Size(16, 17);
        this.icoMessageCopy.TextAlign = global::System.Drawing.ContentAlignment.MiddleLeft;
        this.icoMessageCopy.ToolTipText = "Copy to clipboard";
        this.icoMessageCopy.Visible = false;
        this.icoMessageCopy.Click +=
            new global::System.EventHandler(this.icoMessageCopy_Click);
        // 
        // icoMessageHide
        // 
        this.icoMessageHide.DisplayStyle = global::System.Windows.Forms.ToolStripItemDisplayStyle.Image;
        this.icoMessageHide.Image = ((global::System.Drawing.Image)(rss.GetObject("icoMessageHide.Image")));
        this.icoMessageHide.ImageAlign = global::System.Drawing.ContentAlignment.MiddleRight;
        this.icoMessageHide.ImageScaling = global::System.Windows.Forms.ToolStripItemImageScaling.None;
        this.icoMessageHide.Margin = new global::System.Windows.Forms.Padding(3, 3, 0, 2);
        this.icoMessageHide.Name = "icoMessageHide";
        this.icoMessageHide.Size = new global::System.Drawing.Size(16, 17);
        this.icoMessageHide.TextAlign = global::System.Drawing.ContentAlignment.MiddleLeft;
        this.icoMessageHide.ToolTipText = "Hide message";
        this.icoMessageHide.Visible = false;
        this.icoMessageHide.Click +=
            new global::System.EventHandler(this.icoMessageHide_Click);
        // 
        // tableLayoutPanel
        // 
        this.tableLayoutPanel.ColumnCount = 2;
        this.tableLayoutPanel.ColumnStyles.Add(new global::System.Windows.Forms.ColumnStyle(global::System.Windows.Forms.SizeType.Percent, 100F));
        this.tableLayoutPanel.ColumnStyles.Add(new global::System.Windows.Forms.ColumnStyle());
        this.tableLayoutPanel.Controls.Add(this.toolStrip1, 1, 1);
        this.tableLayoutPanel.Controls.Add(this.toolStrip2, 0, 0);
        this.tableLayoutPanel.Controls.Add(this.bookmarksList, 0, 1);
        this.tableLayoutPanel.Dock = global::System.Windows.Forms.DockStyle.Fill;
        this.tableLayoutPanel.Location = new global::System.Drawing.Point(0, 0);
        this.tableLayoutPanel.Name = "tableLayoutPanel";
        this.tableLayoutPanel.RowCount = 2;
        this.tableLayoutPanel.RowStyles.Add(new global::System.Windows.Forms.RowStyle());
        this.tableLayoutPanel.RowStyles.Add(new global::System.Windows.Forms.RowStyle(global::System.Windows.Forms.SizeType.Percent, 100F));
        this.tableLayoutPanel.RowStyles.Add(new global::System.Windows.Forms.RowStyle(global::System.Windows.Forms.SizeType.Absolute, 20F));
        this.tableLayoutPanel.Size = new global::System.Drawing.Size(999, 579);
        this.tableLayoutPanel.TabIndex = 0;
        // 
        // toolStrip1
        // 
        this.toolStrip1.AutoSize = false;
        this.toolStrip1.Dock = global::System.Windows.Forms.DockStyle.Right;
        this.toolStrip1.GripStyle = global::System.Windows.Forms.ToolStripGripStyle.Hidden;
        this.toolStrip1.Items.AddRange(new global::System.Windows.Forms.ToolStripItem[] {
        this.btnAdd,
        this.btnClear,
        this.toolStripSeparator4,
        this.btnMoveTop,
        this.btnMoveUp,
        this.btnMoveDown,
        this.btnMoveBottom,
        this.toolStripSeparator1,
        this.btnCheck,
        this.btnUncheck});
        this.toolStrip1.Location = new global::System.Drawing.Point(971, 28);
        this.toolStrip1.Margin = new global::System.Windows.Forms.Padding(0, 3, 3, 3);
        this.toolStrip1.Name = "toolStrip1";
        this.toolStrip1.Size = new global::System.Drawing.Size(25, 548);
        this.toolStrip1.TabIndex = 2;
        this.toolStrip1.TabStop = true;
        // 
        // btnAdd
        // 
        this.btnAdd.AutoSize = false;
        this.btnAdd.DisplayStyle = global::System.Windows.Forms.ToolStripItemDisplayStyle.Image;
        this.btnAdd.Image = ((global::System.Drawing.Image)(rss.GetObject("btnAdd.Image")));
        this.btnAdd.ImageTransparentColor = global::System.Drawing.Color.Magenta;
        this.btnAdd.Name = "btnAdd";
        this.btnAdd.Size = new global::System.Drawing.Size(22, 22);
        this.btnAdd.Text = "Add...";
        this.btnAdd.Click +=
            new global::System.EventHandler(this.btnAdd_Click);
        // 
        // btnClear
        // 
        this.btnClear.AutoSize = false;
        this.btnClear.DisplayStyle = global::System.Windows.Forms.ToolStripItemDisplayStyle.Image;
        this.btnClear.Image = ((global::System.Drawing.Image)(rss.GetObject("btnClear.Image")));
        this.btnClear.ImageTransparentColor = global::System.Drawing.Color.Magenta;
        this.btnClear.Name = "btnClear";
        this.btnClear.Size = new global::System.Drawing.Size(22, 22);
        this.btnClear.Text = "Clear";
        this.btnClear.Click += 
			new global::System.EventHandler(this.btnClear_Click);
        // 
        // toolStripSeparator4
        // 
        this.toolStripSeparator4.Name = "toolStripSeparator4";
        this.toolStripSeparator4.Size = new global::System.Drawing.Size(23, 6);
        // 
        // btnMoveTop
        // 
        this.btnMoveTop.AutoSize = false;
        this.btnMoveTop.DisplayStyle = global::System.Windows.Forms.ToolStripItemDisplayStyle.Image;
        this.btnMoveTop.Image = ((global::System.Drawing.Image)(rss.GetObject("btnMoveTop.Image")));
        this.btnMoveTop.ImageTransparentColor = global::System.Drawing.Color.Magenta;
        this.btnMoveTop.Name = "btnMoveTop";
        this.btnMoveTop.Size = new global::System.Drawing.Size(22, 22);
        this.btnMoveTop.Text = "Move to top";
        this.btnMoveTop.Click +=
            new global::System.EventHandler(this.btnMoveTop_Click);
        // 
        // btnMoveUp
        // 
        this.btnMoveUp.AutoSize = false;
        this.btnMoveUp.DisplayStyle = global::System.Windows.Forms.ToolStripItemDisplayStyle.Image;
        this.btnMoveUp.Image = ((global::System.Drawing.Image)(rss.GetObject("btnMoveUp.Image")));
        this.btnMoveUp.ImageTransparentColor = global::System.Drawing.Color.Magenta;
        this.btnMoveUp.Name = "btnMoveUp";
        this.btnMoveUp.Size = new global::System.Drawing.Size(22, 22);
        this.btnMoveUp.Text = "Move up";
        this.btnMoveUp.Click +=
            new global::System.EventHandler(this.btnMoveUp_Click);
        // 
        // btnMoveDown
        // 
        this.btnMoveDown.AutoSize = false;
        this.btnMoveDown.DisplayStyle = global::System.Windows.Forms.ToolStripItemDisplayStyle.Image;
        this.btnMoveDown.Image = ((global::System.Drawing.Image)(rss.GetObject("btnMoveDown.Image")));
        this.btnMoveDown.ImageTransparentColor = global::System.Drawing.Color.Magenta;
        this.btnMoveDown.Name = "btnMoveDown";
        this.btnMoveDown.Size = new global::System.Drawing.Size(22, 22);
        this.btnMoveDown.Text = "Move down";
        this.btnMoveDown.Click +=
            new global::System.EventHandler(this.btnMoveDown_Click);
        // 
        // btnMoveBottom
        // 
        this.btnMoveBottom.AutoSize = false;
        this.btnMoveBottom.DisplayStyle = global::System.Windows.Forms.ToolStripItemDisplayStyle.Image;
        this.btnMoveBottom.Image = ((global::System.Drawing.Image)(rss.GetObject("btnMoveBottom.Image")));
        this.btnMoveBottom.ImageTransparentColor = global::System.Drawing.Color.Magenta;
        this.btnMoveBottom.Name = "btnMoveBottom";
        this.btnMoveBottom.Size = new global::System.Drawing.Size(22, 22);
        this.btnMoveBottom.Text = "Move to bottom";
        this.btnMoveBottom.Click +=
            new global::System.EventHandler(this.btnMoveBottom_Click);
        // 
        // toolStripSeparator1
        // 
        this.toolStripSeparator1.Name = "toolStripSeparator1";
        this.toolStripSeparator1.Size = new global::System.Drawing.Size(23, 6);
        // 
        // btnCheck
        // 
        this.btnCheck.AutoSize = false;
        this.btnCheck.DisplayStyle = global::System.Windows.Forms.ToolStripItemDisplayStyle.Image;
        this.btnCheck.Image = ((global::System.Drawing.Image)(rss.GetObject("btnCheck.Image")));
        this.btnCheck.ImageTransparentColor = global::System.Drawing.Color.Magenta;
        this.btnCheck.Name = "btnCheck";
        this.btnCheck.Size = new global::System.Drawing.Size(22, 22);
        this.btnCheck.Text = "Check";
        this.btnCheck.Click +=
            new global::System.EventHandler(this.btnCheck_Click);
        // 
        // btnUncheck
        // 
        this.btnUncheck.AutoSize = false;
        this.btnUncheck.DisplayStyle = global::System.Windows.Forms.ToolStripItemDisplayStyle.Image;
        this.btnUncheck.Image = ((global::System.Drawing.Image)(rss.GetObject("btnUncheck.Image")));
        this.btnUncheck.ImageTransparentColor = global::System.Drawing.Color.Magenta;
        this.btnUncheck.Name = "btnUncheck";
        this.btnUncheck.Size = new global::System.Drawing.Size(22, 22);
        this.btnUncheck.Text = "Uncheck";
        this.btnUncheck.Click +=
            new global::System.EventHandler(this.btnUncheck_Click);
        // 
        // toolStrip2
        // 
        this.tableLayoutPanel.SetColumnSpan(this.toolStrip2, 2);
        this.toolStrip2.GripStyle = global::System.Windows.Forms.ToolStripGripStyle.Hidden;
        this.toolStrip2.Items.AddRange(new global::System.Windows.Forms.ToolStripItem[] {
        this.btnNewProfile,
        this.btnOpenProfile,
        this.btnSaveProfile,
        this.toolStripSeparator2,
        this.btnStart,
        this.btnCancel});
        this.toolStrip2.Location = new global::System.Drawing.Point(0, 0);
        this.toolStrip2.Name = "toolStrip2";
        this.toolStrip2.Size = new global::System.Drawing.Size(999, 25);
        this.toolStrip2.TabIndex = 1;
        this.toolStrip2.TabStop = true;
        // 
        // btnNewProfile
        // 
        this.btnNewProfile.DisplayStyle = global::System.Windows.Forms.ToolStripItemDisplayStyle.Image;
        this.btnNewProfile.Image = ((global::System.Drawing.Image)(rss.GetObject("btnNewProfile.Image")));
        this.btnNewProfile.ImageTransparentColor = global::System.Drawing.Color.Magenta;
        this.btnNewProfile.Name = "btnNewProfile";
        this.btnNewProfile.Size = new global::System.Drawing.Size(23, 22);
        this.btnNewProfile.Text = "New";
        this.btnNewProfile.Click +=
            new global::System.EventHandler(this.btnNewProfile_Click);
        // 
        // btnOpenProfile
        // 
        this.btnOpenProfile.DisplayStyle = global::System.Windows.Forms.ToolStripItemDisplayStyle.Image;
        this.btnOpenProfile.Image = ((global::System.Drawing.Image)(rss.GetObject("btnOpenProfile.Image")));
        this.btnOpenProfile.ImageTransparentColor = global::System.Drawing.Color.Magenta;
        this.btnOpenProfile.Name = "btnOpenProfile";
        this.btnOpenProfile.Size = new global::System.Drawing.Size(23, 22);
        this.btnOpenProfile.Text = "Open...";
        this.btnOpenProfile.Click +=
            new global::System.EventHandler(this.btnOpenProfile_Click);
        // 
        // btnSaveProfile
        // 
        this.btnSaveProfile.DisplayStyle = global::System.Windows.Forms.ToolStripItemDisplayStyle.Image;
        this.btnSaveProfile.DropDownItems.AddRange(new global::System.Windows.Forms.ToolStripItem[] {
        this.miSaveProfile,
        this.miSaveAsProfile});
        this.btnSaveProfile.Image = ((global::System.Drawing.Image)(rss.GetObject("btnSaveProfile.Image")));
        this.btnSaveProfile.ImageTransparentColor = global::System.Drawing.Color.Magenta;
        this.btnSaveProfile.Name = "btnSaveProfile";
        this.btnSaveProfile.Size = new global::System.Drawing.Size(32, 22);
        this.btnSaveProfile.Text = "Save";
        this.btnSaveProfile.ButtonClick +=
            new global::System.EventHandler(this.btnSaveProfile_ButtonClick);
        // 
        // miSaveProfile
        // 
        this.miSaveProfile.Name = "miSaveProfile";
        this.miSaveProfile.Size = new global::System.Drawing.Size(160, 22);
        this.miSaveProfile.Text = "Save";
        this.miSaveProfile.Click +=
            new global::System.EventHandler(this.miSaveProfile_Click);
        // 
        // miSaveAsProfile
        // 
        this.miSaveAsProfile.Name = "miSaveAsProfile";
        this.miSaveAsProfile.Size = new global::System.Drawing.Size(160, 22);
        this.miSaveAsProfile.Text = "Save As...";
        this.miSaveAsProfile.Click +=
            new global::System.EventHandler(this.miSaveAsProfile_Click);
        // 
        // toolStripSeparator2
        // 
        this.toolStripSeparator2.Name = "toolStripSeparator2";
        this.toolStripSeparator2.Size = new global::System.Drawing.Size(6, 25);
        // 
        // btnStart
        // 
        this.btnStart.DisplayStyle = global::System.Windows.Forms.ToolStripItemDisplayStyle.Image;
        this.btnStart.Image = ((global::System.Drawing.Image)(rss.GetObject("btnStart.Image")));
        this.btnStart.ImageTransparentColor = global::System.Drawing.Color.Magenta;
        this.btnStart.Name = "btnStart";
        this.btnStart.Size = new global::System.Drawing.Size(23, 22);
        this.btnStart.Text = "Start";
        this.btnStart.Click +=
            new global::System.EventHandler(this.btnStart_Click);
        // 
        // btnCancel
        // 
        this.btnCancel.DisplayStyle = global::System.Windows.Forms.ToolStripItemDisplayStyle.Image;
        this.btnCancel.Image = ((global::System.Drawing.Image)(rss.GetObject("btnCancel.Image")));
        this.btnCancel.ImageTransparentColor = global::System.Drawing.Color.Magenta;
        this.btnCancel.Name = "btnCancel";
        this.btnCancel.Size = new global::System.Drawing.Size(23, 22);
        this.btnCancel.Text = "Cancel";
        this.btnCancel.Click +=
            new global::System.EventHandler(this.btnCancel_Click);
        // 
        // bookmarksList
        // 
        this.bookmarksList.SetActivities(null);
        this.bookmarksList.Dock = global::System.Windows.Forms.DockStyle.Fill;
        this.bookmarksList.DrawMode = global::System.Windows.Forms.DrawMode.OwnerDrawFixed;
        this.bookmarksList.FormattingEnabled = true;
        this.bookmarksList.IntegralHeight = false;
        this.bookmarksList.ItemHeight = 72;
        this.bookmarksList.Location = new global::System.Drawing.Point(3, 28);
        this.bookmarksList.Name = "bookmarksList";
        this.bookmarksList.SelectionMode = global::System.Windows.Forms.SelectionMode.MultiExtended;
        this.bookmarksList.Size = new global::System.Drawing.Size(965, 548);
        this.bookmarksList.TabIndex = 0;
        // 
        // frmMain
        // 
        this.AutoScaleDimensions = new global::System.Drawing.SizeF(6F, 13F);
        this.AutoScaleMode = global::System.Windows.Forms.AutoScaleMode.Font;
        this.Controls.Add(this.tableLayoutPanel);
        this.Controls.Add(this.statusStrip);
        this.Name = "frmMain";
        this.Size = new global::System.Drawing.Size(999, 601);
        this.statusStrip.ResumeLayout(false);
        this.statusStrip.PerformLayout();
        this.tableLayoutPanel.ResumeLayout(false);
        this.tableLayoutPanel.PerformLayout();
        this.toolStrip1.ResumeLayout(false);
        this.toolStrip1.PerformLayout();
        this.toolStrip2.ResumeLayout(false);
        this.toolStrip2.PerformLayout();
        this.ResumeLayout(false);
        this.PerformLayout();

    }

    private DoubleBufferedTablePanel tableLayoutPanel;
    private global::System.Windows.Forms.ToolStrip toolStrip2;
    private global::System.Windows.Forms.ToolStripButton btnNewProfile;
    private global::System.Windows.Forms.ToolStripButton btnOpenProfile;
    private global::System.Windows.Forms.ToolStripSplitButton btnSaveProfile;
    private global::System.Windows.Forms.ToolStripMenuItem miSaveProfile;
    private global::System.Windows.Forms.ToolStripMenuItem miSaveAsProfile;
    private global::System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
    private global::System.Windows.Forms.ToolStripButton btnStart;
    private global::System.Windows.Forms.ToolStripButton btnCancel;
    private global::System.Windows.Forms.StatusStrip statusStrip;
    private global::System.Windows.Forms.ToolStripProgressBar barProgress;
    private global::System.Windows.Forms.ToolStripStatusLabel lblStatus;
    private global::System.Windows.Forms.ToolStripStatusLabel icoMessageCopy;
    private global::System.Windows.Forms.ToolStripStatusLabel icoMessageHide;
    private ActivityListBox bookmarksList;
    private global::System.Windows.Forms.ToolStrip toolStrip1;
    private global::System.Windows.Forms.ToolStripButton btnAdd;
    private global::System.Windows.Forms.ToolStripButton btnClear;
    private global::System.Windows.Forms.ToolStripSeparator toolStripSeparator4;
    private global::System.Windows.Forms.ToolStripButton btnMoveTop;
    private global::System.Windows.Forms.ToolStripButton btnMoveUp;
    private global::System.Windows.Forms.ToolStripButton btnMoveDown;
    private global::System.Windows.Forms.ToolStripButton btnMoveBottom;
    private global::System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
    private global::System.Windows.Forms.ToolStripButton btnCheck;
    private global::System.Windows.Forms.ToolStripButton btnUncheck;
    private global::System.Windows.Forms.ToolStripStatusLabel lblProfileFileName;
}

#pragma warning restore 1591
