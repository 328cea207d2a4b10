/*
 * Modal dialog that shows two bookmark documents side by side in tree views, each under a label
 * naming its place, with an option check box and OK and Cancel buttons. The caller builds it with
 * both places and documents and shows it. Afterwards it reads the DialogResult set by the buttons
 * and the check box state through GetOptionChecked. InitializeMore replaces the designer texts
 * with resource strings.
 */
using System;
using System.Windows.Forms;
using PrileDex.Transmute.Bookmarks.Porting;
using PrileDex.Transmute.Bookmarks.Structure;
using System.ComponentModel;
using PrileDex.Transmute.Properties;

internal sealed class PlaceComparisonDialog : Form
{
    private System.ComponentModel.IContainer components;
    private SplitContainer mainSplitContainer;
    private TableLayoutPanel leftTableLayoutPanel;
    private BookmarkTreeView leftDocumentTree;
    private Label leftTextLabel;
    private Label leftFileNameLabel;
    private TableLayoutPanel leftFileNameTableLayoutPanel;
    private BookmarkTreeView rightDocumentTree;
    private TableLayoutPanel rightTableLayoutPanel;
    private TableLayoutPanel rightFileNameTableLayoutPanel;
    private Label rightTextLabel;
    private Label rightFileNameLabel;
    private TableLayoutPanel mainTableLayoutPanel;
    private TableLayoutPanel bottomButtonTableLayoutPanel;
    private Button okButton;
    private Button cancelButton;
    private CheckBox autoTagCheckBox;       
    /// <summary>
    /// Shows the full place text on hover, since the file name labels cut long text with an
    /// ellipsis.
    /// </summary>
    private ToolTip toolTip;
    public PlaceComparisonDialog()
    {
        InitializeComponent();
        // Must run after InitializeComponent, which creates the controls it relabels.
        InitializeMore();
    }
    public PlaceComparisonDialog(BookmarksPlace leftPlace, Document leftDocument, BookmarksPlace rightPlace, Document rightDocument)
    {
        InitializeComponent();
        InitializeMore();

        // Window title built from the resource format string and the stored value; the
        // parameterless constructor keeps the designer title.
        Text = string.Format(Resources.TagsTextFormat, LicenseStore.GetStoredValue());
        leftFileNameLabel.Text = leftPlace.ToString();
        toolTip.SetToolTip(leftFileNameLabel, leftPlace.ToString());
        rightFileNameLabel.Text = rightPlace.ToString();
        toolTip.SetToolTip(rightFileNameLabel, rightPlace.ToString());
        // Loads each document into its tree; the designer leaves both roots null.
        leftDocumentTree.SetRootNode(leftDocument);
        rightDocumentTree.SetRootNode(rightDocument);
    }

    private void InitializeMore()
    {
        autoTagCheckBox.Text = Resources.AutoTagCheckText;
        leftTextLabel.Text = Resources.LeftFileText + ":";
        rightTextLabel.Text = Resources.RightFileText + ":";
        okButton.Text = Resources.CbcOkButtonText;
        cancelButton.Text = Resources.CbcCancelButtonText;
    }

    /// <summary>
    /// State of the option check box, meant to be read after the dialog closes.
    /// </summary>
    public bool GetOptionChecked()
    {
        return autoTagCheckBox.Checked;
    }

    protected void SetOptionChecked(bool v)
    {
        autoTagCheckBox.Checked = v;
    }

    void okButton_Click(object sender, EventArgs e)
    {
        // Setting DialogResult on a modal form closes it with that result; Cancel does the same
        // through the handler wired in InitializeComponent.
        DialogResult = DialogResult.OK;
    }

    #region Component Designer generated code
    /// <summary> 
    /// Clean up any resources being used.
    /// </summary>
    /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
    protected override void Dispose(bool disposing)
    {
        if (disposing && (components != null))
        {
            components.Dispose();
        }
        base.Dispose(disposing);
    }

    /// <summary>
    /// Required method for Designer support - do not modify
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
        this.components = new System.ComponentModel.Container();
        ComponentResourceManager resources = new ComponentResourceManager(typeof(PlaceComparisonDialog));
        this.mainSplitContainer = new System.Windows.Forms.SplitContainer();
        this.leftTableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
        this.leftTextLabel = new System.Windows.Forms.Label();
        this.leftFileNameLabel = new System.Windows.Forms.Label();
        this.leftDocumentTree = new BookmarkTreeView();
        this.rightTableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
        this.rightFileNameTableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
        this.rightTextLabel = new System.Windows.Forms.Label();
        this.rightFileNameLabel = new System.Windows.Forms.Label();
        this.rightDocumentTree = new BookmarkTreeView();
        this.mainTableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
        this.bottomButtonTableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
        this.okButton = new System.Windows.Forms.Button();
        this.cancelButton = new System.Windows.Forms.Button();
        this.autoTagCheckBox = new System.Windows.Forms.CheckBox();
        this.leftFileNameTableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
        this.toolTip = new System.Windows.Forms.ToolTip(this.components);
        this.mainSplitContainer.Panel1.SuspendLayout();
        this.mainSplitContainer.Panel2.SuspendLayout();
        this.mainSplitContainer.SuspendLayout();
        this.leftTableLayoutPanel.SuspendLayout();
        this.rightTableLayoutPanel.SuspendLayout();
        this.mainTableLayoutPanel.SuspendLayout();
        this.bottomButtonTableLayoutPanel.SuspendLayout();
        this.leftFileNameTableLayoutPanel.SuspendLayout();
        this.rightFileNameTableLayoutPanel.SuspendLayout();
        this.SuspendLayout();
        // 
        // mainSplitContainer
        // 
        this.mainSplitContainer.Dock = System.Windows.Forms.DockStyle.Fill;
        this.mainSplitContainer.Location = new System.Drawing.Point(3, 3);
        this.mainSplitContainer.Name = "mainSplitContainer";
        // 
        // mainSplitContainer.Panel1
        // 
        this.mainSplitContainer.Panel1.Controls.Add(this.leftTableLayoutPanel);
        // 
        // mainSplitContainer.Panel2
        // 
        this.mainSplitContainer.Panel2.Controls.Add(this.rightTableLayoutPanel);
        this.mainSplitContainer.Size = new System.Drawing.Size(578, 423);
        this.mainSplitContainer.SplitterDistance = 287;
        this.mainSplitContainer.TabIndex = 0;
        // 
        // leftTableLayoutPanel
        // 
        this.leftTableLayoutPanel.ColumnCount = 1;
        this.leftTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
        this.leftTableLayoutPanel.Controls.Add(this.leftDocumentTree, 0, 1);
        this.leftTableLayoutPanel.Controls.Add(this.leftFileNameTableLayoutPanel, 0, 0);
        this.leftTableLayoutPanel.Dock = System.Windows.Forms.DockStyle.Fill;
        this.leftTableLayoutPanel.Location = new System.Drawing.Point(0, 0);
        this.leftTableLayoutPanel.Name = "leftTableLayoutPanel";
        this.leftTableLayoutPanel.RowCount = 2;
        this.leftTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
        this.leftTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
        this.leftTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
        this.leftTableLayoutPanel.Size = new System.Drawing.Size(287, 423);
        this.leftTableLayoutPanel.TabIndex = 0;
        // 
        // leftTextLabel
        // 
        this.leftTextLabel.Anchor = System.Windows.Forms.AnchorStyles.Left;
        this.leftTextLabel.AutoSize = true;
        this.leftTextLabel.Location = new System.Drawing.Point(0, 0);
        this.leftTextLabel.Margin = new System.Windows.Forms.Padding(0, 0, 1, 0);
        this.leftTextLabel.Name = "leftFileNameLabel";
        this.leftTextLabel.Size = new System.Drawing.Size(44, 13);
        this.leftTextLabel.TabIndex = 1;
        this.leftTextLabel.Text = "File 1: /";
        // 
        // rightTableLayoutPanel
        // 
        this.rightTableLayoutPanel.ColumnCount = 1;
        this.rightTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
        this.rightTableLayoutPanel.Controls.Add(this.rightFileNameTableLayoutPanel, 0, 0);
        this.rightTableLayoutPanel.Controls.Add(this.rightDocumentTree, 0, 1);
        this.rightTableLayoutPanel.Dock = System.Windows.Forms.DockStyle.Fill;
        this.rightTableLayoutPanel.Location = new System.Drawing.Point(0, 0);
        this.rightTableLayoutPanel.Name = "mainTableLayoutPanel";
        this.rightTableLayoutPanel.RowCount = 2;
        this.rightTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
        this.rightTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
        this.rightTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
        this.rightTableLayoutPanel.Size = new System.Drawing.Size(287, 423);
        this.rightTableLayoutPanel.TabIndex = 1;
        // 
        // mainTableLayoutPanel
        // 
        this.mainTableLayoutPanel.ColumnCount = 1;
        this.mainTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
        this.mainTableLayoutPanel.Controls.Add(this.mainSplitContainer, 0, 0);
        this.mainTableLayoutPanel.Controls.Add(this.bottomButtonTableLayoutPanel, 0, 1);
        this.mainTableLayoutPanel.Dock = System.Windows.Forms.DockStyle.Fill;
        this.mainTableLayoutPanel.Location = new System.Drawing.Point(0, 0);
        this.mainTableLayoutPanel.Name = "leftTableLayoutPanel1";
        this.mainTableLayoutPanel.RowCount = 2;
        this.mainTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
        this.mainTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
        this.mainTableLayoutPanel.Size = new System.Drawing.Size(584, 464);
        this.mainTableLayoutPanel.TabIndex = 1;
        // 
        // bottomButtonTableLayoutPanel
        // 
        this.bottomButtonTableLayoutPanel.Anchor = System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
        this.bottomButtonTableLayoutPanel.AutoSize = true;
        this.bottomButtonTableLayoutPanel.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
        this.bottomButtonTableLayoutPanel.ColumnCount = 3;
        this.bottomButtonTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
        this.bottomButtonTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
        this.bottomButtonTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
        this.bottomButtonTableLayoutPanel.Controls.Add(this.okButton, 1, 0);
        this.bottomButtonTableLayoutPanel.Controls.Add(this.cancelButton, 2, 0);
        this.bottomButtonTableLayoutPanel.Controls.Add(this.autoTagCheckBox, 0, 0);
        this.bottomButtonTableLayoutPanel.Location = new System.Drawing.Point(3, 432);
        this.bottomButtonTableLayoutPanel.Name = "rightButtonTableLayoutPanel";
        this.bottomButtonTableLayoutPanel.RowCount = 1;
        this.bottomButtonTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
        this.bottomButtonTableLayoutPanel.Size = new System.Drawing.Size(578, 29);
        this.bottomButtonTableLayoutPanel.TabIndex = 1;
        // 
        // okButton
        // 
        this.okButton.Anchor = System.Windows.Forms.AnchorStyles.Right;
        this.okButton.Location = new System.Drawing.Point(411, 3);
        this.okButton.Margin = new System.Windows.Forms.Padding(11, 3, 3, 3);
        this.okButton.Name = "okButton";
        this.okButton.Size = new System.Drawing.Size(75, 23);
        this.okButton.TabIndex = 0;
        this.okButton.Text = "&OK";
        this.okButton.UseVisualStyleBackColor = true;
        this.okButton.Click += new System.EventHandler(this.okButton_Click);
        // 
        // cancelButton
        // 
        this.cancelButton.Anchor = System.Windows.Forms.AnchorStyles.Right;
        this.cancelButton.Location = new System.Drawing.Point(500, 3);
        this.cancelButton.Margin = new System.Windows.Forms.Padding(11, 3, 3, 3);
        this.cancelButton.Name = "cancelButton";
        this.cancelButton.Size = new System.Drawing.Size(75, 23);
        this.cancelButton.TabIndex = 1;
        this.cancelButton.Text = "C&ancel";
        this.cancelButton.UseVisualStyleBackColor = true;
        this.cancelButton.Click += new System.EventHandler(
            delegate(object sender, EventArgs e)
            {
                DialogResult = DialogResult.Cancel;
            }
        );
        // 
        // autoTagCheckBox
        // 
        this.autoTagCheckBox.Anchor = System.Windows.Forms.AnchorStyles.Left;
        this.autoTagCheckBox.AutoSize = true;
        this.autoTagCheckBox.Location = new System.Drawing.Point(3, 6);
        this.autoTagCheckBox.Name = "autoTagCheckBox";
        this.autoTagCheckBox.Size = new System.Drawing.Size(253, 17);
        this.autoTagCheckBox.TabIndex = 2;
        this.autoTagCheckBox.Text = "Auto Tag Without Confirmation (Show On the Fly Tagging)";
        this.autoTagCheckBox.UseVisualStyleBackColor = true;
        // 
        // leftFileNameTableLayoutPanel
        // 
        this.leftFileNameTableLayoutPanel.Anchor = System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
        this.leftFileNameTableLayoutPanel.AutoSize = true;
        this.leftFileNameTableLayoutPanel.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
        this.leftFileNameTableLayoutPanel.ColumnCount = 2;
        this.leftFileNameTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
        this.leftFileNameTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
        this.leftFileNameTableLayoutPanel.Controls.Add(this.leftTextLabel, 0, 0);
        this.leftFileNameTableLayoutPanel.Controls.Add(this.leftFileNameLabel, 1, 0);
        this.leftFileNameTableLayoutPanel.Location = new System.Drawing.Point(0, 3);
        this.leftFileNameTableLayoutPanel.Margin = new System.Windows.Forms.Padding(0, 3, 0, 3);
        this.leftFileNameTableLayoutPanel.Name = "leftFileNameTableLayoutPanel";
        this.leftFileNameTableLayoutPanel.RowCount = 1;
        this.leftFileNameTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
        this.leftFileNameTableLayoutPanel.Size = new System.Drawing.Size(287, 13);
        this.leftFileNameTableLayoutPanel.TabIndex = 2;
        // 
        // leftFileNameLabel
        // 
        this.leftFileNameLabel.Anchor = System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
        this.leftFileNameLabel.AutoEllipsis = true;
        this.leftFileNameLabel.Location = new System.Drawing.Point(45, 0);
        this.leftFileNameLabel.Margin = new System.Windows.Forms.Padding(0);
        this.leftFileNameLabel.Name = "leftFileNameNotFileNameLabel";
        this.leftFileNameLabel.Size = new System.Drawing.Size(242, 13);
        this.leftFileNameLabel.TabIndex = 2;
        // 
        // rightFileNameTableLayoutPanel
        // 
        this.rightFileNameTableLayoutPanel.Anchor = System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
        this.rightFileNameTableLayoutPanel.AutoSize = true;
        this.rightFileNameTableLayoutPanel.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
        this.rightFileNameTableLayoutPanel.ColumnCount = 2;
        this.rightFileNameTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
        this.rightFileNameTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
        this.rightFileNameTableLayoutPanel.Controls.Add(this.rightTextLabel, 0, 0);
        this.rightFileNameTableLayoutPanel.Controls.Add(this.rightFileNameLabel, 1, 0);
        this.rightFileNameTableLayoutPanel.Location = new System.Drawing.Point(0, 3);
        this.rightFileNameTableLayoutPanel.Margin = new System.Windows.Forms.Padding(0, 3, 0, 3);
        this.rightFileNameTableLayoutPanel.Name = "rightFileNameTableLayoutPanel";
        this.rightFileNameTableLayoutPanel.RowCount = 1;
        this.rightFileNameTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
        this.rightFileNameTableLayoutPanel.Size = new System.Drawing.Size(287, 13);
        this.rightFileNameTableLayoutPanel.TabIndex = 3;
        // 
        // rightTextLabel
        // 
        this.rightTextLabel.Anchor = System.Windows.Forms.AnchorStyles.Left;
        this.rightTextLabel.AutoSize = true;
        this.rightTextLabel.Location = new System.Drawing.Point(0, 0);
        this.rightTextLabel.Margin = new System.Windows.Forms.Padding(0, 0, 1, 0);
        this.rightTextLabel.Name = "rightTextLabel";
        this.rightTextLabel.Size = new System.Drawing.Size(41, 13);
        this.rightTextLabel.TabIndex = 1;
        this.rightTextLabel.Text = "File 2: /";
        // 
        // rightFileNameLabel
        // 
        this.rightFileNameLabel.Anchor = System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
        this.rightFileNameLabel.AutoEllipsis = true;
        this.rightFileNameLabel.Location = new System.Drawing.Point(42, 0);
        this.rightFileNameLabel.Margin = new System.Windows.Forms.Padding(0);
        this.rightFileNameLabel.Name = "rightFileNameLabel";
        this.rightFileNameLabel.Size = new System.Drawing.Size(245, 13);
        this.rightFileNameLabel.TabIndex = 2;
        // 
        // leftDocumentTree
        // 
        this.leftDocumentTree.SetRootNode(null);
        this.leftDocumentTree.Dock = DockStyle.Fill;
        this.leftDocumentTree.ImageIndex = 0;
        this.leftDocumentTree.Location = new System.Drawing.Point(3, 22);
        this.leftDocumentTree.Name = "leftDocumentTree";
        this.leftDocumentTree.SelectedImageIndex = 0;
        this.leftDocumentTree.Size = new System.Drawing.Size(281, 398);
        this.leftDocumentTree.TabIndex = 0;
        // 
        // rightDocumentTree
        // 
        this.rightDocumentTree.SetRootNode(null);
        this.rightDocumentTree.Dock = System.Windows.Forms.DockStyle.Fill;
        this.rightDocumentTree.ImageIndex = 0;
        this.rightDocumentTree.Location = new System.Drawing.Point(3, 22);
        this.rightDocumentTree.Name = "rightDocumentTree";
        this.rightDocumentTree.SelectedImageIndex = 0;
        this.rightDocumentTree.Size = new System.Drawing.Size(281, 398);
        this.rightDocumentTree.TabIndex = 0;
        // 
        // PlaceComparisonDialog
        // 
        this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        this.ClientSize = new System.Drawing.Size(584, 464);
        this.Controls.Add(this.mainTableLayoutPanel);
        this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
        this.Name = "ImportTagForm";
        this.Text = "Tags - {0}";
        this.mainSplitContainer.Panel1.ResumeLayout(false);
        this.mainSplitContainer.Panel2.ResumeLayout(false);
        this.mainSplitContainer.ResumeLayout(false);
        this.leftTableLayoutPanel.ResumeLayout(false);
        this.leftTableLayoutPanel.PerformLayout();
        this.rightTableLayoutPanel.ResumeLayout(false);
        this.rightTableLayoutPanel.PerformLayout();
        this.mainTableLayoutPanel.ResumeLayout(false);
        this.mainTableLayoutPanel.PerformLayout();
        this.bottomButtonTableLayoutPanel.ResumeLayout(false);
        this.bottomButtonTableLayoutPanel.PerformLayout();
        this.leftFileNameTableLayoutPanel.ResumeLayout(false);
        this.leftFileNameTableLayoutPanel.PerformLayout();
        this.rightFileNameTableLayoutPanel.ResumeLayout(false);
        this.rightFileNameTableLayoutPanel.PerformLayout();
        this.ResumeLayout(false);

    }
    #endregion
}
