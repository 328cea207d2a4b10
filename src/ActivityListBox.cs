using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using PrileDex.Transmute.Bookmarks.Porting;

/// <summary>
/// The profile's list of activities. Each item shows the action set's icon and name with the
/// source and target places. Every change goes through the bound list, so its ListChanged reaches
/// the ProfileEditor; add and edit open the ActivityDialog.
/// </summary>
sealed class ActivityListBox : ListBox
{
    private BindingList<Activity> activities;

    /// <summary>
    /// Null unbinds the list box.
    /// </summary>
    public void SetActivities(BindingList<Activity> value)
    {
        activities = value;
        DataSource = value;
    }

    public void AddActivity()
    {
        using (ActivityDialog dialog = new ActivityDialog())
        {
            if (dialog.ShowDialog(this) == DialogResult.OK)
                activities.Add(dialog.GetActivity());
        }
    }

    /// <summary>
    /// The dialog copies its result into the selected activity itself, so the item is reset to
    /// raise the list change.
    /// </summary>
    public void EditSelected()
    {
        Activity activity = SelectedItem as Activity;
        if (activity == null)
            return;
        using (ActivityDialog dialog = new ActivityDialog())
        {
            dialog.SetActivity(activity);
            if (dialog.ShowDialog(this) == DialogResult.OK)
                activities.ResetItem(activities.IndexOf(activity));
        }
    }

    public void RemoveSelected()
    {
        foreach (Activity activity in new ArrayList(SelectedItems))
            activities.Remove(activity);
    }

    public void ClearActivities()
    {
        activities.Clear();
    }

    public void MoveSelectedFirst()
    {
        MoveSelected(ListMover.MoveItemsToStart);
    }

    public void MoveSelectedEarlier()
    {
        MoveSelected(ListMover.MoveItemsUp);
    }

    public void MoveSelectedLater()
    {
        MoveSelected(ListMover.MoveItemsDown);
    }

    public void MoveSelectedLast()
    {
        MoveSelected(ListMover.MoveItemsToEnd);
    }

    /// <summary>
    /// Each move through the bound list resets the selection, so the moved items are selected
    /// again afterwards.
    /// </summary>
    private void MoveSelected(Action<IList, IList> move)
    {
        ArrayList selected = new ArrayList(SelectedItems);
        move(activities, selected);
        ClearSelected();
        foreach (object item in selected)
            SetSelected(Items.IndexOf(item), true);
    }

    protected override void OnDrawItem(DrawItemEventArgs e)
    {
        e.DrawBackground();
        if (e.Index >= 0 && e.Index < Items.Count)
        {
            Activity activity = (Activity)Items[e.Index];
            int lineHeight = e.Bounds.Height / 3;
            Rectangle text = new Rectangle(e.Bounds.Left + lineHeight + 8, e.Bounds.Top, e.Bounds.Width - lineHeight - 8, lineHeight);
            e.Graphics.DrawImage(activity.Actions.Icon, e.Bounds.Left + 4, e.Bounds.Top + 4, lineHeight, lineHeight);
            TextRenderer.DrawText(e.Graphics, activity.Actions.Name, e.Font, text, e.ForeColor, TextFormatFlags.VerticalCenter);
            text.Offset(0, lineHeight);
            TextRenderer.DrawText(e.Graphics, activity.Source.ToString(), e.Font, text, e.ForeColor, TextFormatFlags.VerticalCenter | TextFormatFlags.PathEllipsis);
            text.Offset(0, lineHeight);
            TextRenderer.DrawText(e.Graphics, activity.Target.ToString(), e.Font, text, e.ForeColor, TextFormatFlags.VerticalCenter | TextFormatFlags.PathEllipsis);
        }
        e.DrawFocusRectangle();
    }
}
