/*
 * Provides a Windows Forms editor for a ModificationActionSet. Sixteen drop-down lists each pick
 * an action for one bookmark or folder case, on the source side or the target side, and three
 * check boxes hold the matching options. SetActionSet pushes a set into the controls, and
 * GetActionSet builds a new set from them. Combo items and action values are linked only through
 * the localized text that Localizer.Translate returns. A preset drop-down button picks one of four
 * fixed sets or Custom: a fixed preset loads its values and locks the edit area, while Custom
 * unlocks it. The _updatingUI flag stops the preset handler from reloading a set while another one
 * is being written to the controls.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using PrileDex.Transmute.Bookmarks.Porting;

internal sealed class ModificationActionEditor : UserControl
{
	/// <summary>
	/// True only while SetModificationActionSetToUI writes to the controls. The preset handler
	/// reads it so that it does not call SetActionSet again during that write.
	/// </summary>
	private bool _updatingUI;
	/// <summary>
	/// Owns components created with it, such as the preset context menu, so that Dispose releases
	/// them.
	/// </summary>
	private IContainer _components;
	private TableLayoutPanel tableLayoutPanel_MotherTable;
	/// <summary>
	/// Shows the selected preset. Its SelectionUpdated event is wired to
	/// dropDownButton_PresetSelection_SelectionUpdated in InitializeComponent.
	/// </summary>
	private DropDownButton dropDownButton_PresetSelection;
	private ContextMenuStrip contextMenu_PresetSelection;
	/// <summary>
	/// Framed container around the tab control. AdjustGroupBoxForPlatform may remove its expand
	/// button and force it open.
	/// </summary>
	private SuppressiblePaintControl groupBox_ModificationActionSet;
	private TabControl tabControl_SourceOrTarget;
	private TabPage tabPage_Source;
	private TabPage tabPage_Target;
	private DoubleBufferedTablePanel tableLayoutPanel_Main;
	private TabPage tabPage_Options;
	/// <summary>
	/// Despite its name, this panel holds all ten bookmark combo boxes, source and target.
	/// PopulateComboBoxes depends on that when it walks its Controls.
	/// </summary>
	private TableLayoutPanel tableLayoutPanel_Source;
	private Label label_ModificationActionSet_TargetBookmarkOnly;
	private Label label_ModificationActionSet_TargetBookmarkMissing;
	private Label label_ModificationActionSet_TargetBookmarkOlder;
	private Label label_ModificationActionSet_TargetBookmarkNewer;
	private Label label_ModificationActionSet_SourceBookmarkOnly;
	private Label label_ModificationActionSet_SourceBookmarkMissing;
	private Label label_ModificationActionSet_SourceBookmarkOlder;
	private Label label_ModificationActionSet_SourceBookmarkNewer;
	private ComboBox comboBox_ModificationActionSet_SourceBookmarkNewerActions;
	private ComboBox comboBox_ModificationActionSet_TargetBookmarkSameActions;
	private Label label_ModificationActionSet_SourceBookmarkSame;
	private Label label_ModificationActionSet_TargetBookmarkSame;
	private ComboBox comboBox_ModificationActionSet_SourceBookmarkSameActions;
	private ComboBox comboBox_ModificationActionSet_SourceBookmarkMissingActions;
	private ComboBox comboBox_ModificationActionSet_SourceBookmarkOnlyActions;
	private ComboBox comboBox_ModificationActionSet_TargetBookmarkOnlyActions;
	private ComboBox comboBox_ModificationActionSet_TargetBookmarkMissingActions;
	private ComboBox comboBox_ModificationActionSet_TargetBookmarkNewerActions;
	private ComboBox comboBox_ModificationActionSet_SourceBookmarkOlderActions;
	private ComboBox comboBox_ModificationActionSet_TargetBookmarkOlderActions;
	/// <summary>
	/// Holds the six folder combo boxes, source and target, which PopulateComboBoxes fills with the
	/// folder action list.
	/// </summary>
	private TableLayoutPanel tableLayoutPanel_Target;
	private Label label_ModificationActionSet_TargetFolderOnly;
	private Label label_ModificationActionSet_TargetFolderMissing;
	private Label label_ModificationActionSet_SourceFolderOnly;
	private Label label_ModificationActionSet_SourceFolderMissing;
	private ComboBox comboBox_ModificationActionSet_TargetFolderMatchedActions;
	private Label label_ModificationActionSet_SourceFolderMatched;
	private Label label_ModificationActionSet_TargetFolderMatched;
	private ComboBox comboBox_ModificationActionSet_SourceFolderMatchedActions;
	private ComboBox comboBox_ModificationActionSet_SourceFolderMissingActions;
	private ComboBox comboBox_ModificationActionSet_SourceFolderOnlyActions;
	private ComboBox comboBox_ModificationActionSet_TargetFolderOnlyActions;
	private ComboBox comboBox_ModificationActionSet_TargetFolderMissingActions;
	/// <summary>
	/// Holds the three option check boxes and is enabled or disabled together with the two combo
	/// panels.
	/// </summary>
	private TableLayoutPanel tableLayoutPanel_Other;
	private CheckBox checkBox_Other_BookmarkToolbars;
	/// <summary>
	/// Shows the description of the selected preset and is updated from the preset handler.
	/// </summary>
	private Label label_ModificationActionSet_PresetDescription;
	private CheckBox checkBox_Other_MenuFolders;
	private CheckBox checkBox_Other_OtherFolders;

	/// <summary>
	/// The call order matters. InitializeComponent must come first because every later step uses
	/// its controls. PopulateComboBoxes fills each list and selects index 0 before any set is
	/// shown. The menu step attaches the preset menu and selects its first item. InitializeDefaults
	/// then replaces the designer texts with translated ones.
	/// </summary>
	public ModificationActionEditor()
	{
		InitializeComponent();

		PopulateComboBoxes();

		InitializePresetSelectionContextMenu();

		InitializeDefaults();

		AdjustGroupBoxForPlatform();
	}

	/// <summary>Initializes the control's defaults.</summary>
	private void InitializeDefaults()
	{
		// Every visible caption is replaced by a Localizer.Translate lookup, so the designer
		// strings never reach the user.
		groupBox_ModificationActionSet.Text = Localizer.Translate("ModificationActionSetEditor_Empty");
		tabPage_Source.Text = Localizer.Translate("ModificationActionSetEditor_Source");
		label_ModificationActionSet_SourceBookmarkSame.Text = Localizer.Translate("ModificationActionSetEditor_Source_Same");
		label_ModificationActionSet_SourceBookmarkNewer.Text = Localizer.Translate("ModificationActionSetEditor_Source_Newer");
		label_ModificationActionSet_SourceBookmarkOlder.Text = Localizer.Translate("ModificationActionSetEditor_Source_Older");
		label_ModificationActionSet_SourceBookmarkMissing.Text = Localizer.Translate("ModificationActionSetEditor_Source_Missing");
		label_ModificationActionSet_SourceBookmarkOnly.Text = Localizer.Translate("ModificationActionSetEditor_Source_Only");
		label_ModificationActionSet_TargetBookmarkSame.Text = Localizer.Translate("ModificationActionSetEditor_Target_Same");
		label_ModificationActionSet_TargetBookmarkNewer.Text = Localizer.Translate("ModificationActionSetEditor_Target_Newer");
		label_ModificationActionSet_TargetBookmarkOlder.Text = Localizer.Translate("ModificationActionSetEditor_Target_Older");
		label_ModificationActionSet_TargetBookmarkMissing.Text = Localizer.Translate("ModificationActionSetEditor_Target_Missing");
		label_ModificationActionSet_TargetBookmarkOnly.Text = Localizer.Translate("ModificationActionSetEditor_Target_Only");
		tabPage_Target.Text = Localizer.Translate("ModificationActionSetEditor_Target");
		// The folder tab labels reuse the bookmark Missing and Only keys, but their matched labels
		// use the separate SameText keys.
		label_ModificationActionSet_SourceFolderMatched.Text = Localizer.Translate("ModificationActionSetEditor_Source_SameText");
		label_ModificationActionSet_SourceFolderMissing.Text = Localizer.Translate("ModificationActionSetEditor_Source_Missing");
		label_ModificationActionSet_SourceFolderOnly.Text = Localizer.Translate("ModificationActionSetEditor_Source_Only");
		label_ModificationActionSet_TargetFolderMatched.Text = Localizer.Translate("ModificationActionSetEditor_Target_SameText");
		label_ModificationActionSet_TargetFolderMissing.Text = Localizer.Translate("ModificationActionSetEditor_Target_Missing");
		label_ModificationActionSet_TargetFolderOnly.Text = Localizer.Translate("ModificationActionSetEditor_Target_Only");
		tabPage_Options.Text = Localizer.Translate("ModificationActionSetEditor_Options");

		// The check box captions come from their own keys and do not depend on any preset.
		checkBox_Other_BookmarkToolbars.Text = Localizer.Translate("ModificationActionSetEditor_MatchBookmarkToolbars");
		checkBox_Other_MenuFolders.Text = Localizer.Translate("ModificationActionSetEditor_MatchMenuFolders");
		checkBox_Other_OtherFolders.Text = Localizer.Translate("ModificationActionSetEditor_MatchOtherFolders");
	}

	/// <summary>Keeps the group box expanded and without expand button on platforms that require it.</summary>
	private void AdjustGroupBoxForPlatform()
	{
		// When PlatformChecks.HasRuntimeType() returns true, the group box loses its expand button
		// and is set expanded, so the editor cannot be collapsed out of view.
		if (PlatformChecks.HasRuntimeType())
		{
			groupBox_ModificationActionSet.SetHasExpandButton(false);
			groupBox_ModificationActionSet.SetIsCollapsed(false);
		}
	}

	/// <summary>Initializes the preset selection context menu.</summary>
	private void InitializePresetSelectionContextMenu()
	{
		// Initialize toolstrip colors
		var customColorTable = new LightGreenColorTable
		{
			UseSystemColors = false
		};
		// The renderer uses a custom color table with system colors turned off, so the menu colors
		// come from LightGreenColorTable.
		contextMenu_PresetSelection.Renderer = new MenuRenderer(customColorTable);

		// Populate the menu
		contextMenu_PresetSelection.Items.Clear();

		// Add the add item
		var item = new ToolStripMenuItem();
		item.Image = ModificationActionSet.AddActionSet.Icon;
		// Each item name is built as the prefix, then the preset Id, then "Item".
		// SetModificationActionSetToUI and the selection handler rebuild the same string to find
		// items, so all three places must keep the same format.
		item.Name = "ToolStripMenuItem_PresetSelection_" + ModificationActionSet.AddActionSet.Id + "Item";
		item.Text = ModificationActionSet.AddActionSet.Name;
		contextMenu_PresetSelection.Items.Add(item);

		// Add the update item
		item = new ToolStripMenuItem();
		item.Image = ModificationActionSet.UpdateActionSet.Icon;
		item.Name = "ToolStripMenuItem_PresetSelection_" + ModificationActionSet.UpdateActionSet.Id + "Item";
		item.Text = ModificationActionSet.UpdateActionSet.Name;
		contextMenu_PresetSelection.Items.Add(item);

		// Add the mirror item
		item = new ToolStripMenuItem();
		item.Image = ModificationActionSet.MirrorActionSet.Icon;
		item.Name = "ToolStripMenuItem_PresetSelection_" + ModificationActionSet.MirrorActionSet.Id + "Item";
		item.Text = ModificationActionSet.MirrorActionSet.Name;
		contextMenu_PresetSelection.Items.Add(item);

		// Add the synchronize item
		item = new ToolStripMenuItem();
		item.Image = ModificationActionSet.SynchronizeActionSet.Icon;
		item.Name = "ToolStripMenuItem_PresetSelection_" + ModificationActionSet.SynchronizeActionSet.Id + "Item";
		item.Text = ModificationActionSet.SynchronizeActionSet.Name;
		contextMenu_PresetSelection.Items.Add(item);

		// Add the custom item
		item = new ToolStripMenuItem();
		// The Custom entry takes its icon, Id and name from static members instead of a preset set
		// object.
		item.Image = ModificationActionSet.CustomIcon;
		item.Name = "ToolStripMenuItem_PresetSelection_" + ModificationActionSet.CustomId + "Item";
		item.Text = ModificationActionSet.CustomName;
		contextMenu_PresetSelection.Items.Add(item);

		// Set the items
		dropDownButton_PresetSelection.SetDropDownMenu(contextMenu_PresetSelection);
		// Items[0] is the Add item, so a new editor starts with the Add preset selected.
		dropDownButton_PresetSelection.SetSelectedItem(contextMenu_PresetSelection.Items[0]);
	}

	/// <summary>Gets the modification action set.</summary>
	/// <returns>The modification action set.</returns>
	public ModificationActionSet GetActionSet()
	{
		// Always returns a new set read from the current control values, not the instance last
		// passed to SetActionSet.
		return GetModificationActionSetFromUI();
	}

	/// <summary>Sets the modification action set.</summary>
	/// <param name="modificationActionSet">Set the modification action set.</param>
	public void SetActionSet(ModificationActionSet modificationActionSet)
	{
		// A null argument throws at the first Equals call in SetModificationActionSetToUI.
		SetModificationActionSetToUI(modificationActionSet);
	}

	/// <summary>Sets the modification action set to UI.</summary>
	/// <param name="modificationActionSet">Set the modification action set to UI.</param>
	private void SetModificationActionSetToUI(ModificationActionSet modificationActionSet)
	{
		// The flag is set before the preset button is changed. If selecting an item raises
		// SelectionUpdated, the handler then updates the description and lock state but does not
		// reload a preset over the set being applied.
		_updatingUI = true;

		// The set is compared with each fixed preset in turn. Any set equal to none of the four
		// falls through to the Custom item.
		if (modificationActionSet.Equals(ModificationActionSet.AddActionSet))
		{
			// Mark selected
			foreach (ToolStripItem toolStripItem in dropDownButton_PresetSelection.GetDropDownMenu().Items)
			{
				if (toolStripItem.Name.Equals("ToolStripMenuItem_PresetSelection_" + ModificationActionSet.AddActionSet.Id + "Item"))
				{
					dropDownButton_PresetSelection.SetSelectedItem(toolStripItem);
				}
			}

		}
		else if (modificationActionSet.Equals(ModificationActionSet.UpdateActionSet))
		{
			// Mark selected
			foreach (ToolStripItem toolStripItem in dropDownButton_PresetSelection.GetDropDownMenu().Items)
			{
				if (toolStripItem.Name.Equals("ToolStripMenuItem_PresetSelection_" + ModificationActionSet.UpdateActionSet.Id + "Item"))
				{
					dropDownButton_PresetSelection.SetSelectedItem(toolStripItem);
				}
			}
		}
		else if (modificationActionSet.Equals(ModificationActionSet.MirrorActionSet))
		{
			// Mark selected
			foreach (ToolStripItem toolStripItem in dropDownButton_PresetSelection.GetDropDownMenu().Items)
			{
				if (toolStripItem.Name.Equals("ToolStripMenuItem_PresetSelection_" + ModificationActionSet.MirrorActionSet.Id + "Item"))
				{
					dropDownButton_PresetSelection.SetSelectedItem(toolStripItem);
				}
			}
		}
		else if (modificationActionSet.Equals(ModificationActionSet.SynchronizeActionSet))
		{
			// Mark selected
			foreach (ToolStripItem toolStripItem in dropDownButton_PresetSelection.GetDropDownMenu().Items)
			{
				if (toolStripItem.Name.Equals("ToolStripMenuItem_PresetSelection_" + ModificationActionSet.SynchronizeActionSet.Id + "Item"))
				{
					dropDownButton_PresetSelection.SetSelectedItem(toolStripItem);
				}
			}
		}
		else
		{
			// Mark selected
			foreach (ToolStripItem toolStripItem in dropDownButton_PresetSelection.GetDropDownMenu().Items)
			{
				if (toolStripItem.Name.Equals("ToolStripMenuItem_PresetSelection_" + ModificationActionSet.CustomId + "Item"))
				{
					dropDownButton_PresetSelection.SetSelectedItem(toolStripItem);
				}
			}
		}

		// Values are written to all sixteen combo boxes even for a fixed preset, so the locked
		// controls still show what that preset does.
		SetComboBoxFromModificationAction(modificationActionSet.SourceActions.BookmarkSame, comboBox_ModificationActionSet_SourceBookmarkSameActions);
		SetComboBoxFromModificationAction(modificationActionSet.SourceActions.BookmarkNewer, comboBox_ModificationActionSet_SourceBookmarkNewerActions);
		SetComboBoxFromModificationAction(modificationActionSet.SourceActions.BookmarkOlder, comboBox_ModificationActionSet_SourceBookmarkOlderActions);
		SetComboBoxFromModificationAction(modificationActionSet.SourceActions.BookmarkMissing, comboBox_ModificationActionSet_SourceBookmarkMissingActions);
		SetComboBoxFromModificationAction(modificationActionSet.SourceActions.BookmarkOnly, comboBox_ModificationActionSet_SourceBookmarkOnlyActions);
		SetComboBoxFromModificationAction(modificationActionSet.TargetActions.BookmarkSame, comboBox_ModificationActionSet_TargetBookmarkSameActions);
		SetComboBoxFromModificationAction(modificationActionSet.TargetActions.BookmarkNewer, comboBox_ModificationActionSet_TargetBookmarkNewerActions);
		SetComboBoxFromModificationAction(modificationActionSet.TargetActions.BookmarkOlder, comboBox_ModificationActionSet_TargetBookmarkOlderActions);
		SetComboBoxFromModificationAction(modificationActionSet.TargetActions.BookmarkMissing, comboBox_ModificationActionSet_TargetBookmarkMissingActions);
		SetComboBoxFromModificationAction(modificationActionSet.TargetActions.BookmarkOnly, comboBox_ModificationActionSet_TargetBookmarkOnlyActions);
		SetComboBoxFromModificationAction(modificationActionSet.SourceActions.FolderMatched, comboBox_ModificationActionSet_SourceFolderMatchedActions);
		SetComboBoxFromModificationAction(modificationActionSet.SourceActions.FolderMissing, comboBox_ModificationActionSet_SourceFolderMissingActions);
		SetComboBoxFromModificationAction(modificationActionSet.SourceActions.FolderOnly, comboBox_ModificationActionSet_SourceFolderOnlyActions);
		SetComboBoxFromModificationAction(modificationActionSet.TargetActions.FolderMatched, comboBox_ModificationActionSet_TargetFolderMatchedActions);
		SetComboBoxFromModificationAction(modificationActionSet.TargetActions.FolderMissing, comboBox_ModificationActionSet_TargetFolderMissingActions);
		SetComboBoxFromModificationAction(modificationActionSet.TargetActions.FolderOnly, comboBox_ModificationActionSet_TargetFolderOnlyActions);

		// The three matching flags are copied directly, with no dependence on which preset was
		// chosen.
		checkBox_Other_BookmarkToolbars.Checked = modificationActionSet.MatchBookmarkToolbars;
		checkBox_Other_MenuFolders.Checked = modificationActionSet.MatchMenuFolders;
		checkBox_Other_OtherFolders.Checked = modificationActionSet.MatchOtherFolders;

		// The flag is cleared only after all controls hold the new set.
		_updatingUI = false;
	}

	/// <summary>Populates the modification action combo boxes.</summary>
	protected void PopulateComboBoxes()
	{
		// For the bookmark panel the list always begins with NoChange and then adds Create, Delete
		// and Replace unless excluded. Same, Newer and Older get all four items. The two Missing
		// boxes get NoChange and Create. The two Only boxes get NoChange and Delete.
		foreach (Control control in tableLayoutPanel_Source.Controls)
		{
			var comboBox = control as ComboBox;

			if (null != comboBox)
			{
				// Only ComboBox children are filled; labels in the same panel are skipped by the
				// cast check above.
				string loadedString;

				loadedString = Localizer.Translate("ModificationSetEditor_NoChange_Text");
				comboBox.Items.Add(loadedString);

				if (comboBox != comboBox_ModificationActionSet_SourceBookmarkOnlyActions && comboBox != comboBox_ModificationActionSet_TargetBookmarkOnlyActions)
				{
					loadedString = Localizer.Translate("ModificationSetEditor_Create_Text");
					comboBox.Items.Add(loadedString);
				}

				if (comboBox != comboBox_ModificationActionSet_SourceBookmarkMissingActions && comboBox != comboBox_ModificationActionSet_TargetBookmarkMissingActions)
				{
					loadedString = Localizer.Translate("ModificationSetEditor_Delete_Text");
					comboBox.Items.Add(loadedString);
				}

				if (comboBox != comboBox_ModificationActionSet_SourceBookmarkMissingActions && comboBox != comboBox_ModificationActionSet_TargetBookmarkMissingActions
					&& comboBox != comboBox_ModificationActionSet_SourceBookmarkOnlyActions && comboBox != comboBox_ModificationActionSet_TargetBookmarkOnlyActions)
				{
					loadedString = Localizer.Translate("ModificationSetEditor_Replace_Text");
					comboBox.Items.Add(loadedString);
				}

				// Index 0 is always NoChange, so every list starts at NoChange before any set is
				// applied.
				comboBox.SelectedIndex = 0;
			}
		}

		// The folder panel also offers Use, added second. Matched boxes get all five items:
		// NoChange, Use, Create, Delete and Replace. Missing boxes get NoChange and Create. Only
		// boxes get NoChange, Use and Delete.
		foreach (Control control in tableLayoutPanel_Target.Controls)
		{
			var comboBox = control as ComboBox;

			if (null != comboBox)
			{
				// Load indivdial item strings
				string loadedString;

				loadedString = Localizer.Translate("ModificationSetEditor_NoChange_Text");
				comboBox.Items.Add(loadedString);

				// Missing folder boxes are excluded here and again from Delete and Replace, which
				// leaves them only NoChange and Create.
				if (comboBox != comboBox_ModificationActionSet_SourceFolderMissingActions && comboBox != comboBox_ModificationActionSet_TargetFolderMissingActions)
				{
					loadedString = Localizer.Translate("ModificationSetEditor_Use_Text");
					comboBox.Items.Add(loadedString);
				}

				if (comboBox != comboBox_ModificationActionSet_SourceFolderOnlyActions && comboBox != comboBox_ModificationActionSet_TargetFolderOnlyActions)
				{
					loadedString = Localizer.Translate("ModificationSetEditor_Create_Text");
					comboBox.Items.Add(loadedString);
				}

				if (comboBox != comboBox_ModificationActionSet_SourceFolderMissingActions && comboBox != comboBox_ModificationActionSet_TargetFolderMissingActions)
				{
					loadedString = Localizer.Translate("ModificationSetEditor_Delete_Text");
					comboBox.Items.Add(loadedString);
				}

				if (comboBox != comboBox_ModificationActionSet_SourceFolderMissingActions && comboBox != comboBox_ModificationActionSet_TargetFolderMissingActions
					&& comboBox != comboBox_ModificationActionSet_SourceFolderOnlyActions && comboBox != comboBox_ModificationActionSet_TargetFolderOnlyActions)
				{
					loadedString = Localizer.Translate("ModificationSetEditor_Replace_Text");
					comboBox.Items.Add(loadedString);
				}

				comboBox.SelectedIndex = 0;
			}
		}
	}

	/// <summary>Sets a combobox from modification action.</summary>
	/// <param name="modificationAction">Modification action to set.</param>
	/// <param name="comboBox">The comboBox to modify.</param>
	private void SetComboBoxFromModificationAction(ModificationAction modificationAction, ComboBox comboBox)
	{
		// The method searches the items for the translated text of the given action and selects
		// the first match. If the action is not offered in this box, for example Replace in a
		// Missing box, the loop ends with no match and the previous selection stays.
		foreach (var box in comboBox.Items)
		{
			var item = box as string;

			// Items that are not strings, or are empty strings, are skipped, so only the
			// translated action names can match.
			if (!string.IsNullOrEmpty(item))
			{
				// Each check compares against a fresh Translate call. This only works if Translate
				// returns the same text it returned when PopulateComboBoxes ran.
				if (modificationAction == ModificationAction.Create && item.Equals(Localizer.Translate("ModificationSetEditor_Create_Text")))
				{
					comboBox.SelectedItem = box;
					break;
				}

				if (modificationAction == ModificationAction.Delete && item.Equals(Localizer.Translate("ModificationSetEditor_Delete_Text")))
				{
					comboBox.SelectedItem = box;
					break;
				}

				if (modificationAction == ModificationAction.NoChange && item.Equals(Localizer.Translate("ModificationSetEditor_NoChange_Text")))
				{
					comboBox.SelectedItem = box;
					break;
				}

				if (modificationAction == ModificationAction.Replace && item.Equals(Localizer.Translate("ModificationSetEditor_Replace_Text")))
				{
					comboBox.SelectedItem = box;
					break;
				}

				if (modificationAction == ModificationAction.Use && item.Equals(Localizer.Translate("ModificationSetEditor_Use_Text")))
				{
					comboBox.SelectedItem = box;
					break;
				}
			}
		}
	}

	/// <summary>Gets the modification action set from UI.</summary>
	/// <returns>The modification action set from UI.</returns>
	private ModificationActionSet GetModificationActionSetFromUI()
	{
		// A fresh set is built on each call, and each field is filled from its own combo box or
		// check box.
		var modificationActionSet = new ModificationActionSet();

		modificationActionSet.SourceActions.BookmarkSame = GetModificationActionFromComboBox(comboBox_ModificationActionSet_SourceBookmarkSameActions);
		modificationActionSet.SourceActions.BookmarkNewer = GetModificationActionFromComboBox(comboBox_ModificationActionSet_SourceBookmarkNewerActions);
		modificationActionSet.SourceActions.BookmarkOlder = GetModificationActionFromComboBox(comboBox_ModificationActionSet_SourceBookmarkOlderActions);
		modificationActionSet.SourceActions.BookmarkMissing = GetModificationActionFromComboBox(comboBox_ModificationActionSet_SourceBookmarkMissingActions);
		modificationActionSet.SourceActions.BookmarkOnly = GetModificationActionFromComboBox(comboBox_ModificationActionSet_SourceBookmarkOnlyActions);
		modificationActionSet.TargetActions.BookmarkSame = GetModificationActionFromComboBox(comboBox_ModificationActionSet_TargetBookmarkSameActions);
		modificationActionSet.TargetActions.BookmarkNewer = GetModificationActionFromComboBox(comboBox_ModificationActionSet_TargetBookmarkNewerActions);
		modificationActionSet.TargetActions.BookmarkOlder = GetModificationActionFromComboBox(comboBox_ModificationActionSet_TargetBookmarkOlderActions);
		modificationActionSet.TargetActions.BookmarkMissing = GetModificationActionFromComboBox(comboBox_ModificationActionSet_TargetBookmarkMissingActions);
		modificationActionSet.TargetActions.BookmarkOnly = GetModificationActionFromComboBox(comboBox_ModificationActionSet_TargetBookmarkOnlyActions);
		// The folder fields come from the folder panel combo boxes, which are also the only boxes
		// that can yield Use.
		modificationActionSet.SourceActions.FolderMatched = GetModificationActionFromComboBox(comboBox_ModificationActionSet_SourceFolderMatchedActions);
		modificationActionSet.SourceActions.FolderMissing = GetModificationActionFromComboBox(comboBox_ModificationActionSet_SourceFolderMissingActions);
		modificationActionSet.SourceActions.FolderOnly = GetModificationActionFromComboBox(comboBox_ModificationActionSet_SourceFolderOnlyActions);
		modificationActionSet.TargetActions.FolderMatched = GetModificationActionFromComboBox(comboBox_ModificationActionSet_TargetFolderMatchedActions);
		modificationActionSet.TargetActions.FolderMissing = GetModificationActionFromComboBox(comboBox_ModificationActionSet_TargetFolderMissingActions);
		modificationActionSet.TargetActions.FolderOnly = GetModificationActionFromComboBox(comboBox_ModificationActionSet_TargetFolderOnlyActions);

		modificationActionSet.MatchBookmarkToolbars = checkBox_Other_BookmarkToolbars.Checked;
		modificationActionSet.MatchMenuFolders = checkBox_Other_MenuFolders.Checked;
		modificationActionSet.MatchOtherFolders = checkBox_Other_OtherFolders.Checked;

		return modificationActionSet;
	}

	/// <summary>Gets a modification action from combo box.</summary>
	/// <param name="comboBox">The comboBox object.</param>
	/// <returns>The modification action.</returns>
	private ModificationAction GetModificationActionFromComboBox(ComboBox comboBox)
	{
		// The selected text is mapped back to an action by comparing it with each translated name,
		// NoChange first. With DropDownList style, Text is the selected item's text.
		if (comboBox.Text.Equals(Localizer.Translate("ModificationSetEditor_NoChange_Text")))
		{
			return ModificationAction.NoChange;
		}
		if (comboBox.Text.Equals(Localizer.Translate("ModificationSetEditor_Create_Text")))
		{
			return ModificationAction.Create;
		}
		if (comboBox.Text.Equals(Localizer.Translate("ModificationSetEditor_Delete_Text")))
		{
			return ModificationAction.Delete;
		}
		if (comboBox.Text.Equals(Localizer.Translate("ModificationSetEditor_Replace_Text")))
		{
			return ModificationAction.Replace;
		}
		if (comboBox.Text.Equals(Localizer.Translate("ModificationSetEditor_Use_Text")))
		{
			return ModificationAction.Use;
		}

		// Any text that matches none of the five names throws a plain Exception, and so does an
		// empty selection. GetActionSet then fails as a whole.
		throw new Exception();
	}

	/// <summary>Enables or disables edit area.</summary>
	/// <param name="isEnabled">True to enable. Otherwise disables.</param>
	private void SetEditAreaToEnabled(bool isEnabled)
	{
		// All three panels change together, so the check boxes lock and unlock with the combo
		// boxes.
		tableLayoutPanel_Source.Enabled = isEnabled;
		tableLayoutPanel_Target.Enabled = isEnabled;
		tableLayoutPanel_Other.Enabled = isEnabled;
	}

	/// <summary>Applies the preset chosen in the drop down button.</summary>
	private void dropDownButton_PresetSelection_SelectionUpdated(object sender, EventArgs e)
	{
		// The selected item is found by name, using the same prefix, Id and "Item" format as
		// InitializePresetSelectionContextMenu.
		string selectedName = dropDownButton_PresetSelection.GetSelectedItem().Name;

		if (selectedName.Equals("ToolStripMenuItem_PresetSelection_" + ModificationActionSet.AddActionSet.Id + "Item"))
		{
			// A fixed preset locks the edit area so that its values cannot be edited in place.
			SetEditAreaToEnabled(false);
			label_ModificationActionSet_PresetDescription.Text = ModificationActionSet.AddActionSet.Description;
			// The preset is loaded only for a user choice. When SetModificationActionSetToUI
			// caused the selection, the flag is true and loading is skipped to avoid reapplying a
			// set.
			if (!_updatingUI)
			{
				SetActionSet(ModificationActionSet.AddActionSet);
			}
		}
		else if (selectedName.Equals("ToolStripMenuItem_PresetSelection_" + ModificationActionSet.UpdateActionSet.Id + "Item"))
		{
			SetEditAreaToEnabled(false);
			label_ModificationActionSet_PresetDescription.Text = ModificationActionSet.UpdateActionSet.Description;
			if (!_updatingUI)
			{
				SetActionSet(ModificationActionSet.UpdateActionSet);
			}
		}
		else if (selectedName.Equals("ToolStripMenuItem_PresetSelection_" + ModificationActionSet.MirrorActionSet.Id + "Item"))
		{
			SetEditAreaToEnabled(false);
			label_ModificationActionSet_PresetDescription.Text = ModificationActionSet.MirrorActionSet.Description;
			if (!_updatingUI)
			{
				SetActionSet(ModificationActionSet.MirrorActionSet);
			}
		}
		else if (selectedName.Equals("ToolStripMenuItem_PresetSelection_" + ModificationActionSet.SynchronizeActionSet.Id + "Item"))
		{
			SetEditAreaToEnabled(false);
			label_ModificationActionSet_PresetDescription.Text = ModificationActionSet.SynchronizeActionSet.Description;
			if (!_updatingUI)
			{
				SetActionSet(ModificationActionSet.SynchronizeActionSet);
			}
		}
		else if (selectedName.Equals("ToolStripMenuItem_PresetSelection_" + ModificationActionSet.CustomId + "Item"))
		{
			// Custom unlocks editing but loads no values. The controls keep whatever was shown
			// last, often the previous preset, as the starting point.
			SetEditAreaToEnabled(true);
			label_ModificationActionSet_PresetDescription.Text = ModificationActionSet.CustomDescription;
		}
	}

	protected override void Dispose(bool disposing)
	{
		// Only the container is released here. It holds the context menu, which was created with
		// _components; base.Dispose then disposes the child controls.
		if (disposing && _components != null)
		{
			_components.Dispose();
		}
		base.Dispose(disposing);
	}

	#region Designer

	/// <summary>
	/// Builds the control tree. The mother table puts the preset button at column 0 row 0 and the
	/// description at column 1 row 0. The group box spans both columns in row 1 and holds the main
	/// table, whose tab control has the bookmark, folder and option pages. Layout is suspended
	/// while the controls are set up and resumed at the end. The combo boxes use DropDownList so
	/// their Text is always an item. The captions set here are overwritten by InitializeDefaults
	/// during construction.
	/// </summary>
	private void InitializeComponent()
	{
		_components = new Container();
		this.tableLayoutPanel_MotherTable = new TableLayoutPanel();
		this.dropDownButton_PresetSelection = new DropDownButton();
		this.groupBox_ModificationActionSet = new SuppressiblePaintControl();
		this.tableLayoutPanel_Main = new DoubleBufferedTablePanel();
		this.tabControl_SourceOrTarget = new TabControl();
		this.tabPage_Source = new TabPage();
		this.tableLayoutPanel_Source = new TableLayoutPanel();
		this.label_ModificationActionSet_TargetBookmarkOnly = new Label();
		this.label_ModificationActionSet_TargetBookmarkMissing = new Label();
		this.label_ModificationActionSet_TargetBookmarkOlder = new Label();
		this.label_ModificationActionSet_TargetBookmarkNewer = new Label();
		this.label_ModificationActionSet_SourceBookmarkOnly = new Label();
		this.label_ModificationActionSet_SourceBookmarkMissing = new Label();
		this.label_ModificationActionSet_SourceBookmarkOlder = new Label();
		this.label_ModificationActionSet_SourceBookmarkNewer = new Label();
		this.comboBox_ModificationActionSet_SourceBookmarkNewerActions = new ComboBox();
		this.comboBox_ModificationActionSet_TargetBookmarkSameActions = new ComboBox();
		this.label_ModificationActionSet_SourceBookmarkSame = new Label();
		this.label_ModificationActionSet_TargetBookmarkSame = new Label();
		this.comboBox_ModificationActionSet_SourceBookmarkSameActions = new ComboBox();
		this.comboBox_ModificationActionSet_SourceBookmarkMissingActions = new ComboBox();
		this.comboBox_ModificationActionSet_SourceBookmarkOnlyActions = new ComboBox();
		this.comboBox_ModificationActionSet_TargetBookmarkOnlyActions = new ComboBox();
		this.comboBox_ModificationActionSet_TargetBookmarkMissingActions = new ComboBox();
		this.comboBox_ModificationActionSet_TargetBookmarkNewerActions = new ComboBox();
		this.comboBox_ModificationActionSet_SourceBookmarkOlderActions = new ComboBox();
		this.comboBox_ModificationActionSet_TargetBookmarkOlderActions = new ComboBox();
		this.tabPage_Target = new TabPage();
		this.tableLayoutPanel_Target = new TableLayoutPanel();
		this.label_ModificationActionSet_TargetFolderOnly = new Label();
		this.label_ModificationActionSet_TargetFolderMissing = new Label();
		this.label_ModificationActionSet_SourceFolderOnly = new Label();
		this.label_ModificationActionSet_SourceFolderMissing = new Label();
		this.comboBox_ModificationActionSet_TargetFolderMatchedActions = new ComboBox();
		this.label_ModificationActionSet_SourceFolderMatched = new Label();
		this.label_ModificationActionSet_TargetFolderMatched = new Label();
		this.comboBox_ModificationActionSet_SourceFolderMatchedActions = new ComboBox();
		this.comboBox_ModificationActionSet_SourceFolderMissingActions = new ComboBox();
		this.comboBox_ModificationActionSet_SourceFolderOnlyActions = new ComboBox();
		this.comboBox_ModificationActionSet_TargetFolderOnlyActions = new ComboBox();
		this.comboBox_ModificationActionSet_TargetFolderMissingActions = new ComboBox();
		this.tabPage_Options = new TabPage();
		this.tableLayoutPanel_Other = new TableLayoutPanel();
		this.checkBox_Other_BookmarkToolbars = new CheckBox();
		this.label_ModificationActionSet_PresetDescription = new Label();
		this.contextMenu_PresetSelection = new ContextMenuStrip(_components);
		this.checkBox_Other_MenuFolders = new CheckBox();
		this.checkBox_Other_OtherFolders = new CheckBox();
		this.tableLayoutPanel_MotherTable.SuspendLayout();
		this.groupBox_ModificationActionSet.SuspendLayout();
		this.tableLayoutPanel_Main.SuspendLayout();
		this.tabControl_SourceOrTarget.SuspendLayout();
		this.tabPage_Source.SuspendLayout();
		this.tableLayoutPanel_Source.SuspendLayout();
		this.tabPage_Target.SuspendLayout();
		this.tableLayoutPanel_Target.SuspendLayout();
		this.tabPage_Options.SuspendLayout();
		this.tableLayoutPanel_Other.SuspendLayout();
		this.SuspendLayout();
		// 
		// tableLayoutPanel_MotherTable
		// 
		this.tableLayoutPanel_MotherTable.AutoSize = true;
		this.tableLayoutPanel_MotherTable.AutoSizeMode = AutoSizeMode.GrowAndShrink;
		this.tableLayoutPanel_MotherTable.ColumnCount = 2;
		this.tableLayoutPanel_MotherTable.ColumnStyles.Add(new ColumnStyle());
		this.tableLayoutPanel_MotherTable.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
		this.tableLayoutPanel_MotherTable.Controls.Add(this.dropDownButton_PresetSelection, 0, 0);
		this.tableLayoutPanel_MotherTable.Controls.Add(this.groupBox_ModificationActionSet, 0, 1);
		this.tableLayoutPanel_MotherTable.Controls.Add(this.label_ModificationActionSet_PresetDescription, 1, 0);
		this.tableLayoutPanel_MotherTable.Dock = DockStyle.Fill;
		this.tableLayoutPanel_MotherTable.Location = new Point(0, 0);
		this.tableLayoutPanel_MotherTable.Name = "tableLayoutPanel_MotherTable";
		this.tableLayoutPanel_MotherTable.RowCount = 2;
		this.tableLayoutPanel_MotherTable.RowStyles.Add(new RowStyle());
		this.tableLayoutPanel_MotherTable.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
		this.tableLayoutPanel_MotherTable.Size = new Size(689, 375);
		this.tableLayoutPanel_MotherTable.TabIndex = 0;
		// 
		// dropDownButton_PresetSelection
		// 
		this.dropDownButton_PresetSelection.Anchor = AnchorStyles.Left;
		this.dropDownButton_PresetSelection.ImageAlign = ContentAlignment.MiddleLeft;
		this.dropDownButton_PresetSelection.Location = new Point(3, 3);
		this.dropDownButton_PresetSelection.SetDropDownMenu(null);
		this.dropDownButton_PresetSelection.Name = "dropDownButton_PresetSelection";
		this.dropDownButton_PresetSelection.Padding = new Padding(3);
		this.dropDownButton_PresetSelection.SetSelectedItem(null);
		this.dropDownButton_PresetSelection.Size = new Size(140, 30);
		this.dropDownButton_PresetSelection.TabIndex = 0;
		this.dropDownButton_PresetSelection.TextAlign = ContentAlignment.MiddleLeft;
		this.dropDownButton_PresetSelection.TextImageRelation = TextImageRelation.ImageBeforeText;
		this.dropDownButton_PresetSelection.UseVisualStyleBackColor = true;
		this.dropDownButton_PresetSelection.AddSelectionUpdated(new EventHandler(this.dropDownButton_PresetSelection_SelectionUpdated));
		// 
		// groupBox_ModificationActionSet
		// 
		this.groupBox_ModificationActionSet.SetExpandedHeight(null);
		this.tableLayoutPanel_MotherTable.SetColumnSpan(this.groupBox_ModificationActionSet, 2);
		this.groupBox_ModificationActionSet.Controls.Add(this.tableLayoutPanel_Main);
		this.groupBox_ModificationActionSet.Dock = DockStyle.Top;
		this.groupBox_ModificationActionSet.SetEnabledTextColor(Color.Black);
		this.groupBox_ModificationActionSet.SetDisabledTextColor(Color.Black);
		this.groupBox_ModificationActionSet.Location = new Point(3, 44);
		this.groupBox_ModificationActionSet.Margin = new Padding(3, 8, 3, 3);
		this.groupBox_ModificationActionSet.Name = "groupBox_ModificationActionSet";
		this.groupBox_ModificationActionSet.Padding = new Padding(8);
		this.groupBox_ModificationActionSet.Size = new Size(683, 328);
		this.groupBox_ModificationActionSet.TabIndex = 1;
		this.groupBox_ModificationActionSet.TabStop = false;
		this.groupBox_ModificationActionSet.Text = "Empty";
		// 
		// tableLayoutPanel_Main
		// 
		this.tableLayoutPanel_Main.AutoSize = true;
		this.tableLayoutPanel_Main.AutoSizeMode = AutoSizeMode.GrowAndShrink;
		this.tableLayoutPanel_Main.ColumnCount = 1;
		this.tableLayoutPanel_Main.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50F));
		this.tableLayoutPanel_Main.Controls.Add(this.tabControl_SourceOrTarget, 0, 0);
		this.tableLayoutPanel_Main.Dock = DockStyle.Fill;
		this.tableLayoutPanel_Main.Location = new Point(8, 21);
		this.tableLayoutPanel_Main.Name = "tableLayoutPanel_Main";
		this.tableLayoutPanel_Main.RowCount = 1;
		this.tableLayoutPanel_Main.RowStyles.Add(new RowStyle(SizeType.Percent, 50F));
		this.tableLayoutPanel_Main.Size = new Size(667, 299);
		this.tableLayoutPanel_Main.TabIndex = 1;
		// 
		// tabControl_SourceOrTarget
		// 
		this.tabControl_SourceOrTarget.Controls.Add(this.tabPage_Source);
		this.tabControl_SourceOrTarget.Controls.Add(this.tabPage_Target);
		this.tabControl_SourceOrTarget.Controls.Add(this.tabPage_Options);
		this.tabControl_SourceOrTarget.Dock = DockStyle.Fill;
		this.tabControl_SourceOrTarget.Location = new Point(22, 3);
		this.tabControl_SourceOrTarget.Margin = new Padding(22, 3, 3, 3);
		this.tabControl_SourceOrTarget.Name = "tabControl_SourceOrTarget";
		this.tabControl_SourceOrTarget.SelectedIndex = 0;
		this.tabControl_SourceOrTarget.Size = new Size(642, 293);
		this.tabControl_SourceOrTarget.TabIndex = 0;
		// 
		// tabPage_Source
		// 
		this.tabPage_Source.Controls.Add(this.tableLayoutPanel_Source);
		this.tabPage_Source.Location = new Point(4, 22);
		this.tabPage_Source.Name = "tabPage_Source";
		this.tabPage_Source.Padding = new Padding(3);
		this.tabPage_Source.AutoScroll = true;
		this.tabPage_Source.Size = new Size(634, 267);
		this.tabPage_Source.TabIndex = 0;
		this.tabPage_Source.Text = "Source";
		// 
		// tableLayoutPanel_Source
		// 
		this.tableLayoutPanel_Source.AutoSize = true;
		this.tableLayoutPanel_Source.AutoSizeMode = AutoSizeMode.GrowAndShrink;
		this.tableLayoutPanel_Source.ColumnCount = 5;
		this.tableLayoutPanel_Source.ColumnStyles.Add(new ColumnStyle());
		this.tableLayoutPanel_Source.ColumnStyles.Add(new ColumnStyle());
		this.tableLayoutPanel_Source.ColumnStyles.Add(new ColumnStyle());
		this.tableLayoutPanel_Source.ColumnStyles.Add(new ColumnStyle());
		this.tableLayoutPanel_Source.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
		this.tableLayoutPanel_Source.Controls.Add(this.label_ModificationActionSet_TargetBookmarkOnly, 2, 4);
		this.tableLayoutPanel_Source.Controls.Add(this.label_ModificationActionSet_TargetBookmarkMissing, 2, 3);
		this.tableLayoutPanel_Source.Controls.Add(this.label_ModificationActionSet_TargetBookmarkOlder, 2, 2);
		this.tableLayoutPanel_Source.Controls.Add(this.label_ModificationActionSet_TargetBookmarkNewer, 2, 1);
		this.tableLayoutPanel_Source.Controls.Add(this.label_ModificationActionSet_SourceBookmarkOnly, 0, 4);
		this.tableLayoutPanel_Source.Controls.Add(this.label_ModificationActionSet_SourceBookmarkMissing, 0, 3);
		this.tableLayoutPanel_Source.Controls.Add(this.label_ModificationActionSet_SourceBookmarkOlder, 0, 2);
		this.tableLayoutPanel_Source.Controls.Add(this.label_ModificationActionSet_SourceBookmarkNewer, 0, 1);
		this.tableLayoutPanel_Source.Controls.Add(this.comboBox_ModificationActionSet_SourceBookmarkNewerActions, 1, 1);
		this.tableLayoutPanel_Source.Controls.Add(this.comboBox_ModificationActionSet_TargetBookmarkSameActions, 3, 0);
		this.tableLayoutPanel_Source.Controls.Add(this.label_ModificationActionSet_SourceBookmarkSame, 0, 0);
		this.tableLayoutPanel_Source.Controls.Add(this.label_ModificationActionSet_TargetBookmarkSame, 2, 0);
		this.tableLayoutPanel_Source.Controls.Add(this.comboBox_ModificationActionSet_SourceBookmarkSameActions, 1, 0);
		this.tableLayoutPanel_Source.Controls.Add(this.comboBox_ModificationActionSet_SourceBookmarkMissingActions, 1, 3);
		this.tableLayoutPanel_Source.Controls.Add(this.comboBox_ModificationActionSet_SourceBookmarkOnlyActions, 1, 4);
		this.tableLayoutPanel_Source.Controls.Add(this.comboBox_ModificationActionSet_TargetBookmarkOnlyActions, 3, 4);
		this.tableLayoutPanel_Source.Controls.Add(this.comboBox_ModificationActionSet_TargetBookmarkMissingActions, 3, 3);
		this.tableLayoutPanel_Source.Controls.Add(this.comboBox_ModificationActionSet_TargetBookmarkNewerActions, 3, 1);
		this.tableLayoutPanel_Source.Controls.Add(this.comboBox_ModificationActionSet_SourceBookmarkOlderActions, 1, 2);
		this.tableLayoutPanel_Source.Controls.Add(this.comboBox_ModificationActionSet_TargetBookmarkOlderActions, 3, 2);
		this.tableLayoutPanel_Source.Dock = DockStyle.None;
		this.tableLayoutPanel_Source.Location = new Point(3, 3);
		this.tableLayoutPanel_Source.Name = "tableLayoutPanel_Source";
		this.tableLayoutPanel_Source.RowCount = 6;
		this.tableLayoutPanel_Source.RowStyles.Add(new RowStyle());
		this.tableLayoutPanel_Source.RowStyles.Add(new RowStyle());
		this.tableLayoutPanel_Source.RowStyles.Add(new RowStyle());
		this.tableLayoutPanel_Source.RowStyles.Add(new RowStyle());
		this.tableLayoutPanel_Source.RowStyles.Add(new RowStyle());
		this.tableLayoutPanel_Source.RowStyles.Add(new RowStyle());
		this.tableLayoutPanel_Source.RowStyles.Add(new RowStyle(SizeType.Absolute, 20F));
		this.tableLayoutPanel_Source.Size = new Size(628, 261);
		this.tableLayoutPanel_Source.TabIndex = 2;
		// 
		// label_ModificationActionSet_TargetBookmarkOnly
		// 
		this.label_ModificationActionSet_TargetBookmarkOnly.Anchor = AnchorStyles.Left;
		this.label_ModificationActionSet_TargetBookmarkOnly.AutoSize = true;
		this.label_ModificationActionSet_TargetBookmarkOnly.Location = new Point(257, 115);
		this.label_ModificationActionSet_TargetBookmarkOnly.Name = "label_ModificationActionSet_TargetBookmarkOnly";
		this.label_ModificationActionSet_TargetBookmarkOnly.Size = new Size(65, 13);
		this.label_ModificationActionSet_TargetBookmarkOnly.TabIndex = 9;
		this.label_ModificationActionSet_TargetBookmarkOnly.Text = "Missing on Source...";
		// 
		// label_ModificationActionSet_TargetBookmarkMissing
		// 
		this.label_ModificationActionSet_TargetBookmarkMissing.Anchor = AnchorStyles.Left;
		this.label_ModificationActionSet_TargetBookmarkMissing.AutoSize = true;
		this.label_ModificationActionSet_TargetBookmarkMissing.Location = new Point(257, 88);
		this.label_ModificationActionSet_TargetBookmarkMissing.Name = "label_ModificationActionSet_TargetBookmarkMissing";
		this.label_ModificationActionSet_TargetBookmarkMissing.Size = new Size(79, 13);
		this.label_ModificationActionSet_TargetBookmarkMissing.TabIndex = 7;
		this.label_ModificationActionSet_TargetBookmarkMissing.Text = "Older on Target...";
		// 
		// label_ModificationActionSet_TargetBookmarkOlder
		// 
		this.label_ModificationActionSet_TargetBookmarkOlder.Anchor = AnchorStyles.Left;
		this.label_ModificationActionSet_TargetBookmarkOlder.AutoSize = true;
		this.label_ModificationActionSet_TargetBookmarkOlder.Location = new Point(257, 61);
		this.label_ModificationActionSet_TargetBookmarkOlder.Name = "label_ModificationActionSet_TargetBookmarkOlder";
		this.label_ModificationActionSet_TargetBookmarkOlder.Size = new Size(69, 13);
		this.label_ModificationActionSet_TargetBookmarkOlder.TabIndex = 5;
		this.label_ModificationActionSet_TargetBookmarkOlder.Text = "Newer on Source...";
		// 
		// label_ModificationActionSet_TargetBookmarkNewer
		// 
		this.label_ModificationActionSet_TargetBookmarkNewer.Anchor = AnchorStyles.Left;
		this.label_ModificationActionSet_TargetBookmarkNewer.AutoSize = true;
		this.label_ModificationActionSet_TargetBookmarkNewer.Location = new Point(257, 34);
		this.label_ModificationActionSet_TargetBookmarkNewer.Name = "label_ModificationActionSet_TargetBookmarkNewer";
		this.label_ModificationActionSet_TargetBookmarkNewer.Size = new Size(75, 13);
		this.label_ModificationActionSet_TargetBookmarkNewer.TabIndex = 3;
		this.label_ModificationActionSet_TargetBookmarkNewer.Text = "Same on S...";
		// 
		// label_ModificationActionSet_SourceBookmarkOnly
		// 
		this.label_ModificationActionSet_SourceBookmarkOnly.Anchor = AnchorStyles.Left;
		this.label_ModificationActionSet_SourceBookmarkOnly.AutoSize = true;
		this.label_ModificationActionSet_SourceBookmarkOnly.Location = new Point(3, 115);
		this.label_ModificationActionSet_SourceBookmarkOnly.Name = "label_ModificationActionSet_SourceBookmarkOnly";
		this.label_ModificationActionSet_SourceBookmarkOnly.Size = new Size(68, 13);
		this.label_ModificationActionSet_SourceBookmarkOnly.TabIndex = 8;
		this.label_ModificationActionSet_SourceBookmarkOnly.Text = "Missing Sort";
		// 
		// label_ModificationActionSet_SourceBookmarkMissing
		// 
		this.label_ModificationActionSet_SourceBookmarkMissing.Anchor = AnchorStyles.Left;
		this.label_ModificationActionSet_SourceBookmarkMissing.AutoSize = true;
		this.label_ModificationActionSet_SourceBookmarkMissing.Location = new Point(3, 88);
		this.label_ModificationActionSet_SourceBookmarkMissing.Name = "label_ModificationActionSet_SourceBookmarkMissing";
		this.label_ModificationActionSet_SourceBookmarkMissing.Size = new Size(82, 13);
		this.label_ModificationActionSet_SourceBookmarkMissing.TabIndex = 6;
		this.label_ModificationActionSet_SourceBookmarkMissing.Text = "Older Sort [i]";
		// 
		// label_ModificationActionSet_SourceBookmarkOlder
		// 
		this.label_ModificationActionSet_SourceBookmarkOlder.Anchor = AnchorStyles.Left;
		this.label_ModificationActionSet_SourceBookmarkOlder.AutoSize = true;
		this.label_ModificationActionSet_SourceBookmarkOlder.Location = new Point(3, 61);
		this.label_ModificationActionSet_SourceBookmarkOlder.Name = "label_ModificationActionSet_SourceBookmarkOlder";
		this.label_ModificationActionSet_SourceBookmarkOlder.Size = new Size(72, 13);
		this.label_ModificationActionSet_SourceBookmarkOlder.TabIndex = 4;
		this.label_ModificationActionSet_SourceBookmarkOlder.Text = "Newer Sort [s]";
		// 
		// label_ModificationActionSet_SourceBookmarkNewer
		// 
		this.label_ModificationActionSet_SourceBookmarkNewer.Anchor = AnchorStyles.Left;
		this.label_ModificationActionSet_SourceBookmarkNewer.AutoSize = true;
		this.label_ModificationActionSet_SourceBookmarkNewer.Location = new Point(3, 34);
		this.label_ModificationActionSet_SourceBookmarkNewer.Name = "label_ModificationActionSet_SourceBookmarkNewer";
		this.label_ModificationActionSet_SourceBookmarkNewer.Size = new Size(78, 13);
		this.label_ModificationActionSet_SourceBookmarkNewer.TabIndex = 2;
		this.label_ModificationActionSet_SourceBookmarkNewer.Text = "Same Sort =";
		// 
		// comboBox_ModificationActionSet_SourceBookmarkNewerActions
		// 
		this.comboBox_ModificationActionSet_SourceBookmarkNewerActions.Anchor = AnchorStyles.Left | AnchorStyles.Right;
		this.comboBox_ModificationActionSet_SourceBookmarkNewerActions.DropDownStyle = ComboBoxStyle.DropDownList;
		this.comboBox_ModificationActionSet_SourceBookmarkNewerActions.FormattingEnabled = true;
		this.comboBox_ModificationActionSet_SourceBookmarkNewerActions.Location = new Point(91, 30);
		this.comboBox_ModificationActionSet_SourceBookmarkNewerActions.Name = "comboBox_ModificationActionSet_SourceBookmarkNewerActions";
		this.comboBox_ModificationActionSet_SourceBookmarkNewerActions.Size = new Size(160, 21);
		this.comboBox_ModificationActionSet_SourceBookmarkNewerActions.TabIndex = 2;
		// 
		// comboBox_ModificationActionSet_TargetBookmarkSameActions
		// 
		this.comboBox_ModificationActionSet_TargetBookmarkSameActions.Anchor = AnchorStyles.Left | AnchorStyles.Right;
		this.comboBox_ModificationActionSet_TargetBookmarkSameActions.DropDownStyle = ComboBoxStyle.DropDownList;
		this.comboBox_ModificationActionSet_TargetBookmarkSameActions.FormattingEnabled = true;
		this.comboBox_ModificationActionSet_TargetBookmarkSameActions.Location = new Point(342, 3);
		this.comboBox_ModificationActionSet_TargetBookmarkSameActions.Name = "comboBox_ModificationActionSet_TargetBookmarkSameActions";
		this.comboBox_ModificationActionSet_TargetBookmarkSameActions.Size = new Size(160, 21);
		this.comboBox_ModificationActionSet_TargetBookmarkSameActions.TabIndex = 1;
		// 
		// label_ModificationActionSet_SourceBookmarkSame
		// 
		this.label_ModificationActionSet_SourceBookmarkSame.Anchor = AnchorStyles.Left;
		this.label_ModificationActionSet_SourceBookmarkSame.AutoSize = true;
		this.label_ModificationActionSet_SourceBookmarkSame.Location = new Point(3, 7);
		this.label_ModificationActionSet_SourceBookmarkSame.Name = "label_ModificationActionSet_SourceBookmarkSame";
		this.label_ModificationActionSet_SourceBookmarkSame.Size = new Size(74, 13);
		this.label_ModificationActionSet_SourceBookmarkSame.TabIndex = 0;
		this.label_ModificationActionSet_SourceBookmarkSame.Text = "Folder on S...";
		// 
		// label_ModificationActionSet_TargetBookmarkSame
		// 
		this.label_ModificationActionSet_TargetBookmarkSame.Anchor = AnchorStyles.Left;
		this.label_ModificationActionSet_TargetBookmarkSame.AutoSize = true;
		this.label_ModificationActionSet_TargetBookmarkSame.Location = new Point(257, 7);
		this.label_ModificationActionSet_TargetBookmarkSame.Name = "label_ModificationActionSet_TargetBookmarkSame";
		this.label_ModificationActionSet_TargetBookmarkSame.Size = new Size(71, 13);
		this.label_ModificationActionSet_TargetBookmarkSame.TabIndex = 1;
		this.label_ModificationActionSet_TargetBookmarkSame.Text = "Folder on T...";
		// 
		// comboBox_ModificationActionSet_SourceBookmarkSameActions
		// 
		this.comboBox_ModificationActionSet_SourceBookmarkSameActions.Anchor = AnchorStyles.Left | AnchorStyles.Right;
		this.comboBox_ModificationActionSet_SourceBookmarkSameActions.DropDownStyle = ComboBoxStyle.DropDownList;
		this.comboBox_ModificationActionSet_SourceBookmarkSameActions.FormattingEnabled = true;
		this.comboBox_ModificationActionSet_SourceBookmarkSameActions.Location = new Point(91, 3);
		this.comboBox_ModificationActionSet_SourceBookmarkSameActions.Name = "comboBox_ModificationActionSet_SourceBookmarkSameActions";
		this.comboBox_ModificationActionSet_SourceBookmarkSameActions.Size = new Size(160, 21);
		this.comboBox_ModificationActionSet_SourceBookmarkSameActions.TabIndex = 0;
		// 
		// comboBox_ModificationActionSet_SourceBookmarkMissingActions
		// 
		this.comboBox_ModificationActionSet_SourceBookmarkMissingActions.Anchor = AnchorStyles.Left | AnchorStyles.Right;
		this.comboBox_ModificationActionSet_SourceBookmarkMissingActions.DropDownStyle = ComboBoxStyle.DropDownList;
		this.comboBox_ModificationActionSet_SourceBookmarkMissingActions.FormattingEnabled = true;
		this.comboBox_ModificationActionSet_SourceBookmarkMissingActions.Location = new Point(91, 84);
		this.comboBox_ModificationActionSet_SourceBookmarkMissingActions.Name = "comboBox_ModificationActionSet_SourceBookmarkMissingActions";
		this.comboBox_ModificationActionSet_SourceBookmarkMissingActions.Size = new Size(160, 21);
		this.comboBox_ModificationActionSet_SourceBookmarkMissingActions.TabIndex = 6;
		// 
		// comboBox_ModificationActionSet_SourceBookmarkOnlyActions
		// 
		this.comboBox_ModificationActionSet_SourceBookmarkOnlyActions.Anchor = AnchorStyles.Left | AnchorStyles.Right;
		this.comboBox_ModificationActionSet_SourceBookmarkOnlyActions.DropDownStyle = ComboBoxStyle.DropDownList;
		this.comboBox_ModificationActionSet_SourceBookmarkOnlyActions.FormattingEnabled = true;
		this.comboBox_ModificationActionSet_SourceBookmarkOnlyActions.Location = new Point(91, 111);
		this.comboBox_ModificationActionSet_SourceBookmarkOnlyActions.Name = "comboBox_ModificationActionSet_SourceBookmarkOnlyActions";
		this.comboBox_ModificationActionSet_SourceBookmarkOnlyActions.Size = new Size(160, 21);
		this.comboBox_ModificationActionSet_SourceBookmarkOnlyActions.TabIndex = 8;
		// 
		// comboBox_ModificationActionSet_TargetBookmarkOnlyActions
		// 
		this.comboBox_ModificationActionSet_TargetBookmarkOnlyActions.Anchor = AnchorStyles.Left | AnchorStyles.Right;
		this.comboBox_ModificationActionSet_TargetBookmarkOnlyActions.DropDownStyle = ComboBoxStyle.DropDownList;
		this.comboBox_ModificationActionSet_TargetBookmarkOnlyActions.FormattingEnabled = true;
		this.comboBox_ModificationActionSet_TargetBookmarkOnlyActions.Location = new Point(342, 111);
		this.comboBox_ModificationActionSet_TargetBookmarkOnlyActions.Name = "comboBox_ModificationActionSet_TargetBookmarkOnlyActions";
		this.comboBox_ModificationActionSet_TargetBookmarkOnlyActions.Size = new Size(160, 21);
		this.comboBox_ModificationActionSet_TargetBookmarkOnlyActions.TabIndex = 9;
		// 
		// comboBox_ModificationActionSet_TargetBookmarkMissingActions
		// 
		this.comboBox_ModificationActionSet_TargetBookmarkMissingActions.Anchor = AnchorStyles.Left | AnchorStyles.Right;
		this.comboBox_ModificationActionSet_TargetBookmarkMissingActions.DropDownStyle = ComboBoxStyle.DropDownList;
		this.comboBox_ModificationActionSet_TargetBookmarkMissingActions.FormattingEnabled = true;
		this.comboBox_ModificationActionSet_TargetBookmarkMissingActions.Location = new Point(342, 84);
		this.comboBox_ModificationActionSet_TargetBookmarkMissingActions.Name = "comboBox_ModificationActionSet_TargetBookmarkMissingActions";
		this.comboBox_ModificationActionSet_TargetBookmarkMissingActions.Size = new Size(160, 21);
		this.comboBox_ModificationActionSet_TargetBookmarkMissingActions.TabIndex = 7;
		// 
		// comboBox_ModificationActionSet_TargetBookmarkNewerActions
		// 
		this.comboBox_ModificationActionSet_TargetBookmarkNewerActions.Anchor = AnchorStyles.Left | AnchorStyles.Right;
		this.comboBox_ModificationActionSet_TargetBookmarkNewerActions.DropDownStyle = ComboBoxStyle.DropDownList;
		this.comboBox_ModificationActionSet_TargetBookmarkNewerActions.FormattingEnabled = true;
		this.comboBox_ModificationActionSet_TargetBookmarkNewerActions.Location = new Point(342, 30);
		this.comboBox_ModificationActionSet_TargetBookmarkNewerActions.Name = "comboBox_ModificationActionSet_TargetBookmarkNewerActions";
		this.comboBox_ModificationActionSet_TargetBookmarkNewerActions.Size = new Size(160, 21);
		this.comboBox_ModificationActionSet_TargetBookmarkNewerActions.TabIndex = 3;
		// 
		// comboBox_ModificationActionSet_SourceBookmarkOlderActions
		// 
		this.comboBox_ModificationActionSet_SourceBookmarkOlderActions.Anchor = AnchorStyles.Left | AnchorStyles.Right;
		this.comboBox_ModificationActionSet_SourceBookmarkOlderActions.DropDownStyle = ComboBoxStyle.DropDownList;
		this.comboBox_ModificationActionSet_SourceBookmarkOlderActions.FormattingEnabled = true;
		this.comboBox_ModificationActionSet_SourceBookmarkOlderActions.Location = new Point(91, 57);
		this.comboBox_ModificationActionSet_SourceBookmarkOlderActions.Name = "comboBox_ModificationActionSet_SourceBookmarkOlderActions";
		this.comboBox_ModificationActionSet_SourceBookmarkOlderActions.Size = new Size(160, 21);
		this.comboBox_ModificationActionSet_SourceBookmarkOlderActions.TabIndex = 4;
		// 
		// comboBox_ModificationActionSet_TargetBookmarkOlderActions
		// 
		this.comboBox_ModificationActionSet_TargetBookmarkOlderActions.Anchor = AnchorStyles.Left | AnchorStyles.Right;
		this.comboBox_ModificationActionSet_TargetBookmarkOlderActions.DropDownStyle = ComboBoxStyle.DropDownList;
		this.comboBox_ModificationActionSet_TargetBookmarkOlderActions.FormattingEnabled = true;
		this.comboBox_ModificationActionSet_TargetBookmarkOlderActions.Location = new Point(342, 57);
		this.comboBox_ModificationActionSet_TargetBookmarkOlderActions.Name = "comboBox_ModificationActionSet_TargetBookmarkOlderActions";
		this.comboBox_ModificationActionSet_TargetBookmarkOlderActions.Size = new Size(160, 21);
		this.comboBox_ModificationActionSet_TargetBookmarkOlderActions.TabIndex = 5;
		// 
		// tabPage_Target
		// 
		this.tabPage_Target.Controls.Add(this.tableLayoutPanel_Target);
		this.tabPage_Target.Location = new Point(4, 22);
		this.tabPage_Target.Name = "tabPage_Target";
		this.tabPage_Target.Padding = new Padding(3);
		this.tabPage_Target.AutoScroll = true;
		this.tabPage_Target.Size = new Size(634, 267);
		this.tabPage_Target.TabIndex = 1;
		this.tabPage_Target.Text = "Target";
		// 
		// tableLayoutPanel_Target
		// 
		this.tableLayoutPanel_Target.AutoSize = true;
		this.tableLayoutPanel_Target.AutoSizeMode = AutoSizeMode.GrowAndShrink;
		this.tableLayoutPanel_Target.ColumnCount = 5;
		this.tableLayoutPanel_Target.ColumnStyles.Add(new ColumnStyle());
		this.tableLayoutPanel_Target.ColumnStyles.Add(new ColumnStyle());
		this.tableLayoutPanel_Target.ColumnStyles.Add(new ColumnStyle());
		this.tableLayoutPanel_Target.ColumnStyles.Add(new ColumnStyle());
		this.tableLayoutPanel_Target.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
		this.tableLayoutPanel_Target.Controls.Add(this.label_ModificationActionSet_TargetFolderOnly, 2, 2);
		this.tableLayoutPanel_Target.Controls.Add(this.label_ModificationActionSet_TargetFolderMissing, 2, 1);
		this.tableLayoutPanel_Target.Controls.Add(this.label_ModificationActionSet_SourceFolderOnly, 0, 2);
		this.tableLayoutPanel_Target.Controls.Add(this.label_ModificationActionSet_SourceFolderMissing, 0, 1);
		this.tableLayoutPanel_Target.Controls.Add(this.comboBox_ModificationActionSet_TargetFolderMatchedActions, 3, 0);
		this.tableLayoutPanel_Target.Controls.Add(this.label_ModificationActionSet_SourceFolderMatched, 0, 0);
		this.tableLayoutPanel_Target.Controls.Add(this.label_ModificationActionSet_TargetFolderMatched, 2, 0);
		this.tableLayoutPanel_Target.Controls.Add(this.comboBox_ModificationActionSet_SourceFolderMatchedActions, 1, 0);
		this.tableLayoutPanel_Target.Controls.Add(this.comboBox_ModificationActionSet_SourceFolderMissingActions, 1, 1);
		this.tableLayoutPanel_Target.Controls.Add(this.comboBox_ModificationActionSet_SourceFolderOnlyActions, 1, 2);
		this.tableLayoutPanel_Target.Controls.Add(this.comboBox_ModificationActionSet_TargetFolderOnlyActions, 3, 2);
		this.tableLayoutPanel_Target.Controls.Add(this.comboBox_ModificationActionSet_TargetFolderMissingActions, 3, 1);
		this.tableLayoutPanel_Target.Dock = DockStyle.None;
		this.tableLayoutPanel_Target.Location = new Point(3, 3);
		this.tableLayoutPanel_Target.Name = "tableLayoutPanel_Target";
		this.tableLayoutPanel_Target.RowCount = 4;
		this.tableLayoutPanel_Target.RowStyles.Add(new RowStyle());
		this.tableLayoutPanel_Target.RowStyles.Add(new RowStyle());
		this.tableLayoutPanel_Target.RowStyles.Add(new RowStyle());
		this.tableLayoutPanel_Target.RowStyles.Add(new RowStyle());
		this.tableLayoutPanel_Target.RowStyles.Add(new RowStyle(SizeType.Absolute, 20F));
		this.tableLayoutPanel_Target.RowStyles.Add(new RowStyle(SizeType.Absolute, 20F));
		this.tableLayoutPanel_Target.Size = new Size(628, 261);
		this.tableLayoutPanel_Target.TabIndex = 2;
		// 
		// label_ModificationActionSet_TargetFolderOnly
		// 
		this.label_ModificationActionSet_TargetFolderOnly.Anchor = AnchorStyles.Left;
		this.label_ModificationActionSet_TargetFolderOnly.AutoSize = true;
		this.label_ModificationActionSet_TargetFolderOnly.Location = new Point(264, 61);
		this.label_ModificationActionSet_TargetFolderOnly.Name = "label_ModificationActionSet_TargetFolderOnly";
		this.label_ModificationActionSet_TargetFolderOnly.Size = new Size(65, 13);
		this.label_ModificationActionSet_TargetFolderOnly.TabIndex = 9;
		this.label_ModificationActionSet_TargetFolderOnly.Text = "Missing on Source...";
		// 
		// label_ModificationActionSet_TargetFolderMissing
		// 
		this.label_ModificationActionSet_TargetFolderMissing.Anchor = AnchorStyles.Left;
		this.label_ModificationActionSet_TargetFolderMissing.AutoSize = true;
		this.label_ModificationActionSet_TargetFolderMissing.Location = new Point(264, 34);
		this.label_ModificationActionSet_TargetFolderMissing.Name = "label_ModificationActionSet_TargetFolderMissing";
		this.label_ModificationActionSet_TargetFolderMissing.Size = new Size(79, 13);
		this.label_ModificationActionSet_TargetFolderMissing.TabIndex = 7;
		this.label_ModificationActionSet_TargetFolderMissing.Text = "Older on Target...";
		// 
		// label_ModificationActionSet_SourceFolderOnly
		// 
		this.label_ModificationActionSet_SourceFolderOnly.Anchor = AnchorStyles.Left;
		this.label_ModificationActionSet_SourceFolderOnly.AutoSize = true;
		this.label_ModificationActionSet_SourceFolderOnly.Location = new Point(3, 61);
		this.label_ModificationActionSet_SourceFolderOnly.Name = "label_ModificationActionSet_SourceFolderOnly";
		this.label_ModificationActionSet_SourceFolderOnly.Size = new Size(68, 13);
		this.label_ModificationActionSet_SourceFolderOnly.TabIndex = 8;
		this.label_ModificationActionSet_SourceFolderOnly.Text = "Missing Sort";
		// 
		// label_ModificationActionSet_SourceFolderMissing
		// 
		this.label_ModificationActionSet_SourceFolderMissing.Anchor = AnchorStyles.Left;
		this.label_ModificationActionSet_SourceFolderMissing.AutoSize = true;
		this.label_ModificationActionSet_SourceFolderMissing.Location = new Point(3, 34);
		this.label_ModificationActionSet_SourceFolderMissing.Name = "label_ModificationActionSet_SourceFolderMissing";
		this.label_ModificationActionSet_SourceFolderMissing.Size = new Size(82, 13);
		this.label_ModificationActionSet_SourceFolderMissing.TabIndex = 6;
		this.label_ModificationActionSet_SourceFolderMissing.Text = "Older Sort [i]";
		// 
		// comboBox_ModificationActionSet_TargetFolderMatchedActions
		// 
		this.comboBox_ModificationActionSet_TargetFolderMatchedActions.Anchor = AnchorStyles.Left | AnchorStyles.Right;
		this.comboBox_ModificationActionSet_TargetFolderMatchedActions.DropDownStyle = ComboBoxStyle.DropDownList;
		this.comboBox_ModificationActionSet_TargetFolderMatchedActions.FormattingEnabled = true;
		this.comboBox_ModificationActionSet_TargetFolderMatchedActions.Location = new Point(356, 3);
		this.comboBox_ModificationActionSet_TargetFolderMatchedActions.Name = "comboBox_ModificationActionSet_TargetFolderMatchedActions";
		this.comboBox_ModificationActionSet_TargetFolderMatchedActions.Size = new Size(160, 21);
		this.comboBox_ModificationActionSet_TargetFolderMatchedActions.TabIndex = 1;
		// 
		// label_ModificationActionSet_SourceFolderMatched
		// 
		this.label_ModificationActionSet_SourceFolderMatched.Anchor = AnchorStyles.Left;
		this.label_ModificationActionSet_SourceFolderMatched.AutoSize = true;
		this.label_ModificationActionSet_SourceFolderMatched.Location = new Point(3, 7);
		this.label_ModificationActionSet_SourceFolderMatched.Name = "label_ModificationActionSet_SourceFolderMatched";
		this.label_ModificationActionSet_SourceFolderMatched.Size = new Size(89, 13);
		this.label_ModificationActionSet_SourceFolderMatched.TabIndex = 0;
		this.label_ModificationActionSet_SourceFolderMatched.Text = "Folder on Target";
		// 
		// label_ModificationActionSet_TargetFolderMatched
		// 
		this.label_ModificationActionSet_TargetFolderMatched.Anchor = AnchorStyles.Left;
		this.label_ModificationActionSet_TargetFolderMatched.AutoSize = true;
		this.label_ModificationActionSet_TargetFolderMatched.Location = new Point(264, 7);
		this.label_ModificationActionSet_TargetFolderMatched.Name = "label_ModificationActionSet_TargetFolderMatched";
		this.label_ModificationActionSet_TargetFolderMatched.Size = new Size(86, 13);
		this.label_ModificationActionSet_TargetFolderMatched.TabIndex = 1;
		this.label_ModificationActionSet_TargetFolderMatched.Text = "Folder on Source";
		// 
		// comboBox_ModificationActionSet_SourceFolderMatchedActions
		// 
		this.comboBox_ModificationActionSet_SourceFolderMatchedActions.Anchor = AnchorStyles.Left | AnchorStyles.Right;
		this.comboBox_ModificationActionSet_SourceFolderMatchedActions.DropDownStyle = ComboBoxStyle.DropDownList;
		this.comboBox_ModificationActionSet_SourceFolderMatchedActions.FormattingEnabled = true;
		this.comboBox_ModificationActionSet_SourceFolderMatchedActions.Location = new Point(98, 3);
		this.comboBox_ModificationActionSet_SourceFolderMatchedActions.Name = "comboBox_ModificationActionSet_SourceFolderMatchedActions";
		this.comboBox_ModificationActionSet_SourceFolderMatchedActions.Size = new Size(160, 21);
		this.comboBox_ModificationActionSet_SourceFolderMatchedActions.TabIndex = 0;
		// 
		// comboBox_ModificationActionSet_SourceFolderMissingActions
		// 
		this.comboBox_ModificationActionSet_SourceFolderMissingActions.Anchor = AnchorStyles.Left | AnchorStyles.Right;
		this.comboBox_ModificationActionSet_SourceFolderMissingActions.DropDownStyle = ComboBoxStyle.DropDownList;
		this.comboBox_ModificationActionSet_SourceFolderMissingActions.FormattingEnabled = true;
		this.comboBox_ModificationActionSet_SourceFolderMissingActions.Location = new Point(98, 30);
		this.comboBox_ModificationActionSet_SourceFolderMissingActions.Name = "comboBox_ModificationActionSet_SourceFolderMissingActions";
		this.comboBox_ModificationActionSet_SourceFolderMissingActions.Size = new Size(160, 21);
		this.comboBox_ModificationActionSet_SourceFolderMissingActions.TabIndex = 2;
		// 
		// comboBox_ModificationActionSet_SourceFolderOnlyActions
		// 
		this.comboBox_ModificationActionSet_SourceFolderOnlyActions.Anchor = AnchorStyles.Left | AnchorStyles.Right;
		this.comboBox_ModificationActionSet_SourceFolderOnlyActions.DropDownStyle = ComboBoxStyle.DropDownList;
		this.comboBox_ModificationActionSet_SourceFolderOnlyActions.FormattingEnabled = true;
		this.comboBox_ModificationActionSet_SourceFolderOnlyActions.Location = new Point(98, 57);
		this.comboBox_ModificationActionSet_SourceFolderOnlyActions.Name = "comboBox_ModificationActionSet_SourceFolderOnlyActions";
		this.comboBox_ModificationActionSet_SourceFolderOnlyActions.Size = new Size(160, 21);
		this.comboBox_ModificationActionSet_SourceFolderOnlyActions.TabIndex = 4;
		// 
		// comboBox_ModificationActionSet_TargetFolderOnlyActions
		// 
		this.comboBox_ModificationActionSet_TargetFolderOnlyActions.Anchor = AnchorStyles.Left | AnchorStyles.Right;
		this.comboBox_ModificationActionSet_TargetFolderOnlyActions.DropDownStyle = ComboBoxStyle.DropDownList;
		this.comboBox_ModificationActionSet_TargetFolderOnlyActions.FormattingEnabled = true;
		this.comboBox_ModificationActionSet_TargetFolderOnlyActions.Location = new Point(356, 57);
		this.comboBox_ModificationActionSet_TargetFolderOnlyActions.Name = "comboBox_ModificationActionSet_TargetFolderOnlyActions";
		this.comboBox_ModificationActionSet_TargetFolderOnlyActions.Size = new Size(160, 21);
		this.comboBox_ModificationActionSet_TargetFolderOnlyActions.TabIndex = 5;
		// 
		// comboBox_ModificationActionSet_TargetFolderMissingActions
		// 
		this.comboBox_ModificationActionSet_TargetFolderMissingActions.Anchor = AnchorStyles.Left | AnchorStyles.Right;
		this.comboBox_ModificationActionSet_TargetFolderMissingActions.DropDownStyle = ComboBoxStyle.DropDownList;
		this.comboBox_ModificationActionSet_TargetFolderMissingActions.FormattingEnabled = true;
		this.comboBox_ModificationActionSet_TargetFolderMissingActions.Location = new Point(356, 30);
		this.comboBox_ModificationActionSet_TargetFolderMissingActions.Name = "comboBox_ModificationActionSet_TargetFolderMissingActions";
		this.comboBox_ModificationActionSet_TargetFolderMissingActions.Size = new Size(160, 21);
		this.comboBox_ModificationActionSet_TargetFolderMissingActions.TabIndex = 3;
		// 
		// tabPage_Options
		// 
		this.tabPage_Options.Controls.Add(this.tableLayoutPanel_Other);
		this.tabPage_Options.Location = new Point(4, 22);
		this.tabPage_Options.Name = "tabPage_Options";
		this.tabPage_Options.Padding = new Padding(3);
		this.tabPage_Options.Size = new Size(634, 267);
		this.tabPage_Options.TabIndex = 2;
		this.tabPage_Options.Text = "Options";
		// 
		// tableLayoutPanel_Other
		// 
		this.tableLayoutPanel_Other.AutoSize = true;
		this.tableLayoutPanel_Other.AutoSizeMode = AutoSizeMode.GrowAndShrink;
		this.tableLayoutPanel_Other.ColumnCount = 2;
		this.tableLayoutPanel_Other.ColumnStyles.Add(new ColumnStyle());
		this.tableLayoutPanel_Other.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
		this.tableLayoutPanel_Other.Controls.Add(this.checkBox_Other_BookmarkToolbars, 0, 0);
		this.tableLayoutPanel_Other.Controls.Add(this.checkBox_Other_MenuFolders, 0, 1);
		this.tableLayoutPanel_Other.Controls.Add(this.checkBox_Other_OtherFolders, 0, 2);
		this.tableLayoutPanel_Other.Dock = DockStyle.Fill;
		this.tableLayoutPanel_Other.Location = new Point(3, 3);
		this.tableLayoutPanel_Other.Name = "tableLayoutPanel_Other";
		this.tableLayoutPanel_Other.RowCount = 4;
		this.tableLayoutPanel_Other.RowStyles.Add(new RowStyle());
		this.tableLayoutPanel_Other.RowStyles.Add(new RowStyle());
		this.tableLayoutPanel_Other.RowStyles.Add(new RowStyle());
		this.tableLayoutPanel_Other.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
		this.tableLayoutPanel_Other.Size = new Size(628, 261);
		this.tableLayoutPanel_Other.TabIndex = 3;
		// 
		// checkBox_Other_BookmarkToolbars
		// 
		this.checkBox_Other_BookmarkToolbars.Anchor = AnchorStyles.Left;
		this.checkBox_Other_BookmarkToolbars.AutoSize = true;
		this.checkBox_Other_BookmarkToolbars.Location = new Point(3, 3);
		this.checkBox_Other_BookmarkToolbars.Name = "checkBox_Other_BookmarkToolbars";
		this.checkBox_Other_BookmarkToolbars.Size = new Size(133, 17);
		this.checkBox_Other_BookmarkToolbars.TabIndex = 0;
		this.checkBox_Other_BookmarkToolbars.Text = "Match Bookmark Toolbars";
		this.checkBox_Other_BookmarkToolbars.UseVisualStyleBackColor = true;
		// 
		// label_ModificationActionSet_PresetDescription
		// 
		this.label_ModificationActionSet_PresetDescription.Anchor = AnchorStyles.Left | AnchorStyles.Right;
		this.label_ModificationActionSet_PresetDescription.AutoSize = true;
		this.label_ModificationActionSet_PresetDescription.Location = new Point(149, 11);
		this.label_ModificationActionSet_PresetDescription.Name = "label_ModificationActionSet_PresetDescription";
		this.label_ModificationActionSet_PresetDescription.Size = new Size(537, 13);
		this.label_ModificationActionSet_PresetDescription.TabIndex = 3;
		// 
		// contextMenu_PresetSelection
		// 
		this.contextMenu_PresetSelection.Name = "contextMenu_PresetSelection";
		this.contextMenu_PresetSelection.Size = new Size(61, 4);
		// 
		// checkBox_Other_MenuFolders
		// 
		this.checkBox_Other_MenuFolders.Anchor = AnchorStyles.Left;
		this.checkBox_Other_MenuFolders.AutoSize = true;
		this.checkBox_Other_MenuFolders.Location = new Point(3, 26);
		this.checkBox_Other_MenuFolders.Name = "checkBox_Other_MenuFolders";
		this.checkBox_Other_MenuFolders.Size = new Size(124, 17);
		this.checkBox_Other_MenuFolders.TabIndex = 1;
		this.checkBox_Other_MenuFolders.Text = "Match Menu Folders";
		this.checkBox_Other_MenuFolders.UseVisualStyleBackColor = true;
		// 
		// checkBox_Other_OtherFolders
		// 
		this.checkBox_Other_OtherFolders.Anchor = AnchorStyles.Left;
		this.checkBox_Other_OtherFolders.AutoSize = true;
		this.checkBox_Other_OtherFolders.Location = new Point(3, 49);
		this.checkBox_Other_OtherFolders.Name = "checkBox_Other_OtherFolders";
		this.checkBox_Other_OtherFolders.Size = new Size(123, 17);
		this.checkBox_Other_OtherFolders.TabIndex = 2;
		this.checkBox_Other_OtherFolders.Text = "Match Other Folders";
		this.checkBox_Other_OtherFolders.UseVisualStyleBackColor = true;
		// 
		// ModificationActionEditor
		// 
		this.AutoScaleDimensions = new SizeF(6F, 13F);
		this.AutoScaleMode = AutoScaleMode.Font;
		this.Controls.Add(this.tableLayoutPanel_MotherTable);
		this.Name = "ModificationActionEditorControl";
		this.Size = new Size(689, 375);
		this.tableLayoutPanel_MotherTable.ResumeLayout(false);
		this.tableLayoutPanel_MotherTable.PerformLayout();
		this.groupBox_ModificationActionSet.ResumeLayout(false);
		this.groupBox_ModificationActionSet.PerformLayout();
		this.tableLayoutPanel_Main.ResumeLayout(false);
		this.tabControl_SourceOrTarget.ResumeLayout(false);
		this.tabPage_Source.ResumeLayout(false);
		this.tabPage_Source.PerformLayout();
		this.tableLayoutPanel_Source.ResumeLayout(false);
		this.tableLayoutPanel_Source.PerformLayout();
		this.tabPage_Target.ResumeLayout(false);
		this.tabPage_Target.PerformLayout();
		this.tableLayoutPanel_Target.ResumeLayout(false);
		this.tableLayoutPanel_Target.PerformLayout();
		this.tabPage_Options.ResumeLayout(false);
		this.tabPage_Options.PerformLayout();
		this.tableLayoutPanel_Other.ResumeLayout(false);
		this.tableLayoutPanel_Other.PerformLayout();
		this.ResumeLayout(false);
		this.PerformLayout();
	}
	#endregion
}
