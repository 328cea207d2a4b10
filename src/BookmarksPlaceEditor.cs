/*
 * A tabbed WinForms editor for one BookmarksPlace. It covers where bookmarks go, which handler and
 * path are used, output and backup flags, sorting, filter expressions, duplicate and empty-folder
 * cleanup, link validation and a free-text options field. SetBookmarksPlace stores a place and
 * LoadFromPlace copies its fields into the controls. ReadPlace goes the other way: it writes
 * control state back into the stored place, or a new one, and stores it again. Choosing a handler
 * in the drop-down runs ApplyHandler, which enables the output, backup and path controls to fit
 * that handler and refills the path suggestions.
 */
using PrileDex.Transmute.Bookmarks.Filtering;
using PrileDex.Transmute.Bookmarks.Porting;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

internal sealed class BookmarksPlaceEditor : UserControl
{
    /// <summary>
    /// The place last loaded or read. It is null until one is set, and ResetSelection sets it back
    /// to null. ReadPlace writes into this same object, so any caller already holding it sees the
    /// edits.
    /// </summary>
    private BookmarksPlace bookmarksPlace;
    /// <summary>
    /// Only remembered here and reported by IsLocked. SetLocked also uses the value to disable
    /// three of the tab panels.
    /// </summary>
    private bool locked;
    /// <summary>
    /// Owns the handler context menu and is disposed in Dispose.
    /// </summary>
    private IContainer components;
    private TabControl mainTabControl;
    private TabPage advancedTabPage;
    private TabPage sortingTabPage;
    private TableLayoutPanel advancedLayoutPanel;
    private SuppressiblePaintControl providerGroupBox;
    private DoubleBufferedTablePanel providerLayoutPanel;
    /// <summary>
    /// Its selected item is a HandlerMenuItem. Changing the selection runs ApplyHandler through the
    /// handler attached in InitializeComponent.
    /// </summary>
    private DropDownButton providerButton;
    private SuppressiblePaintControl pathGroupBox;
    private DoubleBufferedTablePanel pathLayoutPanel;
    private Label fileLabel;
    private FilePickerControl filePicker;
    private DoubleBufferedTablePanel sortingLayoutPanel;
    private GroupBox sortTypesGroupBox;
    private DoubleBufferedTablePanel sortTypesLayoutPanel;
    private RadioButton sortTypeNoneRadioButton;
    private RadioButton sortTypeBookmarksFirstRadioButton;
    private RadioButton sortTypeFoldersFirstRadioButton;
    private GroupBox sortItemsGroupBox;
    private DoubleBufferedTablePanel sortItemsLayoutPanel;
    private ComboBox sortBookmarksComboBox;
    private CheckBox sortBookmarksCheckBox;
    private CheckBox sortFoldersCheckBox;
    private CheckBox sortFoldersReversedCheckBox;
    private CheckBox sortBookmarksReversedCheckBox;
    private ComboBox sortFoldersComboBox;
    private TabPage placementTabPage;
    private TableLayoutPanel placementTabLayoutPanel;
    private SuppressiblePaintControl placementGroupBox;
    private DoubleBufferedTablePanel placementLayoutPanel;
    private TextBox specifiedFolderTextBox;
    private TextBox newFolderNameTextBox;
    private RadioButton rootFolderRadioButton;
    private RadioButton newFolderRadioButton;
    private RadioButton specifiedFolderRadioButton;
    private CheckBox timestampCheckBox;
    private ComboBox timestampFormatComboBox;
    /// <summary>
    /// PopulateHandlerMenu fills this with one HandlerMenuItem per registered handler and attaches
    /// it to providerButton. FindHandlerItem searches it by key.
    /// </summary>
    private ContextMenuStrip handlerContextMenuStrip;
    private CheckBox sortAllCheckBox;
    private ComboBox sortAllComboBox;
    private CheckBox sortAllReversedCheckBox;
    private TabPage outputTabPage;
    private TableLayoutPanel outputTabLayoutPanel;
    private SuppressiblePaintControl outputGroupBox;
    private DoubleBufferedTablePanel outputLayoutPanel;
    private CheckBox overwriteCheckBox;
    private SuppressiblePaintControl backupGroupBox;
    private DoubleBufferedTablePanel backupLayoutPanel;
    private Label backupPathLabel;
    private FilePickerControl backupPathPicker;
    private TableLayoutPanel spareLayoutPanel;
    private SuppressiblePaintControl spareProviderGroupBox;
    private DoubleBufferedTablePanel spareProviderLayoutPanel;
    private DropDownButton spareProviderButton;
    private SuppressiblePaintControl sparePathGroupBox;
    private DoubleBufferedTablePanel sparePathLayoutPanel;
    private Label sparePathLabel;
    private FilePickerControl sparePathPicker;
    private DoubleBufferedTablePanel backupOptionsLayoutPanel;
    private CheckBox backupOnlyIfChangedCheckBox;
    private CheckBox backupCheckBox;
    private CheckBox createCheckBox;
    private TabPage filteringTabPage;
    /// <summary>
    /// Holds one FilterRowControl per filter expression. New rows come from CreateFilterRow through
    /// ControlSource.
    /// </summary>
    private ControlStack filterStack;
    private SuppressiblePaintControl loginGroupBox;
    private DoubleBufferedTablePanel loginLayoutPanel;
    private Label passwordLabel;
    private TextBox passwordTextBox;
    private Label usernameLabel;
    private TextBox usernameTextBox;
    private TabPage maintenanceTabPage;
    private DoubleBufferedTablePanel maintenanceLayoutPanel;
    private GroupBox duplicateGroupBox;
    private DoubleBufferedTablePanel duplicateLayoutPanel;
    private RadioButton noDuplicateRemovalRadioButton;
    private RadioButton removeDuplicatesPerFolderRadioButton;
    private RadioButton removeAllDuplicatesRadioButton;
    private GroupBox emptyFolderGroupBox;
    private DoubleBufferedTablePanel emptyFolderLayoutPanel;
    private CheckBox removeEmptyFoldersCheckBox;
    private TabPage optionsTabPage;
    private TextBox optionsTextBox;
    private TabPage validationTabPage;
    private DoubleBufferedTablePanel validationTabLayoutPanel;
    private GroupBox validationGroupBox;
    private DoubleBufferedTablePanel validationLayoutPanel;
    private CheckBox validateLinksCheckBox;
    private DoubleBufferedTablePanel spareMaintenanceLayoutPanel;
    private GroupBox spareDuplicateGroupBox;
    private DoubleBufferedTablePanel spareDuplicateLayoutPanel;
    private RadioButton spareNoDuplicateRemovalRadioButton;
    private RadioButton spareRemovePerFolderRadioButton;
    private RadioButton spareRemoveAllRadioButton;
    private GroupBox spareEmptyFolderGroupBox;
    private DoubleBufferedTablePanel spareEmptyFolderLayoutPanel;
    private CheckBox spareRemoveEmptyFoldersCheckBox;
    private CheckBox createNamedFolderCheckBox;

    /// <summary>
    /// The order of calls matters. The handler menu must be filled before ResetToDefaults, because
    /// LoadFromPlace(null) picks its default handler from that menu. Translations must come before
    /// the reset, because they rebuild the sort combo items.
    /// </summary>
    public BookmarksPlaceEditor()
    {
        this.InitializeComponent();
        this.PopulateHandlerMenu();
        this.InitializeFilterSource();
        this.PopulateTimestampFormats();
        this.ApplyPlatformLayout();
        // Clears and refills the three sort combo boxes, which drops their selection to -1.
        // ResetToDefaults afterwards sets index 0 again.
        this.ApplyTranslations();
        this.ResetToDefaults();
    }

    /// <summary>
    /// LoadFromPlace(null) inside ResetSelection only chooses a handler, so the Reset calls after
    /// it are what set every other control. Together they bring each tab back to its defaults.
    /// </summary>
    public void ResetToDefaults()
    {
        this.ResetSelection();
        this.ApplyDefaultPlacement();
        this.ResetSortDefaults();
        this.ResetOptionDefaults();
        this.ResetFilters();
        this.ResetDuplicateDefaults();
        this.ResetValidationDefaults();
        this.ResetExtraOptions();
    }

    /// <summary>
    /// Replaces the designer's English captions with Localizer strings. The three sort combos get
    /// four items in a fixed order: name, date, created, reverse. That order must stay aligned with
    /// the index checks in ReadPlace and LoadFromPlace, where 0 is Name, 1 is LastModified, 2 is
    /// Created and 3 is Reversed.
    /// </summary>
    private void ApplyTranslations()
    {
        this.advancedTabPage.Text = Localizer.Translate("TabAdvanced");
        this.providerGroupBox.Text = Localizer.Translate("GroupBox_Provider");
        this.pathGroupBox.Text = Localizer.Translate("GroupBox_Path");
        this.fileLabel.Text = Localizer.Translate("GroupBox_Path");
        this.loginGroupBox.Text = Localizer.Translate("GroupBox_LoginDetails");
        this.passwordLabel.Text = Localizer.Translate("Label_Password");
        this.usernameLabel.Text = Localizer.Translate("Label_Username");
        this.placementTabPage.Text = Localizer.Translate("GroupBox_Placement");
        this.placementGroupBox.Text = Localizer.Translate("GroupBox_Placement");
        this.rootFolderRadioButton.Text = Localizer.Translate("RadioButton_RootFolder");
        this.specifiedFolderRadioButton.Text = Localizer.Translate("RadioButton_SpecifiedFolder");
        this.createNamedFolderCheckBox.Text = Localizer.Translate("CheckBox_CreateNamedFolder");
        this.newFolderRadioButton.Text = Localizer.Translate("RadioButton_CreateNamedFolder");
        this.timestampCheckBox.Text = Localizer.Translate("CheckBox_AppendTimestamp");
        this.outputTabPage.Text = Localizer.Translate("GroupBox_Output");
        this.outputGroupBox.Text = Localizer.Translate("GroupBox_Output");
        this.createCheckBox.Text = Localizer.Translate("CheckBox_CreateIfNotExist");
        this.overwriteCheckBox.Text = Localizer.Translate("CheckBox_Overwrite");
        this.backupGroupBox.Text = Localizer.Translate("GroupBox_Backup");
        this.backupCheckBox.Text = Localizer.Translate("CheckBox_CreateBackupAfterOperation");
        this.backupOnlyIfChangedCheckBox.Text = Localizer.Translate("CheckBox_OnlyIfModified");
        this.backupPathLabel.Text = Localizer.Translate("GroupBox_Path");
        this.backupPathPicker.SetButtonTooltip(Localizer.Translate("TooltipSelectBackupPath"));
        this.sortingTabPage.Text = Localizer.Translate("GroupBox_Sorting");
        this.sortTypesGroupBox.Text = Localizer.Translate("GroupBox_SortTypes");
        this.sortTypeNoneRadioButton.Text = Localizer.Translate("RadioButton_SortDateBeforeFolder");
        this.sortTypeFoldersFirstRadioButton.Text = Localizer.Translate("RadioButton_SortFolderBeforeDate");
        this.sortTypeBookmarksFirstRadioButton.Text = Localizer.Translate("RadioButton_SortBookmarksNoOrder");
        this.sortItemsGroupBox.Text = Localizer.Translate("GroupBox_SortItems");
        this.sortAllCheckBox.Text = Localizer.Translate("CheckBox_SortEverything");
        this.sortAllReversedCheckBox.Text = Localizer.Translate("CheckBox_Reversed");
        this.sortFoldersCheckBox.Text = Localizer.Translate("CheckBox_SortFolders");
        this.sortFoldersReversedCheckBox.Text = Localizer.Translate("CheckBox_Reversed");
        this.sortBookmarksCheckBox.Text = Localizer.Translate("CheckBox_SortBookmarks");
        this.sortBookmarksReversedCheckBox.Text = Localizer.Translate("CheckBox_Reversed");
        // Clearing the items resets SelectedIndex to -1. ResetSortDefaults or LoadFromPlace picks
        // an index again afterwards.
        this.sortAllComboBox.Items.Clear();
        this.sortAllComboBox.Items.Add(Localizer.Translate("SortItemKind_Name"));
        this.sortAllComboBox.Items.Add(Localizer.Translate("SortItemKind_Date"));
        this.sortAllComboBox.Items.Add(Localizer.Translate("SortItemKind_Created"));
        this.sortAllComboBox.Items.Add(Localizer.Translate("SortItemKind_Reverse"));
        this.sortFoldersComboBox.Items.Clear();
        this.sortFoldersComboBox.Items.Add(Localizer.Translate("SortItemKind_Name"));
        this.sortFoldersComboBox.Items.Add(Localizer.Translate("SortItemKind_Date"));
        this.sortFoldersComboBox.Items.Add(Localizer.Translate("SortItemKind_Created"));
        this.sortFoldersComboBox.Items.Add(Localizer.Translate("SortItemKind_Reverse"));
        this.sortBookmarksComboBox.Items.Clear();
        this.sortBookmarksComboBox.Items.Add(Localizer.Translate("SortItemKind_Name"));
        this.sortBookmarksComboBox.Items.Add(Localizer.Translate("SortItemKind_Date"));
        this.sortBookmarksComboBox.Items.Add(Localizer.Translate("SortItemKind_Created"));
        this.sortBookmarksComboBox.Items.Add(Localizer.Translate("SortItemKind_Reverse"));
        this.filteringTabPage.Text = Localizer.Translate("GroupBox_Filtering");
        this.filterStack.GetGrid().SetAddButtonText(Localizer.Translate("Button_Expression_New"));
        this.filterStack.GetGrid().SetEditButtonText(Localizer.Translate("Button_Expression_Edit"));
        this.filterStack.GetGrid().SetCopyButtonText(Localizer.Translate("Button_Expression_Copy"));
        this.filterStack.GetGrid().SetMoveUpButtonText(Localizer.Translate("Button_Expression_Up"));
        this.filterStack.GetGrid().SetMoveDownButtonText(Localizer.Translate("Button_Expression_Down"));
        this.maintenanceTabPage.Text = Localizer.Translate("GroupBox_MaintenanceOptions");
        this.duplicateGroupBox.Text = Localizer.Translate("GroupBox_DuplicateFinding");
        this.noDuplicateRemovalRadioButton.Text = Localizer.Translate("RadioButton_NoDuplicateFinding");
        this.removeAllDuplicatesRadioButton.Text = Localizer.Translate("RadioButton_RemoveDuplicatesFromAllFolders");
        this.removeDuplicatesPerFolderRadioButton.Text = Localizer.Translate("RadioButton_RemoveDuplicatesPerFolder");
        this.emptyFolderGroupBox.Text = Localizer.Translate("GroupBox_EmptyFolderDetection");
        this.removeEmptyFoldersCheckBox.Text = Localizer.Translate("CheckBox_RemoveEmptyFolders");
        this.validationTabPage.Text = Localizer.Translate("GroupBox_Validation");
        this.validationGroupBox.Text = Localizer.Translate("GroupBox_Validation");
        this.validateLinksCheckBox.Text = Localizer.Translate("CheckBox_ValidateLinks");
        this.optionsTabPage.Text = Localizer.Translate("GroupBox_EmptyFolderDetection");
    }

    /// <summary>
    /// Returns the stored place. It is null after ResetSelection until ReadPlace or
    /// SetBookmarksPlace stores one.
    /// </summary>
    internal BookmarksPlace GetBookmarksPlace()
    {
        return this.bookmarksPlace;
    }

    /// <summary>
    /// Storing and loading always happen together, so every control is refreshed from place. With
    /// null, LoadFromPlace only reselects a default handler and leaves the other controls as they
    /// were.
    /// </summary>
    internal void SetBookmarksPlace(BookmarksPlace place)
    {
        this.bookmarksPlace = place;
        this.LoadFromPlace(this.bookmarksPlace);
    }

    public bool IsLocked()
    {
        return this.locked;
    }

    /// <summary>
    /// Disables the advanced, placement and sorting panels while locked. The output, filtering,
    /// maintenance, validation and options tabs stay editable.
    /// </summary>
    public void SetLocked(bool value)
    {
        this.locked = value;
        this.advancedLayoutPanel.Enabled = !value;
        this.placementTabLayoutPanel.Enabled = !value;
        this.sortingLayoutPanel.Enabled = !value;
    }

    /// <summary>
    /// Copies the controls into a BookmarksPlace and returns it. The stored place is updated, or a
    /// new one is built when none is stored. The result then goes through SetBookmarksPlace, so the
    /// controls are reloaded from what was just read. Fields tied to an inactive choice keep their
    /// old values. For example, with the root folder chosen, Placement, AppendTimestamp and
    /// CreateNamedFolder are left untouched.
    /// </summary>
    public BookmarksPlace ReadPlace()
    {
        BookmarksPlace place = this.GetBookmarksPlace();
        if (place == null)
        {
            place = new BookmarksPlace();
        }

        // Radio buttons in one panel exclude each other, so at most one branch runs. If none is
        // checked, PlacementKind keeps its previous value.
        if (this.newFolderRadioButton.Checked)
        {
            place.PlacementKind = BookmarkPlacementKind.NewFolder;
            place.Placement = this.newFolderNameTextBox.Text;
            place.AppendTimestamp = this.timestampCheckBox.Checked;
            // The format is only read while the timestamp box is ticked. Unticking the box
            // therefore keeps the previously stored format.
            if (this.timestampCheckBox.Checked)
            {
                place.TimestampFormat = this.GetTimestampFormat();
            }
        }
        else if (this.specifiedFolderRadioButton.Checked)
        {
            place.PlacementKind = BookmarkPlacementKind.SpecifiedFolder;
            place.CreateNamedFolder = this.createNamedFolderCheckBox.Checked;
            place.Placement = this.specifiedFolderTextBox.Text;
        }
        else if (this.rootFolderRadioButton.Checked)
        {
            place.PlacementKind = BookmarkPlacementKind.RootFolder;
        }

        // With no handler selected the place stays unset.
        place.BookmarkHandler = ((HandlerMenuItem)this.providerButton.GetSelectedItem())?.GetHandlerKey();
        // Every occurrence of the literal is removed from the picker text and the result is
        // trimmed. The backup path below is stored as the picker returns it.
        place.Path = this.filePicker.GetPath().Replace("Text_MainMenu_File", string.Empty).Trim();
        place.Username = this.usernameTextBox.Text;
        place.Password = this.passwordTextBox.Text;
        place.Create = this.createCheckBox.Checked;
        place.Overwrite = this.overwriteCheckBox.Checked;
        place.BackupOnlyWhenChanged = this.backupOnlyIfChangedCheckBox.Checked;
        place.Backup = this.backupCheckBox.Checked;
        place.BackupPath = this.backupPathPicker.GetPath();
        if (this.sortTypeNoneRadioButton.Checked)
        {
            place.TypeSortOrder = SortTypeKind.None;
        }
        else if (this.sortTypeFoldersFirstRadioButton.Checked)
        {
            place.TypeSortOrder = SortTypeKind.FoldersFirst;
        }
        else if (this.sortTypeBookmarksFirstRadioButton.Checked)
        {
            place.TypeSortOrder = SortTypeKind.BookmarksFirst;
        }

        // An unticked box stores None whatever the combo shows. A ticked box maps the combo index
        // to a kind; for example, index 1 gives LastModified. Index -1 matches no branch and
        // leaves AllSortOrder unchanged.
        if (!this.sortAllCheckBox.Checked)
        {
            place.AllSortOrder = SortItemKind.None;
        }
        else if (this.sortAllComboBox.SelectedIndex == 0)
        {
            place.AllSortOrder = SortItemKind.Name;
        }
        else if (this.sortAllComboBox.SelectedIndex == 1)
        {
            place.AllSortOrder = SortItemKind.LastModified;
        }
        else if (this.sortAllComboBox.SelectedIndex == 2)
        {
            place.AllSortOrder = SortItemKind.Created;
        }
        else if (this.sortAllComboBox.SelectedIndex == 3)
        {
            place.AllSortOrder = SortItemKind.Reversed;
        }

        // The reversed flag is stored even when sorting is off, so it survives ticking the box
        // again later.
        place.AllSortOrderReversed = this.sortAllReversedCheckBox.Checked;
        // Uses the same mapping as the sort-all block, applied to the bookmark-only combo.
        if (!this.sortBookmarksCheckBox.Checked)
        {
            place.BookmarkSortOrder = SortItemKind.None;
        }
        else if (this.sortBookmarksComboBox.SelectedIndex == 0)
        {
            place.BookmarkSortOrder = SortItemKind.Name;
        }
        else if (this.sortBookmarksComboBox.SelectedIndex == 1)
        {
            place.BookmarkSortOrder = SortItemKind.LastModified;
        }
        else if (this.sortBookmarksComboBox.SelectedIndex == 2)
        {
            place.BookmarkSortOrder = SortItemKind.Created;
        }
        else if (this.sortBookmarksComboBox.SelectedIndex == 3)
        {
            place.BookmarkSortOrder = SortItemKind.Reversed;
        }

        place.BookmarkSortOrderReversed = this.sortBookmarksReversedCheckBox.Checked;
        // Uses the same mapping again, for the folder-only combo.
        if (!this.sortFoldersCheckBox.Checked)
        {
            place.FolderSortOrder = SortItemKind.None;
        }
        else if (this.sortFoldersComboBox.SelectedIndex == 0)
        {
            place.FolderSortOrder = SortItemKind.Name;
        }
        else if (this.sortFoldersComboBox.SelectedIndex == 1)
        {
            place.FolderSortOrder = SortItemKind.LastModified;
        }
        else if (this.sortFoldersComboBox.SelectedIndex == 2)
        {
            place.FolderSortOrder = SortItemKind.Created;
        }
        else if (this.sortFoldersComboBox.SelectedIndex == 3)
        {
            place.FolderSortOrder = SortItemKind.Reversed;
        }

        place.FolderSortOrderReversed = this.sortFoldersReversedCheckBox.Checked;
        // A new list replaces the old one on each read, so rows deleted from the stack are
        // dropped. Rows are kept in the stack's order, and controls that are not FilterRowControl
        // are skipped.
        place.FilterExpressions = new List<Expression>();
        foreach (Control control in this.filterStack.GetRowControls())
        {
            FilterRowControl expression = control as FilterRowControl;
            if (expression != null)
            {
                place.FilterExpressions.Add(expression.BuildExpression());
            }
        }

        // If no duplicate option is checked, DuplicateRemoveKind keeps its previous value.
        if (this.noDuplicateRemovalRadioButton.Checked)
        {
            place.DuplicateRemoveKind = DuplicateSearchKind.RemoveNone;
        }
        else if (this.removeAllDuplicatesRadioButton.Checked)
        {
            place.DuplicateRemoveKind = DuplicateSearchKind.RemoveAll;
        }
        else if (this.removeDuplicatesPerFolderRadioButton.Checked)
        {
            place.DuplicateRemoveKind = DuplicateSearchKind.RemovePerFolder;
        }

        place.RemoveEmptyFolders = this.removeEmptyFoldersCheckBox.Checked;
        place.ValidateBookmarks = this.validateLinksCheckBox.Checked;
        // An empty box is stored as null, not as an empty string. LoadFromPlace turns null back
        // into an empty box, so the value round-trips.
        if (string.IsNullOrEmpty(this.optionsTextBox.Text))
        {
            place.Options = null;
        }
        else
        {
            place.Options = this.optionsTextBox.Text;
        }

        // Reloads every control from the place just read. The path box ends up showing place.Path
        // as plain text, with no suggestion selected.
        this.SetBookmarksPlace(place);
        return place;
    }

    /// <summary>
    /// Walks the handler menu in order and returns the first HandlerMenuItem whose key equals key
    /// under ordinal comparison, or null when none matches.
    /// </summary>
    internal HandlerMenuItem FindHandlerItem(string key)
    {
        foreach (object obj2 in this.handlerContextMenuStrip.Items)
        {
            HandlerMenuItem item = obj2 as HandlerMenuItem;
            if ((item != null) && string.Equals(item.GetHandlerKey(), key))
            {
                return item;
            }
        }

        return null;
    }

    /// <summary>
    /// With null, only the handler is chosen: the one under a fixed lookup key, else the first menu
    /// entry, else nothing. All other controls are left alone in that case. Otherwise each field of
    /// place is copied into its control, and a value that matches none of the known enum members
    /// leaves its controls as they were.
    /// </summary>
    protected void LoadFromPlace(BookmarksPlace place)
    {
        if (place == null)
        {
            // The preferred default handler is looked up by a key fetched from StringLookup. The
            // first menu entry is used only when that key is not in the menu.
            ToolStripItem item = this.FindHandlerItem(StringLookup.GetString(-1911949194));
            if (item != null)
            {
                this.providerButton.SetSelectedItem(item);
                return;
            }

            if ((this.providerButton.GetDropDownMenu() != null) && (this.providerButton.GetDropDownMenu().Items.Count > 0))
            {
                this.providerButton.SetSelectedItem(this.providerButton.GetDropDownMenu().Items[0]);
            }

            return;
        }

        if (place.BookmarkHandler != null)
        {
            // Skipped when the place names no handler, so the current selection stays. An
            // unregistered key makes FindHandlerItem return null, and that null is passed on.
            this.providerButton.SetSelectedItem(this.FindHandlerItem(place.BookmarkHandler));
        }

        // The path is set after the handler is selected. If that selection refills and selects
        // suggestions through ApplyHandler, the loaded path still wins.
        this.filePicker.GetPathBox().SelectedItem = null;
        this.filePicker.GetPathBox().Text = place.Path;
        this.usernameTextBox.Text = place.Username ?? string.Empty;
        this.passwordTextBox.Text = place.Password ?? string.Empty;
        // A PlacementKind that matches none of the three branches leaves the radio buttons
        // unchanged.
        if (place.PlacementKind == BookmarkPlacementKind.NewFolder)
        {
            this.newFolderRadioButton.Checked = true;
            this.newFolderNameTextBox.Text = place.Placement;
            this.timestampCheckBox.Checked = place.AppendTimestamp;
            // The format is restored only when the timestamp is on. Otherwise the combo keeps its
            // current text.
            if (this.timestampCheckBox.Checked)
            {
                this.SelectTimestampFormat(place.TimestampFormat);
            }
        }
        else if (place.PlacementKind == BookmarkPlacementKind.SpecifiedFolder)
        {
            this.specifiedFolderRadioButton.Checked = true;
            this.createNamedFolderCheckBox.Checked = place.CreateNamedFolder;
            this.specifiedFolderTextBox.Text = place.Placement ?? string.Empty;
        }
        else if (place.PlacementKind == BookmarkPlacementKind.RootFolder)
        {
            this.rootFolderRadioButton.Checked = true;
        }

        this.createCheckBox.Checked = place.Create;
        this.overwriteCheckBox.Checked = place.Overwrite;
        this.backupOnlyIfChangedCheckBox.Checked = place.BackupOnlyWhenChanged;
        this.backupCheckBox.Checked = place.Backup;
        // Sets the backup path unconditionally, including when BackupPath is null or empty.
        this.backupPathPicker.SetPath(place.BackupPath);
        if (place.TypeSortOrder == SortTypeKind.None)
        {
            this.sortTypeNoneRadioButton.Checked = true;
        }
        else if (place.TypeSortOrder == SortTypeKind.FoldersFirst)
        {
            this.sortTypeFoldersFirstRadioButton.Checked = true;
        }
        else if (place.TypeSortOrder == SortTypeKind.BookmarksFirst)
        {
            this.sortTypeBookmarksFirstRadioButton.Checked = true;
        }

        // None unticks the box but still sets index 0, so the combo already has a selection if the
        // user ticks the box later.
        if (place.AllSortOrder == SortItemKind.None)
        {
            this.sortAllCheckBox.Checked = false;
            this.sortAllComboBox.SelectedIndex = 0;
        }
        else if (place.AllSortOrder == SortItemKind.Name)
        {
            this.sortAllCheckBox.Checked = true;
            this.sortAllComboBox.SelectedIndex = 0;
        }
        else if (place.AllSortOrder == SortItemKind.LastModified)
        {
            this.sortAllCheckBox.Checked = true;
            this.sortAllComboBox.SelectedIndex = 1;
        }
        else if (place.AllSortOrder == SortItemKind.Created)
        {
            this.sortAllCheckBox.Checked = true;
            this.sortAllComboBox.SelectedIndex = 2;
        }
        else if (place.AllSortOrder == SortItemKind.Reversed)
        {
            this.sortAllCheckBox.Checked = true;
            this.sortAllComboBox.SelectedIndex = 3;
        }

        this.sortAllReversedCheckBox.Checked = place.AllSortOrderReversed;
        if (place.BookmarkSortOrder == SortItemKind.None)
        {
            this.sortBookmarksCheckBox.Checked = false;
            this.sortBookmarksComboBox.SelectedIndex = 0;
        }
        else if (place.BookmarkSortOrder == SortItemKind.Name)
        {
            this.sortBookmarksCheckBox.Checked = true;
            this.sortBookmarksComboBox.SelectedIndex = 0;
        }
        else if (place.BookmarkSortOrder == SortItemKind.LastModified)
        {
            this.sortBookmarksCheckBox.Checked = true;
            this.sortBookmarksComboBox.SelectedIndex = 1;
        }
        else if (place.BookmarkSortOrder == SortItemKind.Created)
        {
            this.sortBookmarksCheckBox.Checked = true;
            this.sortBookmarksComboBox.SelectedIndex = 2;
        }
        else if (place.BookmarkSortOrder == SortItemKind.Reversed)
        {
            this.sortBookmarksCheckBox.Checked = true;
            this.sortBookmarksComboBox.SelectedIndex = 3;
        }

        this.sortBookmarksReversedCheckBox.Checked = place.BookmarkSortOrderReversed;
        if (place.FolderSortOrder == SortItemKind.None)
        {
            this.sortFoldersCheckBox.Checked = false;
            this.sortFoldersComboBox.SelectedIndex = 0;
        }
        else if (place.FolderSortOrder == SortItemKind.Name)
        {
            this.sortFoldersCheckBox.Checked = true;
            this.sortFoldersComboBox.SelectedIndex = 0;
        }
        else if (place.FolderSortOrder == SortItemKind.LastModified)
        {
            this.sortFoldersCheckBox.Checked = true;
            this.sortFoldersComboBox.SelectedIndex = 1;
        }
        else if (place.FolderSortOrder == SortItemKind.Created)
        {
            this.sortFoldersCheckBox.Checked = true;
            this.sortFoldersComboBox.SelectedIndex = 2;
        }
        else if (place.FolderSortOrder == SortItemKind.Reversed)
        {
            this.sortFoldersCheckBox.Checked = true;
            this.sortFoldersComboBox.SelectedIndex = 3;
        }

        this.sortFoldersReversedCheckBox.Checked = place.FolderSortOrderReversed;
        // Rows are cleared first so that loading the same place twice does not duplicate filters.
        this.filterStack.ClearRows();
        if (place.FilterExpressions != null)
        {
            foreach (Expression expression in place.FilterExpressions)
            {
                this.filterStack.AddControl(new FilterRowControl(expression));
            }
        }

        if (place.DuplicateRemoveKind == DuplicateSearchKind.RemoveNone)
        {
            this.noDuplicateRemovalRadioButton.Checked = true;
        }
        else if (place.DuplicateRemoveKind == DuplicateSearchKind.RemoveAll)
        {
            this.removeAllDuplicatesRadioButton.Checked = true;
        }
        else if (place.DuplicateRemoveKind == DuplicateSearchKind.RemovePerFolder)
        {
            this.removeDuplicatesPerFolderRadioButton.Checked = true;
        }

        this.removeEmptyFoldersCheckBox.Checked = place.RemoveEmptyFolders;
        this.validateLinksCheckBox.Checked = place.ValidateBookmarks;
        this.optionsTextBox.Text = place.Options ?? string.Empty;
    }

    /// <summary>
    /// Builds one HandlerMenuItem per handler in the registry's map, in the order its Values are
    /// enumerated. Each item stores the handler's StorageKey so ReadPlace, FindHandlerItem and
    /// ApplyHandler can map between menu items and handlers. The item's Name wraps the key between
    /// two literals, and its caption comes from MissingMessage.
    /// </summary>
    protected void PopulateHandlerMenu()
    {
        LightGreenColorTable professionalColorTable = new LightGreenColorTable();
        professionalColorTable.UseSystemColors = false;
        this.handlerContextMenuStrip.Renderer = new MenuRenderer(professionalColorTable);
        // Clearing first means a repeated call replaces the items instead of appending to them.
        this.handlerContextMenuStrip.Items.Clear();
        foreach (BookmarkHandler handler in BookmarkHandlerRegistry.GetInstance().GetHandlers().Values)
        {
            HandlerMenuItem item = new HandlerMenuItem();
            item.SetHandlerKey(handler.StorageKey());
            item.Image = handler.Thumbnail();
            item.Name = "Text_MainMenu_Bookmarks" + handler.StorageKey() + "Text_MenuItem";
            item.Text = handler.MissingMessage();
            this.handlerContextMenuStrip.Items.Add((ToolStripItem) item);
        }

        // Attaches the filled menu to providerButton, which is where LoadFromPlace(null) and
        // ApplyHandler read the selection from.
        this.providerButton.SetDropDownMenu(this.handlerContextMenuStrip);
    }

    protected void ResetSelection()
    {
        // Clearing the stored place makes the next ReadPlace build a new BookmarksPlace instead of
        // updating the old one. ApplyHandler is called directly, so the output, backup and path
        // controls match the selected handler even when the selection did not change.
        this.SetBookmarksPlace(null);
        this.ApplyHandler(this.providerButton.GetSelectedItem());
    }

    /// <summary>
    /// CheckedChanged fires on both the button gaining the check and the one losing it. So this
    /// enables the name box and timestamp option when the new-folder choice is taken, and disables
    /// them when another choice takes the check.
    /// </summary>
    private void OnNewFolderCheckedChanged(object sender, EventArgs args)
    {
        this.newFolderNameTextBox.Enabled = this.newFolderRadioButton.Checked;
        // Changing Enabled fires the timestamp box's EnabledChanged handler. That handler enables
        // the format combo only if the box is also ticked.
        this.timestampCheckBox.Enabled = this.newFolderRadioButton.Checked;
    }

    /// <summary>
    /// Follows the same pattern: the folder text box and its create option are usable only while
    /// the specified-folder choice is checked.
    /// </summary>
    private void OnSpecifiedFolderCheckedChanged(object sender, EventArgs args)
    {
        this.specifiedFolderTextBox.Enabled = this.specifiedFolderRadioButton.Checked;
        this.createNamedFolderCheckBox.Enabled = this.specifiedFolderRadioButton.Checked;
    }

    /// <summary>
    /// The combo is usable only when the timestamp box is both enabled and ticked. The
    /// EnabledChanged handler in InitializeComponent applies the same rule when the box is enabled
    /// or disabled.
    /// </summary>
    private void OnTimestampCheckedChanged(object sender, EventArgs args)
    {
        this.timestampFormatComboBox.Enabled = this.timestampCheckBox.Enabled && this.timestampCheckBox.Checked;
    }

    /// <summary>
    /// Selects the list entry whose format equals format under invariant-culture comparison. A
    /// format not in the list is shown as typed text, and null or empty clears the text.
    /// GetTimestampFormat reads back either case.
    /// </summary>
    private void SelectTimestampFormat(string format)
    {
        if (string.IsNullOrEmpty(format))
        {
            this.timestampFormatComboBox.Text = string.Empty;
        }
        else
        {
            foreach (object obj2 in this.timestampFormatComboBox.Items)
            {
                TimestampFormatItem item = obj2 as TimestampFormatItem;
                if ((item != null) && string.Equals(item.GetFormat(), format, StringComparison.InvariantCulture))
                {
                    this.timestampFormatComboBox.SelectedItem = item;
                    return;
                }
            }

            this.timestampFormatComboBox.Text = format;
        }
    }

    /// <summary>
    /// Returns the format behind a selected list entry, not its display label, which contains a
    /// sample date. Text typed by the user is returned as it stands.
    /// </summary>
    private string GetTimestampFormat()
    {
        if (this.timestampFormatComboBox.SelectedItem is TimestampFormatItem)
        {
            return ((TimestampFormatItem) this.timestampFormatComboBox.SelectedItem).GetFormat();
        }

        return this.timestampFormatComboBox.Text;
    }

    /// <summary>
    /// Item must be a HandlerMenuItem. Its key selects the handler from the registry map.
    /// </summary>
    private void ApplyHandler(ToolStripItem item)
    {
        // No item (a place naming a handler that is not registered) leaves the place shown unset.
        if (item == null)
        {
            return;
        }

        this.ApplyHandler(BookmarkHandlerRegistry.GetInstance().GetHandlers()[((HandlerMenuItem) item).GetHandlerKey()]);
    }

    /// <summary>
    /// Enables or disables the output, backup and path controls to fit the handler, then refills
    /// the suggested paths. For a handler of neither a file nor a folder, the picker is
    /// disabled, its path cleared and the login details expanded. File and folder handlers leave the login
    /// group as it was.
    /// </summary>
    private void ApplyHandler(BookmarkHandler handler)
    {
        // Create and overwrite apply only to a handler that can export; otherwise both are
        // disabled. Their ticked state is not changed.
        if (handler.CanExport())
        {
            this.overwriteCheckBox.Enabled = true;
            this.createCheckBox.Enabled = true;
        }
        else
        {
            this.createCheckBox.Enabled = false;
            this.overwriteCheckBox.Enabled = false;
        }

        // Backup is enabled only for a handler that can import. The ticked state, and the
        // only-if-changed box tied to it, are not changed here.
        if (handler.CanImport())
        {
            this.backupCheckBox.Enabled = true;
        }
        else
        {
            this.backupCheckBox.Enabled = false;
        }

        // File handlers browse for files and folder handlers for directories. Any other kind gets
        // a disabled picker in save-file mode with its path cleared.
        if (handler.Kind() == HandlerKind.File)
        {
            this.filePicker.Enabled = true;
            this.filePicker.SetPickerMode(PickerMode.File);
        }
        else if (handler.Kind() == HandlerKind.Folder)
        {
            this.filePicker.Enabled = true;
            this.filePicker.SetPickerMode(PickerMode.Directory);
        }
        else
        {
            this.filePicker.Enabled = false;
            this.filePicker.SetPickerMode(PickerMode.SaveFile);
            this.filePicker.SetPath(string.Empty);
            this.loginGroupBox.SetIsCollapsed(false);
        }

        this.filePicker.SetButtonTooltip(handler.Tooltip());
        this.filePicker.SetDialogTitle(handler.StatusText());
        this.filePicker.SetFilter(handler.Extension());
        this.filePicker.SetInitialDirectory(handler.Description());
        // selectFirst is true, so a handler with suggestions puts its first path into the box,
        // replacing the previous text.
        this.PopulatePathSuggestions(handler, true);
    }

    /// <summary>
    /// Replaces the path box's items with handler.GetPaths() between BeginUpdate and EndUpdate, so
    /// the list redraws once. The text is cleared first, so a null or empty list leaves the box
    /// blank. With selectFirst set and at least one path, index 0 is selected and shown.
    /// </summary>
    private void PopulatePathSuggestions(BookmarkHandler handler, bool selectFirst)
    {
        this.filePicker.GetPathBox().BeginUpdate();
        this.filePicker.GetPathBox().Items.Clear();
        this.filePicker.GetPathBox().Text = string.Empty;
        List<string> list = handler.GetPaths();
        if (list != null)
        {
            foreach (string item in list)
            {
                this.filePicker.GetPathBox().Items.Add(item);
            }

            if (selectFirst && (this.filePicker.GetPathBox().Items.Count != 0))
            {
                this.filePicker.GetPathBox().SelectedIndex = 0;
            }
        }

        this.filePicker.GetPathBox().EndUpdate();
    }

    private void PopulateTimestampFormats()
    {
        // A fixed UTC sample time, used only to render an example of each format inside its label.
        DateTime time = new DateTime(2000, 1, 1, 11, 58, 55, 816, DateTimeKind.Utc);
        // Each row pairs the lookup id of a format string with the lookup id of its label
        // template. The ids are only passed to StringLookup.GetString.
        int[,] formatIds = new int[,]
        {
            { -1911965912, -1911965936 },
            { -1911972739, -1911965922 },
            { -1911965948, -1911965940 },
            { -1911966470, -1911966494 },
            { -1911966488, -1911966512 },
            { -1911966498, -1911966522 },
            { -1911966516, -1911966540 },
            { -1911966558, -1911966550 },
            { -1911966576, -1911966568 },
            { -1911966586, -1911966578 },
            { -1911966604, -1911966596 },
            { -1911966614, -1911966638 },
            { -1911972944, -1911966632 },
            { -1911966650, -1911966642 },
            { -1911966668, -1911966660 }
        };
        this.timestampFormatComboBox.BeginUpdate();
        // The index is saved before Clear and restored afterwards, so a rebuild keeps the same
        // position. The list length never changes, so the index stays in range. An index of -1,
        // meaning nothing was selected, is not restored.
        int selectedIndex = this.timestampFormatComboBox.SelectedIndex;
        this.timestampFormatComboBox.Items.Clear();
        string defaultFormat = StringLookup.GetString(-1911965882);
        // The first entry uses the same default format that ApplyDefaultPlacement writes into the
        // combo text. Its label template is filled with the sample time in that format and one
        // more lookup string.
        this.timestampFormatComboBox.Items.Add(new TimestampFormatItem(defaultFormat, string.Format(Localizer.Translate(StringLookup.GetString(-1911965918)), time.ToString(defaultFormat), StringLookup.GetString(-1911973699))));
        for (int i = 0; i < formatIds.GetLength(0); i++)
        {
            string format = StringLookup.GetString(formatIds[i, 0]);
            string label = Localizer.Translate(StringLookup.GetString(formatIds[i, 1]));
            // Each label template gets the sample time rendered in its own format as argument {0}.
            this.timestampFormatComboBox.Items.Add(new TimestampFormatItem(format, string.Format(label, time.ToString(format))));
        }

        if (selectedIndex >= 0)
        {
            this.timestampFormatComboBox.SelectedIndex = selectedIndex;
        }

        this.timestampFormatComboBox.EndUpdate();
    }

    /// <summary>
    /// Fills the new-folder name from a translated template and a stored value, and puts the
    /// default timestamp format into the combo as text. Checking the root-folder option then
    /// unchecks the other choices, and their CheckedChanged handlers disable the related inputs.
    /// </summary>
    protected void ApplyDefaultPlacement()
    {
        this.newFolderNameTextBox.Text = string.Format(Localizer.Translate("Text_BookmarksPlaceDefaultFolderName"), LicenseStore.GetStoredValue());
        this.timestampFormatComboBox.Text = StringLookup.GetString(-1911965882);
        this.rootFolderRadioButton.Checked = true;
    }

    /// <summary>
    /// Keeps sort-all and the per-type sorts exclusive. While either subset box is ticked, sort-all
    /// is unticked and disabled. Once both subset boxes are clear, sort-all is enabled again but
    /// left unticked. The bookmarks box runs an identical lambda, and sort-all's own handler is the
    /// mirror image.
    /// </summary>
    private void OnSortSubsetCheckedChanged(object sender, EventArgs args)
    {
        if (this.sortBookmarksCheckBox.Checked || this.sortFoldersCheckBox.Checked)
        {
            // Unticking sort-all fires its handler, which re-enables both subset boxes. That is
            // why the ticked subset box stays usable.
            this.sortAllCheckBox.Checked = false;
            this.sortAllCheckBox.Enabled = false;
        }
        else
        {
            this.sortAllCheckBox.Enabled = true;
        }
    }

    /// <summary>
    /// Clearing the subset boxes fires OnSortSubsetCheckedChanged whenever either was ticked, which
    /// re-enables sort-all before it is set to unticked.
    /// </summary>
    protected void ResetSortDefaults()
    {
        this.sortTypeNoneRadioButton.Checked = true;
        this.sortAllCheckBox.Checked = false;
        this.sortAllComboBox.SelectedIndex = 0;
        this.sortAllReversedCheckBox.Checked = false;
        this.sortFoldersCheckBox.Checked = false;
        this.sortFoldersComboBox.SelectedIndex = 0;
        this.sortFoldersReversedCheckBox.Checked = false;
        this.sortBookmarksCheckBox.Checked = false;
        this.sortBookmarksComboBox.SelectedIndex = 0;
        this.sortBookmarksReversedCheckBox.Checked = false;
    }

    /// <summary>
    /// The backup box's CheckedChanged handler runs only when its value actually changes. So the
    /// Enabled state of the only-if-changed box is set directly here to match the ticked backup
    /// box.
    /// </summary>
    protected void ResetOptionDefaults()
    {
        this.createCheckBox.Checked = true;
        this.overwriteCheckBox.Checked = false;
        this.backupOnlyIfChangedCheckBox.Checked = true;
        this.backupCheckBox.Checked = true;
        this.backupOnlyIfChangedCheckBox.Enabled = this.backupCheckBox.Checked;
        this.backupPathPicker.SetPath(string.Empty);
    }

    /// <summary>
    /// Lets filterStack create a blank FilterRowControl each time the user adds a row.
    /// </summary>
    private void InitializeFilterSource()
    {
        this.filterStack.ControlSource = new ControlStack.ControlFactory(this.CreateFilterRow);
    }

    /// <summary>
    /// Anchored left and right so each new row stretches with the stack's width.
    /// </summary>
    private Control CreateFilterRow()
    {
        FilterRowControl row = new FilterRowControl();
        row.Anchor = AnchorStyles.Left | AnchorStyles.Right;
        return row;
    }

    /// <summary>
    /// Rows loaded by LoadFromPlace are dropped as well, so the filter list starts empty.
    /// </summary>
    protected void ResetFilters()
    {
        this.filterStack.ClearRows();
    }

    /// <summary>
    /// Resets the empty-folder option together with the duplicate choice, because both sit on the
    /// maintenance tab.
    /// </summary>
    protected void ResetDuplicateDefaults()
    {
        this.noDuplicateRemovalRadioButton.Checked = true;
        this.removeEmptyFoldersCheckBox.Checked = false;
    }

    protected void ResetValidationDefaults()
    {
        this.validateLinksCheckBox.Checked = false;
    }

    protected void ResetExtraOptions()
    {
        this.optionsTextBox.Text = string.Empty;
    }

    /// <summary>
    /// When PlatformChecks.HasRuntimeType() is true, the provider box gets a minimum width of 580
    /// pixels. The login group is also expanded and has its expand button removed.
    /// </summary>
    private void ApplyPlatformLayout()
    {
        if (PlatformChecks.HasRuntimeType())
        {
            this.providerGroupBox.MinimumSize = new Size(580, 0);
            this.loginGroupBox.SetHasExpandButton(false);
            this.loginGroupBox.SetIsCollapsed(false);
        }
    }

    /// <summary>
    /// Disposes the components container, which owns the handler context menu, before the base
    /// control disposes its child controls.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
        if (disposing && (this.components != null))
        {
            this.components.Dispose();
        }

        base.Dispose(disposing);
    }

    /// <summary>
    /// Builds eight tab pages: advanced, placement, output, sorting, filtering, maintenance,
    /// validation and options. It also wires the events that keep dependent controls in step.
    /// Handler selection runs ApplyHandler, the placement choices enable their own inputs, backup
    /// gates the only-if-changed box, and sort-all and the subset boxes exclude each other. Layout
    /// is suspended on every container while properties are set and resumed at the end.
    /// </summary>
    private void InitializeComponent()
    {
        this.components = new Container();
        ComponentResourceManager resources = new ComponentResourceManager(typeof(BookmarksPlaceEditor));
        this.mainTabControl = new TabControl();
        this.advancedTabPage = new TabPage();
        this.advancedLayoutPanel = new TableLayoutPanel();
        this.providerGroupBox = new SuppressiblePaintControl();
        this.providerLayoutPanel = new DoubleBufferedTablePanel();
        this.providerButton = new DropDownButton();
        this.pathGroupBox = new SuppressiblePaintControl();
        this.pathLayoutPanel = new DoubleBufferedTablePanel();
        this.loginGroupBox = new SuppressiblePaintControl();
        this.loginLayoutPanel = new DoubleBufferedTablePanel();
        this.passwordLabel = new Label();
        this.passwordTextBox = new TextBox();
        this.usernameLabel = new Label();
        this.usernameTextBox = new TextBox();
        this.fileLabel = new Label();
        this.filePicker = new FilePickerControl();
        this.placementTabPage = new TabPage();
        this.placementTabLayoutPanel = new TableLayoutPanel();
        this.placementGroupBox = new SuppressiblePaintControl();
        this.placementLayoutPanel = new DoubleBufferedTablePanel();
        this.newFolderNameTextBox = new TextBox();
        this.rootFolderRadioButton = new RadioButton();
        this.specifiedFolderRadioButton = new RadioButton();
        this.specifiedFolderTextBox = new TextBox();
        this.timestampCheckBox = new CheckBox();
        this.newFolderRadioButton = new RadioButton();
        this.timestampFormatComboBox = new ComboBox();
        this.createNamedFolderCheckBox = new CheckBox();
        this.outputTabPage = new TabPage();
        this.outputTabLayoutPanel = new TableLayoutPanel();
        this.outputGroupBox = new SuppressiblePaintControl();
        this.outputLayoutPanel = new DoubleBufferedTablePanel();
        this.createCheckBox = new CheckBox();
        this.overwriteCheckBox = new CheckBox();
        this.backupGroupBox = new SuppressiblePaintControl();
        this.backupLayoutPanel = new DoubleBufferedTablePanel();
        this.backupPathLabel = new Label();
        this.backupPathPicker = new FilePickerControl();
        this.backupOptionsLayoutPanel = new DoubleBufferedTablePanel();
        this.backupCheckBox = new CheckBox();
        this.backupOnlyIfChangedCheckBox = new CheckBox();
        this.sortingTabPage = new TabPage();
        this.sortingLayoutPanel = new DoubleBufferedTablePanel();
        this.sortTypesGroupBox = new GroupBox();
        this.sortTypesLayoutPanel = new DoubleBufferedTablePanel();
        this.sortTypeNoneRadioButton = new RadioButton();
        this.sortTypeBookmarksFirstRadioButton = new RadioButton();
        this.sortTypeFoldersFirstRadioButton = new RadioButton();
        this.sortItemsGroupBox = new GroupBox();
        this.sortItemsLayoutPanel = new DoubleBufferedTablePanel();
        this.sortBookmarksComboBox = new ComboBox();
        this.sortBookmarksCheckBox = new CheckBox();
        this.sortFoldersCheckBox = new CheckBox();
        this.sortFoldersReversedCheckBox = new CheckBox();
        this.sortBookmarksReversedCheckBox = new CheckBox();
        this.sortFoldersComboBox = new ComboBox();
        this.sortAllCheckBox = new CheckBox();
        this.sortAllComboBox = new ComboBox();
        this.sortAllReversedCheckBox = new CheckBox();
        this.filteringTabPage = new TabPage();
        this.filterStack = new ControlStack();
        this.maintenanceTabPage = new TabPage();
        this.maintenanceLayoutPanel = new DoubleBufferedTablePanel();
        this.duplicateGroupBox = new GroupBox();
        this.duplicateLayoutPanel = new DoubleBufferedTablePanel();
        this.noDuplicateRemovalRadioButton = new RadioButton();
        this.removeDuplicatesPerFolderRadioButton = new RadioButton();
        this.removeAllDuplicatesRadioButton = new RadioButton();
        this.emptyFolderGroupBox = new GroupBox();
        this.emptyFolderLayoutPanel = new DoubleBufferedTablePanel();
        this.removeEmptyFoldersCheckBox = new CheckBox();
        this.validationTabPage = new TabPage();
        this.validationTabLayoutPanel = new DoubleBufferedTablePanel();
        this.validationGroupBox = new GroupBox();
        this.validationLayoutPanel = new DoubleBufferedTablePanel();
        this.validateLinksCheckBox = new CheckBox();
        this.optionsTabPage = new TabPage();
        this.optionsTextBox = new TextBox();
        this.handlerContextMenuStrip = new ContextMenuStrip(this.components);
        this.spareLayoutPanel = new TableLayoutPanel();
        this.spareProviderGroupBox = new SuppressiblePaintControl();
        this.spareProviderLayoutPanel = new DoubleBufferedTablePanel();
        this.spareProviderButton = new DropDownButton();
        this.sparePathGroupBox = new SuppressiblePaintControl();
        this.sparePathLayoutPanel = new DoubleBufferedTablePanel();
        this.sparePathLabel = new Label();
        this.sparePathPicker = new FilePickerControl();
        this.spareMaintenanceLayoutPanel = new DoubleBufferedTablePanel();
        this.spareDuplicateGroupBox = new GroupBox();
        this.spareDuplicateLayoutPanel = new DoubleBufferedTablePanel();
        this.spareNoDuplicateRemovalRadioButton = new RadioButton();
        this.spareRemovePerFolderRadioButton = new RadioButton();
        this.spareRemoveAllRadioButton = new RadioButton();
        this.spareEmptyFolderGroupBox = new GroupBox();
        this.spareEmptyFolderLayoutPanel = new DoubleBufferedTablePanel();
        this.spareRemoveEmptyFoldersCheckBox = new CheckBox();
        this.mainTabControl.SuspendLayout();
        this.advancedTabPage.SuspendLayout();
        this.advancedLayoutPanel.SuspendLayout();
        this.providerGroupBox.SuspendLayout();
        this.providerLayoutPanel.SuspendLayout();
        this.pathGroupBox.SuspendLayout();
        this.pathLayoutPanel.SuspendLayout();
        this.loginGroupBox.SuspendLayout();
        this.loginLayoutPanel.SuspendLayout();
        this.placementTabPage.SuspendLayout();
        this.placementTabLayoutPanel.SuspendLayout();
        this.placementGroupBox.SuspendLayout();
        this.placementLayoutPanel.SuspendLayout();
        this.outputTabPage.SuspendLayout();
        this.outputTabLayoutPanel.SuspendLayout();
        this.outputGroupBox.SuspendLayout();
        this.outputLayoutPanel.SuspendLayout();
        this.backupGroupBox.SuspendLayout();
        this.backupLayoutPanel.SuspendLayout();
        this.backupOptionsLayoutPanel.SuspendLayout();
        this.sortingTabPage.SuspendLayout();
        this.sortingLayoutPanel.SuspendLayout();
        this.sortTypesGroupBox.SuspendLayout();
        this.sortTypesLayoutPanel.SuspendLayout();
        this.sortItemsGroupBox.SuspendLayout();
        this.sortItemsLayoutPanel.SuspendLayout();
        this.filteringTabPage.SuspendLayout();
        this.maintenanceTabPage.SuspendLayout();
        this.maintenanceLayoutPanel.SuspendLayout();
        this.duplicateGroupBox.SuspendLayout();
        this.duplicateLayoutPanel.SuspendLayout();
        this.emptyFolderGroupBox.SuspendLayout();
        this.emptyFolderLayoutPanel.SuspendLayout();
        this.validationTabPage.SuspendLayout();
        this.validationTabLayoutPanel.SuspendLayout();
        this.validationGroupBox.SuspendLayout();
        this.validationLayoutPanel.SuspendLayout();
        this.optionsTabPage.SuspendLayout();
        this.spareLayoutPanel.SuspendLayout();
        this.spareProviderGroupBox.SuspendLayout();
        this.spareProviderLayoutPanel.SuspendLayout();
        this.sparePathGroupBox.SuspendLayout();
        this.sparePathLayoutPanel.SuspendLayout();
        this.spareMaintenanceLayoutPanel.SuspendLayout();
        this.spareDuplicateGroupBox.SuspendLayout();
        this.spareDuplicateLayoutPanel.SuspendLayout();
        this.spareEmptyFolderGroupBox.SuspendLayout();
        this.spareEmptyFolderLayoutPanel.SuspendLayout();
        base.SuspendLayout();
        this.mainTabControl.Controls.Add(this.advancedTabPage);
        this.mainTabControl.Controls.Add(this.placementTabPage);
        this.mainTabControl.Controls.Add(this.outputTabPage);
        this.mainTabControl.Controls.Add(this.sortingTabPage);
        this.mainTabControl.Controls.Add(this.filteringTabPage);
        this.mainTabControl.Controls.Add(this.maintenanceTabPage);
        this.mainTabControl.Controls.Add(this.validationTabPage);
        this.mainTabControl.Controls.Add(this.optionsTabPage);
        this.mainTabControl.Dock = DockStyle.Fill;
        this.mainTabControl.Location = new Point(0, 0);
        this.mainTabControl.Name = "cabinetMainTabControl";
        this.mainTabControl.SelectedIndex = 0;
        this.mainTabControl.Size = new Size(550, 260);
        this.mainTabControl.TabIndex = 0;
        this.advancedTabPage.Controls.Add(this.advancedLayoutPanel);
        this.advancedTabPage.Location = new Point(4, 0x16);
        this.advancedTabPage.Name = "cabinetAdvancedTabPage";
        this.advancedTabPage.Padding = new Padding(3);
        this.advancedTabPage.Size = new Size(542, 234);
        this.advancedTabPage.TabIndex = 0;
        this.advancedTabPage.Text = "Advanced";
        this.advancedLayoutPanel.AutoSize = true;
        this.advancedLayoutPanel.AutoSizeMode = AutoSizeMode.GrowAndShrink;
        this.advancedLayoutPanel.ColumnCount = 1;
        this.advancedLayoutPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100f));
        this.advancedLayoutPanel.Controls.Add(this.providerGroupBox, 0, 0);
        this.advancedLayoutPanel.Controls.Add(this.pathGroupBox, 0, 1);
        this.advancedLayoutPanel.Dock = DockStyle.Top;
        this.advancedLayoutPanel.Location = new Point(3, 3);
        this.advancedLayoutPanel.Name = "cabinetMainLayoutPanel";
        this.advancedLayoutPanel.RowCount = 2;
        this.advancedLayoutPanel.RowStyles.Add(new RowStyle());
        this.advancedLayoutPanel.RowStyles.Add(new RowStyle());
        this.advancedLayoutPanel.RowStyles.Add(new RowStyle(SizeType.Absolute, 20f));
        this.advancedLayoutPanel.Size = new Size(536, 159);
        this.advancedLayoutPanel.TabIndex = 1;
        this.providerGroupBox.AutoSize = true;
        this.providerGroupBox.AutoSizeMode = AutoSizeMode.GrowAndShrink;
        this.providerGroupBox.SetExpandedHeight(default(int?));
        this.providerGroupBox.Controls.Add(this.providerLayoutPanel);
        this.providerGroupBox.Dock = DockStyle.Top;
        this.providerGroupBox.SetEnabledTextColor(Color.Black);
        this.providerGroupBox.SetDisabledTextColor(Color.Black);
        this.providerGroupBox.Location = new Point(3, 3);
        this.providerGroupBox.Name = "cabinetProviderGroupBox";
        this.providerGroupBox.Padding = new Padding(8);
        this.providerGroupBox.SetHasExpandButton(false);
        this.providerGroupBox.Size = new Size(0x212, 0x41);
        this.providerGroupBox.TabIndex = 0;
        this.providerGroupBox.TabStop = false;
        this.providerGroupBox.Text = "Provider";
        this.providerLayoutPanel.AutoSize = true;
        this.providerLayoutPanel.AutoSizeMode = AutoSizeMode.GrowAndShrink;
        this.providerLayoutPanel.ColumnCount = 1;
        this.providerLayoutPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50f));
        this.providerLayoutPanel.Controls.Add(this.providerButton, 0, 0);
        this.providerLayoutPanel.Dock = DockStyle.Top;
        this.providerLayoutPanel.Location = new Point(8, 0x15);
        this.providerLayoutPanel.Name = "cabinetProviderLayoutPanel";
        this.providerLayoutPanel.RowCount = 1;
        this.providerLayoutPanel.RowStyles.Add(new RowStyle(SizeType.Percent, 50f));
        this.providerLayoutPanel.Size = new Size(0x202, 0x24);
        this.providerLayoutPanel.TabIndex = 0;
        this.providerButton.Anchor = AnchorStyles.Left;
        this.providerButton.ImageAlign = ContentAlignment.MiddleLeft;
        this.providerButton.Location = new Point(0x16, 3);
        this.providerButton.Margin = new Padding(0x16, 3, 3, 3);
        this.providerButton.SetDropDownMenu(null);
        this.providerButton.Name = "cabinetProviderSplitButton";
        this.providerButton.Padding = new Padding(3);
        this.providerButton.SetSelectedItem(null);
        this.providerButton.Size = new Size(140, 30);
        this.providerButton.TabIndex = 0;
        this.providerButton.TextAlign = ContentAlignment.MiddleLeft;
        this.providerButton.TextImageRelation = TextImageRelation.ImageBeforeText;
        this.providerButton.UseVisualStyleBackColor = true;
        this.providerButton.AddSelectedItemChanged(delegate (object sender, EventArgs args) {
            this.ApplyHandler(this.providerButton.GetSelectedItem());
        });
        this.pathGroupBox.AutoSize = true;
        this.pathGroupBox.AutoSizeMode = AutoSizeMode.GrowAndShrink;
        this.pathGroupBox.SetExpandedHeight(default(int?));
        this.pathGroupBox.Controls.Add(this.pathLayoutPanel);
        this.pathGroupBox.Dock = DockStyle.Top;
        this.pathGroupBox.SetEnabledTextColor(Color.Black);
        this.pathGroupBox.SetDisabledTextColor(Color.Black);
        this.pathGroupBox.Location = new Point(3, 0x4f);
        this.pathGroupBox.Margin = new Padding(3, 8, 3, 3);
        this.pathGroupBox.Name = "cabinetPathGroupBox";
        this.pathGroupBox.Padding = new Padding(8);
        this.pathGroupBox.SetHasExpandButton(false);
        this.pathGroupBox.Size = new Size(0x212, 0x4d);
        this.pathGroupBox.TabIndex = 4;
        this.pathGroupBox.TabStop = false;
        this.pathGroupBox.Text = "Path";
        this.pathLayoutPanel.AutoSize = true;
        this.pathLayoutPanel.AutoSizeMode = AutoSizeMode.GrowAndShrink;
        this.pathLayoutPanel.ColumnCount = 2;
        this.pathLayoutPanel.ColumnStyles.Add(new ColumnStyle());
        this.pathLayoutPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100f));
        this.pathLayoutPanel.Controls.Add(this.loginGroupBox, 0, 1);
        this.pathLayoutPanel.Controls.Add(this.fileLabel, 0, 0);
        this.pathLayoutPanel.Controls.Add(this.filePicker, 1, 0);
        this.pathLayoutPanel.Dock = DockStyle.Top;
        this.pathLayoutPanel.Location = new Point(8, 0x15);
        this.pathLayoutPanel.Name = "cabinetPathLayoutPanel";
        this.pathLayoutPanel.RowCount = 2;
        this.pathLayoutPanel.RowStyles.Add(new RowStyle());
        this.pathLayoutPanel.RowStyles.Add(new RowStyle());
        this.pathLayoutPanel.Size = new Size(0x202, 0x30);
        this.pathLayoutPanel.TabIndex = 0;
        this.loginGroupBox.AutoSizeMode = AutoSizeMode.GrowAndShrink;
        this.loginGroupBox.SetExpandedHeight(default(int?));
        this.pathLayoutPanel.SetColumnSpan(this.loginGroupBox, 2);
        this.loginGroupBox.Controls.Add(this.loginLayoutPanel);
        this.loginGroupBox.Dock = DockStyle.Top;
        this.loginGroupBox.SetEnabledTextColor(Color.Black);
        this.loginGroupBox.SetDisabledTextColor(Color.Black);
        this.loginGroupBox.SetIsCollapsed(true);
        this.loginGroupBox.Location = new Point(0x16, 0x20);
        this.loginGroupBox.Margin = new Padding(0x16, 3, 3, 3);
        this.loginGroupBox.Name = "cabinetLoginDetailsGroupBox";
        this.loginGroupBox.Padding = new Padding(8);
        this.loginGroupBox.Size = new Size(0x1e9, 13);
        this.loginGroupBox.TabIndex = 1;
        this.loginGroupBox.TabStop = false;
        this.loginGroupBox.Text = "Login details";
        this.loginLayoutPanel.AutoSize = true;
        this.loginLayoutPanel.AutoSizeMode = AutoSizeMode.GrowAndShrink;
        this.loginLayoutPanel.ColumnCount = 2;
        this.loginLayoutPanel.ColumnStyles.Add(new ColumnStyle());
        this.loginLayoutPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100f));
        this.loginLayoutPanel.Controls.Add(this.passwordLabel, 0, 1);
        this.loginLayoutPanel.Controls.Add(this.passwordTextBox, 1, 1);
        this.loginLayoutPanel.Controls.Add(this.usernameLabel, 0, 0);
        this.loginLayoutPanel.Controls.Add(this.usernameTextBox, 1, 0);
        this.loginLayoutPanel.Dock = DockStyle.Top;
        this.loginLayoutPanel.Location = new Point(8, 0x15);
        this.loginLayoutPanel.Name = "cabinetLoginDetailsLayoutPanel";
        this.loginLayoutPanel.RowCount = 2;
        this.loginLayoutPanel.RowStyles.Add(new RowStyle());
        this.loginLayoutPanel.RowStyles.Add(new RowStyle());
        this.loginLayoutPanel.Size = new Size(0x1d9, 0x34);
        this.loginLayoutPanel.TabIndex = 0;
        this.passwordLabel.Anchor = AnchorStyles.Left;
        this.passwordLabel.AutoSize = true;
        this.passwordLabel.Location = new Point(0x16, 6);
        this.passwordLabel.Margin = new Padding(0x16, 0, 3, 0);
        this.passwordLabel.Name = "cabinetPasswordLabel";
        this.passwordLabel.Size = new Size(0x3a, 13);
        this.passwordLabel.TabIndex = 2;
        this.passwordLabel.Text = "Password:";
        this.passwordTextBox.Anchor = AnchorStyles.Left | AnchorStyles.Right;
        this.passwordTextBox.Location = new Point(0x56, 0x1d);
        this.passwordTextBox.Name = "cabinetPasswordTextBox";
        this.passwordTextBox.Size = new Size(0x180, 20);
        this.passwordTextBox.TabIndex = 1;
        this.passwordTextBox.UseSystemPasswordChar = true;
        this.usernameLabel.Anchor = AnchorStyles.Left;
        this.usernameLabel.AutoSize = true;
        this.usernameLabel.Location = new Point(0x16, 0x20);
        this.usernameLabel.Margin = new Padding(0x16, 0, 3, 0);
        this.usernameLabel.Name = "cabinetUsernameLabel";
        this.usernameLabel.Size = new Size(0x38, 13);
        this.usernameLabel.TabIndex = 3;
        this.usernameLabel.Text = "Username:";
        this.usernameTextBox.Anchor = AnchorStyles.Left | AnchorStyles.Right;
        this.usernameTextBox.Location = new Point(0x56, 3);
        this.usernameTextBox.Name = "cabinetUsernameTextBox";
        this.usernameTextBox.Size = new Size(0x180, 20);
        this.usernameTextBox.TabIndex = 0;
        this.fileLabel.Anchor = AnchorStyles.Left;
        this.fileLabel.AutoSize = true;
        this.fileLabel.Location = new Point(0x16, 8);
        this.fileLabel.Margin = new Padding(0x16, 0, 3, 0);
        this.fileLabel.Name = "cabinetFileLabel";
        this.fileLabel.Size = new Size(0x20, 13);
        this.fileLabel.TabIndex = 6;
        this.fileLabel.Text = "File:";
        this.filePicker.AllowDrop = true;
        this.filePicker.Anchor = AnchorStyles.Left | AnchorStyles.Right;
        this.filePicker.AutoSizeMode = AutoSizeMode.GrowAndShrink;
        this.filePicker.SetButtonImage(((Image) resources.GetObject("cabinetFileBrowsePicker.InitialImage")));
        this.filePicker.Location = new Point(60, 3);
        this.filePicker.Name = "cabinetFileBrowsePicker";
        this.filePicker.SetOverwritePrompt(false);
        this.filePicker.Size = new Size(0x1c3, 0x17);
        this.filePicker.TabIndex = 0;
        this.filePicker.SetValidateNames(false);
        this.placementTabPage.Controls.Add(this.placementTabLayoutPanel);
        this.placementTabPage.Location = new Point(4, 0x16);
        this.placementTabPage.Name = "cabinetPlacementTabPage";
        this.placementTabPage.Padding = new Padding(3);
        this.placementTabPage.Size = new Size(542, 234);
        this.placementTabPage.TabIndex = 2;
        this.placementTabPage.Text = "Placement";
        this.placementTabLayoutPanel.AutoSize = true;
        this.placementTabLayoutPanel.AutoSizeMode = AutoSizeMode.GrowAndShrink;
        this.placementTabLayoutPanel.ColumnCount = 1;
        this.placementTabLayoutPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100f));
        this.placementTabLayoutPanel.Controls.Add(this.placementGroupBox, 0, 0);
        this.placementTabLayoutPanel.Dock = DockStyle.Fill;
        this.placementTabLayoutPanel.Location = new Point(3, 3);
        this.placementTabLayoutPanel.Name = "cabinetPlacementLayoutPanel";
        this.placementTabLayoutPanel.RowCount = 1;
        this.placementTabLayoutPanel.RowStyles.Add(new RowStyle());
        this.placementTabLayoutPanel.RowStyles.Add(new RowStyle(SizeType.Absolute, 228f));
        this.placementTabLayoutPanel.RowStyles.Add(new RowStyle(SizeType.Absolute, 228f));
        this.placementTabLayoutPanel.RowStyles.Add(new RowStyle(SizeType.Absolute, 228f));
        this.placementTabLayoutPanel.RowStyles.Add(new RowStyle(SizeType.Absolute, 228f));
        this.placementTabLayoutPanel.Size = new Size(536, 228);
        this.placementTabLayoutPanel.TabIndex = 1;
        this.placementGroupBox.AutoSize = true;
        this.placementGroupBox.AutoSizeMode = AutoSizeMode.GrowAndShrink;
        this.placementGroupBox.SetExpandedHeight(default(int?));
        this.placementGroupBox.Controls.Add(this.placementLayoutPanel);
        this.placementGroupBox.Dock = DockStyle.Top;
        this.placementGroupBox.SetEnabledTextColor(Color.Black);
        this.placementGroupBox.SetDisabledTextColor(Color.Black);
        this.placementGroupBox.Location = new Point(3, 3);
        this.placementGroupBox.Name = "cabinetPlacementGroupBox";
        this.placementGroupBox.Padding = new Padding(8);
        this.placementGroupBox.SetHasExpandButton(false);
        this.placementGroupBox.Size = new Size(0x212, 0x9e);
        this.placementGroupBox.TabIndex = 5;
        this.placementGroupBox.TabStop = false;
        this.placementGroupBox.Text = "Placement";
        this.placementLayoutPanel.AutoSize = true;
        this.placementLayoutPanel.AutoSizeMode = AutoSizeMode.GrowAndShrink;
        this.placementLayoutPanel.ColumnCount = 2;
        this.placementLayoutPanel.ColumnStyles.Add(new ColumnStyle());
        this.placementLayoutPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100f));
        this.placementLayoutPanel.Controls.Add(this.newFolderNameTextBox, 1, 3);
        this.placementLayoutPanel.Controls.Add(this.rootFolderRadioButton, 0, 0);
        this.placementLayoutPanel.Controls.Add(this.specifiedFolderRadioButton, 0, 1);
        this.placementLayoutPanel.Controls.Add(this.specifiedFolderTextBox, 1, 1);
        this.placementLayoutPanel.Controls.Add(this.timestampCheckBox, 0, 4);
        this.placementLayoutPanel.Controls.Add(this.newFolderRadioButton, 0, 3);
        this.placementLayoutPanel.Controls.Add(this.timestampFormatComboBox, 1, 4);
        this.placementLayoutPanel.Controls.Add(this.createNamedFolderCheckBox, 0, 2);
        this.placementLayoutPanel.Dock = DockStyle.Top;
        this.placementLayoutPanel.Location = new Point(8, 0x15);
        this.placementLayoutPanel.Name = "cabinetPlacementLayoutPanel";
        this.placementLayoutPanel.RowCount = 6;
        this.placementLayoutPanel.RowStyles.Add(new RowStyle());
        this.placementLayoutPanel.RowStyles.Add(new RowStyle());
        this.placementLayoutPanel.RowStyles.Add(new RowStyle());
        this.placementLayoutPanel.RowStyles.Add(new RowStyle());
        this.placementLayoutPanel.RowStyles.Add(new RowStyle());
        this.placementLayoutPanel.RowStyles.Add(new RowStyle());
        this.placementLayoutPanel.Size = new Size(0x202, 0x81);
        this.placementLayoutPanel.TabIndex = 0;
        this.newFolderNameTextBox.Dock = DockStyle.Fill;
        this.newFolderNameTextBox.Enabled = false;
        this.newFolderNameTextBox.Location = new Point(0xa6, 0x4f);
        this.newFolderNameTextBox.Name = "cabinetPlacementNewFolderNameTextBox";
        this.newFolderNameTextBox.Size = new Size(0x159, 20);
        this.newFolderNameTextBox.TabIndex = 4;
        this.rootFolderRadioButton.AutoSize = true;
        this.rootFolderRadioButton.Location = new Point(0x16, 3);
        this.rootFolderRadioButton.Margin = new Padding(0x16, 3, 3, 3);
        this.rootFolderRadioButton.Name = "cabinetPlacementRootRadioButton";
        this.rootFolderRadioButton.Size = new Size(80, 0x11);
        this.rootFolderRadioButton.TabIndex = 0;
        this.rootFolderRadioButton.TabStop = true;
        this.rootFolderRadioButton.Text = "In root";
        this.rootFolderRadioButton.UseVisualStyleBackColor = true;
        this.specifiedFolderRadioButton.AutoSize = true;
        this.specifiedFolderRadioButton.Location = new Point(0x16, 0x1a);
        this.specifiedFolderRadioButton.Margin = new Padding(0x16, 3, 3, 3);
        this.specifiedFolderRadioButton.Name = "cabinetPlacementSpecificFolderRadioButton";
        this.specifiedFolderRadioButton.Size = new Size(0x60, 0x11);
        this.specifiedFolderRadioButton.TabIndex = 1;
        this.specifiedFolderRadioButton.TabStop = true;
        this.specifiedFolderRadioButton.Text = "In specified folder:";
        this.specifiedFolderRadioButton.UseVisualStyleBackColor = true;
        this.specifiedFolderRadioButton.CheckedChanged += new EventHandler(this.OnSpecifiedFolderCheckedChanged);
        this.specifiedFolderTextBox.Anchor = AnchorStyles.Left | AnchorStyles.Right;
        this.specifiedFolderTextBox.Enabled = false;
        this.specifiedFolderTextBox.Location = new Point(0xa6, 0x1a);
        this.specifiedFolderTextBox.Name = "cabinetPlacementSpecificFolderSpecificFolderTextBox";
        this.specifiedFolderTextBox.Size = new Size(0x159, 20);
        this.specifiedFolderTextBox.TabIndex = 2;
        this.timestampCheckBox.AutoSize = true;
        this.timestampCheckBox.Checked = true;
        this.timestampCheckBox.CheckState = CheckState.Checked;
        this.timestampCheckBox.Enabled = false;
        this.timestampCheckBox.Location = new Point(0x2c, 0x69);
        this.timestampCheckBox.Margin = new Padding(0x2c, 3, 3, 3);
        this.timestampCheckBox.MinimumSize = new Size(0, 0x15);
        this.timestampCheckBox.Name = "cabinetPlacementNewFolderTimestampCheckBoxCheckBox";
        this.timestampCheckBox.Size = new Size(0x74, 0x15);
        this.timestampCheckBox.TabIndex = 5;
        this.timestampCheckBox.Text = "Timestamp:";
        this.timestampCheckBox.UseVisualStyleBackColor = true;
        this.timestampCheckBox.CheckedChanged += new EventHandler(this.OnTimestampCheckedChanged);
        this.timestampCheckBox.EnabledChanged += delegate (object sender, EventArgs args) {
            this.timestampFormatComboBox.Enabled = this.timestampCheckBox.Enabled && this.timestampCheckBox.Checked;
        };
        this.newFolderRadioButton.AutoSize = true;
        this.newFolderRadioButton.Location = new Point(0x16, 0x4f);
        this.newFolderRadioButton.Margin = new Padding(0x16, 3, 3, 3);
        this.newFolderRadioButton.Name = "cabinetPlacementNewFolderRadioButton";
        this.newFolderRadioButton.Size = new Size(0x52, 0x11);
        this.newFolderRadioButton.TabIndex = 3;
        this.newFolderRadioButton.TabStop = true;
        this.newFolderRadioButton.Text = "In folder:";
        this.newFolderRadioButton.UseVisualStyleBackColor = true;
        this.newFolderRadioButton.CheckedChanged += new EventHandler(this.OnNewFolderCheckedChanged);
        this.timestampFormatComboBox.Anchor = AnchorStyles.Left | AnchorStyles.Right;
        this.timestampFormatComboBox.Enabled = false;
        this.timestampFormatComboBox.FormattingEnabled = true;
        this.timestampFormatComboBox.Location = new Point(0xa6, 0x69);
        this.timestampFormatComboBox.Name = "cabinetPlacementNewFolderTimestampFormatComboBoxComboBox";
        this.timestampFormatComboBox.Size = new Size(0x159, 0x15);
        this.timestampFormatComboBox.TabIndex = 6;
        this.createNamedFolderCheckBox.AutoSize = true;
        this.createNamedFolderCheckBox.Enabled = false;
        this.createNamedFolderCheckBox.Location = new Point(0x2c, 0x34);
        this.createNamedFolderCheckBox.Margin = new Padding(0x2c, 3, 3, 3);
        this.createNamedFolderCheckBox.MinimumSize = new Size(0, 0x15);
        this.createNamedFolderCheckBox.Name = "cabinetSpecificFolderCreateFolderCheckBox";
        this.createNamedFolderCheckBox.Size = new Size(0x39, 0x15);
        this.createNamedFolderCheckBox.TabIndex = 7;
        this.createNamedFolderCheckBox.Text = "Create";
        this.createNamedFolderCheckBox.UseVisualStyleBackColor = true;
        this.outputTabPage.Controls.Add(this.outputTabLayoutPanel);
        this.outputTabPage.Location = new Point(4, 0x16);
        this.outputTabPage.Name = "cabinetOutputTabPage";
        this.outputTabPage.Padding = new Padding(3);
        this.outputTabPage.Size = new Size(542, 234);
        this.outputTabPage.TabIndex = 3;
        this.outputTabPage.Text = "Output";
        this.outputTabLayoutPanel.AutoSize = true;
        this.outputTabLayoutPanel.AutoSizeMode = AutoSizeMode.GrowAndShrink;
        this.outputTabLayoutPanel.ColumnCount = 1;
        this.outputTabLayoutPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100f));
        this.outputTabLayoutPanel.Controls.Add(this.outputGroupBox, 0, 0);
        this.outputTabLayoutPanel.Controls.Add(this.backupGroupBox, 0, 1);
        this.outputTabLayoutPanel.Dock = DockStyle.Top;
        this.outputTabLayoutPanel.Location = new Point(3, 3);
        this.outputTabLayoutPanel.Name = "cabinetOutputLayoutPanel";
        this.outputTabLayoutPanel.RowCount = 2;
        this.outputTabLayoutPanel.RowStyles.Add(new RowStyle());
        this.outputTabLayoutPanel.RowStyles.Add(new RowStyle());
        this.outputTabLayoutPanel.RowStyles.Add(new RowStyle(SizeType.Absolute, 20f));
        this.outputTabLayoutPanel.Size = new Size(0x218, 0xad);
        this.outputTabLayoutPanel.TabIndex = 2;
        this.outputGroupBox.AutoSize = true;
        this.outputGroupBox.AutoSizeMode = AutoSizeMode.GrowAndShrink;
        this.outputGroupBox.SetExpandedHeight(default(int?));
        this.outputGroupBox.Controls.Add(this.outputLayoutPanel);
        this.outputGroupBox.Dock = DockStyle.Top;
        this.outputGroupBox.SetEnabledTextColor(Color.Black);
        this.outputGroupBox.SetDisabledTextColor(Color.Black);
        this.outputGroupBox.Location = new Point(3, 3);
        this.outputGroupBox.Name = "cabinetOutputGroupBox";
        this.outputGroupBox.Padding = new Padding(8);
        this.outputGroupBox.SetHasExpandButton(false);
        this.outputGroupBox.Size = new Size(0x212, 0x4b);
        this.outputGroupBox.TabIndex = 0;
        this.outputGroupBox.TabStop = false;
        this.outputGroupBox.Text = "Output";
        this.outputLayoutPanel.AutoSize = true;
        this.outputLayoutPanel.AutoSizeMode = AutoSizeMode.GrowAndShrink;
        this.outputLayoutPanel.ColumnCount = 1;
        this.outputLayoutPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100f));
        this.outputLayoutPanel.Controls.Add(this.createCheckBox, 0, 0);
        this.outputLayoutPanel.Controls.Add(this.overwriteCheckBox, 0, 1);
        this.outputLayoutPanel.Dock = DockStyle.Top;
        this.outputLayoutPanel.Location = new Point(8, 0x15);
        this.outputLayoutPanel.Name = "cabinetOutputLayoutPanel";
        this.outputLayoutPanel.RowCount = 2;
        this.outputLayoutPanel.RowStyles.Add(new RowStyle());
        this.outputLayoutPanel.RowStyles.Add(new RowStyle());
        this.outputLayoutPanel.Size = new Size(0x202, 46);
        this.outputLayoutPanel.TabIndex = 0;
        this.createCheckBox.AutoSize = true;
        this.createCheckBox.Location = new Point(0x16, 3);
        this.createCheckBox.Margin = new Padding(0x16, 3, 3, 3);
        this.createCheckBox.Name = "cabinetOutputCreateFileCheckBox";
        this.createCheckBox.Size = new Size(150, 0x11);
        this.createCheckBox.TabIndex = 0;
        this.createCheckBox.Text = "Create new file if needed";
        this.createCheckBox.UseVisualStyleBackColor = true;
        this.overwriteCheckBox.AutoSize = true;
        this.overwriteCheckBox.Location = new Point(0x16, 0x1a);
        this.overwriteCheckBox.Margin = new Padding(0x16, 3, 3, 3);
        this.overwriteCheckBox.Name = "cabinetOutputOverwriteCheckBox";
        this.overwriteCheckBox.Size = new Size(0x77, 0x11);
        this.overwriteCheckBox.TabIndex = 1;
        this.overwriteCheckBox.Text = "Overwrite file";
        this.overwriteCheckBox.UseVisualStyleBackColor = true;
        this.backupGroupBox.AutoSize = true;
        this.backupGroupBox.AutoSizeMode = AutoSizeMode.GrowAndShrink;
        this.backupGroupBox.SetExpandedHeight(default(int?));
        this.backupGroupBox.Controls.Add(this.backupLayoutPanel);
        this.backupGroupBox.Dock = DockStyle.Top;
        this.backupGroupBox.SetEnabledTextColor(Color.Black);
        this.backupGroupBox.SetDisabledTextColor(Color.Black);
        this.backupGroupBox.Location = new Point(3, 0x59);
        this.backupGroupBox.Margin = new Padding(3, 8, 3, 3);
        this.backupGroupBox.Name = "cabinetBackupGroupBox";
        this.backupGroupBox.Padding = new Padding(8);
        this.backupGroupBox.SetHasExpandButton(false);
        this.backupGroupBox.Size = new Size(0x212, 0x51);
        this.backupGroupBox.TabIndex = 4;
        this.backupGroupBox.TabStop = false;
        this.backupGroupBox.Text = "Backup";
        this.backupLayoutPanel.AutoSize = true;
        this.backupLayoutPanel.AutoSizeMode = AutoSizeMode.GrowAndShrink;
        this.backupLayoutPanel.ColumnCount = 2;
        this.backupLayoutPanel.ColumnStyles.Add(new ColumnStyle());
        this.backupLayoutPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100f));
        this.backupLayoutPanel.Controls.Add(this.backupPathLabel, 0, 1);
        this.backupLayoutPanel.Controls.Add(this.backupPathPicker, 1, 1);
        this.backupLayoutPanel.Controls.Add(this.backupOptionsLayoutPanel, 0, 0);
        this.backupLayoutPanel.Dock = DockStyle.Top;
        this.backupLayoutPanel.Location = new Point(8, 0x15);
        this.backupLayoutPanel.Name = "cabinetBackupLayoutPanel";
        this.backupLayoutPanel.RowCount = 2;
        this.backupLayoutPanel.RowStyles.Add(new RowStyle());
        this.backupLayoutPanel.RowStyles.Add(new RowStyle());
        this.backupLayoutPanel.RowStyles.Add(new RowStyle(SizeType.Absolute, 20f));
        this.backupLayoutPanel.RowStyles.Add(new RowStyle(SizeType.Absolute, 20f));
        this.backupLayoutPanel.Size = new Size(0x202, 52);
        this.backupLayoutPanel.TabIndex = 0;
        this.backupPathLabel.Anchor = AnchorStyles.Left;
        this.backupPathLabel.AutoSize = true;
        this.backupPathLabel.Location = new Point(0x16, 0x1f);
        this.backupPathLabel.Margin = new Padding(0x16, 0, 3, 0);
        this.backupPathLabel.Name = "cabinetPathLabel";
        this.backupPathLabel.Size = new Size(0x20, 13);
        this.backupPathLabel.TabIndex = 6;
        this.backupPathLabel.Text = "File:";
        this.backupPathPicker.AllowDrop = true;
        this.backupPathPicker.Anchor = AnchorStyles.Left | AnchorStyles.Right;
        this.backupPathPicker.AutoSizeMode = AutoSizeMode.GrowAndShrink;
        this.backupPathPicker.SetButtonImage(((Image) resources.GetObject("cabinetPathBrowsePicker.InitialImage")));
        this.backupPathPicker.Location = new Point(60, 0x1a);
        this.backupPathPicker.SetPickerMode(PickerMode.SaveFile);
        this.backupPathPicker.Name = "cabinetPathBrowsePicker";
        this.backupPathPicker.SetOverwritePrompt(false);
        this.backupPathPicker.Size = new Size(0x1c3, 0x17);
        this.backupPathPicker.TabIndex = 2;
        this.backupPathPicker.SetValidateNames(false);
        this.backupOptionsLayoutPanel.Anchor = AnchorStyles.Left | AnchorStyles.Right;
        this.backupOptionsLayoutPanel.AutoSize = true;
        this.backupOptionsLayoutPanel.AutoSizeMode = AutoSizeMode.GrowAndShrink;
        this.backupOptionsLayoutPanel.ColumnCount = 2;
        this.backupLayoutPanel.SetColumnSpan(this.backupOptionsLayoutPanel, 2);
        this.backupOptionsLayoutPanel.ColumnStyles.Add(new ColumnStyle());
        this.backupOptionsLayoutPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100f));
        this.backupOptionsLayoutPanel.Controls.Add(this.backupCheckBox, 0, 0);
        this.backupOptionsLayoutPanel.Controls.Add(this.backupOnlyIfChangedCheckBox, 1, 0);
        this.backupOptionsLayoutPanel.Location = new Point(0, 0);
        this.backupOptionsLayoutPanel.Margin = new Padding(0);
        this.backupOptionsLayoutPanel.Name = "cabinetBackupCreateCheckBoxLayoutPanel";
        this.backupOptionsLayoutPanel.RowCount = 1;
        this.backupOptionsLayoutPanel.RowStyles.Add(new RowStyle(SizeType.Percent, 100f));
        this.backupOptionsLayoutPanel.Size = new Size(0x202, 0x17);
        this.backupOptionsLayoutPanel.TabIndex = 9;
        this.backupCheckBox.AutoSize = true;
        this.backupCheckBox.Location = new Point(0x16, 3);
        this.backupCheckBox.Margin = new Padding(0x16, 3, 3, 3);
        this.backupCheckBox.Name = "cabinetOutputCreateBackupCheckBox";
        this.backupCheckBox.Size = new Size(0x6f, 0x11);
        this.backupCheckBox.TabIndex = 0;
        this.backupCheckBox.Text = "Create backup";
        this.backupCheckBox.UseVisualStyleBackColor = true;
        this.backupCheckBox.CheckedChanged += delegate (object sender, EventArgs args) {
            if (this.backupCheckBox.Checked)
            {
                this.backupOnlyIfChangedCheckBox.Enabled = true;
            }
            else
            {
                this.backupOnlyIfChangedCheckBox.Checked = false;
                this.backupOnlyIfChangedCheckBox.Enabled = false;
            }
        };
        this.backupOnlyIfChangedCheckBox.AutoSize = true;
        this.backupOnlyIfChangedCheckBox.Enabled = false;
        this.backupOnlyIfChangedCheckBox.Location = new Point(0x90, 3);
        this.backupOnlyIfChangedCheckBox.Margin = new Padding(8, 3, 3, 3);
        this.backupOnlyIfChangedCheckBox.Name = "cabinetOutputExportOnlyIfChangedCheckBox";
        this.backupOnlyIfChangedCheckBox.Size = new Size(0xc7, 0x11);
        this.backupOnlyIfChangedCheckBox.TabIndex = 1;
        this.backupOnlyIfChangedCheckBox.Text = "Overwrite contents only changed";
        this.backupOnlyIfChangedCheckBox.UseVisualStyleBackColor = true;
        this.sortingTabPage.Controls.Add(this.sortingLayoutPanel);
        this.sortingTabPage.Location = new Point(4, 0x16);
        this.sortingTabPage.Name = "cabinetSortingTabPage";
        this.sortingTabPage.Padding = new Padding(3);
        this.sortingTabPage.Size = new Size(542, 234);
        this.sortingTabPage.TabIndex = 1;
        this.sortingTabPage.Text = "Sorting";
        this.sortingLayoutPanel.AutoSize = true;
        this.sortingLayoutPanel.AutoSizeMode = AutoSizeMode.GrowAndShrink;
        this.sortingLayoutPanel.BackColor = Color.Transparent;
        this.sortingLayoutPanel.ColumnCount = 1;
        this.sortingLayoutPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100f));
        this.sortingLayoutPanel.Controls.Add(this.sortTypesGroupBox, 0, 0);
        this.sortingLayoutPanel.Controls.Add(this.sortItemsGroupBox, 0, 1);
        this.sortingLayoutPanel.Dock = DockStyle.Top;
        this.sortingLayoutPanel.Font = new Font("Tahoma", 8.25f, FontStyle.Regular, GraphicsUnit.Point, 0);
        this.sortingLayoutPanel.Location = new Point(3, 3);
        this.sortingLayoutPanel.Margin = new Padding(8);
        this.sortingLayoutPanel.Name = "cabinetSortingLayoutPanel";
        this.sortingLayoutPanel.RowCount = 2;
        this.sortingLayoutPanel.RowStyles.Add(new RowStyle());
        this.sortingLayoutPanel.RowStyles.Add(new RowStyle());
        this.sortingLayoutPanel.RowStyles.Add(new RowStyle(SizeType.Absolute, 20f));
        this.sortingLayoutPanel.Size = new Size(0x218, 0xe1);
        this.sortingLayoutPanel.TabIndex = 3;
        this.sortTypesGroupBox.AutoSize = true;
        this.sortTypesGroupBox.AutoSizeMode = AutoSizeMode.GrowAndShrink;
        this.sortTypesGroupBox.Controls.Add(this.sortTypesLayoutPanel);
        this.sortTypesGroupBox.Dock = DockStyle.Top;
        this.sortTypesGroupBox.Location = new Point(3, 3);
        this.sortTypesGroupBox.Name = "cabinetSortTypesGroupBox";
        this.sortTypesGroupBox.Padding = new Padding(8);
        this.sortTypesGroupBox.Size = new Size(0x212, 0x62);
        this.sortTypesGroupBox.TabIndex = 0;
        this.sortTypesGroupBox.TabStop = false;
        this.sortTypesGroupBox.Text = "Sort types";
        this.sortTypesLayoutPanel.AutoSize = true;
        this.sortTypesLayoutPanel.AutoSizeMode = AutoSizeMode.GrowAndShrink;
        this.sortTypesLayoutPanel.ColumnCount = 1;
        this.sortTypesLayoutPanel.ColumnStyles.Add(new ColumnStyle());
        this.sortTypesLayoutPanel.Controls.Add(this.sortTypeNoneRadioButton, 0, 0);
        this.sortTypesLayoutPanel.Controls.Add(this.sortTypeBookmarksFirstRadioButton, 0, 2);
        this.sortTypesLayoutPanel.Controls.Add(this.sortTypeFoldersFirstRadioButton, 0, 1);
        this.sortTypesLayoutPanel.Dock = DockStyle.Top;
        this.sortTypesLayoutPanel.Location = new Point(8, 0x15);
        this.sortTypesLayoutPanel.Name = "cabinetSortTypesLayoutPanel";
        this.sortTypesLayoutPanel.RowCount = 3;
        this.sortTypesLayoutPanel.RowStyles.Add(new RowStyle());
        this.sortTypesLayoutPanel.RowStyles.Add(new RowStyle());
        this.sortTypesLayoutPanel.RowStyles.Add(new RowStyle());
        this.sortTypesLayoutPanel.Size = new Size(0x202, 0x45);
        this.sortTypesLayoutPanel.TabIndex = 0;
        this.sortTypeNoneRadioButton.AutoSize = true;
        this.sortTypeNoneRadioButton.Checked = true;
        this.sortTypeNoneRadioButton.Location = new Point(0x16, 3);
        this.sortTypeNoneRadioButton.Margin = new Padding(0x16, 3, 3, 3);
        this.sortTypeNoneRadioButton.Name = "cabinetSortTypesDateFirstRadioButton";
        this.sortTypeNoneRadioButton.Size = new Size(0x72, 0x11);
        this.sortTypeNoneRadioButton.TabIndex = 0;
        this.sortTypeNoneRadioButton.TabStop = true;
        this.sortTypeNoneRadioButton.Text = "Bookmarks then folders";
        this.sortTypeNoneRadioButton.UseVisualStyleBackColor = true;
        this.sortTypeBookmarksFirstRadioButton.AutoSize = true;
        this.sortTypeBookmarksFirstRadioButton.Location = new Point(0x16, 0x31);
        this.sortTypeBookmarksFirstRadioButton.Margin = new Padding(0x16, 3, 3, 3);
        this.sortTypeBookmarksFirstRadioButton.Name = "cabinetSortTypesNoOrderRadioButton";
        this.sortTypeBookmarksFirstRadioButton.Size = new Size(0x91, 0x11);
        this.sortTypeBookmarksFirstRadioButton.TabIndex = 2;
        this.sortTypeBookmarksFirstRadioButton.Text = "Do not sort by types";
        this.sortTypeBookmarksFirstRadioButton.UseVisualStyleBackColor = true;
        this.sortTypeFoldersFirstRadioButton.AutoSize = true;
        this.sortTypeFoldersFirstRadioButton.Location = new Point(0x16, 0x1a);
        this.sortTypeFoldersFirstRadioButton.Margin = new Padding(0x16, 3, 3, 3);
        this.sortTypeFoldersFirstRadioButton.Name = "cabinetSortTypesFoldersFirstRadioButton";
        this.sortTypeFoldersFirstRadioButton.Size = new Size(0x93, 0x11);
        this.sortTypeFoldersFirstRadioButton.TabIndex = 1;
        this.sortTypeFoldersFirstRadioButton.Text = "Folders then bookmarks";
        this.sortTypeFoldersFirstRadioButton.UseVisualStyleBackColor = true;
        this.sortItemsGroupBox.AutoSize = true;
        this.sortItemsGroupBox.AutoSizeMode = AutoSizeMode.GrowAndShrink;
        this.sortItemsGroupBox.Controls.Add(this.sortItemsLayoutPanel);
        this.sortItemsGroupBox.Dock = DockStyle.Top;
        this.sortItemsGroupBox.Location = new Point(3, 0x70);
        this.sortItemsGroupBox.Margin = new Padding(3, 8, 3, 3);
        this.sortItemsGroupBox.Name = "cabinetSortPropertiesGroupBox";
        this.sortItemsGroupBox.Padding = new Padding(8);
        this.sortItemsGroupBox.Size = new Size(0x212, 0x6e);
        this.sortItemsGroupBox.TabIndex = 1;
        this.sortItemsGroupBox.TabStop = false;
        this.sortItemsGroupBox.Text = "Sort items";
        this.sortItemsLayoutPanel.AutoSize = true;
        this.sortItemsLayoutPanel.AutoSizeMode = AutoSizeMode.GrowAndShrink;
        this.sortItemsLayoutPanel.ColumnCount = 4;
        this.sortItemsLayoutPanel.ColumnStyles.Add(new ColumnStyle());
        this.sortItemsLayoutPanel.ColumnStyles.Add(new ColumnStyle());
        this.sortItemsLayoutPanel.ColumnStyles.Add(new ColumnStyle());
        this.sortItemsLayoutPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100f));
        this.sortItemsLayoutPanel.Controls.Add(this.sortBookmarksComboBox, 1, 2);
        this.sortItemsLayoutPanel.Controls.Add(this.sortBookmarksCheckBox, 0, 2);
        this.sortItemsLayoutPanel.Controls.Add(this.sortFoldersCheckBox, 0, 1);
        this.sortItemsLayoutPanel.Controls.Add(this.sortFoldersReversedCheckBox, 2, 1);
        this.sortItemsLayoutPanel.Controls.Add(this.sortBookmarksReversedCheckBox, 2, 2);
        this.sortItemsLayoutPanel.Controls.Add(this.sortFoldersComboBox, 1, 1);
        this.sortItemsLayoutPanel.Controls.Add(this.sortAllCheckBox, 0, 0);
        this.sortItemsLayoutPanel.Controls.Add(this.sortAllComboBox, 1, 0);
        this.sortItemsLayoutPanel.Controls.Add(this.sortAllReversedCheckBox, 2, 0);
        this.sortItemsLayoutPanel.Dock = DockStyle.Top;
        this.sortItemsLayoutPanel.Location = new Point(8, 0x15);
        this.sortItemsLayoutPanel.Name = "cabinetSortItemsLayoutPanel";
        this.sortItemsLayoutPanel.RowCount = 3;
        this.sortItemsLayoutPanel.RowStyles.Add(new RowStyle());
        this.sortItemsLayoutPanel.RowStyles.Add(new RowStyle());
        this.sortItemsLayoutPanel.RowStyles.Add(new RowStyle());
        this.sortItemsLayoutPanel.Size = new Size(0x202, 0x51);
        this.sortItemsLayoutPanel.TabIndex = 1;
        this.sortBookmarksComboBox.Anchor = AnchorStyles.Left | AnchorStyles.Right;
        this.sortBookmarksComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
        this.sortBookmarksComboBox.FormattingEnabled = true;
        this.sortBookmarksComboBox.Items.AddRange(new object[] { "Name", "Date", "Created", "Reverse" });
        this.sortBookmarksComboBox.Location = new Point(0x91, 0x39);
        this.sortBookmarksComboBox.Name = "cabinetSortBookmarksComboBox";
        this.sortBookmarksComboBox.Size = new Size(200, 0x15);
        this.sortBookmarksComboBox.TabIndex = 7;
        this.sortBookmarksCheckBox.Anchor = AnchorStyles.Left;
        this.sortBookmarksCheckBox.AutoSize = true;
        this.sortBookmarksCheckBox.Location = new Point(0x16, 0x3b);
        this.sortBookmarksCheckBox.Margin = new Padding(0x16, 3, 3, 3);
        this.sortBookmarksCheckBox.Name = "cabinetSortBookmarksCheckBox";
        this.sortBookmarksCheckBox.Size = new Size(0x75, 0x11);
        this.sortBookmarksCheckBox.TabIndex = 6;
        this.sortBookmarksCheckBox.Text = "Only bookmarks";
        this.sortBookmarksCheckBox.UseVisualStyleBackColor = true;
        this.sortBookmarksCheckBox.CheckedChanged += delegate (object sender, EventArgs args) {
            if (this.sortBookmarksCheckBox.Checked || this.sortFoldersCheckBox.Checked)
            {
                this.sortAllCheckBox.Checked = false;
                this.sortAllCheckBox.Enabled = false;
            }
            else
            {
                this.sortAllCheckBox.Enabled = true;
            }
        };
        this.sortFoldersCheckBox.Anchor = AnchorStyles.Left;
        this.sortFoldersCheckBox.AutoSize = true;
        this.sortFoldersCheckBox.Location = new Point(0x16, 0x20);
        this.sortFoldersCheckBox.Margin = new Padding(0x16, 3, 3, 3);
        this.sortFoldersCheckBox.Name = "cabinetSortFoldersCheckBox";
        this.sortFoldersCheckBox.Size = new Size(0x60, 0x11);
        this.sortFoldersCheckBox.TabIndex = 3;
        this.sortFoldersCheckBox.Text = "Only folders";
        this.sortFoldersCheckBox.UseVisualStyleBackColor = true;
        this.sortFoldersCheckBox.CheckedChanged += new EventHandler(this.OnSortSubsetCheckedChanged);
        this.sortFoldersReversedCheckBox.Anchor = AnchorStyles.Left;
        this.sortFoldersReversedCheckBox.AutoSize = true;
        this.sortFoldersReversedCheckBox.Location = new Point(0x15f, 0x20);
        this.sortFoldersReversedCheckBox.Name = "cabinetSortFoldersReversedCheckBox";
        this.sortFoldersReversedCheckBox.Size = new Size(0x42, 0x11);
        this.sortFoldersReversedCheckBox.TabIndex = 5;
        this.sortFoldersReversedCheckBox.Text = "Reversed";
        this.sortFoldersReversedCheckBox.UseVisualStyleBackColor = true;
        this.sortBookmarksReversedCheckBox.Anchor = AnchorStyles.Left;
        this.sortBookmarksReversedCheckBox.AutoSize = true;
        this.sortBookmarksReversedCheckBox.Location = new Point(0x15f, 0x3b);
        this.sortBookmarksReversedCheckBox.Name = "cabinetSortBookmarksReversedCheckBox";
        this.sortBookmarksReversedCheckBox.Size = new Size(0x42, 0x11);
        this.sortBookmarksReversedCheckBox.TabIndex = 8;
        this.sortBookmarksReversedCheckBox.Text = "Reversed";
        this.sortBookmarksReversedCheckBox.UseVisualStyleBackColor = true;
        this.sortFoldersComboBox.Anchor = AnchorStyles.Left | AnchorStyles.Right;
        this.sortFoldersComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
        this.sortFoldersComboBox.FormattingEnabled = true;
        this.sortFoldersComboBox.Items.AddRange(new object[] { "Name", "Date", "Created", "Reverse" });
        this.sortFoldersComboBox.Location = new Point(0x91, 30);
        this.sortFoldersComboBox.Name = "cabinetSortFoldersComboBox";
        this.sortFoldersComboBox.Size = new Size(200, 0x15);
        this.sortFoldersComboBox.TabIndex = 4;
        this.sortAllCheckBox.Anchor = AnchorStyles.Left;
        this.sortAllCheckBox.AutoSize = true;
        this.sortAllCheckBox.Location = new Point(0x16, 5);
        this.sortAllCheckBox.Margin = new Padding(0x16, 3, 3, 3);
        this.sortAllCheckBox.Name = "cabinetSortEverythingCheckBox";
        this.sortAllCheckBox.Size = new Size(0x4b, 0x11);
        this.sortAllCheckBox.TabIndex = 0;
        this.sortAllCheckBox.Text = "Sort all";
        this.sortAllCheckBox.UseVisualStyleBackColor = true;
        this.sortAllCheckBox.CheckedChanged += delegate (object sender, EventArgs args) {
            if (this.sortAllCheckBox.Checked)
            {
                this.sortBookmarksCheckBox.Checked = false;
                this.sortBookmarksCheckBox.Enabled = false;
                this.sortFoldersCheckBox.Checked = false;
                this.sortFoldersCheckBox.Enabled = false;
            }
            else
            {
                this.sortBookmarksCheckBox.Enabled = true;
                this.sortFoldersCheckBox.Enabled = true;
            }
        };
        this.sortAllComboBox.Anchor = AnchorStyles.Left | AnchorStyles.Right;
        this.sortAllComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
        this.sortAllComboBox.FormattingEnabled = true;
        this.sortAllComboBox.Items.AddRange(new object[] { "Name", "Date", "Created", "Reverse" });
        this.sortAllComboBox.Location = new Point(0x91, 3);
        this.sortAllComboBox.Name = "cabinetSortEverythingComboBox";
        this.sortAllComboBox.Size = new Size(200, 0x15);
        this.sortAllComboBox.TabIndex = 1;
        this.sortAllReversedCheckBox.Anchor = AnchorStyles.Left;
        this.sortAllReversedCheckBox.AutoSize = true;
        this.sortAllReversedCheckBox.Location = new Point(0x15f, 5);
        this.sortAllReversedCheckBox.Name = "cabinetSortEverythingReversedCheckBox";
        this.sortAllReversedCheckBox.Size = new Size(0x42, 0x11);
        this.sortAllReversedCheckBox.TabIndex = 2;
        this.sortAllReversedCheckBox.Text = "Reversed";
        this.sortAllReversedCheckBox.UseVisualStyleBackColor = true;
        this.filteringTabPage.Controls.Add(this.filterStack);
        this.filteringTabPage.Location = new Point(4, 0x16);
        this.filteringTabPage.Name = "cabinetFilteringTabPage";
        this.filteringTabPage.Padding = new Padding(3);
        this.filteringTabPage.Size = new Size(542, 234);
        this.filteringTabPage.TabIndex = 4;
        this.filteringTabPage.Text = "Filtering";
        this.filterStack.AutoScroll = true;
        this.filterStack.Dock = DockStyle.Fill;
        this.filterStack.Location = new Point(3, 3);
        this.filterStack.Name = "cabinetFilteringListTablePanel";
        this.filterStack.Size = new Size(536, 228);
        this.filterStack.TabIndex = 0;
        this.maintenanceTabPage.Controls.Add(this.maintenanceLayoutPanel);
        this.maintenanceTabPage.Location = new Point(4, 0x16);
        this.maintenanceTabPage.Name = "cabinetMaintenanceTabPage";
        this.maintenanceTabPage.Padding = new Padding(3);
        this.maintenanceTabPage.Size = new Size(542, 234);
        this.maintenanceTabPage.TabIndex = 5;
        this.maintenanceTabPage.Text = "Maintenance";
        this.maintenanceLayoutPanel.AutoSize = true;
        this.maintenanceLayoutPanel.AutoSizeMode = AutoSizeMode.GrowAndShrink;
        this.maintenanceLayoutPanel.BackColor = Color.Transparent;
        this.maintenanceLayoutPanel.ColumnCount = 1;
        this.maintenanceLayoutPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100f));
        this.maintenanceLayoutPanel.Controls.Add(this.duplicateGroupBox, 0, 0);
        this.maintenanceLayoutPanel.Controls.Add(this.emptyFolderGroupBox, 0, 1);
        this.maintenanceLayoutPanel.Dock = DockStyle.Top;
        this.maintenanceLayoutPanel.Font = new Font("Tahoma", 8.25f, FontStyle.Regular, GraphicsUnit.Point, 0);
        this.maintenanceLayoutPanel.Location = new Point(3, 3);
        this.maintenanceLayoutPanel.Margin = new Padding(8);
        this.maintenanceLayoutPanel.Name = "cabinetMaintenanceLayoutPanel";
        this.maintenanceLayoutPanel.RowCount = 2;
        this.maintenanceLayoutPanel.RowStyles.Add(new RowStyle());
        this.maintenanceLayoutPanel.RowStyles.Add(new RowStyle());
        this.maintenanceLayoutPanel.RowStyles.Add(new RowStyle(SizeType.Absolute, 20f));
        this.maintenanceLayoutPanel.Size = new Size(0x218, 0xa7);
        this.maintenanceLayoutPanel.TabIndex = 4;
        this.duplicateGroupBox.AutoSize = true;
        this.duplicateGroupBox.AutoSizeMode = AutoSizeMode.GrowAndShrink;
        this.duplicateGroupBox.Controls.Add(this.duplicateLayoutPanel);
        this.duplicateGroupBox.Dock = DockStyle.Top;
        this.duplicateGroupBox.Location = new Point(3, 3);
        this.duplicateGroupBox.Name = "cabinetMaintenanceDuplicateFindingGroupBox";
        this.duplicateGroupBox.Padding = new Padding(8);
        this.duplicateGroupBox.Size = new Size(0x212, 0x62);
        this.duplicateGroupBox.TabIndex = 0;
        this.duplicateGroupBox.TabStop = false;
        this.duplicateGroupBox.Text = "Duplicate finding";
        this.duplicateLayoutPanel.AutoSize = true;
        this.duplicateLayoutPanel.AutoSizeMode = AutoSizeMode.GrowAndShrink;
        this.duplicateLayoutPanel.ColumnCount = 1;
        this.duplicateLayoutPanel.ColumnStyles.Add(new ColumnStyle());
        this.duplicateLayoutPanel.Controls.Add(this.noDuplicateRemovalRadioButton, 0, 0);
        this.duplicateLayoutPanel.Controls.Add(this.removeDuplicatesPerFolderRadioButton, 0, 2);
        this.duplicateLayoutPanel.Controls.Add(this.removeAllDuplicatesRadioButton, 0, 1);
        this.duplicateLayoutPanel.Dock = DockStyle.Top;
        this.duplicateLayoutPanel.Location = new Point(8, 0x15);
        this.duplicateLayoutPanel.Name = "cabinetMaintenanceDuplicateFindingLayoutPanel";
        this.duplicateLayoutPanel.RowCount = 3;
        this.duplicateLayoutPanel.RowStyles.Add(new RowStyle());
        this.duplicateLayoutPanel.RowStyles.Add(new RowStyle());
        this.duplicateLayoutPanel.RowStyles.Add(new RowStyle());
        this.duplicateLayoutPanel.Size = new Size(0x202, 0x45);
        this.duplicateLayoutPanel.TabIndex = 0;
        this.noDuplicateRemovalRadioButton.AutoSize = true;
        this.noDuplicateRemovalRadioButton.Checked = true;
        this.noDuplicateRemovalRadioButton.Location = new Point(0x16, 3);
        this.noDuplicateRemovalRadioButton.Margin = new Padding(0x16, 3, 3, 3);
        this.noDuplicateRemovalRadioButton.Name = "cabinetMaintenanceDuplicateFindingBaseDuplicateFindingRadioButton";
        this.noDuplicateRemovalRadioButton.Size = new Size(0x92, 0x11);
        this.noDuplicateRemovalRadioButton.TabIndex = 0;
        this.noDuplicateRemovalRadioButton.TabStop = true;
        this.noDuplicateRemovalRadioButton.Text = "Do not remove same";
        this.noDuplicateRemovalRadioButton.UseVisualStyleBackColor = true;
        this.removeDuplicatesPerFolderRadioButton.AutoSize = true;
        this.removeDuplicatesPerFolderRadioButton.Location = new Point(0x16, 0x31);
        this.removeDuplicatesPerFolderRadioButton.Margin = new Padding(0x16, 3, 3, 3);
        this.removeDuplicatesPerFolderRadioButton.Name = "cabinetMaintenanceDuplicateFindingRemoveIndependentFindingRadioButton";
        this.removeDuplicatesPerFolderRadioButton.Size = new Size(0xca, 0x11);
        this.removeDuplicatesPerFolderRadioButton.TabIndex = 2;
        this.removeDuplicatesPerFolderRadioButton.Text = "Remove same within own folder";
        this.removeDuplicatesPerFolderRadioButton.UseVisualStyleBackColor = true;
        this.removeAllDuplicatesRadioButton.AutoSize = true;
        this.removeAllDuplicatesRadioButton.Location = new Point(0x16, 0x1a);
        this.removeAllDuplicatesRadioButton.Margin = new Padding(0x16, 3, 3, 3);
        this.removeAllDuplicatesRadioButton.Name = "cabinetMaintenanceDuplicateFindingRemoveAllFindingRadioButton";
        this.removeAllDuplicatesRadioButton.Size = new Size(0xbc, 0x11);
        this.removeAllDuplicatesRadioButton.TabIndex = 1;
        this.removeAllDuplicatesRadioButton.Text = "Remove every found same";
        this.removeAllDuplicatesRadioButton.UseVisualStyleBackColor = true;
        this.emptyFolderGroupBox.AutoSize = true;
        this.emptyFolderGroupBox.AutoSizeMode = AutoSizeMode.GrowAndShrink;
        this.emptyFolderGroupBox.Controls.Add(this.emptyFolderLayoutPanel);
        this.emptyFolderGroupBox.Dock = DockStyle.Top;
        this.emptyFolderGroupBox.Location = new Point(3, 0x70);
        this.emptyFolderGroupBox.Margin = new Padding(3, 8, 3, 3);
        this.emptyFolderGroupBox.Name = "cabinetMaintenanceEmptyFolderDetectionGroupBox";
        this.emptyFolderGroupBox.Padding = new Padding(8);
        this.emptyFolderGroupBox.Size = new Size(0x212, 0x34);
        this.emptyFolderGroupBox.TabIndex = 1;
        this.emptyFolderGroupBox.TabStop = false;
        this.emptyFolderGroupBox.Text = "Empty folder detection";
        this.emptyFolderLayoutPanel.AutoSize = true;
        this.emptyFolderLayoutPanel.AutoSizeMode = AutoSizeMode.GrowAndShrink;
        this.emptyFolderLayoutPanel.ColumnCount = 1;
        this.emptyFolderLayoutPanel.ColumnStyles.Add(new ColumnStyle());
        this.emptyFolderLayoutPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 20f));
        this.emptyFolderLayoutPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 20f));
        this.emptyFolderLayoutPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 20f));
        this.emptyFolderLayoutPanel.Controls.Add(this.removeEmptyFoldersCheckBox, 0, 0);
        this.emptyFolderLayoutPanel.Dock = DockStyle.Top;
        this.emptyFolderLayoutPanel.Location = new Point(8, 0x15);
        this.emptyFolderLayoutPanel.Name = "cabinetMaintenanceEmptyFolderDetectionLayoutPanel";
        this.emptyFolderLayoutPanel.RowCount = 1;
        this.emptyFolderLayoutPanel.RowStyles.Add(new RowStyle());
        this.emptyFolderLayoutPanel.RowStyles.Add(new RowStyle(SizeType.Absolute, 23f));
        this.emptyFolderLayoutPanel.RowStyles.Add(new RowStyle(SizeType.Absolute, 23f));
        this.emptyFolderLayoutPanel.Size = new Size(0x202, 0x17);
        this.emptyFolderLayoutPanel.TabIndex = 1;
        this.removeEmptyFoldersCheckBox.Anchor = AnchorStyles.Left;
        this.removeEmptyFoldersCheckBox.AutoSize = true;
        this.removeEmptyFoldersCheckBox.Location = new Point(0x16, 3);
        this.removeEmptyFoldersCheckBox.Margin = new Padding(0x16, 3, 3, 3);
        this.removeEmptyFoldersCheckBox.Name = "cabinetMaintenanceEmptyFolderDetectionRemoveEmptyCheckBox";
        this.removeEmptyFoldersCheckBox.Size = new Size(0x83, 0x11);
        this.removeEmptyFoldersCheckBox.TabIndex = 0;
        this.removeEmptyFoldersCheckBox.Text = "Remove empty folder";
        this.removeEmptyFoldersCheckBox.UseVisualStyleBackColor = true;
        this.validationTabPage.Controls.Add(this.validationTabLayoutPanel);
        this.validationTabPage.Location = new Point(4, 0x16);
        this.validationTabPage.Name = "cabinetValidationTabPage";
        this.validationTabPage.Padding = new Padding(3);
        this.validationTabPage.Size = new Size(542, 234);
        this.validationTabPage.TabIndex = 7;
        this.validationTabPage.Text = "Validation";
        this.validationTabLayoutPanel.AutoSize = true;
        this.validationTabLayoutPanel.AutoSizeMode = AutoSizeMode.GrowAndShrink;
        this.validationTabLayoutPanel.BackColor = Color.Transparent;
        this.validationTabLayoutPanel.ColumnCount = 1;
        this.validationTabLayoutPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100f));
        this.validationTabLayoutPanel.Controls.Add(this.validationGroupBox, 0, 0);
        this.validationTabLayoutPanel.Dock = DockStyle.Top;
        this.validationTabLayoutPanel.Font = new Font("Tahoma", 8.25f, FontStyle.Regular, GraphicsUnit.Point, 0);
        this.validationTabLayoutPanel.Location = new Point(3, 3);
        this.validationTabLayoutPanel.Margin = new Padding(8);
        this.validationTabLayoutPanel.Name = "cabinetValidationLayoutPanel";
        this.validationTabLayoutPanel.RowCount = 2;
        this.validationTabLayoutPanel.RowStyles.Add(new RowStyle());
        this.validationTabLayoutPanel.RowStyles.Add(new RowStyle());
        this.validationTabLayoutPanel.RowStyles.Add(new RowStyle(SizeType.Absolute, 20f));
        this.validationTabLayoutPanel.Size = new Size(0x218, 0x3a);
        this.validationTabLayoutPanel.TabIndex = 5;
        this.validationGroupBox.AutoSize = true;
        this.validationGroupBox.AutoSizeMode = AutoSizeMode.GrowAndShrink;
        this.validationGroupBox.Controls.Add(this.validationLayoutPanel);
        this.validationGroupBox.Dock = DockStyle.Top;
        this.validationGroupBox.Location = new Point(3, 3);
        this.validationGroupBox.Name = "cabinetValidationGroupBox";
        this.validationGroupBox.Padding = new Padding(8);
        this.validationGroupBox.Size = new Size(0x212, 0x34);
        this.validationGroupBox.TabIndex = 0;
        this.validationGroupBox.TabStop = false;
        this.validationGroupBox.Text = "Validation";
        this.validationLayoutPanel.AutoSize = true;
        this.validationLayoutPanel.AutoSizeMode = AutoSizeMode.GrowAndShrink;
        this.validationLayoutPanel.ColumnCount = 1;
        this.validationLayoutPanel.ColumnStyles.Add(new ColumnStyle());
        this.validationLayoutPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 20f));
        this.validationLayoutPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 20f));
        this.validationLayoutPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 20f));
        this.validationLayoutPanel.Controls.Add(this.validateLinksCheckBox, 0, 0);
        this.validationLayoutPanel.Dock = DockStyle.Top;
        this.validationLayoutPanel.Location = new Point(8, 0x15);
        this.validationLayoutPanel.Name = "cabinetValidationSearchLayoutPanel";
        this.validationLayoutPanel.RowCount = 1;
        this.validationLayoutPanel.RowStyles.Add(new RowStyle());
        this.validationLayoutPanel.RowStyles.Add(new RowStyle(SizeType.Absolute, 23f));
        this.validationLayoutPanel.RowStyles.Add(new RowStyle(SizeType.Absolute, 23f));
        this.validationLayoutPanel.Size = new Size(0x202, 0x17);
        this.validationLayoutPanel.TabIndex = 1;
        this.validateLinksCheckBox.Anchor = AnchorStyles.Left;
        this.validateLinksCheckBox.AutoSize = true;
        this.validateLinksCheckBox.Location = new Point(0x16, 3);
        this.validateLinksCheckBox.Margin = new Padding(0x16, 3, 3, 3);
        this.validateLinksCheckBox.Name = "cabinetValidationValidateCheckBox";
        this.validateLinksCheckBox.Size = new Size(0xf2, 0x11);
        this.validateLinksCheckBox.TabIndex = 0;
        this.validateLinksCheckBox.Text = "Validate links (search)";
        this.validateLinksCheckBox.UseVisualStyleBackColor = true;
        this.optionsTabPage.Controls.Add(this.optionsTextBox);
        this.optionsTabPage.Location = new Point(4, 0x16);
        this.optionsTabPage.Name = "cabinetOptionsTabPage";
        this.optionsTabPage.Padding = new Padding(3);
        this.optionsTabPage.Size = new Size(542, 234);
        this.optionsTabPage.TabIndex = 6;
        this.optionsTabPage.Text = "Options";
        this.optionsTextBox.Dock = DockStyle.Fill;
        this.optionsTextBox.Location = new Point(3, 3);
        this.optionsTextBox.Multiline = true;
        this.optionsTextBox.Name = "cabinetOptionsTextBox";
        this.optionsTextBox.ScrollBars = ScrollBars.Both;
        this.optionsTextBox.Size = new Size(536, 228);
        this.optionsTextBox.TabIndex = 0;
        this.handlerContextMenuStrip.Name = "cabinetBookmarksContextMenuStrip";
        this.handlerContextMenuStrip.Size = new Size(0x3d, 4);
        this.spareLayoutPanel.AutoSize = true;
        this.spareLayoutPanel.AutoSizeMode = AutoSizeMode.GrowAndShrink;
        this.spareLayoutPanel.ColumnCount = 1;
        this.spareLayoutPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100f));
        this.spareLayoutPanel.Controls.Add(this.spareProviderGroupBox, 0, 0);
        this.spareLayoutPanel.Controls.Add(this.sparePathGroupBox, 0, 1);
        this.spareLayoutPanel.Dock = DockStyle.Top;
        this.spareLayoutPanel.Location = new Point(3, 3);
        this.spareLayoutPanel.Name = "cabinetMainLayoutPanel";
        this.spareLayoutPanel.RowCount = 2;
        this.spareLayoutPanel.RowStyles.Add(new RowStyle());
        this.spareLayoutPanel.RowStyles.Add(new RowStyle());
        this.spareLayoutPanel.RowStyles.Add(new RowStyle(SizeType.Absolute, 20f));
        this.spareLayoutPanel.Size = new Size(0x218, 140);
        this.spareLayoutPanel.TabIndex = 1;
        this.spareProviderGroupBox.AutoSize = true;
        this.spareProviderGroupBox.AutoSizeMode = AutoSizeMode.GrowAndShrink;
        this.spareProviderGroupBox.SetExpandedHeight(default(int?));
        this.spareProviderGroupBox.Controls.Add(this.spareProviderLayoutPanel);
        this.spareProviderGroupBox.Dock = DockStyle.Fill;
        this.spareProviderGroupBox.SetEnabledTextColor(Color.Black);
        this.spareProviderGroupBox.SetDisabledTextColor(Color.Black);
        this.spareProviderGroupBox.Location = new Point(3, 3);
        this.spareProviderGroupBox.Name = "cabinetProviderGroupBox";
        this.spareProviderGroupBox.Padding = new Padding(8);
        this.spareProviderGroupBox.SetHasExpandButton(false);
        this.spareProviderGroupBox.Size = new Size(0x212, 0x41);
        this.spareProviderGroupBox.TabIndex = 0;
        this.spareProviderGroupBox.TabStop = false;
        this.spareProviderGroupBox.Text = "Provider";
        this.spareProviderLayoutPanel.AutoSize = true;
        this.spareProviderLayoutPanel.AutoSizeMode = AutoSizeMode.GrowAndShrink;
        this.spareProviderLayoutPanel.ColumnCount = 1;
        this.spareProviderLayoutPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50f));
        this.spareProviderLayoutPanel.Controls.Add(this.spareProviderButton, 0, 0);
        this.spareProviderLayoutPanel.Dock = DockStyle.Fill;
        this.spareProviderLayoutPanel.Location = new Point(8, 0x15);
        this.spareProviderLayoutPanel.Name = "cabinetProviderLayoutPanel";
        this.spareProviderLayoutPanel.RowCount = 1;
        this.spareProviderLayoutPanel.RowStyles.Add(new RowStyle(SizeType.Percent, 50f));
        this.spareProviderLayoutPanel.Size = new Size(0x202, 0x24);
        this.spareProviderLayoutPanel.TabIndex = 0;
        this.spareProviderButton.Anchor = AnchorStyles.Left;
        this.spareProviderButton.ImageAlign = ContentAlignment.MiddleLeft;
        this.spareProviderButton.Location = new Point(0x16, 3);
        this.spareProviderButton.Margin = new Padding(0x16, 3, 3, 3);
        this.spareProviderButton.SetDropDownMenu(null);
        this.spareProviderButton.Name = "cabinetProviderSplitButton";
        this.spareProviderButton.Padding = new Padding(3);
        this.spareProviderButton.SetSelectedItem(null);
        this.spareProviderButton.Size = new Size(140, 30);
        this.spareProviderButton.TabIndex = 0;
        this.spareProviderButton.TextAlign = ContentAlignment.MiddleLeft;
        this.spareProviderButton.TextImageRelation = TextImageRelation.ImageBeforeText;
        this.spareProviderButton.UseVisualStyleBackColor = true;
        this.sparePathGroupBox.AutoSize = true;
        this.sparePathGroupBox.AutoSizeMode = AutoSizeMode.GrowAndShrink;
        this.sparePathGroupBox.SetExpandedHeight(default(int?));
        this.sparePathGroupBox.Controls.Add(this.sparePathLayoutPanel);
        this.sparePathGroupBox.Dock = DockStyle.Fill;
        this.sparePathGroupBox.SetEnabledTextColor(Color.Black);
        this.sparePathGroupBox.SetDisabledTextColor(Color.Black);
        this.sparePathGroupBox.Location = new Point(3, 0x4f);
        this.sparePathGroupBox.Margin = new Padding(3, 8, 3, 3);
        this.sparePathGroupBox.Name = "cabinetPathGroupBox";
        this.sparePathGroupBox.Padding = new Padding(8);
        this.sparePathGroupBox.Size = new Size(0x212, 0x3a);
        this.sparePathGroupBox.TabIndex = 4;
        this.sparePathGroupBox.TabStop = false;
        this.sparePathGroupBox.Text = "Path";
        this.sparePathLayoutPanel.AutoSize = true;
        this.sparePathLayoutPanel.AutoSizeMode = AutoSizeMode.GrowAndShrink;
        this.sparePathLayoutPanel.ColumnCount = 2;
        this.sparePathLayoutPanel.ColumnStyles.Add(new ColumnStyle());
        this.sparePathLayoutPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100f));
        this.sparePathLayoutPanel.Controls.Add(this.sparePathLabel, 0, 0);
        this.sparePathLayoutPanel.Controls.Add(this.sparePathPicker, 1, 0);
        this.sparePathLayoutPanel.Dock = DockStyle.Fill;
        this.sparePathLayoutPanel.Location = new Point(8, 0x15);
        this.sparePathLayoutPanel.Name = "cabinetPathLayoutPanel";
        this.sparePathLayoutPanel.RowCount = 1;
        this.sparePathLayoutPanel.RowStyles.Add(new RowStyle());
        this.sparePathLayoutPanel.RowStyles.Add(new RowStyle(SizeType.Absolute, 29f));
        this.sparePathLayoutPanel.Size = new Size(0x202, 0x1d);
        this.sparePathLayoutPanel.TabIndex = 0;
        this.sparePathLabel.Anchor = AnchorStyles.Left;
        this.sparePathLabel.AutoSize = true;
        this.sparePathLabel.Location = new Point(0x16, 8);
        this.sparePathLabel.Margin = new Padding(0x16, 0, 3, 0);
        this.sparePathLabel.Name = "cabinetPathLabel";
        this.sparePathLabel.Size = new Size(0x20, 13);
        this.sparePathLabel.TabIndex = 6;
        this.sparePathLabel.Text = "File:";
        this.sparePathPicker.AllowDrop = true;
        this.sparePathPicker.Anchor = AnchorStyles.Left | AnchorStyles.Right;
        this.sparePathPicker.AutoSizeMode = AutoSizeMode.GrowAndShrink;
        this.sparePathPicker.SetButtonImage(((Image) resources.GetObject("cabinetFileBrowsePicker.InitialImage1")));
        this.sparePathPicker.Location = new Point(60, 3);
        this.sparePathPicker.Name = "cabinetFileBrowsePicker";
        this.sparePathPicker.SetOverwritePrompt(false);
        this.sparePathPicker.Size = new Size(0x1c3, 0x17);
        this.sparePathPicker.TabIndex = 1;
        this.sparePathPicker.SetValidateNames(false);
        this.spareMaintenanceLayoutPanel.AutoSize = true;
        this.spareMaintenanceLayoutPanel.AutoSizeMode = AutoSizeMode.GrowAndShrink;
        this.spareMaintenanceLayoutPanel.BackColor = Color.Transparent;
        this.spareMaintenanceLayoutPanel.ColumnCount = 1;
        this.spareMaintenanceLayoutPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100f));
        this.spareMaintenanceLayoutPanel.Controls.Add(this.spareDuplicateGroupBox, 0, 0);
        this.spareMaintenanceLayoutPanel.Controls.Add(this.spareEmptyFolderGroupBox, 0, 1);
        this.spareMaintenanceLayoutPanel.Dock = DockStyle.Top;
        this.spareMaintenanceLayoutPanel.Font = new Font("Tahoma", 8.25f, FontStyle.Regular, GraphicsUnit.Point, 0);
        this.spareMaintenanceLayoutPanel.Location = new Point(3, 3);
        this.spareMaintenanceLayoutPanel.Margin = new Padding(8);
        this.spareMaintenanceLayoutPanel.Name = "cabinetSortingLayoutPanel";
        this.spareMaintenanceLayoutPanel.RowCount = 2;
        this.spareMaintenanceLayoutPanel.RowStyles.Add(new RowStyle());
        this.spareMaintenanceLayoutPanel.RowStyles.Add(new RowStyle());
        this.spareMaintenanceLayoutPanel.RowStyles.Add(new RowStyle(SizeType.Absolute, 20f));
        this.spareMaintenanceLayoutPanel.Size = new Size(0x218, 0xa7);
        this.spareMaintenanceLayoutPanel.TabIndex = 4;
        this.spareDuplicateGroupBox.AutoSize = true;
        this.spareDuplicateGroupBox.AutoSizeMode = AutoSizeMode.GrowAndShrink;
        this.spareDuplicateGroupBox.Controls.Add(this.spareDuplicateLayoutPanel);
        this.spareDuplicateGroupBox.Dock = DockStyle.Top;
        this.spareDuplicateGroupBox.Location = new Point(3, 3);
        this.spareDuplicateGroupBox.Name = "cabinetSortTypesGroupBox";
        this.spareDuplicateGroupBox.Padding = new Padding(8);
        this.spareDuplicateGroupBox.Size = new Size(0x212, 0x62);
        this.spareDuplicateGroupBox.TabIndex = 0;
        this.spareDuplicateGroupBox.TabStop = false;
        this.spareDuplicateGroupBox.Text = "Duplicate finding";
        this.spareDuplicateLayoutPanel.AutoSize = true;
        this.spareDuplicateLayoutPanel.AutoSizeMode = AutoSizeMode.GrowAndShrink;
        this.spareDuplicateLayoutPanel.ColumnCount = 1;
        this.spareDuplicateLayoutPanel.ColumnStyles.Add(new ColumnStyle());
        this.spareDuplicateLayoutPanel.Controls.Add(this.spareNoDuplicateRemovalRadioButton, 0, 0);
        this.spareDuplicateLayoutPanel.Controls.Add(this.spareRemovePerFolderRadioButton, 0, 2);
        this.spareDuplicateLayoutPanel.Controls.Add(this.spareRemoveAllRadioButton, 0, 1);
        this.spareDuplicateLayoutPanel.Dock = DockStyle.Top;
        this.spareDuplicateLayoutPanel.Location = new Point(8, 0x15);
        this.spareDuplicateLayoutPanel.Name = "cabinetSortTypesLayoutPanel";
        this.spareDuplicateLayoutPanel.RowCount = 3;
        this.spareDuplicateLayoutPanel.RowStyles.Add(new RowStyle());
        this.spareDuplicateLayoutPanel.RowStyles.Add(new RowStyle());
        this.spareDuplicateLayoutPanel.RowStyles.Add(new RowStyle());
        this.spareDuplicateLayoutPanel.Size = new Size(0x202, 0x45);
        this.spareDuplicateLayoutPanel.TabIndex = 0;
        this.spareNoDuplicateRemovalRadioButton.AutoSize = true;
        this.spareNoDuplicateRemovalRadioButton.Checked = true;
        this.spareNoDuplicateRemovalRadioButton.Location = new Point(0x16, 3);
        this.spareNoDuplicateRemovalRadioButton.Margin = new Padding(0x16, 3, 3, 3);
        this.spareNoDuplicateRemovalRadioButton.Name = "cabinetSortTypesDateFirstRadioButton";
        this.spareNoDuplicateRemovalRadioButton.Size = new Size(0x92, 0x11);
        this.spareNoDuplicateRemovalRadioButton.TabIndex = 0;
        this.spareNoDuplicateRemovalRadioButton.TabStop = true;
        this.spareNoDuplicateRemovalRadioButton.Text = "Do not remove same";
        this.spareNoDuplicateRemovalRadioButton.UseVisualStyleBackColor = true;
        this.spareRemovePerFolderRadioButton.AutoSize = true;
        this.spareRemovePerFolderRadioButton.Location = new Point(0x16, 0x31);
        this.spareRemovePerFolderRadioButton.Margin = new Padding(0x16, 3, 3, 3);
        this.spareRemovePerFolderRadioButton.Name = "cabinetSortTypesNoOrderRadioButton";
        this.spareRemovePerFolderRadioButton.Size = new Size(0xca, 0x11);
        this.spareRemovePerFolderRadioButton.TabIndex = 2;
        this.spareRemovePerFolderRadioButton.Text = "Remove same within own folder";
        this.spareRemovePerFolderRadioButton.UseVisualStyleBackColor = true;
        this.spareRemoveAllRadioButton.AutoSize = true;
        this.spareRemoveAllRadioButton.Location = new Point(0x16, 0x1a);
        this.spareRemoveAllRadioButton.Margin = new Padding(0x16, 3, 3, 3);
        this.spareRemoveAllRadioButton.Name = "cabinetSortTypesFoldersFirstRadioButton";
        this.spareRemoveAllRadioButton.Size = new Size(0xbc, 0x11);
        this.spareRemoveAllRadioButton.TabIndex = 1;
        this.spareRemoveAllRadioButton.Text = "Remove every found same";
        this.spareRemoveAllRadioButton.UseVisualStyleBackColor = true;
        this.spareEmptyFolderGroupBox.AutoSize = true;
        this.spareEmptyFolderGroupBox.AutoSizeMode = AutoSizeMode.GrowAndShrink;
        this.spareEmptyFolderGroupBox.Controls.Add(this.spareEmptyFolderLayoutPanel);
        this.spareEmptyFolderGroupBox.Dock = DockStyle.Top;
        this.spareEmptyFolderGroupBox.Location = new Point(3, 0x70);
        this.spareEmptyFolderGroupBox.Margin = new Padding(3, 8, 3, 3);
        this.spareEmptyFolderGroupBox.Name = "cabinetSortPropertiesGroupBox";
        this.spareEmptyFolderGroupBox.Padding = new Padding(8);
        this.spareEmptyFolderGroupBox.Size = new Size(0x212, 0x34);
        this.spareEmptyFolderGroupBox.TabIndex = 1;
        this.spareEmptyFolderGroupBox.TabStop = false;
        this.spareEmptyFolderGroupBox.Text = "Empty folder detection";
        this.spareEmptyFolderLayoutPanel.AutoSize = true;
        this.spareEmptyFolderLayoutPanel.AutoSizeMode = AutoSizeMode.GrowAndShrink;
        this.spareEmptyFolderLayoutPanel.ColumnCount = 1;
        this.spareEmptyFolderLayoutPanel.ColumnStyles.Add(new ColumnStyle());
        this.spareEmptyFolderLayoutPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 20f));
        this.spareEmptyFolderLayoutPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 20f));
        this.spareEmptyFolderLayoutPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 20f));
        this.spareEmptyFolderLayoutPanel.Controls.Add(this.spareRemoveEmptyFoldersCheckBox, 0, 0);
        this.spareEmptyFolderLayoutPanel.Dock = DockStyle.Top;
        this.spareEmptyFolderLayoutPanel.Location = new Point(8, 0x15);
        this.spareEmptyFolderLayoutPanel.Name = "cabinetSortItemsLayoutPanel";
        this.spareEmptyFolderLayoutPanel.RowCount = 1;
        this.spareEmptyFolderLayoutPanel.RowStyles.Add(new RowStyle());
        this.spareEmptyFolderLayoutPanel.RowStyles.Add(new RowStyle(SizeType.Absolute, 23f));
        this.spareEmptyFolderLayoutPanel.RowStyles.Add(new RowStyle(SizeType.Absolute, 23f));
        this.spareEmptyFolderLayoutPanel.Size = new Size(0x202, 0x17);
        this.spareEmptyFolderLayoutPanel.TabIndex = 1;
        this.spareRemoveEmptyFoldersCheckBox.Anchor = AnchorStyles.Left;
        this.spareRemoveEmptyFoldersCheckBox.AutoSize = true;
        this.spareRemoveEmptyFoldersCheckBox.Location = new Point(0x16, 3);
        this.spareRemoveEmptyFoldersCheckBox.Margin = new Padding(0x16, 3, 3, 3);
        this.spareRemoveEmptyFoldersCheckBox.Name = "cabinetMaintenanceEmptyFolderDetectionRemoveEmptyCheckBox";
        this.spareRemoveEmptyFoldersCheckBox.Size = new Size(0x83, 0x11);
        this.spareRemoveEmptyFoldersCheckBox.TabIndex = 0;
        this.spareRemoveEmptyFoldersCheckBox.Text = "Remove empty folder";
        this.spareRemoveEmptyFoldersCheckBox.UseVisualStyleBackColor = true;
        base.AutoScaleDimensions = new SizeF(6f, 13f);
        base.AutoScaleMode = AutoScaleMode.Font;
        base.Controls.Add(this.mainTabControl);
        base.Name = "CabinetUserControl";
        base.Size = new Size(550, 260);
        this.mainTabControl.ResumeLayout(false);
        this.advancedTabPage.ResumeLayout(false);
        this.advancedTabPage.PerformLayout();
        this.advancedLayoutPanel.ResumeLayout(false);
        this.advancedLayoutPanel.PerformLayout();
        this.providerGroupBox.ResumeLayout(false);
        this.providerGroupBox.PerformLayout();
        this.providerLayoutPanel.ResumeLayout(false);
        this.pathGroupBox.ResumeLayout(false);
        this.pathGroupBox.PerformLayout();
        this.pathLayoutPanel.ResumeLayout(false);
        this.pathLayoutPanel.PerformLayout();
        this.loginGroupBox.ResumeLayout(false);
        this.loginGroupBox.PerformLayout();
        this.loginLayoutPanel.ResumeLayout(false);
        this.loginLayoutPanel.PerformLayout();
        this.placementTabPage.ResumeLayout(false);
        this.placementTabPage.PerformLayout();
        this.placementTabLayoutPanel.ResumeLayout(false);
        this.placementTabLayoutPanel.PerformLayout();
        this.placementGroupBox.ResumeLayout(false);
        this.placementGroupBox.PerformLayout();
        this.placementLayoutPanel.ResumeLayout(false);
        this.placementLayoutPanel.PerformLayout();
        this.outputTabPage.ResumeLayout(false);
        this.outputTabPage.PerformLayout();
        this.outputTabLayoutPanel.ResumeLayout(false);
        this.outputTabLayoutPanel.PerformLayout();
        this.outputGroupBox.ResumeLayout(false);
        this.outputGroupBox.PerformLayout();
        this.outputLayoutPanel.ResumeLayout(false);
        this.outputLayoutPanel.PerformLayout();
        this.backupGroupBox.ResumeLayout(false);
        this.backupGroupBox.PerformLayout();
        this.backupLayoutPanel.ResumeLayout(false);
        this.backupLayoutPanel.PerformLayout();
        this.backupOptionsLayoutPanel.ResumeLayout(false);
        this.backupOptionsLayoutPanel.PerformLayout();
        this.sortingTabPage.ResumeLayout(false);
        this.sortingTabPage.PerformLayout();
        this.sortingLayoutPanel.ResumeLayout(false);
        this.sortingLayoutPanel.PerformLayout();
        this.sortTypesGroupBox.ResumeLayout(false);
        this.sortTypesGroupBox.PerformLayout();
        this.sortTypesLayoutPanel.ResumeLayout(false);
        this.sortTypesLayoutPanel.PerformLayout();
        this.sortItemsGroupBox.ResumeLayout(false);
        this.sortItemsGroupBox.PerformLayout();
        this.sortItemsLayoutPanel.ResumeLayout(false);
        this.sortItemsLayoutPanel.PerformLayout();
        this.filteringTabPage.ResumeLayout(false);
        this.maintenanceTabPage.ResumeLayout(false);
        this.maintenanceTabPage.PerformLayout();
        this.maintenanceLayoutPanel.ResumeLayout(false);
        this.maintenanceLayoutPanel.PerformLayout();
        this.duplicateGroupBox.ResumeLayout(false);
        this.duplicateGroupBox.PerformLayout();
        this.duplicateLayoutPanel.ResumeLayout(false);
        this.duplicateLayoutPanel.PerformLayout();
        this.emptyFolderGroupBox.ResumeLayout(false);
        this.emptyFolderGroupBox.PerformLayout();
        this.emptyFolderLayoutPanel.ResumeLayout(false);
        this.emptyFolderLayoutPanel.PerformLayout();
        this.validationTabPage.ResumeLayout(false);
        this.validationTabPage.PerformLayout();
        this.validationTabLayoutPanel.ResumeLayout(false);
        this.validationTabLayoutPanel.PerformLayout();
        this.validationGroupBox.ResumeLayout(false);
        this.validationGroupBox.PerformLayout();
        this.validationLayoutPanel.ResumeLayout(false);
        this.validationLayoutPanel.PerformLayout();
        this.optionsTabPage.ResumeLayout(false);
        this.optionsTabPage.PerformLayout();
        this.spareLayoutPanel.ResumeLayout(false);
        this.spareLayoutPanel.PerformLayout();
        this.spareProviderGroupBox.ResumeLayout(false);
        this.spareProviderGroupBox.PerformLayout();
        this.spareProviderLayoutPanel.ResumeLayout(false);
        this.sparePathGroupBox.ResumeLayout(false);
        this.sparePathGroupBox.PerformLayout();
        this.sparePathLayoutPanel.ResumeLayout(false);
        this.sparePathLayoutPanel.PerformLayout();
        this.spareMaintenanceLayoutPanel.ResumeLayout(false);
        this.spareMaintenanceLayoutPanel.PerformLayout();
        this.spareDuplicateGroupBox.ResumeLayout(false);
        this.spareDuplicateGroupBox.PerformLayout();
        this.spareDuplicateLayoutPanel.ResumeLayout(false);
        this.spareDuplicateLayoutPanel.PerformLayout();
        this.spareEmptyFolderGroupBox.ResumeLayout(false);
        this.spareEmptyFolderGroupBox.PerformLayout();
        this.spareEmptyFolderLayoutPanel.ResumeLayout(false);
        this.spareEmptyFolderLayoutPanel.PerformLayout();
        this.ResumeLayout(false);
    }

    /// <summary>
    /// A menu entry that carries the registry key of its handler. ReadPlace stores that key as
    /// place.BookmarkHandler, and ApplyHandler uses it to fetch the handler.
    /// </summary>
    internal sealed class HandlerMenuItem : ToolStripMenuItem
    {
        private string handlerKey;

        public HandlerMenuItem()
        {
        }

        public string GetHandlerKey()
        {
            return this.handlerKey;
        }

        public void SetHandlerKey(string key)
        {
            this.handlerKey = key;
        }
    }

    /// <summary>
    /// A combo box entry pairing a format string with the label the combo shows. ToString returns
    /// the label because ComboBox displays items through ToString when no DisplayMember is set.
    /// </summary>
    private sealed class TimestampFormatItem
    {
        /// <summary>
        /// The string passed to DateTime.ToString for the sample label and stored as the place's
        /// TimestampFormat.
        /// </summary>
        private string format;
        private string label;

        public TimestampFormatItem(string format, string label)
        {
            this.format = format;
            this.label = label;
        }

        public string GetFormat()
        {
            return this.format;
        }

        public override string ToString()
        {
            return this.label;
        }
    }
}
