/*
 * Hosts an editable list of activities that can be saved to and loaded from an XML profile file,
 * and hands a copy of that list to a background worker. The activity BindingList is shared with
 * the owner-drawn list box, and its ListChanged event drives the unsaved-changes flag and the
 * Start button. Opening, creating and closing all pass through CloseProfile, which can prompt to
 * save and can abort the whole action. Starting a run disables editing, hooks progress and
 * completion handlers on the worker, and AsyncJobCompleted unhooks them and reports the outcome in
 * the status strip.
 */
using System;
using System.ComponentModel;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using System.Xml;
using System.Xml.Serialization;
using PrileDex.Transmute.Sync;
using PrileDex.Transmute.Bookmarks.Porting;

///<summary>
///Edits, saves, opens and runs a profile of activities.
///</summary>
sealed partial class ProfileEditor : UserControl
{
    #region Constants & Fields

    /// <summary>
    /// True only while the status label shows the translated ready text; RefreshText relies on it
    /// to re-translate that text, and CloseProfile uses it to decide whether an older message must
    /// be hidden.
    /// </summary>
    private bool _isStatusReady = false;
    /// <summary>
    /// Set by every ListChanged event and cleared after a load, a save or a close, so it must be
    /// cleared after any step that raises ListChanged.
    /// </summary>
    private bool _hasUnsavedChanges = false;
    /// <summary>
    /// Full path of the current profile; null or empty means the profile is untitled, which makes
    /// SaveProfile() fall back to the Save As dialog.
    /// </summary>
    private string _profileFileName = null;
    /// <summary>
    /// Details text behind the copy icon; non-null only while that icon is shown.
    /// </summary>
    private string _statusMessageDetails = null;
    /// <summary>
    /// Raised only for the duration of the ValidateChildren call in AccessControlsForValidation.
    /// </summary>
    private bool _isValidating = false;

    /// <summary>
    /// Handed to the list box as its data and replaced as a whole when a profile is loaded.
    /// </summary>
    BindingList<PrileDex.Transmute.Bookmarks.Porting.Activity> _activityList =
        new BindingList<PrileDex.Transmute.Bookmarks.Porting.Activity>();

    /// <summary>
    /// Reused for every run; its handlers are added when a run starts and removed when it
    /// completes.
    /// </summary>
    TransmuteWorker _transmuteWorker = new TransmuteWorker();

    #endregion
    #region Constructors

    public ProfileEditor()
    {
        // required by designer
        this.InitializeComponent();

        // additional initialization
        this.InitializeUserInterfaceText();
        // Binding resets the list, which raises ListChanged and marks the profile dirty;
        // InitializeBindings clears that flag again before NewProfile runs.
        this.InitializeBindings();
        // The unsaved flag is false at this point, so CloseProfile clears the list without
        // prompting.
        this.NewProfile();
        this.RefreshText();
    }

    #endregion
    #region Public Methods

    /// <summary>
    /// Re-applies translated captions to every button and tooltip; the status label is
    /// re-translated only when it still holds the ready text, so a shown error or result message is
    /// left alone.
    /// </summary>
    public void RefreshText()
    {
        // Labels & Tooltips
        btnNewProfile.Text = 
            Localizer.Translate("frmMain_btnNewProfile");
        btnOpenProfile.Text = 
            Localizer.Translate("frmMain_btnOpenProfile");
        btnSaveProfile.Text = 
            Localizer.Translate("frmMain_btnSaveProfile");
        miSaveAsProfile.Text = 
            Localizer.Translate("frmMain_miSaveAsProfile");
        // Reuses the Save button's key, so both save entries read the same.
        miSaveProfile.Text = 
            Localizer.Translate("frmMain_btnSaveProfile");
        btnAdd.Text = 
            Localizer.Translate("frmMain_btnAdd");
        btnClear.Text = 
            Localizer.Translate("frmMain_btnClear");
        btnMoveTop.Text =
            Localizer.Translate("frmMain_btnMoveTop");
        btnMoveUp.Text =
            Localizer.Translate("frmMain_btnMoveUp");
        btnMoveDown.Text =
            Localizer.Translate("frmMain_btnMoveDown");
        btnMoveBottom.Text =
            Localizer.Translate("frmMain_btnMoveBottom");
        btnCheck.Text =
            Localizer.Translate("frmMain_btnCheck");
        btnUncheck.Text =
            Localizer.Translate("frmMain_btnUncheck");
        btnStart.Text = 
            Localizer.Translate("frmMain_btnStart");
        btnCancel.Text = 
            Localizer.Translate("frmMain_btnCancel");

        // Force controls to rerender.
        bookmarksList.Refresh();

        // Dynamic status labels.
        if (IsStatusReady() == true)
        {
            // Ready text is reapplied here in case the language changed after it was first set.
            lblStatus.Text =
                Localizer.Translate("frmMain_Ready");
        }

        // Tooltips are set regardless of whether the icons are visible.
        icoMessageHide.ToolTipText =
            Localizer.Translate("LitStatusHideMessage");
        icoMessageCopy.ToolTipText =
            Localizer.Translate("LitStatusCopyMessage")
            + Environment.NewLine
            + Localizer.Translate("LitStatusCopyMessageHint");
    }

    #endregion
    #region Private/Protected Methods | Window, UI, Status

    /// <summary>
    /// Applies the custom renderer to both tool strips, then shows the ready text and puts the
    /// commands in their idle state.
    /// </summary>
    private void InitializeUserInterfaceText()
    {
        // set appearance
        LightGreenColorTable colorTable = new LightGreenColorTable();
        colorTable.UseSystemColors = false;

        // Each strip gets its own renderer instance, both sharing one color table.
        toolStrip2.Renderer = new MenuRenderer(colorTable);
        toolStrip1.Renderer = new MenuRenderer(colorTable);

        // set text
        SetStatusAndDetailsMessages(Localizer.Translate("frmMain_Ready"), null);
        // Must follow SetStatusAndDetailsMessages, which always clears the ready flag.
        SetStatusReady(true);
        EnableCommands(false);
    }

    /// <summary>
    /// Passing true means a run is in progress: only Cancel is enabled and the editing strip and
    /// list are disabled; passing false reverses that, with Start enabled only when the list holds
    /// at least one item.
    /// </summary>
    private void EnableCommands(bool enable)
    {
        foreach (ToolStripItem item in toolStrip2.Items)
        {
            if (item == btnCancel)
            {
                item.Enabled = enable;
            }
            else if (item == btnStart)
            {
                item.Enabled = (enable == false && bookmarksList.Items.Count > 0);
            }
            else
            {
                item.Enabled = (enable == false);
            }
        }

        toolStrip1.Enabled = (enable == false);
        bookmarksList.Enabled = (enable == false);
    }

    #endregion
    #region Private/Protected Methods | Window, Control, & Widget events

    #region Control Events

    /// <summary>
    /// The menu entry and the split button's main click both save in place, falling back to Save As
    /// when untitled.
    /// </summary>
    private void miSaveProfile_Click(object sender, EventArgs e)
    {
        SaveProfile();
    }

    private void miSaveAsProfile_Click(object sender, EventArgs e)
    {
        ShowSaveAsDialog();
    }

    private void btnSaveProfile_ButtonClick(object sender, EventArgs e)
    {
        SaveProfile();
    }

    private void btnOpenProfile_Click(object sender, EventArgs e)
    {
        ShowOpenDialog();
    }

    private void btnNewProfile_Click(object sender, EventArgs e)
    {
        NewProfile();
    }

    /// <summary>
    /// Fires for every change to the bound list, including Clear and ResetBindings, so loading or
    /// closing also sets the dirty flag until the caller resets it.
    /// </summary>
    private void _activityList_Changed(
        object sender, ListChangedEventArgs e)
    {
        SetUnsavedChanges(true);

        // Start follows the list box's item count, so removing the last activity disables it.
        btnStart.Enabled = (bookmarksList.Items.Count > 0);
        bookmarksList.Refresh();
    }

    /// <summary>
    /// Calls EditSelected on the list box despite the button's name.
    /// </summary>
    private void btnClear_Click(object sender, EventArgs e)
    {
        bookmarksList.EditSelected();
    }

    private void btnMoveTop_Click(object sender, EventArgs e)
    {
        bookmarksList.MoveSelectedFirst();
    }

    private void btnMoveUp_Click(object sender, EventArgs e)
    {
        bookmarksList.MoveSelectedEarlier();
    }

    private void btnMoveDown_Click(object sender, EventArgs e)
    {
        bookmarksList.MoveSelectedLater();
    }

    private void btnMoveBottom_Click(object sender, EventArgs e)
    {
        bookmarksList.MoveSelectedLast();
    }

    /// <summary>
    /// Removes the selected activities from the list box.
    /// </summary>
    private void btnCheck_Click(object sender, EventArgs e)
    {
        bookmarksList.RemoveSelected();
    }

    /// <summary>
    /// Clears all activities from the list box.
    /// </summary>
    private void btnUncheck_Click(object sender, EventArgs e)
    {
        bookmarksList.ClearActivities();
    }

    /// <summary>
    /// Returns false when any child control fails validation, which stops btnStart_Click before a
    /// run is built.
    /// </summary>
    private bool AccessControlsForValidation()
    {
        _isValidating = true;
        var valid = this.ValidateChildren();
        _isValidating = false;

        return valid;
    }

    #endregion
    #region Widget Events

    private void icoMessageHide_Click(object sender, EventArgs e)
    {
        HideStatusMessage();
    }

    private void icoMessageCopy_Click(object sender, EventArgs e)
    {
        CopyDetailsToClipboard();
    }

    private bool IsStatusReady()
    {
        return _isStatusReady;
    }

    private void SetStatusReady(bool ready)
    {
        _isStatusReady = ready;
    }

    /// <summary>
    /// Blanks and hides the status label and both icons and drops the stored details, so a later
    /// copy click clears the clipboard instead.
    /// </summary>
    private void HideStatusMessage()
    {
        SetStatusReady(false);
        lblStatus.Text = string.Empty;
        lblStatus.Visible = false;
        icoMessageHide.Visible = false;
        icoMessageCopy.Visible = false;
        SetStatusDetailsClipboard(null);
    }

    /// <summary>
    /// Shows a one-line status and, when details are given, a copy icon that puts them on the
    /// clipboard; "\r\n" is replaced first so a Windows line break becomes one space, e.g. "a\r\nb"
    /// shows as "a b".
    /// </summary>
    private void SetStatusAndDetailsMessages(string statusMessage, string detailsMessage)
    {
        SetStatusReady(false);
        lblStatus.Text = statusMessage.Replace("\r\n", " ").Replace("\n", " ").Replace("\r", " ");
        lblStatus.Visible = true;
        icoMessageHide.Visible = true;

        // Empty details are treated like null: the copy icon is hidden.
        if (string.IsNullOrEmpty(detailsMessage) == false)
        {
            icoMessageCopy.Visible = true;
            SetStatusDetailsClipboard(detailsMessage);
            return;
        }

        icoMessageCopy.Visible = false;
        SetStatusDetailsClipboard(null);
    }

    #endregion
    #endregion
    #region Private/Protected Methods | App Logic

    internal BindingList<PrileDex.Transmute.Bookmarks.Porting.Activity> GetActivities()
    {
        return _activityList;
    }

    /// <summary>
    /// Swaps only the reference; callers must unhook the old list's handler and rebind the new one,
    /// as LoadDataSetProfileFromFile does.
    /// </summary>
    internal void SetActivities(BindingList<PrileDex.Transmute.Bookmarks.Porting.Activity> activities)
    {
        _activityList = activities;
    }

    #region DataSet Methods

    private void InitializeBindings()
    {
        InitialzeActivityListBindings();

        SetUnsavedChanges(false);
    }

    /// <summary>
    /// ResetBindings raises a Reset ListChanged event, which runs _activityList_Changed and marks
    /// the profile dirty; every caller resets the flag afterwards.
    /// </summary>
    private void InitialzeActivityListBindings()
    {
        bookmarksList.SetActivities(GetActivities());

        GetActivities().ListChanged +=
            new ListChangedEventHandler(_activityList_Changed);

        GetActivities().ResetBindings();
    }

    /// <summary>
    /// Removal with a new delegate works because delegates compare equal by target and method.
    /// </summary>
    private void UnitializeActivityListBindings()
    {
        GetActivities().ListChanged -=
            new ListChangedEventHandler(_activityList_Changed);

        bookmarksList.SetActivities(null);
    }

    protected bool HasUnsavedChanges()
    {
        return _hasUnsavedChanges;
    }

    protected void SetUnsavedChanges(bool value)
    {
        _hasUnsavedChanges = value;
    }

    protected string GetFilePath()
    {
        return _profileFileName;
    }

    /// <summary>
    /// Stores the path and shows only its file name, with the full path as tooltip, e.g. a path
    /// ending in "\\a.transmute" shows "a.transmute"; null or empty hides the label.
    /// </summary>
    protected void SetFilePath(string value)
    {
        _profileFileName = value;

        if (string.IsNullOrEmpty(_profileFileName) == false)
        {
            string profileFileName = null;

            try
            {
                // Path.GetFileName can throw for malformed paths, in which case the whole string
                // is shown instead.
                profileFileName = Path.GetFileName(_profileFileName);
            }
            catch (Exception)
            {
                profileFileName = _profileFileName;
            }

            lblProfileFileName.Text = profileFileName;
            lblProfileFileName.ToolTipText = _profileFileName;
            lblProfileFileName.Visible = true;
            return;
        }

        lblProfileFileName.Text = string.Empty;
        lblProfileFileName.ToolTipText = string.Empty;
        lblProfileFileName.Visible = false;
    }

    public void NewProfile()
    {
        CloseProfile();
    }

    /// <summary>
    /// FilterIndex is 1-based, so the profile-file filter is preselected.
    /// </summary>
    public void ShowOpenDialog()
    {
        using (var dialog = new OpenFileDialog())
        {
            dialog.Title = Localizer.Translate("frmMain_btnOpenProfile");
            dialog.Multiselect = false;
            dialog.Filter = string.Format("Transmute project file (*.transmute)|*.transmute|All files (*.*)|*.*",
                Localizer.Translate("frmMain_ProfileFileType"));
            dialog.FilterIndex = 1;

            if (dialog.ShowDialog() == DialogResult.OK)
            {
                OpenProfile(dialog.FileName);
            }
        }
    }

    /// <summary>
    /// Aborts when CloseProfile is cancelled or its save fails; once it proceeds, the old profile
    /// is already cleared, so a load error leaves an empty untitled profile.
    /// </summary>
    public void OpenProfile(string fileName)
    {
        if (CloseProfile() == false)
        {
            return;
        }

        try
        {
            LoadDataSetProfileFromFile(fileName);

            SetFilePath(fileName);
            // Cleared after loading because rebinding the new list marks the profile dirty.
            SetUnsavedChanges(false);
        }
        catch (Exception ex)
        {
            // LicenseStore.GetStoredValue supplies the message box caption here and in the other
            // message boxes.
            MessageBox.Show(
                this,
                ex.Message,
                LicenseStore.GetStoredValue(),
                MessageBoxButtons.OK, 
                MessageBoxIcon.Error);
        }
    }

    /// <summary>
    /// Returns false when the dialog is cancelled or saving fails, which lets SaveProfile and
    /// CloseProfile abort.
    /// </summary>
    public bool ShowSaveAsDialog()
    {
        using (var dialog = new SaveFileDialog())
        {
            dialog.Title = Localizer.Translate("frmMain_btnSaveProfile");
            dialog.Filter = string.Format("Transmute project file (*.transmute)|*.transmute|All files (*.*)|*.*",
                Localizer.Translate("frmMain_ProfileFileType"));
            dialog.FilterIndex = 1;

            if (dialog.ShowDialog() == DialogResult.OK)
            {
                return SaveProfile(dialog.FileName);
            }
        }

        return false;
    }

    /// <summary>
    /// Returns false only for an untitled profile with no activities; a titled profile counts as
    /// content even when empty.
    /// </summary>
    public bool HasContent()
    {
        if (string.IsNullOrEmpty(GetFilePath()))
        {
            if (GetActivities() == null || GetActivities().Count == 0)
            {
                // profile is really untitled
                return false;
            }
        }

        return true;
    }

    public bool SaveProfile()
    {
        if (string.IsNullOrEmpty(GetFilePath()) == false)
        {
            return SaveProfile(GetFilePath());
        }

        return ShowSaveAsDialog();
    }

    /// <summary>
    /// On failure the error is shown and the path and dirty flag stay as they were.
    /// </summary>
    public bool SaveProfile(string fileName)
    {
        try
        {
            SaveDataSetProfileToFile(fileName);

            SetFilePath(fileName);
            SetUnsavedChanges(false);

            return true;
        }
        catch (Exception ex)
        {
            MessageBox.Show(
                this,
                ex.Message,
                LicenseStore.GetStoredValue(),
                MessageBoxButtons.OK,
                MessageBoxIcon.Error);
        }

        return false;
    }

    #region Close/Save Prompt

    public bool CloseProfile()
    {
        return CloseProfile(CloseReason.None);
    }

    /// <summary>
    /// Prompts only when there are unsaved edits and content; returns false, leaving everything
    /// untouched, on Cancel or a failed or cancelled save, and otherwise resets to an empty
    /// untitled profile.
    /// </summary>
    public bool CloseProfile(CloseReason closeReason)
    {
        if (HasUnsavedChanges() && HasContent())
        {
            DialogResult result;

            // These reasons get Yes/No/Cancel; any other reason gets only Yes/No, so that close
            // cannot be refused.
            if (closeReason == CloseReason.None
                || closeReason == CloseReason.UserClosing)
            {
                string message = string.Format(
                    "{0}{2}{2}{1}",
                    Localizer.Translate("LblHasProfileSomeEdits"),
                    Localizer.Translate("LitProfileHasEditsMustBeSaved"),
                    Environment.NewLine);

                result = MessageBox.Show(
                    this,
                    message,
                    LicenseStore.GetStoredValue(),
                    MessageBoxButtons.YesNoCancel,
                    MessageBoxIcon.Warning);
            }
            else
            {
                string message = string.Format(
                    "{0}{2}{2}{1}",
                    Localizer.Translate("LblHasProfileSomeEdits"),
                    Localizer.Translate("LitHasProfileSomeEdits"),
                    Environment.NewLine);

                result = MessageBox.Show(
                    this,
                    message,
                    LicenseStore.GetStoredValue(),
                    MessageBoxButtons.YesNo,
                    MessageBoxIcon.Warning);
            }

            if (result == DialogResult.Cancel)
            {
                return false;
            }

            if (result == DialogResult.Yes)
            {
                // SaveProfile shows Save As for an untitled profile, so cancelling that dialog
                // also aborts the close.
                if (SaveProfile() == false)
                {
                    return false;
                }
            }
        }

        // default to an untitled profile
        SetFilePath(null);
        // Clear raises ListChanged and sets the dirty flag, so the reset to false has to come
        // after it.
        GetActivities().Clear();
        SetUnsavedChanges(false);

        // A visible result or error message is removed, while the ready text is kept.
        if (IsStatusReady() == false)
        {
            HideStatusMessage();
        }

        return true;
    }

    /// <summary>
    /// Deserializes the profile with DTD processing prohibited and no resolver, so a document with
    /// a DTD throws and the caller reports it; a null profile or activity list leaves the current,
    /// already cleared list in place.
    /// </summary>
    private void LoadDataSetProfileFromFile(string strFileName)
    {
        var serializer = new XmlSerializer(typeof(TransmuteProfile));

        var settings = new XmlReaderSettings();
        settings.DtdProcessing = DtdProcessing.Prohibit;
        settings.XmlResolver = null;

        using (var s = File.OpenRead(strFileName))
        using (var reader = XmlReader.Create(s, settings))
        {
            var package = serializer.Deserialize(reader) as TransmuteProfile;
            if (package != null)
            {
                var activities = package.Activities;
                if (activities != null)
                {
                    // The handler is moved from the old list to the new one so edits keep marking
                    // the profile dirty.
                    UnitializeActivityListBindings();
                    SetActivities(new BindingList<PrileDex.Transmute.Bookmarks.Porting.Activity>(
                        activities));
                    InitialzeActivityListBindings();
                }
            }
        }
    }

    /// <summary>
    /// File.CreateText creates or overwrites the file; the activities are copied into a plain List
    /// before being wrapped in the profile for serialization.
    /// </summary>
    private void SaveDataSetProfileToFile(string strFileName)
    {
        var serializer = new XmlSerializer(typeof(TransmuteProfile));
        
        using (var stream = File.CreateText(strFileName))
        {
            var activities = new List<PrileDex.Transmute.Bookmarks.Porting.Activity>(GetActivities());
            serializer.Serialize(stream, new TransmuteProfile(activities));
        }
    }

    #endregion
    #endregion
    #endregion
    #region Private/Protected Methods | Operation Ivokation Logic

    #region Status Detail Clipboard
    private string GetStatusDetailsClipboard()
    {
        return _statusMessageDetails;
    }

    private void SetStatusDetailsClipboard(string value)
    {
        _statusMessageDetails = value;
    }

    /// <summary>
    /// Clipboard failures are swallowed so a busy clipboard does not raise an error from a
    /// status-bar click; with no details stored the clipboard is cleared.
    /// </summary>
    private void CopyDetailsToClipboard()
    {
        try
        {
            if (string.IsNullOrEmpty(GetStatusDetailsClipboard()) == false)
            {
                Clipboard.SetText(GetStatusDetailsClipboard());
            }
            else
            {
                Clipboard.Clear();
            }
        }
        catch (Exception)
        {
            // do nothing
        }
    }
    #endregion
    #region Work Thread Framework

    protected bool GetIsValidating()
    {
        return _isValidating;
    }

    protected void SetIsValidating(bool value)
    {
        _isValidating = value;
    }

    private TransmuteWorker AsyncConverter
    {
        get { return _transmuteWorker; }
        set { _transmuteWorker = value; }
    }

    /// <summary>
    /// ToolStripProgressBar keeps its default range of 0 to 100 here, so reported percentages are
    /// expected in that range.
    /// </summary>
    private void AsyncProgressChanged(object sender, ProgressChangedEventArgs e)
    {
        barProgress.Value = e.ProgressPercentage;
    }

    /// <summary>
    /// Removes both handlers first so the next Start, which adds them again, does not get duplicate
    /// callbacks.
    /// </summary>
    private void AsyncJobCompleted(
       object sender, RunWorkerCompletedEventArgs e)
    {
        AsyncConverter.RemoveProgressChangedHandler(
            new ProgressChangedEventHandler(AsyncProgressChanged));

        AsyncConverter.RemoveCompletedHandler(
            new RunWorkerCompletedEventHandler(AsyncJobCompleted));

        // hide status message
        HideStatusMessage();

        // update controls
        btnStart.Text = Localizer.Translate("frmMain_btnStart");
        barProgress.Visible = false;
        EnableCommands(false);
        
        // Cancellation is checked before errors, so a cancelled run reports only the cancel
        // message.
        if (e.Cancelled == true)
        {
            SetStatusAndDetailsMessages(
             Localizer.Translate("frmMain_StatusCanceled"),
                null);
            return;
        }

        if (e.Error != null)
        {
            // The innermost exception's message fills the failure template, while the full report
            // becomes the copyable details.
            Exception exception = ExceptionReporter.GetInnermostException(e.Error);

            SetStatusAndDetailsMessages(
                string.Format(
                    Localizer.Translate("frmMain_StatusFailed"),
                    exception.Message),
                ExceptionReporter.BuildReport(e.Error));

            // Messages starting with "Retrieval Error" also get a message box with extra
            // information.
            if (exception != null
                && exception.Message.StartsWith("Retrieval Error"))
            {
                string errorMessage = exception.Message + Environment.NewLine + Localizer.Translate("LitOpeartionErrorInfo");
                MessageBox.Show(this,
                    errorMessage,
                    LicenseStore.GetStoredValue(),
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Error);
            }

            return;
        }

        SetStatusAndDetailsMessages(
         Localizer.Translate("frmMain_StatusSuccess"),
            null);
    }

    #endregion
    #region Interface Methods

    /// <summary>
    /// Copies the list so the worker gets a snapshot of the activities as they were when the run
    /// started.
    /// </summary>
    private ActivityLog BuildOperationArgsFromControls()
    {
        var args = new ActivityLog();
        args.SetActivities(new List<PrileDex.Transmute.Bookmarks.Porting.Activity>(GetActivities()));
        args.SetContext(ActivityContext.None);

        return args;
    }

    private void btnAdd_Click(object sender, EventArgs e)
    {
        bookmarksList.AddActivity();
    }

    /// <summary>
    /// Validation and an empty list both stop the run before any UI changes.
    /// </summary>
    private void btnStart_Click(object sender, EventArgs e)
    {
        if (AccessControlsForValidation() == false)
        {
            return;
        }

        if (bookmarksList.Items.Count == 0)
        {
            // nothing to do
            return;
        }

        var converterArgs = BuildOperationArgsFromControls();

        // prepare UI
        HideStatusMessage();
        btnStart.Text = Localizer.Translate("frmMain_btnCancel");

        EnableCommands(true);

        barProgress.Value = 0;
        barProgress.Visible = true;

        // launch async operation
        AsyncConverter.ResetState();

        AsyncConverter.AddProgressChangedHandler(
            new ProgressChangedEventHandler(AsyncProgressChanged));

        AsyncConverter.AddCompletedHandler(
            new RunWorkerCompletedEventHandler(AsyncJobCompleted));

        AsyncConverter.RunAsync(converterArgs);
    }

    /// <summary>
    /// Acts only when the worker supports cancellation, is busy and has no cancel pending; the
    /// button is disabled so repeat clicks do nothing until the next run enables it again.
    /// </summary>
    private void btnCancel_Click(object sender, EventArgs e)
    {
        if (AsyncConverter.IsCancellationSupported()
            && AsyncConverter.IsBusy()
            && AsyncConverter.IsCancellationPending() == false)
        {
            SetStatusAndDetailsMessages(
                Localizer.Translate("LblOperationCanceling"),
                null);

            btnCancel.Enabled = false;
            AsyncConverter.CancelAsync();
        }
    }

    #endregion
    #endregion
}
#pragma warning restore 1591
