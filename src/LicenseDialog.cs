/*
 * Form for entering a license code and a license text, checking them, and saving them to a file.
 * OnOkClick calls Register, which normalizes both inputs and validates them through
 * LicenseFileProvider for TransmuteLauncher. Register then chooses a target path by
 * LicenseStore.GetIsLicensed, writes both values to it, and exits the application on success.
 * ApplyTexts runs after InitializeComponent, so translated strings replace the designer texts. The
 * header and footer paint handlers each draw a two-line etched border.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;

internal sealed class LicenseDialog : Form
{
    // Fields
    private IContainer components;
    private Panel headerPanel;
    private Label descriptionLabel;
    private Label titleLabel;
    private PictureBox iconPictureBox;
    private Panel footerPanel;
    private Button closeButton;
    private Button okButton;
    private TableLayoutPanel mainLayout;
    private Label licenseCodeLabel;
    private Label statusLabel;
    private Label licenseLabel;
    private TextBox licenseCodeTextBox;
    private TextBox licenseTextTextBox;
    private Label licenseInfoLabel;
    private LinkLabel acquireLicenseLink;
    private Label productNameLabel;

    // Methods
    public LicenseDialog()
    {
        this.InitializeComponent();
        // This must follow InitializeComponent, because that method creates the controls and fills
        // them with designer texts that are overwritten here.
        this.ApplyTexts();
    }

    private void PaintHeader(object sender, PaintEventArgs e)
    {
        base.OnPaint(e);
        Color color = Color.FromKnownColor(KnownColor.ControlDark);
        Color color2 = Color.FromKnownColor(KnownColor.ControlLightLight);
        using (Pen pen = new Pen(color))
        {
            using (Pen pen2 = new Pen(color2))
            {
                // A dark line and then a light line are drawn in the bottom two pixel rows; for a
                // panel 64 high they fall on y 62 and 63.
                e.Graphics.DrawLine(pen, 0, this.headerPanel.Height - 2, this.headerPanel.Width - 1, this.headerPanel.Height - 2);
                e.Graphics.DrawLine(pen2, 0, this.headerPanel.Height - 1, this.headerPanel.Width - 1, this.headerPanel.Height - 1);
            }
        }
    }

    private void PaintFooter(object sender, PaintEventArgs e)
    {
        base.OnPaint(e);
        Color color = Color.FromKnownColor(KnownColor.ControlDark);
        Color color2 = Color.FromKnownColor(KnownColor.ControlLightLight);
        using (Pen pen = new Pen(color))
        {
            using (Pen pen2 = new Pen(color2))
            {
                // This mirrors the header at the top edge: the dark line is drawn on y 0 and the
                // light line on y 1.
                e.Graphics.DrawLine(pen, 0, 0, this.footerPanel.Width - 1, 0);
                e.Graphics.DrawLine(pen2, 0, 1, this.footerPanel.Width - 1, 1);
            }
        }
    }

    private void OnOkClick(object sender, EventArgs e)
    {
        this.Register();
    }

    private void ApplyTexts()
    {
        this.Text = string.Format(StringLookup.GetString(-1911971224), LicenseStore.GetStoredValue(), Localizer.Translate(StringLookup.GetString(-1911988317)));
        this.titleLabel.Text = Localizer.Translate(StringLookup.GetString(-1911988317));
        this.descriptionLabel.Text = string.Format(Localizer.Translate(StringLookup.GetString(-1911988311)), LicenseStore.GetStoredValue());
        this.productNameLabel.Text = Localizer.Translate(StringLookup.GetString(-1911988329));
        this.statusLabel.Text = Localizer.Translate(StringLookup.GetString(-1911988323));
        this.licenseCodeLabel.Text = Localizer.Translate(StringLookup.GetString(-1911988341));
        this.licenseLabel.Text = Localizer.Translate(StringLookup.GetString(-1911988367));
        this.licenseInfoLabel.Text = string.Format(Localizer.Translate(StringLookup.GetString(-1911988353)), StringLookup.GetString(-1911991902));
        this.acquireLicenseLink.Text = string.Format(Localizer.Translate(StringLookup.GetString(-1911988379)), LicenseStore.GetStoredValue());
        this.okButton.Text = Localizer.Translate(StringLookup.GetString(-1911948255));
        this.closeButton.Text = Localizer.Translate(StringLookup.GetString(-1911948241));
    }

    private void Register()
    {
        try
        {
            // Three looked-up substrings are stripped from the code before trimming. The text is
            // upper-cased first and then has five removed, including those same three, so both
            // inputs ignore those strings wherever they are typed.
            string str = this.licenseCodeTextBox.Text.Replace(StringLookup.GetString(-1911994319), string.Empty).Replace(StringLookup.GetString(-1911962082), string.Empty).Replace(StringLookup.GetString(-1911979356), string.Empty).Trim();
            string str2 = this.licenseTextTextBox.Text.ToUpper().Replace(StringLookup.GetString(-1911963274), string.Empty).Replace(StringLookup.GetString(-1911976499), string.Empty).Replace(StringLookup.GetString(-1911994319), string.Empty).Replace(StringLookup.GetString(-1911962082), string.Empty).Replace(StringLookup.GetString(-1911979356), string.Empty).Trim();
            // A null result from ValidateLicense counts as invalid; the LicenseException thrown
            // here is caught by the outer handler and shown as a warning.
            if (LicenseFileProvider.ValidateLicense(str, str2, typeof(TransmuteLauncher)) == null)
            {
                throw new LicenseException(typeof(TransmuteLauncher));
            }
            string path = null;
            // When not yet licensed, the file goes under the common application data folder, with
            // its name built from a format string and the stored value; otherwise a fixed name
            // beside the executable is used.
            if (!LicenseStore.GetIsLicensed())
            {
                path = System.IO.Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), string.Format(StringLookup.GetString(-1911988397), LicenseStore.GetStoredValue()));
            }
            else
            {
                path = System.IO.Path.Combine(System.IO.Path.GetDirectoryName(Application.ExecutablePath), StringLookup.GetString(-1911988425));
            }
            // A failure while writing the file gets its own message and returns without exiting,
            // so the dialog stays open.
            try
            {
                using (System.IO.FileStream stream = FileHelper.CreateFile(path))
                {
                    using (System.IO.StreamWriter writer = new System.IO.StreamWriter(stream))
                    {
                        writer.WriteLine(str);
                        // The second line is the text passed through
                        // StringUtilities.ChunkWithSeparator with size 8 and the first string that
                        // was stripped from it.
                        writer.WriteLine(StringUtilities.ChunkWithSeparator(str2, 8, StringLookup.GetString(-1911963274)));
                    }
                }
            }
            catch (Exception)
            {
                MessageBox.Show(this, Localizer.Translate(StringLookup.GetString(-1911988443)), LicenseStore.GetStoredValue(), MessageBoxButtons.OK, MessageBoxIcon.Hand);
                return;
            }
            MessageBox.Show(this, string.Format(Localizer.Translate(StringLookup.GetString(-1911988461)), LicenseStore.GetStoredValue()), LicenseStore.GetStoredValue(), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            // Application.Exit runs only after the file is written and the success message has
            // been dismissed.
            Application.Exit();
        }
        catch (Exception)
        {
            // This handler catches any failure before the file step, validation included.
            MessageBox.Show(this, Localizer.Translate(StringLookup.GetString(-1911988455)), LicenseStore.GetStoredValue(), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
        }
    }

    protected override void Dispose(bool disposing)
    {
        if (disposing && (this.components != null))
        {
            this.components.Dispose();
        }
        base.Dispose(disposing);
    }

    /// <summary>
    /// The fill table is added to the form first so it is docked last and takes the space left
    /// between the top header and the bottom footer.
    /// </summary>
    private void InitializeComponent()
    {
        ComponentResourceManager resources = new ComponentResourceManager(typeof(LicenseDialog));
        this.headerPanel = new Panel();
        this.descriptionLabel = new Label();
        this.titleLabel = new Label();
        this.iconPictureBox = new PictureBox();
        this.footerPanel = new Panel();
        this.closeButton = new Button();
        this.okButton = new Button();
        this.mainLayout = new TableLayoutPanel();
        this.licenseCodeLabel = new Label();
        this.statusLabel = new Label();
        this.licenseLabel = new Label();
        this.licenseCodeTextBox = new TextBox();
        this.licenseTextTextBox = new TextBox();
        this.licenseInfoLabel = new Label();
        this.acquireLicenseLink = new LinkLabel();
        this.productNameLabel = new Label();
        this.headerPanel.SuspendLayout();
        ((ISupportInitialize)this.iconPictureBox).BeginInit();
        this.footerPanel.SuspendLayout();
        this.mainLayout.SuspendLayout();
        base.SuspendLayout();
        this.headerPanel.BackColor = SystemColors.Window;
        this.headerPanel.Controls.Add(this.descriptionLabel);
        this.headerPanel.Controls.Add(this.titleLabel);
        this.headerPanel.Controls.Add(this.iconPictureBox);
        this.headerPanel.Dock = DockStyle.Top;
        this.headerPanel.Location = new Point(0, 0);
        this.headerPanel.Name = StringLookup.GetString(-1911988473);
        this.headerPanel.Size = new Size(0x1f6, 0x40);
        this.headerPanel.TabIndex = 6;
        this.headerPanel.Paint += new PaintEventHandler(this.PaintHeader);
        this.descriptionLabel.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
        this.descriptionLabel.Location = new Point(80, 0x20);
        this.descriptionLabel.Name = StringLookup.GetString(-1911989002);
        this.descriptionLabel.Size = new Size(0x17e, 0x10);
        this.descriptionLabel.TabIndex = 2;
        this.descriptionLabel.Text = StringLookup.GetString(-1911989017);
        this.titleLabel.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
        this.titleLabel.Font = new Font(StringLookup.GetString(-1911969738), 8.25f, FontStyle.Bold, GraphicsUnit.Point, 0);
        this.titleLabel.Location = new Point(0x40, 0x10);
        this.titleLabel.Name = StringLookup.GetString(-1911989064);
        this.titleLabel.Size = new Size(0x18e, 0x10);
        this.titleLabel.TabIndex = 1;
        this.titleLabel.Text = StringLookup.GetString(-1911989078);
        this.iconPictureBox.BackColor = Color.Transparent;
        this.iconPictureBox.Image = (Image) resources.GetObject(StringLookup.GetString(-1911989117));
        this.iconPictureBox.Location = new Point(0x10, 0x10);
        this.iconPictureBox.Name = StringLookup.GetString(-1911989130);
        this.iconPictureBox.Size = new Size(0x20, 0x20);
        this.iconPictureBox.TabIndex = 0;
        this.iconPictureBox.TabStop = false;
        this.footerPanel.Controls.Add(this.closeButton);
        this.footerPanel.Controls.Add(this.okButton);
        this.footerPanel.Dock = DockStyle.Bottom;
        this.footerPanel.Location = new Point(0, 0x12f);
        this.footerPanel.Name = StringLookup.GetString(-1911989149);
        this.footerPanel.Size = new Size(0x1f6, 0x2c);
        this.footerPanel.TabIndex = 7;
        this.footerPanel.Paint += new PaintEventHandler(this.PaintFooter);
        this.closeButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
        this.closeButton.FlatStyle = FlatStyle.System;
        this.closeButton.Location = new Point(0x19e, 12);
        this.closeButton.Name = StringLookup.GetString(-1911947915);
        this.closeButton.Size = new Size(80, 0x17);
        this.closeButton.TabIndex = 3;
        this.closeButton.Text = StringLookup.GetString(-1911989166);
        this.closeButton.Click += (sender, e) => this.Close();
        this.okButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
        this.okButton.FlatStyle = FlatStyle.System;
        this.okButton.Location = new Point(0x148, 12);
        this.okButton.Name = StringLookup.GetString(-1911947903);
        this.okButton.Size = new Size(80, 0x17);
        this.okButton.TabIndex = 2;
        this.okButton.Text = StringLookup.GetString(-1911991868);
        this.okButton.Click += new EventHandler(this.OnOkClick);
        this.mainLayout.ColumnCount = 3;
        this.mainLayout.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 64f));
        this.mainLayout.ColumnStyles.Add(new ColumnStyle());
        this.mainLayout.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100f));
        this.mainLayout.Controls.Add(this.licenseCodeLabel, 1, 2);
        this.mainLayout.Controls.Add(this.statusLabel, 1, 1);
        this.mainLayout.Controls.Add(this.licenseLabel, 1, 3);
        this.mainLayout.Controls.Add(this.licenseCodeTextBox, 2, 2);
        this.mainLayout.Controls.Add(this.licenseTextTextBox, 2, 3);
        this.mainLayout.Controls.Add(this.licenseInfoLabel, 1, 4);
        this.mainLayout.Controls.Add(this.acquireLicenseLink, 1, 5);
        this.mainLayout.Controls.Add(this.productNameLabel, 1, 0);
        this.mainLayout.Dock = DockStyle.Fill;
        this.mainLayout.Location = new Point(0, 0x40);
        this.mainLayout.Name = StringLookup.GetString(-1911989156);
        this.mainLayout.RowCount = 7;
        this.mainLayout.RowStyles.Add(new RowStyle());
        this.mainLayout.RowStyles.Add(new RowStyle());
        this.mainLayout.RowStyles.Add(new RowStyle());
        this.mainLayout.RowStyles.Add(new RowStyle());
        this.mainLayout.RowStyles.Add(new RowStyle());
        this.mainLayout.RowStyles.Add(new RowStyle());
        this.mainLayout.RowStyles.Add(new RowStyle(SizeType.Percent, 100f));
        this.mainLayout.Size = new Size(0x1f6, 0xef);
        this.mainLayout.TabIndex = 8;
        this.licenseCodeLabel.Anchor = AnchorStyles.Left;
        this.licenseCodeLabel.AutoSize = true;
        this.licenseCodeLabel.Location = new Point(0x43, 0x47);
        this.licenseCodeLabel.Margin = new Padding(3, 8, 3, 0);
        this.licenseCodeLabel.Name = StringLookup.GetString(-1911989175);
        this.licenseCodeLabel.Size = new Size(0x26, 13);
        this.licenseCodeLabel.TabIndex = 0;
        this.licenseCodeLabel.Text = StringLookup.GetString(-1911988568);
        this.statusLabel.Anchor = AnchorStyles.Left | AnchorStyles.Right;
        this.statusLabel.AutoSize = true;
        this.mainLayout.SetColumnSpan(this.statusLabel, 2);
        this.statusLabel.Location = new Point(0x43, 0x2d);
        this.statusLabel.Margin = new Padding(3, 0x10, 8, 0);
        this.statusLabel.Name = StringLookup.GetString(-1911989185);
        this.statusLabel.Size = new Size(0x1ab, 13);
        this.statusLabel.TabIndex = 1;
        this.statusLabel.Text = StringLookup.GetString(-1911989218);
        this.licenseLabel.Anchor = AnchorStyles.Left;
        this.licenseLabel.AutoSize = true;
        this.licenseLabel.Location = new Point(0x43, 110);
        this.licenseLabel.Name = StringLookup.GetString(-1911988809);
        this.licenseLabel.Size = new Size(28, 13);
        this.licenseLabel.TabIndex = 2;
        this.licenseLabel.Text = StringLookup.GetString(-1911988828);
        this.licenseCodeTextBox.Anchor = AnchorStyles.Left | AnchorStyles.Right;
        this.licenseCodeTextBox.Location = new Point(0x6f, 0x42);
        this.licenseCodeTextBox.Margin = new Padding(3, 8, 8, 3);
        this.licenseCodeTextBox.Name = StringLookup.GetString(-1911988845);
        this.licenseCodeTextBox.Size = new Size(0x17f, 20);
        this.licenseCodeTextBox.TabIndex = 0;
        this.licenseTextTextBox.Anchor = AnchorStyles.Left | AnchorStyles.Right;
        this.licenseTextTextBox.Font = new Font(StringLookup.GetString(-1911988836), 9f, FontStyle.Regular, GraphicsUnit.Point, 0);
        this.licenseTextTextBox.Location = new Point(0x6f, 0x5c);
        this.licenseTextTextBox.Margin = new Padding(3, 3, 8, 3);
        this.licenseTextTextBox.Multiline = true;
        this.licenseTextTextBox.Name = StringLookup.GetString(-1911988879);
        this.licenseTextTextBox.Size = new Size(0x17f, 50);
        this.licenseTextTextBox.TabIndex = 1;
        this.licenseInfoLabel.Anchor = AnchorStyles.Left | AnchorStyles.Right;
        this.licenseInfoLabel.AutoSize = true;
        this.mainLayout.SetColumnSpan(this.licenseInfoLabel, 2);
        this.licenseInfoLabel.Location = new Point(0x43, 0xa1);
        this.licenseInfoLabel.Margin = new Padding(3, 0x10, 8, 0);
        this.licenseInfoLabel.Name = StringLookup.GetString(-1911988867);
        this.licenseInfoLabel.Size = new Size(0x1ab, 0x1a);
        this.licenseInfoLabel.TabIndex = 5;
        this.licenseInfoLabel.Text = StringLookup.GetString(-1911988905);
        this.acquireLicenseLink.Anchor = AnchorStyles.Left | AnchorStyles.Right;
        this.acquireLicenseLink.AutoSize = true;
        this.mainLayout.SetColumnSpan(this.acquireLicenseLink, 2);
        this.acquireLicenseLink.ImeMode = ImeMode.NoControl;
        this.acquireLicenseLink.LinkBehavior = LinkBehavior.AlwaysUnderline;
        this.acquireLicenseLink.Location = new Point(0x43, 0xc3);
        this.acquireLicenseLink.Margin = new Padding(3, 8, 3, 0);
        this.acquireLicenseLink.Name = StringLookup.GetString(-1911989559);
        this.acquireLicenseLink.Size = new Size(0x1b0, 13);
        this.acquireLicenseLink.TabIndex = 4;
        this.acquireLicenseLink.TabStop = true;
        this.acquireLicenseLink.Text = StringLookup.GetString(-1911989570);
        this.acquireLicenseLink.LinkClicked += delegate (object sender, LinkLabelLinkClickedEventArgs e) {
            Process.Start(StringLookup.GetString(-1911988264));
        };
        this.productNameLabel.Anchor = AnchorStyles.Left | AnchorStyles.Right;
        this.productNameLabel.AutoSize = true;
        this.mainLayout.SetColumnSpan(this.productNameLabel, 2);
        this.productNameLabel.Location = new Point(0x43, 0x10);
        this.productNameLabel.Margin = new Padding(3, 0x10, 8, 0);
        this.productNameLabel.Name = StringLookup.GetString(-1911989629);
        this.productNameLabel.Size = new Size(0x1ab, 13);
        this.productNameLabel.TabIndex = 0x1b;
        this.productNameLabel.Text = StringLookup.GetString(-1911989636);
        this.AutoScaleDimensions = new SizeF(6f, 13f);
        this.AutoScaleMode = AutoScaleMode.Font;
        base.ClientSize = new Size(0x1f6, 0x15b);
        base.Controls.Add(this.mainLayout);
        base.Controls.Add(this.footerPanel);
        base.Controls.Add(this.headerPanel);
        base.FormBorderStyle = FormBorderStyle.FixedSingle;
        base.Icon = (Icon) resources.GetObject(StringLookup.GetString(-1911948718));
        base.MaximizeBox = false;
        base.Name = StringLookup.GetString(-1911989704);
        base.StartPosition = FormStartPosition.CenterScreen;
        this.Text = StringLookup.GetString(-1911989715);
        this.headerPanel.ResumeLayout(false);
        ((ISupportInitialize)this.iconPictureBox).EndInit();
        this.footerPanel.ResumeLayout(false);
        this.mainLayout.ResumeLayout(false);
        this.mainLayout.PerformLayout();
        base.ResumeLayout(false);
    }
}
