/*
 * Wraps a four-column row editor panel as a stack of controls, where column 1 of each row holds
 * the user's control. The constructor subscribes to the panel's add, remove, header-click and
 * row-move notifications. It re-raises them as cellAdded, cellRemoved and cellChanged only for
 * column 1 controls, with this stack as sender. New rows come either from AddControl or from the
 * ControlSource factory, which a header click reaches through AddFromProvider. Row lookups and the
 * lock state go straight to the panel.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

sealed partial class ControlStack : UserControl
{
    public ControlStack()
    {
        InitializeComponent();

        // Clicking the panel header adds a row built by ControlSource; with no source set, nothing
        // is added.
        tableLayoutPanel.AddHeaderClicked(new EventHandler(tableLayoutPanel_HeaderClicked));

        tableLayoutPanel.ControlAdded += (sender, e) =>
        {
            // Only column 1 holds row content, so controls added to other columns raise no event.
            if (tableLayoutPanel.GetCellPosition(e.Control).Column == 1)
                cellAdded?.Invoke(this, new ControlEventArgs(e.Control));
        };
        tableLayoutPanel.ControlRemoved += tableLayoutPanel_ControlRemoved;
        // A row move is reported as cellChanged for the column 1 control that moved.
        tableLayoutPanel.AddRowMoved(new EventHandler<ControlEventArgs>((sender, e) =>
        {
            if (tableLayoutPanel.GetCellPosition(e.Control).Column == 1 && cellChanged != null)
                cellChanged.Invoke(this, new ControlEventArgs(e.Control));
        }));
    }

    /// <summary>
    /// 
    /// </summary>
    /// <returns></returns>
    public RowEditorPanel GetGrid()
    {
        return tableLayoutPanel;
    }

    /// <summary>
    /// 
    /// </summary>
    /// <returns></returns>
    public bool IsLocked()
    {
        // Locked is kept only as the panel's Enabled flag, inverted; there is no separate field.
        return !tableLayoutPanel.Enabled;
    }

    /// <summary>
    /// 
    /// </summary>
    /// <param name="value"></param>
    public void SetLocked(bool value)
    {
        tableLayoutPanel.Enabled = !value;
    }

    public Control this[int index]
    {
        // The index selects a row's column 1 cell; GetControlFromPosition gives null when that
        // cell is empty.
        get { return tableLayoutPanel.GetControlFromPosition(1, index); }
    }

    /// <summary>
    /// Handler lists for the re-raised column 1 events; subscribers are added and removed through
    /// the Add and Remove methods below.
    /// </summary>
    private EventHandler<ControlEventArgs> cellAdded;
    private EventHandler<ControlEventArgs> cellRemoved;
    private EventHandler<ControlEventArgs> cellChanged;

    private void tableLayoutPanel_HeaderClicked(object sender, EventArgs e)
    {
        AddFromProvider();
    }

    private void tableLayoutPanel_ControlRemoved(object sender, ControlEventArgs e)
    {
        // The cell position is read while the control is being removed, so that removals from
        // other columns are filtered out.
        if (tableLayoutPanel.GetCellPosition(e.Control).Column == 1 && cellRemoved != null)
            cellRemoved.Invoke(this, new ControlEventArgs(e.Control));
    }

    public void AddCellAddedHandler(EventHandler<ControlEventArgs> value)
    {
        EventHandler<ControlEventArgs> eventHandlerNew;
        EventHandler<ControlEventArgs> eventHandlerOriginal;

        // Lock-free subscribe: the combined delegate is built from a snapshot. CompareExchange
        // stores it only if the field still holds that snapshot; if another thread changed the
        // field meanwhile, the loop retries with the new value.
        do
        {
            eventHandlerOriginal = cellAdded;
            eventHandlerNew = (EventHandler<ControlEventArgs>)Delegate.Combine(eventHandlerOriginal, value);
        } while (eventHandlerOriginal != System.Threading.Interlocked.CompareExchange(ref cellAdded, eventHandlerNew, eventHandlerOriginal));
    }

    public void RemoveCellAddedHandler(EventHandler<ControlEventArgs> value)
    {
        EventHandler<ControlEventArgs> eventHandlerNew;
        EventHandler<ControlEventArgs> eventHandlerOriginal;

        do
        {
            eventHandlerOriginal = cellAdded;
            // Same retry loop as subscribing; Delegate.Remove leaves the list unchanged when value
            // isn't subscribed.
            eventHandlerNew = (EventHandler<ControlEventArgs>)Delegate.Remove(eventHandlerOriginal, value);
        } while (eventHandlerOriginal != System.Threading.Interlocked.CompareExchange(ref cellAdded, eventHandlerNew, eventHandlerOriginal));
    }

    public void AddCellRemovedHandler(EventHandler<ControlEventArgs> value)
    {
        EventHandler<ControlEventArgs> eventHandlerNew;
        EventHandler<ControlEventArgs> eventHandlerOriginal;

        do
        {
            eventHandlerOriginal = cellRemoved;
            eventHandlerNew = (EventHandler<ControlEventArgs>)Delegate.Combine(eventHandlerOriginal, value);
        } while (eventHandlerOriginal != System.Threading.Interlocked.CompareExchange(ref cellRemoved, eventHandlerNew, eventHandlerOriginal));
    }

    public void RemoveCellRemovedHandler(EventHandler<ControlEventArgs> value)
    {
        EventHandler<ControlEventArgs> eventHandlerNew;
        EventHandler<ControlEventArgs> eventHandlerOriginal;

        do
        {
            eventHandlerOriginal = cellRemoved;
            eventHandlerNew = (EventHandler<ControlEventArgs>)Delegate.Remove(eventHandlerOriginal, value);
        } while (eventHandlerOriginal != System.Threading.Interlocked.CompareExchange(ref cellRemoved, eventHandlerNew, eventHandlerOriginal));
    }

    public void AddCellChangedHandler(EventHandler<ControlEventArgs> value)
    {
        EventHandler<ControlEventArgs> eventHandlerNew;
        EventHandler<ControlEventArgs> eventHandlerOriginal;

        do
        {
            eventHandlerOriginal = cellChanged;
            eventHandlerNew = ( EventHandler<ControlEventArgs>)Delegate.Combine(eventHandlerOriginal, value);
        } while (eventHandlerOriginal != System.Threading.Interlocked.CompareExchange(ref cellChanged, eventHandlerNew, eventHandlerOriginal));
    }

    public void RemoveCellChangedHandler(EventHandler<ControlEventArgs> value)
    {
        EventHandler<ControlEventArgs> eventHandlerNew;
        EventHandler<ControlEventArgs> eventHandlerOriginal;

        do
        {
            eventHandlerOriginal = cellChanged;
            eventHandlerNew = (EventHandler<ControlEventArgs>)Delegate.Remove(eventHandlerOriginal, value);
        } while (eventHandlerOriginal != System.Threading.Interlocked.CompareExchange(ref cellChanged, eventHandlerNew, eventHandlerOriginal));
    }

    /// <summary>
    /// A delegate to the method that creates the control for a new row.
    /// </summary>
    public delegate Control ControlFactory();
    /// <summary>
    /// Public field, read on each add, so replacing it affects the next row created.
    /// </summary>
    public ControlFactory ControlSource;
     
    /// <summary>
    /// Returns the control created by <see cref="ControlSource"/>, or null if no source is set.
    /// </summary>
    /// <returns></returns>
    protected Control GetProvidedControl()
    {
        // Gives null when no factory is set; the factory's own result may also be null.
        if (ControlSource != null)
            return ControlSource();

        return null;
    }

    /// <summary>
    /// Adds a row holding the control created by <see cref="ControlSource"/>.
    /// </summary>
    public void AddFromProvider()
    {
        var control = GetProvidedControl();
        // A null control adds no row, whether the factory is missing or returned null.
        if (control != null)
            AddControl(control);
    }

    /// <summary>
    /// Adds a row holding the given control.
    /// </summary>
    /// <param name="control"></param>
    public void AddControl(Control control) 
    {
        if (control != null)
            tableLayoutPanel.AddRow(control);
    }

    /// <summary>
    /// Removes the row at the given index.
    /// </summary>
    /// <param name="row">The index of the row to remove.</param>
    public void RemoveRow(int row)
    {
        tableLayoutPanel.RemoveRow(row);
    }

    /// <summary>
    /// Removes all rows contained in the table panel.
    /// </summary>
    public void ClearRows()
    {
        tableLayoutPanel.ClearRows();
    }

    /// <summary>
    /// 
    /// </summary>
    /// <returns></returns>
    public Control[] GetRowControls()
    {
        // The array covers every row except the last, rows 0 to RowCount-2. Example: RowCount 4
        // gives the column 1 controls of rows 0, 1 and 2, with null for any row whose column 1 is
        // empty.
        var controls = new Control[tableLayoutPanel.RowCount - 1];

        for (var i = 0; i < tableLayoutPanel.RowCount - 1; ++i)
            controls[i] = tableLayoutPanel.GetControlFromPosition(1, i);

        return controls;
    }

    /// <summary>
    /// Returns the row of the given control within this table.
    /// </summary>
    /// <param name="control">The control you want to know the position of.</param>
    /// <returns></returns>
    public int GetControlRow(Control control)
    {
        // The row comes from the control's current layout position in the panel.
        return tableLayoutPanel.GetPositionFromControl(control).Row;
    }

    /// <summary>
    /// 
    /// </summary>
    /// <param name="disposing"></param>
    protected override void Dispose(bool disposing)
    {
        // components is the designer container and is disposed only when set.
        if (disposing && (components != null))
        {
            components.Dispose();
        }
        base.Dispose(disposing);
    }
}
