using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

partial class AboutDialog
{
    private IContainer _components;
    private System.Windows.Forms.TableLayoutPanel _tlpMain;
    private System.Windows.Forms.PictureBox _picLogo;
    private System.Windows.Forms.Label _lblProductName;
    private System.Windows.Forms.Label _lblDescription;
    private System.Windows.Forms.Label _lblCopyright;
    private System.Windows.Forms.Button _btnOK;
    private System.Windows.Forms.LinkLabel _lblCheckFrameworkVersionUrl;
    private System.Windows.Forms.Label _lblFw1_1;
    private System.Windows.Forms.TabControl _tabInfoFile;
    private System.Windows.Forms.TabPage _tabReleaseNotes;
    private System.Windows.Forms.TextBox _txtReleaseNotes;
    private System.Windows.Forms.TabPage _tabVersionInfo;
    private System.Windows.Forms.TableLayoutPanel _tlpVersionInfo;
    private System.Windows.Forms.Label _lblVersionSubDetailsValue;
    private System.Windows.Forms.Label _lblVersionNumberEx;
    private Label _lblVersionNumber;
    private System.Windows.Forms.Label _lblVersionSize;

    protected override void Dispose(bool disposing)
    {
        if (disposing && _components != null)
        {
            _components.Dispose();
        }
        base.Dispose(disposing);
    }

    #region Component Designer generated code

    private void InitializeComponent()
    {
        System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AboutDialog));
        this._tlpMain = new System.Windows.Forms.TableLayoutPanel();
        this._lblFw1_1 = new System.Windows.Forms.Label();
        this._picLogo = new System.Windows.Forms.PictureBox();
        this._lblProductName = new System.Windows.Forms.Label();
        this._btnOK = new System.Windows.Forms.Button();
        this._lblCheckFrameworkVersionUrl = new System.Windows.Forms.LinkLabel();
        this._lblDescription = new System.Windows.Forms.Label();
        this._lblCopyright = new System.Windows.Forms.Label();
        this._tabInfoFile = new System.Windows.Forms.TabControl();
        this._tabVersionInfo = new System.Windows.Forms.TabPage();
        this._tlpVersionInfo = new System.Windows.Forms.TableLayoutPanel();
        this._lblVersionSubDetailsValue = new System.Windows.Forms.Label();
        this._lblVersionNumberEx = new System.Windows.Forms.Label();
        this._lblVersionNumber = new System.Windows.Forms.Label();
        this._lblVersionSize = new System.Windows.Forms.Label();
        this._tabReleaseNotes = new System.Windows.Forms.TabPage();
        this._txtReleaseNotes = new System.Windows.Forms.TextBox();
        this._tlpMain.SuspendLayout();
        ((System.ComponentModel.ISupportInitialize)(this._picLogo)).BeginInit();
        this._tabInfoFile.SuspendLayout();
        this._tabVersionInfo.SuspendLayout();
        this._tlpVersionInfo.SuspendLayout();
        this._tabReleaseNotes.SuspendLayout();
        this.SuspendLayout();
        // 
        // _tlpMain
        // 
        this._tlpMain.ColumnCount = 3;
        this._tlpMain.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
        this._tlpMain.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
        this._tlpMain.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
        this._tlpMain.Controls.Add(this._lblFw1_1, 1, 4);
        this._tlpMain.Controls.Add(this._picLogo, 0, 0);
        this._tlpMain.Controls.Add(this._lblProductName, 1, 0);
        this._tlpMain.Controls.Add(this._btnOK, 2, 0);
        this._tlpMain.Controls.Add(this._lblCheckFrameworkVersionUrl, 1, 3);
        this._tlpMain.Controls.Add(this._lblDescription, 1, 2);
        this._tlpMain.Controls.Add(this._lblCopyright, 1, 1);
        this._tlpMain.Controls.Add(this._tabInfoFile, 1, 5);
        this._tlpMain.Dock = System.Windows.Forms.DockStyle.Fill;
        this._tlpMain.Location = new System.Drawing.Point(9, 9);
        this._tlpMain.Name = "_tlpMain";
        this._tlpMain.RowCount = 6;
        this._tlpMain.RowStyles.Add(new System.Windows.Forms.RowStyle());
        this._tlpMain.RowStyles.Add(new System.Windows.Forms.RowStyle());
        this._tlpMain.RowStyles.Add(new System.Windows.Forms.RowStyle());
        this._tlpMain.RowStyles.Add(new System.Windows.Forms.RowStyle());
        this._tlpMain.RowStyles.Add(new System.Windows.Forms.RowStyle());
        this._tlpMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
        this._tlpMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
        this._tlpMain.Size = new System.Drawing.Size(426, 241);
        this._tlpMain.TabIndex = 0;
        // 
        // _lblFw1_1
        // 
        this._lblFw1_1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
        this._lblFw1_1.AutoSize = true;
        this._tlpMain.SetColumnSpan(this._lblFw1_1, 2);
        this._lblFw1_1.Location = new System.Drawing.Point(54, 89);
        this._lblFw1_1.Margin = new System.Windows.Forms.Padding(6, 6, 3, 6);
        this._lblFw1_1.MaximumSize = new System.Drawing.Size(0, 17);
        this._lblFw1_1.Name = "_lblFw1_1";
        this._lblFw1_1.Size = new System.Drawing.Size(369, 13);
        this._lblFw1_1.TabIndex = 26;
        this._lblFw1_1.Text = "Copyright";
        this._lblFw1_1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
        // 
        // _picLogo
        // 
        this._picLogo.Image = ((System.Drawing.Image)(ImageResources.GetLogo()));
        this._picLogo.Location = new System.Drawing.Point(8, 3);
        this._picLogo.Margin = new System.Windows.Forms.Padding(8, 3, 8, 3);
        this._picLogo.Name = "_picLogo";
        this._tlpMain.SetRowSpan(this._picLogo, 5);
        this._picLogo.Size = new System.Drawing.Size(32, 32);
        this._picLogo.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
        this._picLogo.TabIndex = 12;
        this._picLogo.TabStop = false;
        // 
        // _lblProductName
        // 
        this._lblProductName.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
        this._lblProductName.AutoSize = true;
        this._lblProductName.Location = new System.Drawing.Point(54, 3);
        this._lblProductName.Margin = new System.Windows.Forms.Padding(6, 3, 3, 2);
        this._lblProductName.MaximumSize = new System.Drawing.Size(0, 17);
        this._lblProductName.Name = "_lblProductName";
        this._lblProductName.Size = new System.Drawing.Size(288, 13);
        this._lblProductName.TabIndex = 19;
        this._lblProductName.Text = "产品名称";
        this._lblProductName.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
        // 
        // _btnOK
        // 
        this._btnOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
        this._btnOK.AutoSize = true;
        this._btnOK.DialogResult = DialogResult.Cancel;
        this._btnOK.Location = new System.Drawing.Point(348, 3);
        this._btnOK.Name = "_btnOK";
        this._btnOK.Padding = new System.Windows.Forms.Padding(14, 1, 14, 1);
        this._tlpMain.SetRowSpan(this._btnOK, 4);
        this._btnOK.Size = new System.Drawing.Size(75, 25);
        this._btnOK.TabIndex = 0;
        this._btnOK.Text = "确定(&O)";
        // 
        // _lblCheckFrameworkVersionUrl
        // 
        this._lblCheckFrameworkVersionUrl.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
        this._lblCheckFrameworkVersionUrl.AutoSize = true;
        this._lblCheckFrameworkVersionUrl.LinkBehavior = System.Windows.Forms.LinkBehavior.HoverUnderline;
        this._lblCheckFrameworkVersionUrl.Location = new System.Drawing.Point(54, 61);
        this._lblCheckFrameworkVersionUrl.Margin = new System.Windows.Forms.Padding(6, 9, 3, 9);
        this._lblCheckFrameworkVersionUrl.Name = "_lblCheckFrameworkVersionUrl";
        this._lblCheckFrameworkVersionUrl.Size = new System.Drawing.Size(288, 13);
        this._lblCheckFrameworkVersionUrl.TabIndex = 1;
        this._lblCheckFrameworkVersionUrl.TabStop = true;
        this._lblCheckFrameworkVersionUrl.Text = "检查更新";
        this._lblCheckFrameworkVersionUrl.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this._lblCopyright_LinkClicked);
        // 
        // _lblDescription
        // 
        this._lblDescription.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
        this._lblDescription.AutoSize = true;
        this._lblDescription.Location = new System.Drawing.Point(54, 37);
        this._lblDescription.Margin = new System.Windows.Forms.Padding(6, 2, 3, 2);
        this._lblDescription.MaximumSize = new System.Drawing.Size(0, 17);
        this._lblDescription.Name = "_lblDescription";
        this._lblDescription.Size = new System.Drawing.Size(288, 13);
        this._lblDescription.TabIndex = 0;
        this._lblDescription.Text = "说明";
        this._lblDescription.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
        // 
        // _lblCopyright
        // 
        this._lblCopyright.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
        this._lblCopyright.AutoSize = true;
        this._lblCopyright.Location = new System.Drawing.Point(54, 20);
        this._lblCopyright.Margin = new System.Windows.Forms.Padding(6, 2, 3, 2);
        this._lblCopyright.MaximumSize = new System.Drawing.Size(0, 17);
        this._lblCopyright.Name = "_lblCopyright";
        this._lblCopyright.Size = new System.Drawing.Size(288, 13);
        this._lblCopyright.TabIndex = 21;
        this._lblCopyright.Text = "版权说明";
        this._lblCopyright.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
        // 
        // _tabInfoFile
        // 
        this._tlpMain.SetColumnSpan(this._tabInfoFile, 2);
        this._tabInfoFile.Controls.Add(this._tabVersionInfo);
        this._tabInfoFile.Controls.Add(this._tabReleaseNotes);
        this._tabInfoFile.Dock = System.Windows.Forms.DockStyle.Fill;
        this._tabInfoFile.Location = new System.Drawing.Point(51, 119);
        this._tabInfoFile.Margin = new System.Windows.Forms.Padding(3, 11, 3, 3);
        this._tabInfoFile.Name = "_tabInfoFile";
        this._tabInfoFile.SelectedIndex = 0;
        this._tabInfoFile.Size = new System.Drawing.Size(372, 119);
        this._tabInfoFile.TabIndex = 2;
        // 
        // _tabVersionInfo
        // 
        this._tabVersionInfo.Controls.Add(this._tlpVersionInfo);
        this._tabVersionInfo.Location = new System.Drawing.Point(4, 22);
        this._tabVersionInfo.Name = "_tabVersionInfo";
        this._tabVersionInfo.Padding = new System.Windows.Forms.Padding(3);
        this._tabVersionInfo.Size = new System.Drawing.Size(364, 93);
        this._tabVersionInfo.TabIndex = 2;
        this._tabVersionInfo.Text = "_tabVersionInfo2";
        // 
        // _tlpVersionInfo
        // 
        this._tlpVersionInfo.ColumnCount = 2;
        this._tlpVersionInfo.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
        this._tlpVersionInfo.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
        this._tlpVersionInfo.Controls.Add(this._lblVersionSubDetailsValue, 1, 1);
        this._tlpVersionInfo.Controls.Add(this._lblVersionNumberEx, 1, 0);
        this._tlpVersionInfo.Controls.Add(this._lblVersionNumber, 0, 0);
        this._tlpVersionInfo.Controls.Add(this._lblVersionSize, 0, 1);
        this._tlpVersionInfo.Dock = System.Windows.Forms.DockStyle.Fill;
        this._tlpVersionInfo.Location = new System.Drawing.Point(3, 3);
        this._tlpVersionInfo.Name = "_tlpVersionInfo";
        this._tlpVersionInfo.RowCount = 3;
        this._tlpVersionInfo.RowStyles.Add(new System.Windows.Forms.RowStyle());
        this._tlpVersionInfo.RowStyles.Add(new System.Windows.Forms.RowStyle());
        this._tlpVersionInfo.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
        this._tlpVersionInfo.Size = new System.Drawing.Size(358, 87);
        this._tlpVersionInfo.TabIndex = 0;
        // 
        // _lblVersionSubDetailsValue
        // 
        this._lblVersionSubDetailsValue.Anchor = System.Windows.Forms.AnchorStyles.Left;
        this._lblVersionSubDetailsValue.AutoSize = true;
        this._lblVersionSubDetailsValue.Location = new System.Drawing.Point(56, 29);
        this._lblVersionSubDetailsValue.Margin = new System.Windows.Forms.Padding(3, 8, 3, 0);
        this._lblVersionSubDetailsValue.Name = "_lblVersionSubDetailsValue";
        this._lblVersionSubDetailsValue.Size = new System.Drawing.Size(0, 13);
        this._lblVersionSubDetailsValue.TabIndex = 3;
        // 
        // _lblVersionNumberEx
        // 
        this._lblVersionNumberEx.Anchor = System.Windows.Forms.AnchorStyles.Left;
        this._lblVersionNumberEx.AutoSize = true;
        this._lblVersionNumberEx.Location = new System.Drawing.Point(56, 8);
        this._lblVersionNumberEx.Margin = new System.Windows.Forms.Padding(3, 8, 3, 0);
        this._lblVersionNumberEx.Name = "_lblVersionNumberEx";
        this._lblVersionNumberEx.Size = new System.Drawing.Size(0, 13);
        this._lblVersionNumberEx.TabIndex = 2;
        // 
        // _lblVersionNumber
        // 
        this._lblVersionNumber.Anchor = System.Windows.Forms.AnchorStyles.Left;
        this._lblVersionNumber.AutoSize = true;
        this._lblVersionNumber.Location = new System.Drawing.Point(3, 8);
        this._lblVersionNumber.Margin = new System.Windows.Forms.Padding(3, 8, 3, 0);
        this._lblVersionNumber.Name = "_lblVersionNumber";
        this._lblVersionNumber.Size = new System.Drawing.Size(38, 13);
        this._lblVersionNumber.TabIndex = 0;
        this._lblVersionNumber.Text = "Copyright";
        // 
        // _lblVersionSize
        // 
        this._lblVersionSize.Anchor = System.Windows.Forms.AnchorStyles.Left;
        this._lblVersionSize.AutoSize = true;
        this._lblVersionSize.Location = new System.Drawing.Point(3, 29);
        this._lblVersionSize.Margin = new System.Windows.Forms.Padding(3, 8, 3, 0);
        this._lblVersionSize.Name = "_lblVersionSize";
        this._lblVersionSize.Size = new System.Drawing.Size(47, 13);
        this._lblVersionSize.TabIndex = 1;
        this._lblVersionSize.Text = "_lblVersionSize";
        // 
        // _tabReleaseNotes
        // 
        this._tabReleaseNotes.Controls.Add(this._txtReleaseNotes);
        this._tabReleaseNotes.Location = new System.Drawing.Point(4, 22);
        this._tabReleaseNotes.Name = "_tabReleaseNotes";
        this._tabReleaseNotes.Padding = new System.Windows.Forms.Padding(3);
        this._tabReleaseNotes.Size = new System.Drawing.Size(364, 93);
        this._tabReleaseNotes.TabIndex = 0;
        this._tabReleaseNotes.Text = "1";
        // 
        // _txtReleaseNotes
        // 
        this._txtReleaseNotes.Dock = System.Windows.Forms.DockStyle.Fill;
        this._txtReleaseNotes.Location = new System.Drawing.Point(3, 3);
        this._txtReleaseNotes.Multiline = true;
        this._txtReleaseNotes.Name = "_txtReleaseNotes";
        this._txtReleaseNotes.ReadOnly = true;
        this._txtReleaseNotes.ScrollBars = System.Windows.Forms.ScrollBars.Both;
        this._txtReleaseNotes.Size = new System.Drawing.Size(358, 87);
        this._txtReleaseNotes.TabIndex = 0;
        // 
        // AboutDialog
        // 
        this.AcceptButton = this._btnOK;
        this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        this.ClientSize = new System.Drawing.Size(444, 259);
        this.Controls.Add(this._tlpMain);
        this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
        this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
        this.MaximizeBox = false;
        this.MinimizeBox = false;
        this.Name = "AboutDialog";
        this.Padding = new System.Windows.Forms.Padding(9);
        this.ShowIcon = false;
        this.ShowInTaskbar = false;
        this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
        this.Text = "Form1";
        this._tlpMain.ResumeLayout(false);
        this._tlpMain.PerformLayout();
        ((System.ComponentModel.ISupportInitialize)(this._picLogo)).EndInit();
        this._tabInfoFile.ResumeLayout(false);
        this._tabVersionInfo.ResumeLayout(false);
        this._tlpVersionInfo.ResumeLayout(false);
        this._tlpVersionInfo.PerformLayout();
        this._tabReleaseNotes.ResumeLayout(false);
        this._tabReleaseNotes.PerformLayout();
        this.ResumeLayout(false);
    }
    #endregion
}
