using PrileDex.Transmute.Bookmarks.Porting;

/// <summary>
/// An editor view of one activity shown in the ActivityDialog.
/// </summary>
internal interface IActivityEditor
{
	Activity GetActivity(bool flipRoles);

	/// <summary>
	/// Null resets the editor.
	/// </summary>
	void SetActivity(Activity value);
}
