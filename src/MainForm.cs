/*
 * Hosts the main window: a gradient header with logo, title and a toolstrip menu, a message bar
 * under it, and a profile editor filling the rest. The constructor builds the controls, restores
 * saved window geometry and header options from Settings, applies the toolstrip renderer,
 * registers the update-check completion handler, runs the embedded-resource hash check that may
 * store a TypeLicense, and translates the menu texts. Only after all that does it open a profile
 * file, if one was given. Once the form is shown, a one-shot 30-second timer may start an
 * automatic update check; the result comes back through UpdateService, is marshalled to the UI
 * thread, toggles the updates-available item and, for manual checks, shows message boxes. On close
 * the body decides whether closing proceeds, and only then is window state saved.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Security.Cryptography;
using System.Threading;
using System.Windows.Forms;
using PrileDex.TransmutePlus.Properties;

public sealed partial class MainForm : Form
{
	private bool _showUpdatesMenu;
	/// <summary>
	/// Set when a check is started and reset to null when its result is handled; a null value at
	/// completion is treated as Automatic.
	/// </summary>
	private UpdateCheckTrigger? _updateCheckShowMode;
	private IContainer components;
	private DoubleBufferedTablePanel m_HeaderPanel;
	private PictureBox piclogo;
	private ShadowLabel llTransmute;
	private ToolStrip m_MenuStrip;
	private ExportButton m_cmiInformation;
	private ExportButton m_cmiHelp;
	private SplitButtonItem m_cmiSettings;
	private ToolStripMenuItem m_cmiManualUpdates;
	private ToolStripSeparator m_LicenseSeparator;
	private ExportButton m_cmiLicense;
	private ToolStripSeparator m_UpdatesAvailableSeparator;
	private ExportButton m_UpdatesAvailableToolStripMenuItem;
	private SplitButtonItem m_cmiLanguage;
	/// <summary>
	/// Opens the profile passed at startup, and its CloseProfile result decides whether the form
	/// may close.
	/// </summary>
	private ProfileEditor m_Body;
	private MessageBar m_MessageBar;
	/// <summary>
	/// One-shot timer (30000 ms) enabled in Shown; its first tick disables it before checking for
	/// updates.
	/// </summary>
	private System.Windows.Forms.Timer m_StartupTimer;

	/// <summary>
	/// Passing null means no profile is opened at startup.
	/// </summary>
	public MainForm() : this(null)
	{
	}

	public MainForm(string plusFileNameToOpen)
	{
		// Must run first, because every later step touches the controls it creates.
		InitializeComponent();

		// restore main window settings
		RestoreMainWindowSettings();

		AddEventHandlersAndOtherStuffNeededForUpdateChecking();

		// setup theme
		SetupApplicationStyle();
		RegisterUpdateCheckHandler();
		CreateAppLicenseObject();
		SetupStringsForToolstripItems();

		// handle opening file on startup
		if (string.IsNullOrEmpty(plusFileNameToOpen) == false)
		{
			m_Body.OpenProfile(plusFileNameToOpen);
		}
	}

	/// <summary>
	/// Each Settings read has its own try block, so an unreadable setting falls back to the
	/// designer's size, location or default instead of failing the constructor.
	/// </summary>
	private void RestoreMainWindowSettings()
	{
		try
		{
			Size windowSize = this.Size;
			Point windowLocation = this.Location;

			try
			{
				if (Settings.Default.MainWindowSize.IsEmpty == false)
					windowSize = Settings.Default.MainWindowSize;
			}
			catch (Exception)
			{
			}

			try
			{
				// The saved point is used only if it lies in the working area of the screen the
				// form is on, so a position left on a disconnected monitor is ignored.
				if (Settings.Default.MainWindowLocation.IsEmpty == false)
					if (Screen.GetWorkingArea(this).Contains(Settings.Default.MainWindowLocation))
					{
						// The saved location applies only with a manual start position.
						this.StartPosition = FormStartPosition.Manual;
						windowLocation = Settings.Default.MainWindowLocation;
					}
			}
			catch (Exception)
			{
			}

			if (Settings.Default.MainWindowState == FormWindowState.Normal)
			{
				// NOTE: this bit's particularly important to get the work area of the working screen correct for the case of multiple monitors
				this.WindowState = FormWindowState.Normal;
				this.Size = windowSize;
				this.Location = windowLocation;
			}
			else
			{
				// A saved Minimized state reopens as Normal, so the window never starts minimized.
				if (Settings.Default.MainWindowState == FormWindowState.Minimized)
				{
					this.WindowState = FormWindowState.Normal;
				}
				else if (Settings.Default.MainWindowState == FormWindowState.Maximized)
				{
					this.WindowState = FormWindowState.Maximized;
				}

				this.SetBounds(windowLocation.X, windowLocation.Y, windowSize.Width, windowSize.Height);
			}

			// Stays 0 when the setting cannot be read; SaveMainWindowSettings writes back whatever
			// ActivityDialog.GetEditMode returns.
			int lastActivityDisplayMode = 0;

			try
			{
				try
				{
					lastActivityDisplayMode = Settings.Default.LastActivityDisplayMode;
				}
				catch (Exception)
				{
				}
			}
			catch (Exception)
			{
			}

			ActivityDialog.SetEditMode(lastActivityDisplayMode);

			// apply settings to header controls
			try
			{
				// The minimal header shrinks the logo to zero size, blanks the title, sets its
				// font to 8 pt and replaces the menu margin (0,0,6,8) with 3 on every side.
				if (Settings.Default.MinimalHeader == true)
				{
					piclogo.Size = Size.Empty;
					llTransmute.Text = string.Empty;
					llTransmute.Font = new Font(llTransmute.Font.FontFamily, 8.0F, llTransmute.Font.Style);
					m_MenuStrip.Margin = new Padding(3);
				}
			}
			catch (Exception)
			{
			}
		}
		catch (Exception)
		{
		}
	}

	/// <summary>
	/// Does nothing when SettingsReadOnly is set. In Normal state the live Size and Location are
	/// stored; otherwise RestoreBounds is used, because the live bounds of a maximized or minimized
	/// window are not the ones to reopen with, and a minimized window is recorded as Normal.
	/// </summary>
	private void SaveMainWindowSettings()
	{
		try
		{
			// NOTE: we save settings even if form is closing in minimized window state
			if (Settings.Default.SettingsReadOnly == false)
			{
				if (this.WindowState == FormWindowState.Normal)
				{
					Settings.Default.MainWindowSize = this.Size;
					Settings.Default.MainWindowLocation = this.Location;
					Settings.Default.MainWindowState = FormWindowState.Normal;
				}
				else
				{
					if (this.WindowState == FormWindowState.Maximized)
					{
						Settings.Default.MainWindowState = FormWindowState.Maximized;
					}
					else
					{
						Settings.Default.MainWindowState = FormWindowState.Normal;
					}

					Settings.Default.MainWindowSize = this.RestoreBounds.Size;
					Settings.Default.MainWindowLocation = this.RestoreBounds.Location;
				}

				Settings.Default.LastCulture = Thread.CurrentThread.CurrentCulture.Name;
				Settings.Default.LastUICulture = Thread.CurrentThread.CurrentUICulture.Name;
				Settings.Default.LastActivityDisplayMode = ActivityDialog.GetEditMode();

				// Also persists UpdateCheckLastCompleted and UpdateCheckFoundUpdate, which update
				// checks only assign in memory.
				Settings.Default.Save();
			}
		}
		catch (Exception)
		{
		}
	}

	private void ShowLanguageDropDown()
	{
		m_cmiLanguage.ShowDropDown();
	}

	/// <summary>
	/// Runs on every DropDownOpening, so the check mark always follows the current UI culture.
	/// </summary>
	private void FillLanguagesMenu()
	{
		// add all available cultures to language menu and set current one as checked
		m_cmiLanguage.DropDownItems.Clear();
		CultureInfo ci;

		List<string> cultures = Localizer.GetSupportedCultures();
		// With no supported cultures the menu stays empty.
		if (cultures.Count > 0)
		{
			LanguageMenuItem menuItem;
			CultureInfo parentDisplayCulture;
			foreach (string c in cultures)
			{
				ci = new CultureInfo(c);

				// check if it is current ui culture
				bool isCurrentUiCulture = ci.Equals(Thread.CurrentThread.CurrentUICulture);

				// this culture is displayed by the name of its parent
				parentDisplayCulture = new CultureInfo(StringLookup.GetString(-1911971280));
				// A culture equal to the one from StringLookup is shown by its parent's native
				// name, while the item still carries the original name c for switching.
				if (ci.Equals(parentDisplayCulture))
				{
					ci = ci.Parent;
				}

				// create menu item and continue
				menuItem = new LanguageMenuItem(ci.NativeName, c);
				if (isCurrentUiCulture == true)
				{
					menuItem.Checked = true;
				}

				m_cmiLanguage.DropDownItems.Add(menuItem);
			}
		}
	}

	/// <summary>
	/// Replaces the designer texts; runs at startup and again after each language switch.
	/// </summary>
	private void SetupStringsForToolstripItems()
	{
		m_UpdatesAvailableToolStripMenuItem.Text = Localizer.Translate(StringLookup.GetString(-1911989266));
		m_UpdatesAvailableToolStripMenuItem.ToolTipText = Localizer.Translate(StringLookup.GetString(-1911989291));
		m_cmiLicense.Text = Localizer.Translate(StringLookup.GetString(-1911989312));
		m_cmiSettings.Text = Localizer.Translate(StringLookup.GetString(-1911971729));
		m_cmiManualUpdates.Text = Localizer.Translate(StringLookup.GetString(-1911989297));
		m_cmiHelp.Text = Localizer.Translate(StringLookup.GetString(-1911989318));
		m_cmiLanguage.Text = Localizer.Translate(StringLookup.GetString(-1911989344));
		m_cmiInformation.Text = Localizer.Translate(StringLookup.GetString(-1911989330));
	}

	/// <summary>
	/// Returns early when either dimension is zero, since a LinearGradientBrush cannot be built
	/// from an empty rectangle.
	/// </summary>
	private void m_HeaderPanel_Paint(object sender, PaintEventArgs e)
	{
		// we fill this area with custom gradient
		if (m_HeaderPanel.ClientRectangle.Height == 0)
		{
			return;
		}

		if (m_HeaderPanel.ClientRectangle.Width == 0)
		{
			return;
		}

		// Vertical gradient from the panel's BackColor (170,209,118) at the top to (140,193,71) at
		// the bottom.
		using (LinearGradientBrush gb = new LinearGradientBrush(m_HeaderPanel.ClientRectangle, Color.FromArgb(170, 209, 118), Color.FromArgb(140, 193, 71), LinearGradientMode.Vertical))
		{
			e.Graphics.FillRectangle(gb, m_HeaderPanel.ClientRectangle);
		}

		using (Pen p = new Pen(Color.FromArgb(160, 160, 160)))
		{
			// Height - 1 and Width - 1 keep the one-pixel grey bottom line inside the client area.
			e.Graphics.DrawLine(p, 0, m_HeaderPanel.Height - 1, m_HeaderPanel.Width - 1, m_HeaderPanel.Height - 1);
		}
	}

	private void SetupApplicationStyle()
	{
		// apply custom rendering to toolstrip
		ProfessionalColorTable colorTable = new LightGreenColorTable();
		// Makes the renderer draw with the table's own colors instead of system colors.
		colorTable.UseSystemColors = false;
		m_MenuStrip.Renderer = new MenuRenderer(colorTable);

		// show license item and license message if needed
		if ((LicenseStore.GetLicense() is TypeLicense) == true)
		{
			m_cmiLicense.Visible = m_LicenseSeparator.Visible = true;
			m_MessageBar.ShowMessage(string.Format(Localizer.Translate(StringLookup.GetString(-1911989356)), LicenseStore.GetStoredValue(), StringLookup.GetString(-1911992252)), MessageBar.MessageType.Warning);
		}

		// set drop down direction based on RTL settings
		if (this.RightToLeft == RightToLeft.No)
		{
			m_cmiSettings.DropDownDirection = ToolStripDropDownDirection.BelowRight;
			m_cmiLanguage.DropDownDirection = ToolStripDropDownDirection.BelowRight;
		}
		else if (this.RightToLeft == RightToLeft.Yes)
		{
			m_cmiSettings.DropDownDirection = ToolStripDropDownDirection.BelowLeft;
			m_cmiLanguage.DropDownDirection = ToolStripDropDownDirection.BelowLeft;
		}
		else
		{
			m_cmiSettings.DropDownDirection = ToolStripDropDownDirection.BelowRight;
			m_cmiLanguage.DropDownDirection = ToolStripDropDownDirection.BelowRight;
		}
	}

	private void m_cmiLicense_Click(object sender, EventArgs e)
	{
		using (LicenseDialog ld = new LicenseDialog())
		{
			ld.ShowDialog();
		}
	}

	private void LocalShared_ShowUpdatesBrowser(object sender, EventArgs e)
	{
		MenuUpdatesOpenBrowser();
	}

	private void LocalShared_ShowHelpPage(object sender, EventArgs e)
	{
		// launch help page
		ShowHelpDialog();
	}

	private void LocalShared_ShowInformationDialog(object sender, EventArgs e)
	{
		// show information dialog
		ShowAboutDialog();
	}

	private void LocalShared_ShowSettingsDialog(object sender, EventArgs e)
	{
		// show settings dialog
		ShowSettingsDialog();
	}

	private void ShowHelpDialog()
	{
		ShowHelpDialog(this);
	}

	/// <summary>
	/// Without the runtime type reported by PlatformChecks, opens one help file beside the
	/// executable through Help.ShowHelp; otherwise opens another, through a launcher on macOS or
	/// Unix or directly elsewhere. A missing file shows an error naming the path; any other
	/// exception is swallowed.
	/// </summary>
	private void ShowHelpDialog(Control parent)
	{
		try
		{
			if (PlatformChecks.HasRuntimeType() == false)
			{
				// The directory is that of the executing assembly's first module.
				string chmFileName = Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().GetModules(false)[0].FullyQualifiedName), StringLookup.GetString(-1911989373));
				if (File.Exists(chmFileName) == false)
				{
					MessageBox.Show(parent, string.Format(StringLookup.GetString(-1911989381), Localizer.Translate(StringLookup.GetString(-1911989400)), Environment.NewLine, chmFileName), StringLookup.GetString(-1911971008), MessageBoxButtons.OK, MessageBoxIcon.Error);
					return;
				}

				Help.ShowHelp(parent, chmFileName);
			}
			else
			{
				string helpFileName = Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().GetModules(false)[0].FullyQualifiedName), StringLookup.GetString(-1911989417));
				if (File.Exists(helpFileName) == false)
				{
					MessageBox.Show(parent, string.Format(StringLookup.GetString(-1911989381), Localizer.Translate(StringLookup.GetString(-1911989400)), Environment.NewLine, helpFileName), StringLookup.GetString(-1911971008), MessageBoxButtons.OK, MessageBoxIcon.Error);
					return;
				}

				if (PlatformChecks.IsMacOS() == true)
				{
					// With UseShellExecute false the launcher runs directly; quoting keeps a path
					// with spaces as one argument.
					Process.Start(new ProcessStartInfo { FileName = StringLookup.GetString(-1911989425), Arguments = "\"" + helpFileName + "\"", CreateNoWindow = true, ErrorDialog = false, UseShellExecute = false });
				}
				else if (Environment.OSVersion.Platform == PlatformID.Unix)
				{
					Process.Start(new ProcessStartInfo { FileName = StringLookup.GetString(-1911989446), Arguments = "\"" + helpFileName + "\"", CreateNoWindow = true, ErrorDialog = false, UseShellExecute = false });
				}
				else
				{
					// Starts the help file itself as the process.
					Process.Start(new ProcessStartInfo { FileName = helpFileName, CreateNoWindow = true, ErrorDialog = false, UseShellExecute = false });
				}
			}
		}
		catch { }
	}

	private void ShowAboutDialog()
	{
		using (AboutDialog af = new AboutDialog())
		{
			af.ShowDialog(this);
		}
	}

	private void ShowSettingsDialog()
	{
		using (UpdateSettingsForm sf = new UpdateSettingsForm())
		{
			sf.ShowDialog(this);
		}
	}

	/// <summary>
	/// The 30-second delay is counted from when the window first appears.
	/// </summary>
	private void MainForm_Shown(object sender, EventArgs eventargs)
	{
		// give body control focus
		m_Body.Focus();

		// launch timer for startup updates
		m_StartupTimer.Enabled = true;
	}

	/// <summary>
	/// If CloseProfile returns false the close is cancelled and nothing is saved.
	/// </summary>
	private void MainForm_FormClosing(object sender, FormClosingEventArgs eventargs)
	{
		// signal body control to perform cleanup/persist stuff
		eventargs.Cancel = !m_Body.CloseProfile(eventargs.CloseReason);

		// save setting to default settings
		if (eventargs.Cancel == false)
		{
			try
			{
				SaveMainWindowSettings();
			}
			catch (Exception)
			{
			}
		}
	}

	protected bool GetUpdateAvailable()
	{
		return _showUpdatesMenu;
	}

	/// <summary>
	/// Shows or hides the updates item together with its separator.
	/// </summary>
	protected void SetUpdateAvailable(bool value)
	{
		_showUpdatesMenu = value;
		if (_showUpdatesMenu == true)
		{
			m_UpdatesAvailableToolStripMenuItem.Visible = m_UpdatesAvailableSeparator.Visible = _showUpdatesMenu;
		}
		else
		{
			m_UpdatesAvailableToolStripMenuItem.Visible = false;
			m_UpdatesAvailableSeparator.Visible = false;
		}
	}

	protected UpdateCheckTrigger? GetUpdateCheckState()
	{
		return _updateCheckShowMode;
	}

	protected void SetUpdateCheckState(UpdateCheckTrigger? i)
	{
		_updateCheckShowMode = i;
	}

	/// <summary>
	/// Registered with UpdateService, so it may run off the UI thread; it then re-invokes itself
	/// synchronously on the UI thread before touching controls. A null state is handled as
	/// Automatic, so no message box appears.
	/// </summary>
	private void LogForm_CatchEventLogged(object sender, CheckResultEventArgs mle)
	{
		if (this.InvokeRequired == true)
		{
			// when we get an event from any thread, make sure we end up executing our processing on the ui thread
			this.Invoke(new MethodInvoker(delegate() { LogForm_CatchEventLogged(sender, mle); }));
			return;
		}

		// based on mode of operation, we handle event in specific way
		UpdateCheckTrigger? mode = this.GetUpdateCheckState();
		HandleEventLoggedOnUiThread(mle, mode.HasValue ? mode.Value : UpdateCheckTrigger.Automatic);
	}

	private void RegisterUpdateCheckHandler()
	{
		UpdateService.AddCheckCompletedHandler(new EventHandler<CheckResultEventArgs>(LogForm_CatchEventLogged));
	}

	/// <summary>
	/// Returns false when automatic checks are off, true when no completion time is available, else
	/// whether UpdateCheckFrequency (7 days if unreadable) has passed. Example: last check 2 days
	/// ago with 7 days gives false; 8 days gives true.
	/// </summary>
	private bool IsTimeToUpdateCheck()
	{
		bool checkForUpdates = true;
		bool ret = false;
		DateTime? lastcheck = null;
		TimeSpan checkFrequency = new TimeSpan(7, 0, 0, 0);

		// if we are not to check for updates automatically then do not process
		try { checkForUpdates = Settings.Default.UpdateCheckAutomatically; }
		catch (Exception) { }

		if (checkForUpdates == false)
		{
			return false;
		}

		try { lastcheck = Settings.Default.UpdateCheckLastCompleted; }
		catch (Exception) { }

		if (lastcheck == null)
		{
			return true;
		}

		try { checkFrequency = Settings.Default.UpdateCheckFrequency; }
		catch (Exception) { }

		try
		{
			// Both sides are UTC, matching how the completion time is stored; DateTime.MinValue
			// gives a huge span and so counts as due, and any exception also counts as due.
			if (DateTime.Now.ToUniversalTime() - lastcheck.Value >= checkFrequency)
			{
				ret = true;
			}
			else
			{
				ret = false;
			}
		}
		catch (Exception)
		{
			return true;
		}

		return ret;
	}

	private void CheckForUpdatesIfItsTime()
	{
		// based on whether or not it is time for check and we are to check for updates automatically, check for updates
		if (IsTimeToUpdateCheck() == true)
		{
			StartRoundRobinUpdateCheck(UpdateCheckTrigger.Automatic);
		}
	}

	private void StartupTimer_Tick(object sender, EventArgs e)
	{
		// stop the timer from firing off the check for updates again
		m_StartupTimer.Enabled = false;

		CheckForUpdatesIfItsTime();
	}

	/// <summary>
	/// A manual request always records Manual; an automatic one records Automatic only when nothing
	/// is recorded, so it never turns a pending manual check into an automatic one.
	/// </summary>
	private void StartRoundRobinUpdateCheck(UpdateCheckTrigger t)
	{
		switch (t)
		{
			case UpdateCheckTrigger.Manual:
			{
				_updateCheckShowMode = UpdateCheckTrigger.Manual;
				break;
			}

			default:
			{
				if (_updateCheckShowMode == null)
				{
					_updateCheckShowMode = UpdateCheckTrigger.Automatic;
				}

				break;
			}
		}

		DateTime? lastCompleted = null;

		try
		{
			// DateTime.MinValue is passed as null rather than as a date.
			if (Settings.Default.UpdateCheckLastCompleted != DateTime.MinValue)
			{
				lastCompleted = Settings.Default.UpdateCheckLastCompleted;
			}
		}
		catch (Exception)
		{
		}

		UpdateService.StartCheck(lastCompleted);
	}

	/// <summary>
	/// Clears the trigger first. Success records the UTC completion time; failure hides the updates
	/// item and, for manual checks only, shows an error. On success the reported version is
	/// compared with Application.ProductVersion: 2.1.0 against 2.0.5 is newer, so the item is shown
	/// and UpdateCheckFoundUpdate set.
	/// </summary>
	private void HandleEventLoggedOnUiThread(CheckResultEventArgs mle, UpdateCheckTrigger updateShowMode)
	{
		// done
		SetUpdateCheckState(null);

		// if version check succeeded then remember when it was completed
		if (mle.GetError() == null)
		{
			Settings.Default.UpdateCheckLastCompleted = DateTime.Now.ToUniversalTime();
		}

		if (mle.GetError() != null)
		{
			// if updates menu location is activated, dis-activate it
			SetUpdateAvailable(false);

			// show messagebox with result of update check in manual update check mode
			if (updateShowMode == UpdateCheckTrigger.Manual)
			{
				MessageBox.Show(this, Localizer.Translate(StringLookup.GetString(-1911989467)), string.Format(Localizer.Translate(StringLookup.GetString(-1911989488)), LicenseStore.GetStoredValue()), MessageBoxButtons.OK, MessageBoxIcon.Error);
				return;
			}
		}
		else
		{
			Version currentVersion = new Version(Application.ProductVersion);
			bool foundUpdate = (mle.GetVersion() > currentVersion);

			Settings.Default.UpdateCheckFoundUpdate = foundUpdate;
			if (foundUpdate == true)
			{
				SetUpdateAvailable(true);

				if (updateShowMode == UpdateCheckTrigger.Manual)
				{
					SetUpdateAvailable(true);
					// Yes opens the updates site; No leaves the updates item visible.
					if (MessageBox.Show(this, Localizer.Translate(StringLookup.GetString(-1911989473)) + Environment.NewLine + Environment.NewLine + Localizer.Translate(StringLookup.GetString(-1911989494)), string.Format(Localizer.Translate(StringLookup.GetString(-1911989488)), LicenseStore.GetStoredValue()), MessageBoxButtons.YesNo, MessageBoxIcon.Information) == DialogResult.Yes)
					{
						// open up updates site
						MenuUpdatesOpenBrowser();
						return;
					}
				}
			}
			else
			{
				SetUpdateAvailable(false);

				if (updateShowMode == UpdateCheckTrigger.Manual)
				{
					MessageBox.Show(this, Localizer.Translate(StringLookup.GetString(-1911990031)), string.Format(Localizer.Translate(StringLookup.GetString(-1911989488)), LicenseStore.GetStoredValue()), MessageBoxButtons.OK, MessageBoxIcon.Information);
				}
			}
		}
	}

	/// <summary>
	/// Process.Start with a single string lets the shell open it; any failure is ignored.
	/// </summary>
	private void MenuUpdatesOpenBrowser()
	{
		// open direct link to updates site
		string url = StringLookup.GetString(-1911992252);

		try
		{
			Process.Start(url);
		}
		catch (Exception)
		{
		}
	}

	private void AddEventHandlersAndOtherStuffNeededForUpdateChecking()
	{
		LicenseStore.GetLicense().GetHashCode();
	}

	/// <summary>
	/// Reads the whole manifest resource named by BuildInfo.GetFormattedName, hashes it with SHA-1,
	/// turns the hash into lowercase hex with the StringLookup separator removed and compares it,
	/// ignoring case, with BuildInfo.GetPlatformCode. Only a mismatch stores a TypeLicense; a match
	/// leaves LicenseStore unchanged.
	/// </summary>
	private void CreateAppLicenseObject()
	{
		byte[] rData = null;

		using (Stream s = this.GetType().Assembly.GetManifestResourceStream(BuildInfo.GetFormattedName()))
		using (BinaryReader br = new BinaryReader(s))
		{
			rData = br.ReadBytes((int)s.Length);
		}

		SHA1 sha = SHA1.Create();
		byte[] computedHashBytes = sha.ComputeHash(rData);
		string computedHashString = BitConverter.ToString(computedHashBytes).Replace(StringLookup.GetString(-1911963274), string.Empty).ToLowerInvariant();
		if (string.Equals(computedHashString, BuildInfo.GetPlatformCode(), StringComparison.InvariantCultureIgnoreCase) == false)
		{
			LicenseStore.SetLicense(new TypeLicense(this.GetType(), LicenseUsageMode.Runtime));
		}
	}

	private void m_cmiManualUpdates_Click(object sender, EventArgs e)
	{
		// kick off manual update check here
		StartRoundRobinUpdateCheck(UpdateCheckTrigger.Manual);
	}

	protected override void Dispose(bool disposing)
	{
		if (disposing == true && this.components != null)
		{
			this.components.Dispose();
		}

		base.Dispose(disposing);
	}

	/// <summary>
	/// Controls are added body first because docking handles the last-added control first, so the
	/// header takes the top, the message bar sits under it and the body fills the rest. In the
	/// header the menu column takes all remaining width. KeyPreview lets the form's F1 handler see
	/// keys before child controls do.
	/// </summary>
	private void InitializeComponent()
	{
		this.components = new Container();
		ComponentResourceManager resources = new ComponentResourceManager(typeof(MainForm));
		this.m_HeaderPanel = new DoubleBufferedTablePanel();
		this.m_MenuStrip = new ToolStrip();
		this.m_cmiInformation = new ExportButton();
		this.m_cmiHelp = new ExportButton();
		this.m_cmiLanguage = new SplitButtonItem();
		this.m_cmiSettings = new SplitButtonItem();
		this.m_cmiManualUpdates = new ToolStripMenuItem();
		this.m_LicenseSeparator = new ToolStripSeparator();
		this.m_cmiLicense = new ExportButton();
		this.m_UpdatesAvailableSeparator = new ToolStripSeparator();
		this.m_UpdatesAvailableToolStripMenuItem = new ExportButton();
		this.llTransmute = new ShadowLabel();
		this.piclogo = new PictureBox();
		this.m_Body = new ProfileEditor();
		this.m_MessageBar = new MessageBar();
		this.m_StartupTimer = new System.Windows.Forms.Timer(this.components);
		this.m_HeaderPanel.SuspendLayout();
		this.m_MenuStrip.SuspendLayout();
		((ISupportInitialize)this.piclogo).BeginInit();
		this.SuspendLayout();
		// 
		// m_HeaderPanel
		// 
		this.m_HeaderPanel.AutoSize = true;
		this.m_HeaderPanel.AutoSizeMode = AutoSizeMode.GrowAndShrink;
		this.m_HeaderPanel.BackColor = Color.FromArgb(170, 209, 118);
		this.m_HeaderPanel.ColumnCount = 3;
		this.m_HeaderPanel.ColumnStyles.Add(new ColumnStyle());
		this.m_HeaderPanel.ColumnStyles.Add(new ColumnStyle());
		this.m_HeaderPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
		this.m_HeaderPanel.Controls.Add(this.m_MenuStrip, 2, 0);
		this.m_HeaderPanel.Controls.Add(this.llTransmute, 1, 0);
		this.m_HeaderPanel.Controls.Add(this.piclogo, 0, 0);
		this.m_HeaderPanel.Dock = DockStyle.Top;
		this.m_HeaderPanel.Location = new Point(0, 0);
		this.m_HeaderPanel.Name = StringLookup.GetString(-1911990020);
		this.m_HeaderPanel.Padding = new Padding(2);
		this.m_HeaderPanel.RowCount = 1;
		this.m_HeaderPanel.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
		this.m_HeaderPanel.RowStyles.Add(new RowStyle(SizeType.Absolute, 54F));
		this.m_HeaderPanel.Size = new Size(984, 58);
		this.m_HeaderPanel.TabIndex = 1;
		this.m_HeaderPanel.Paint += new PaintEventHandler(this.m_HeaderPanel_Paint);
		// 
		// m_MenuStrip
		// 
		this.m_MenuStrip.BackColor = Color.Transparent;
		this.m_MenuStrip.Dock = DockStyle.Bottom;
		this.m_MenuStrip.Font = new Font(StringLookup.GetString(-1911990063), 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
		this.m_MenuStrip.GripStyle = ToolStripGripStyle.Hidden;
		this.m_MenuStrip.Items.AddRange(new ToolStripItem[] {
			this.m_cmiInformation,
			this.m_cmiHelp,
			this.m_cmiLanguage,
			this.m_cmiSettings,
			this.m_LicenseSeparator,
			this.m_cmiLicense,
			this.m_UpdatesAvailableSeparator,
			this.m_UpdatesAvailableToolStripMenuItem});
		this.m_MenuStrip.Location = new Point(405, 23);
		this.m_MenuStrip.Margin = new Padding(0, 0, 6, 8);
		this.m_MenuStrip.Name = StringLookup.GetString(-1911990078);
		this.m_MenuStrip.Size = new Size(571, 25);
		this.m_MenuStrip.TabIndex = 2;
		this.m_MenuStrip.TabStop = true;
		// 
		// m_cmiInformation
		// 
		this.m_cmiInformation.Alignment = ToolStripItemAlignment.Right;
		this.m_cmiInformation.ForeColor = Color.DarkGreen;
		this.m_cmiInformation.Image = ((Image)(resources.GetObject(StringLookup.GetString(-1911990095))));
		this.m_cmiInformation.ImageTransparentColor = Color.Magenta;
		this.m_cmiInformation.Margin = new Padding(12, 1, 0, 2);
		this.m_cmiInformation.Name = StringLookup.GetString(-1911990099);
		this.m_cmiInformation.Size = new Size(61, 22);
		this.m_cmiInformation.Text = StringLookup.GetString(-1911990137);
		this.m_cmiInformation.Click += new EventHandler(this.LocalShared_ShowInformationDialog);
		// 
		// m_cmiHelp
		// 
		this.m_cmiHelp.Alignment = ToolStripItemAlignment.Right;
		this.m_cmiHelp.ForeColor = Color.DarkGreen;
		this.m_cmiHelp.Image = ((Image)(resources.GetObject(StringLookup.GetString(-1911990160))));
		this.m_cmiHelp.ImageTransparentColor = Color.Magenta;
		this.m_cmiHelp.Margin = new Padding(12, 1, 0, 2);
		this.m_cmiHelp.Name = StringLookup.GetString(-1911990161);
		this.m_cmiHelp.Size = new Size(53, 22);
		this.m_cmiHelp.Text = StringLookup.GetString(-1911990208);
		this.m_cmiHelp.Click += new EventHandler(this.LocalShared_ShowHelpPage);
		// 
		// m_cmiLanguage
		// 
		this.m_cmiLanguage.Alignment = ToolStripItemAlignment.Right;
		this.m_cmiLanguage.ForeColor = Color.DarkGreen;
		this.m_cmiLanguage.Image = ((Image)(resources.GetObject(StringLookup.GetString(-1911990196))));
		this.m_cmiLanguage.ImageTransparentColor = Color.Magenta;
		this.m_cmiLanguage.Margin = new Padding(12, 1, 0, 2);
		this.m_cmiLanguage.Name = StringLookup.GetString(-1911990228);
		this.m_cmiLanguage.Size = new Size(101, 22);
		this.m_cmiLanguage.Text = StringLookup.GetString(-1911990262);
		this.m_cmiLanguage.Click += delegate(object sender, EventArgs e)
		{
			ShowLanguageDropDown();
		};
		this.m_cmiLanguage.DropDownOpening += delegate(object sender, EventArgs e)
		{
			FillLanguagesMenu();
		};
		this.m_cmiLanguage.DropDownItemClicked += delegate(object sender, ToolStripItemClickedEventArgs e)
		{
			// switch ui culture to the clicked language and refresh strings
			LanguageMenuItem menuItem = e.ClickedItem as LanguageMenuItem;
			if (menuItem != null)
			{
				Localizer.SetCulture(menuItem.GetCultureName());
				SetupStringsForToolstripItems();
			}
		};
		// 
		// m_cmiSettings
		// 
		this.m_cmiSettings.Alignment = ToolStripItemAlignment.Right;
		this.m_cmiSettings.DropDownItems.AddRange(new ToolStripItem[] {
			this.m_cmiManualUpdates});
		this.m_cmiSettings.ForeColor = Color.DarkGreen;
		this.m_cmiSettings.Image = ((Image)(resources.GetObject(StringLookup.GetString(-1911989765))));
		this.m_cmiSettings.ImageTransparentColor = Color.Magenta;
		this.m_cmiSettings.Margin = new Padding(12, 1, 0, 2);
		this.m_cmiSettings.Name = StringLookup.GetString(-1911989803);
		this.m_cmiSettings.Size = new Size(83, 22);
		this.m_cmiSettings.Text = StringLookup.GetString(-1911989811);
		this.m_cmiSettings.ButtonClick += new EventHandler(this.LocalShared_ShowSettingsDialog);
		// 
		// m_cmiManualUpdates
		// 
		this.m_cmiManualUpdates.Image = ((Image)(resources.GetObject(StringLookup.GetString(-1911989828))));
		this.m_cmiManualUpdates.Name = StringLookup.GetString(-1911989882);
		this.m_cmiManualUpdates.Size = new Size(180, 22);
		this.m_cmiManualUpdates.Text = StringLookup.GetString(-1911989914);
		this.m_cmiManualUpdates.Click += new EventHandler(this.m_cmiManualUpdates_Click);
		// 
		// m_LicenseSeparator
		// 
		this.m_LicenseSeparator.Alignment = ToolStripItemAlignment.Right;
		this.m_LicenseSeparator.Margin = new Padding(12, 0, 0, 0);
		this.m_LicenseSeparator.Name = StringLookup.GetString(-1911989921);
		this.m_LicenseSeparator.Size = new Size(6, 25);
		this.m_LicenseSeparator.Visible = false;
		// 
		// m_cmiLicense
		// 
		this.m_cmiLicense.Alignment = ToolStripItemAlignment.Right;
		this.m_cmiLicense.ForeColor = Color.DarkGreen;
		this.m_cmiLicense.Image = ((Image)(resources.GetObject(StringLookup.GetString(-1911989955))));
		this.m_cmiLicense.ImageTransparentColor = Color.Magenta;
		this.m_cmiLicense.Margin = new Padding(12, 1, 0, 2);
		this.m_cmiLicense.Name = StringLookup.GetString(-1911989988);
		this.m_cmiLicense.Size = new Size(75, 22);
		this.m_cmiLicense.Text = StringLookup.GetString(-1911986443);
		this.m_cmiLicense.Visible = false;
		this.m_cmiLicense.Click += new EventHandler(this.m_cmiLicense_Click);
		// 
		// m_UpdatesAvailableSeparator
		// 
		this.m_UpdatesAvailableSeparator.Alignment = ToolStripItemAlignment.Right;
		this.m_UpdatesAvailableSeparator.Margin = new Padding(12, 0, 0, 0);
		this.m_UpdatesAvailableSeparator.Name = StringLookup.GetString(-1911986460);
		this.m_UpdatesAvailableSeparator.Size = new Size(6, 25);
		this.m_UpdatesAvailableSeparator.Visible = false;
		// 
		// m_UpdatesAvailableToolStripMenuItem
		// 
		this.m_UpdatesAvailableToolStripMenuItem.Alignment = ToolStripItemAlignment.Right;
		this.m_UpdatesAvailableToolStripMenuItem.AutoToolTip = false;
		this.m_UpdatesAvailableToolStripMenuItem.ForeColor = Color.DarkGreen;
		this.m_UpdatesAvailableToolStripMenuItem.Image = ((Image)(resources.GetObject(StringLookup.GetString(-1911986492))));
		this.m_UpdatesAvailableToolStripMenuItem.ImageTransparentColor = Color.Magenta;
		this.m_UpdatesAvailableToolStripMenuItem.Margin = new Padding(12, 1, 0, 2);
		this.m_UpdatesAvailableToolStripMenuItem.Name = StringLookup.GetString(-1911986527);
		this.m_UpdatesAvailableToolStripMenuItem.Size = new Size(123, 20);
		this.m_UpdatesAvailableToolStripMenuItem.Text = StringLookup.GetString(-1911986536);
		this.m_UpdatesAvailableToolStripMenuItem.ToolTipText = StringLookup.GetString(-1911986573);
		this.m_UpdatesAvailableToolStripMenuItem.Visible = false;
		this.m_UpdatesAvailableToolStripMenuItem.Click += new EventHandler(this.LocalShared_ShowUpdatesBrowser);
		// 
		// llTransmute
		// 
		this.llTransmute.Anchor = AnchorStyles.Left;
		this.llTransmute.AutoSize = true;
		this.llTransmute.BackColor = Color.Transparent;
		this.llTransmute.Font = new Font(StringLookup.GetString(-1911986615), 32.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
		this.llTransmute.ForeColor = Color.Green;
		this.llTransmute.Location = new Point(59, 3);
		this.llTransmute.Name = StringLookup.GetString(-1911986635);
		this.llTransmute.SetShadowColor(Color.FromArgb(2, 72, 2));
		this.llTransmute.Size = new Size(343, 51);
		this.llTransmute.TabIndex = 1;
		this.llTransmute.Text = StringLookup.GetString(-1911971008);
		this.llTransmute.TextAlign = ContentAlignment.MiddleLeft;
		// 
		// piclogo
		// 
		this.piclogo.Anchor = AnchorStyles.Left;
		this.piclogo.BackColor = Color.Transparent;
		this.piclogo.Image = ImageResources.GetLogo();
		this.piclogo.Location = new Point(5, 5);
		this.piclogo.Name = StringLookup.GetString(-1911986647);
		this.piclogo.Size = new Size(48, 48);
		this.piclogo.TabIndex = 1;
		this.piclogo.TabStop = false;
		// 
		// m_Body
		// 
		this.m_Body.Dock = DockStyle.Fill;
		this.m_Body.Location = new Point(0, 82);
		this.m_Body.Name = StringLookup.GetString(-1911986660);
		this.m_Body.Size = new Size(984, 580);
		this.m_Body.TabIndex = 2;
		// 
		// m_MessageBar
		// 
		this.m_MessageBar.AutoSize = true;
		this.m_MessageBar.AutoSizeMode = AutoSizeMode.GrowAndShrink;
		this.m_MessageBar.Dock = DockStyle.Top;
		this.m_MessageBar.Location = new Point(0, 58);
		this.m_MessageBar.Name = StringLookup.GetString(-1911986679);
		this.m_MessageBar.Padding = new Padding(3, 1, 3, 1);
		this.m_MessageBar.Size = new Size(984, 24);
		this.m_MessageBar.TabIndex = 3;
		this.m_MessageBar.Visible = false;
		// 
		// m_StartupTimer
		// 
		this.m_StartupTimer.Interval = 30000;
		this.m_StartupTimer.Tick += new EventHandler(this.StartupTimer_Tick);
		// 
		// MainForm
		// 
		this.AutoScaleDimensions = new SizeF(6F, 13F);
		this.AutoScaleMode = AutoScaleMode.Font;
		this.ClientSize = new Size(984, 662);
		this.Controls.Add(this.m_Body);
		this.Controls.Add(this.m_MessageBar);
		this.Controls.Add(this.m_HeaderPanel);
		this.DoubleBuffered = true;
		this.KeyPreview = true;
		this.Icon = ((Icon)(resources.GetObject(StringLookup.GetString(-1911948718))));
		this.Name = StringLookup.GetString(-1911986181);
		this.Text = StringLookup.GetString(-1911971008);
		this.Shown += new EventHandler(this.MainForm_Shown);
		this.FormClosing += new FormClosingEventHandler(this.MainForm_FormClosing);

		// add shortcut key(s)
		this.KeyDown += delegate(object sender, KeyEventArgs ke)
		{
			// user has pressed f1
			if (ke.KeyCode == Keys.F1)
			{
				ShowHelpDialog();
				ke.Handled = true;
			}
		};
		this.m_HeaderPanel.ResumeLayout(false);
		this.m_HeaderPanel.PerformLayout();
		this.m_MenuStrip.ResumeLayout(false);
		this.m_MenuStrip.PerformLayout();
		((ISupportInitialize)this.piclogo).EndInit();
		this.ResumeLayout(false);
		this.PerformLayout();
	}

	private delegate void UpdateStatusHandler(CheckResultEventArgs p, bool q);

	/// <summary>
	/// Shows a culture's display name while keeping the culture name that Localizer.SetCulture
	/// receives; the two differ when the parent's name is shown.
	/// </summary>
	private sealed class LanguageMenuItem : ToolStripMenuItem
	{
		private string _nativeName;
		private string _cultureName;

		public LanguageMenuItem(string text, string cultureName)
		{
			this.Text = text;

			// set display name and culture name
			_nativeName = text;
			_cultureName = cultureName;
		}

		public string GetNativeName()
		{
			return _nativeName;
		}

		public void SetNativeName(string s)
		{
			_nativeName = s;
		}

		public string GetCultureName()
		{
			return _cultureName;
		}

		public void SetCultureName(string s)
		{
			_cultureName = s;
		}
	}
}
