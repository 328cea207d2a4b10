using System.Windows.Forms;
using PrileDex.Transmute.Bookmarks.Porting;

/// <summary>
/// The detailed view of the ActivityDialog: the source place, the target place and the
/// modification actions one below the other in one scrolling panel.
/// </summary>
sealed class DetailEditPanel : UserControl, IActivityEditor
{
	private Activity _Activity;
	private BookmarksPlaceEditor sourcePlaceEditor = new BookmarksPlaceEditor();
	private BookmarksPlaceEditor targetPlaceEditor = new BookmarksPlaceEditor();
	private ModificationActionEditor actionSetEditor = new ModificationActionEditor();

	public DetailEditPanel()
	{
		// Groups docked to the top stack in reverse order of adding.
		AutoScroll = true;
		AddGroup(actionSetEditor, "StatisticsTab_ModificationProfile");
		AddGroup(targetPlaceEditor, "StatisticsTab_OriginalDocument");
		AddGroup(sourcePlaceEditor, "StatisticsTab_Changes");
	}

	private void AddGroup(Control editor, string key)
	{
		GroupBox group = new GroupBox();
		group.Text = Localizer.Translate(key);
		group.Dock = DockStyle.Top;
		group.Height = editor.Height + 24;
		editor.Dock = DockStyle.Fill;
		group.Controls.Add(editor);
		Controls.Add(group);
	}

	/// <summary>
	/// Like ActivityEditor, the instance given to SetActivity is updated and returned.
	/// </summary>
	public Activity GetActivity(bool flipRoles)
	{
		if (_Activity == null)
			_Activity = new Activity();
		_Activity.Source = sourcePlaceEditor.ReadPlace();
		_Activity.Target = targetPlaceEditor.ReadPlace();
		_Activity.Actions = actionSetEditor.GetActionSet();
		return _Activity;
	}

	/// <summary>
	/// Null puts both place editors back to their defaults and selects the add action set.
	/// </summary>
	public void SetActivity(Activity value)
	{
		_Activity = value;
		if (value == null)
		{
			sourcePlaceEditor.ResetToDefaults();
			targetPlaceEditor.ResetToDefaults();
			actionSetEditor.SetActionSet(ModificationActionSet.AddActionSet);
			return;
		}
		sourcePlaceEditor.SetBookmarksPlace(value.Source);
		targetPlaceEditor.SetBookmarksPlace(value.Target);
		actionSetEditor.SetActionSet(value.Actions);
	}
}
