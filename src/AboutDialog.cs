/*
 * Fills in the about dialog once, while it is being built: localized captions, a product line made
 * from the stored license value and a major.minor version, a runtime line, license-dependent
 * edition labels, and release notes from an embedded resource. FinishInitialization writes into
 * controls that InitializeComponent creates, so it must run second.
 */
using System;
using System.Windows.Forms;

sealed partial class AboutDialog : Form
{
    public AboutDialog()
    {
        InitializeComponent();
        FinishInitialization();
    }
    private void FinishInitialization()
    {
        Text = String.Format(Localizer.Translate("CheckUpdateForm_Title"), LicenseStore.GetStoredValue());
        _lblProductName.Text = String.Format(Localizer.Translate("CheckUpdateForm_lblDescription"),
                                             LicenseStore.GetStoredValue(), VersionString());

        // The label's current designer text is used as the format string, so a text without a {0}
        // placeholder stays unchanged.
        _lblCopyright.Text = String.Format(_lblCopyright.Text, System.Windows.Forms.Application.CompanyName);
        _btnOK.Text = Localizer.Translate("Common_Ok_BTN");

        _tabVersionInfo.Text = Localizer.Translate("CheckUpdateForm_NewVersionInfo");
        _lblVersionSize.Text = Localizer.Translate("CheckUpdateForm_lblVersionSize");
        _lblVersionNumber.Text = Localizer.Translate("CheckUpdateForm_lblVersionNumber");

        _tabReleaseNotes.Text = Localizer.Translate("CheckUpdateForm_CurrentVersionInfo");
        // With a null or empty runtime value only the framework line is shown. Otherwise the value
        // is appended after two spaces and an opening parenthesis.
        string runtimeValue = PlatformChecks.ReadRuntimeValue();
        if (String.IsNullOrEmpty(runtimeValue))
        {
            _lblFw1_1.Text = String.Format(Localizer.Translate("CheckUpdateForm_FrameworkInstalled"), System.Runtime.InteropServices.RuntimeEnvironment.GetSystemVersion());
        }
        else
        {
            _lblFw1_1.Text = String.Format(Localizer.Translate("CheckUpdateForm_FrameworkInstalled"), System.Runtime.InteropServices.RuntimeEnvironment.GetSystemVersion()) + "  ( " + runtimeValue;
        }

        ChangeLableInfo();

        #region Load_Release_Notes
        // If no resource has this name, GetManifestResourceStream returns null and the release
        // notes box keeps its empty designer text.
        using (System.IO.Stream file = GetType().Assembly.GetManifestResourceStream("TransmutePlus.relnotes.txt"))
        {
            if (file != null)
                using (System.IO.StreamReader reader = new System.IO.StreamReader(file))
                {
                    string text = reader.ReadToEnd();
                    _txtReleaseNotes.Text = text;
                }
        }
        #endregion
    }
    private string VersionString()
    {
        Version version = new Version(System.Windows.Forms.Application.ProductVersion);
        string val = String.Format("{0}.{1}", version.Major.ToString(), version.Minor.ToString().PadLeft(2, '0'));
        return val;
    }
    private void ChangeLableInfo()
    {
        // Only BasicLicense and TypeLicense change the version labels. No license, or any other
        // license type, leaves both labels empty.
        if (LicenseStore.GetLicense() != null)
        {
            if (LicenseStore.GetLicense() is BasicLicense)
            {
                BasicLicense info = LicenseStore.GetLicense() as BasicLicense;
                _lblVersionNumberEx.Text = info.GetAppendixInfo();
                // Standard and Professional each get their own key string. Every other level
                // shares the string that TypeLicense also uses.
                switch (info.GetVerType())
                {
                    case LicenseLevel.Standard:
                        _lblVersionSubDetailsValue.Text = "CheckUpdateForm_FrameworkInstalled3";
                        break;
                    case LicenseLevel.Professional:
                        _lblVersionSubDetailsValue.Text = "CheckUpdateForm_FrameworkInstalled4";
                        break;
                    default:
                        _lblVersionSubDetailsValue.Text = "CheckUpdateForm_FrameworkInstalled5";
                        break;
                }
            }
            else if (LicenseStore.GetLicense() is TypeLicense)
            {
                _lblVersionNumberEx.Text = "致谢您长久以来对示例软件平台的支持!";
                _lblVersionSubDetailsValue.Text = "CheckUpdateForm_FrameworkInstalled5";
            }
        }
    }
    /// <summary>
    /// The designer wires this handler to the framework-version link label. Any exception from
    /// Process.Start is caught, so a click never throws out of the dialog.
    /// </summary>
    private void _lblCopyright_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
    {
        string sUrl = "http://www.vendor.example";
        try
        {
            System.Diagnostics.Process.Start(sUrl);
        }
        catch (Exception)
        {
        }
    }
}
