/*
 * A user control for editing one activity on three tabs. The changes tab holds the source place
 * editor, the original-document tab holds the target place editor, and the modification-profile
 * tab holds the action set editor. SetActivity keeps the given object and loads its source, target
 * and actions into the editors. GetActivity writes the editors' current values back into that same
 * object, and creates a new one only if none was set. Passing null resets the editors to their
 * defaults, with the add action set.
 */
using System.Windows.Forms;

sealed class ActivityEditor : UserControl, IActivityEditor
{
	private PrileDex.Transmute.Bookmarks.Porting.Activity _Activity;
	private System.ComponentModel.IContainer components;
	private TabControl tabControl;
	private TabPage changesTabPage;
	private TabPage modificationProfileTabPage;
	private TabPage originalDocumentTabPage;
	private ModificationActionEditor actionSetEditor;
	private BookmarksPlaceEditor sourcePlaceEditor;
	private BookmarksPlaceEditor targetPlaceEditor;

	public ActivityEditor()
	{
		// The controls must exist before the tab texts are localized and the editors are reset.
		// The localized texts replace the English captions set by the designer.
		InitializeComponent();
		PrepareCultures();
		ResetView();
	}

	private void PrepareCultures()
	{
		changesTabPage.Text = Localizer.Translate("StatisticsTab_Changes");
		modificationProfileTabPage.Text = Localizer.Translate("StatisticsTab_ModificationProfile");
		originalDocumentTabPage.Text = Localizer.Translate("StatisticsTab_OriginalDocument");
	}

	private void ResetView()
	{
		sourcePlaceEditor.ResetToDefaults();
		targetPlaceEditor.ResetToDefaults();
		actionSetEditor.SetActionSet(PrileDex.Transmute.Bookmarks.Porting.ModificationActionSet.AddActionSet);
	}

	protected void LoadActivity(PrileDex.Transmute.Bookmarks.Porting.Activity value)
	{
		if (value == null)
		{
			ResetView();
			return;
		}
		sourcePlaceEditor.SetBookmarksPlace(value.Source);
		targetPlaceEditor.SetBookmarksPlace(value.Target);
		actionSetEditor.SetActionSet(value.Actions);
	}

	public PrileDex.Transmute.Bookmarks.Porting.Activity GetActivity(bool flipRoles)
	{
		if (_Activity == null)
		{
			_Activity = new PrileDex.Transmute.Bookmarks.Porting.Activity();
		}
		_Activity.Source = sourcePlaceEditor.ReadPlace();
		_Activity.Target = targetPlaceEditor.ReadPlace();
		_Activity.Actions = actionSetEditor.GetActionSet();
		return _Activity;
	}

	public void SetActivity(PrileDex.Transmute.Bookmarks.Porting.Activity value)
	{
		_Activity = value;
		LoadActivity(_Activity);
	}

	protected override void Dispose(bool disposing)
	{
		if (disposing && components != null)
		{
			components.Dispose();
		}
		base.Dispose(disposing);
	}

	/// <summary>
	/// Each editor fills its tab page. Layout stays suspended until every child control has been
	/// added.
	/// </summary>
	private void InitializeComponent()
	{
		System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ActivityEditor));
		this.tabControl = new System.Windows.Forms.TabControl();
		this.changesTabPage = new System.Windows.Forms.TabPage();
		this.sourcePlaceEditor = new BookmarksPlaceEditor();
		this.originalDocumentTabPage = new System.Windows.Forms.TabPage();
		this.targetPlaceEditor = new BookmarksPlaceEditor();
		this.modificationProfileTabPage = new System.Windows.Forms.TabPage();
		this.actionSetEditor = new ModificationActionEditor();
		this.tabControl.SuspendLayout();
		this.changesTabPage.SuspendLayout();
		this.originalDocumentTabPage.SuspendLayout();
		this.modificationProfileTabPage.SuspendLayout();
		this.SuspendLayout();
		this.tabControl.Appearance = System.Windows.Forms.TabAppearance.FlatButtons;
		this.tabControl.Controls.Add(this.changesTabPage);
		this.tabControl.Controls.Add(this.originalDocumentTabPage);
		this.tabControl.Controls.Add(this.modificationProfileTabPage);
		this.tabControl.Dock = System.Windows.Forms.DockStyle.Fill;
		this.tabControl.Location = new System.Drawing.Point(0, 0);
		this.tabControl.Name = "tabControl";
		this.tabControl.SelectedIndex = 0;
		this.tabControl.Size = new System.Drawing.Size(690, 390);
		this.tabControl.TabIndex = 3;
		this.changesTabPage.Controls.Add(this.sourcePlaceEditor);
		this.changesTabPage.Location = new System.Drawing.Point(4, 25);
		this.changesTabPage.Name = "changesTabPage";
		this.changesTabPage.Padding = new System.Windows.Forms.Padding(3, 8, 3, 3);
		this.changesTabPage.Size = new System.Drawing.Size(682, 361);
		this.changesTabPage.TabIndex = 0;
		this.changesTabPage.Text = "Changes";
		this.sourcePlaceEditor.Dock = System.Windows.Forms.DockStyle.Fill;
		this.sourcePlaceEditor.Location = new System.Drawing.Point(3, 8);
		this.sourcePlaceEditor.Name = "sourcePlaceEditor";
		this.sourcePlaceEditor.SetLocked(false);
		this.sourcePlaceEditor.Size = new System.Drawing.Size(676, 350);
		this.sourcePlaceEditor.TabIndex = 0;
		this.originalDocumentTabPage.Controls.Add(this.targetPlaceEditor);
		this.originalDocumentTabPage.Location = new System.Drawing.Point(4, 25);
		this.originalDocumentTabPage.Name = "originalDocumentTabPage";
		this.originalDocumentTabPage.Padding = new System.Windows.Forms.Padding(3, 8, 3, 3);
		this.originalDocumentTabPage.Size = new System.Drawing.Size(682, 348);
		this.originalDocumentTabPage.TabIndex = 1;
		this.originalDocumentTabPage.Text = "Original Document";
		this.targetPlaceEditor.Dock = System.Windows.Forms.DockStyle.Fill;
		this.targetPlaceEditor.Location = new System.Drawing.Point(3, 8);
		this.targetPlaceEditor.Name = "targetPlaceEditor";
		this.targetPlaceEditor.SetLocked(false);
		this.targetPlaceEditor.Size = new System.Drawing.Size(676, 337);
		this.targetPlaceEditor.TabIndex = 0;
		this.modificationProfileTabPage.Controls.Add(this.actionSetEditor);
		this.modificationProfileTabPage.Location = new System.Drawing.Point(4, 25);
		this.modificationProfileTabPage.Name = "modificationProfileTabPage";
		this.modificationProfileTabPage.Padding = new System.Windows.Forms.Padding(3, 8, 3, 3);
		this.modificationProfileTabPage.Size = new System.Drawing.Size(682, 348);
		this.modificationProfileTabPage.TabIndex = 2;
		this.modificationProfileTabPage.Text = "Modification Profile";
		this.actionSetEditor.AutoSize = true;
		this.actionSetEditor.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
		this.actionSetEditor.Dock = System.Windows.Forms.DockStyle.Fill;
		this.actionSetEditor.Location = new System.Drawing.Point(3, 8);
		this.actionSetEditor.Name = "actionSetEditor";
		this.actionSetEditor.Size = new System.Drawing.Size(676, 337);
		this.actionSetEditor.TabIndex = 0;
		base.AutoScaleDimensions = new System.Drawing.SizeF(6f, 13f);
		base.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
		base.Controls.Add(this.tabControl);
		base.Name = "ActivityEditor";
		base.Size = new System.Drawing.Size(690, 390);
		this.tabControl.ResumeLayout(false);
		this.changesTabPage.ResumeLayout(false);
		this.originalDocumentTabPage.ResumeLayout(false);
		this.modificationProfileTabPage.ResumeLayout(false);
		this.modificationProfileTabPage.PerformLayout();
		this.ResumeLayout(false);
	}
}
