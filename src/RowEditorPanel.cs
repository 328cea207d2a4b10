using System;
using System.Collections.Generic;
using System.Windows.Forms;

/// <summary>
/// The table of a ControlStack. Each row holds a remove button (column 0), the row control
/// (column 1) and move up and down buttons (columns 2 and 3). The last row holds the add button,
/// whose click is reported as HeaderClicked, so RowCount is the number of control rows plus one.
/// </summary>
sealed class RowEditorPanel : TableLayoutPanel
{
    private Button addButton = new Button();
    private ToolTip toolTip = new ToolTip { ShowAlways = true };
    private string moveUpText;
    private string moveDownText;
    private EventHandler headerClicked;
    private EventHandler<ControlEventArgs> rowMoved;

    public RowEditorPanel()
    {
        addButton.AutoSize = true;
        addButton.Click += (sender, e) => headerClicked?.Invoke(this, EventArgs.Empty);
        Controls.Add(addButton, 0, 0);
        // Spans the row so that its caption does not widen the remove buttons' column.
        SetColumnSpan(addButton, 4);
    }

    public void AddHeaderClicked(EventHandler value)
    {
        headerClicked += value;
    }

    public void AddRowMoved(EventHandler<ControlEventArgs> value)
    {
        rowMoved += value;
    }

    public void SetAddButtonText(string value)
    {
        addButton.Text = value;
    }

    /// <summary>
    /// Rows have no edit or copy button: the row control is edited in place.
    /// </summary>
    public void SetEditButtonText(string value)
    {
    }

    public void SetCopyButtonText(string value)
    {
    }

    public void SetMoveUpButtonText(string value)
    {
        moveUpText = value;
    }

    public void SetMoveDownButtonText(string value)
    {
        moveDownText = value;
    }

    /// <summary>
    /// Adds the control as the last row, above the add button.
    /// </summary>
    public void AddRow(Control control)
    {
        int row = RowCount - 1;
        RowCount++;
        RowStyles.Add(new RowStyle(SizeType.AutoSize));
        SetRow(addButton, row + 1);
        Controls.Add(CreateButton("X", (sender, e) => RemoveRow(GetRow((Control)sender))), 0, row);
        // The row control takes the width of its column, which is what the buttons leave.
        control.Anchor = AnchorStyles.Left | AnchorStyles.Right;
        Controls.Add(control, 1, row);
        Controls.Add(CreateButton(moveUpText, (sender, e) => MoveRow(GetRow((Control)sender), -1)), 2, row);
        Controls.Add(CreateButton(moveDownText, (sender, e) => MoveRow(GetRow((Control)sender), 1)), 3, row);
    }

    /// <summary>
    /// Removes the row's controls and moves the rows below it up by one.
    /// </summary>
    public void RemoveRow(int row)
    {
        foreach (Control control in GetControls())
        {
            if (GetRow(control) == row)
                Controls.Remove(control);
            else if (GetRow(control) > row)
                SetRow(control, GetRow(control) - 1);
        }
        RowCount--;
        RowStyles.RemoveAt(RowStyles.Count - 1);
    }

    public void ClearRows()
    {
        while (RowCount > 1)
            RemoveRow(0);
    }

    /// <summary>
    /// Swaps the row with its neighbour above (-1) or below (1); the add button row stays last.
    /// </summary>
    private void MoveRow(int row, int step)
    {
        int other = row + step;
        if (other < 0 || other >= RowCount - 1)
            return;
        foreach (Control control in GetControls())
        {
            if (GetRow(control) == row)
                SetRow(control, other);
            else if (GetRow(control) == other)
                SetRow(control, row);
        }
        rowMoved?.Invoke(this, new ControlEventArgs(GetControlFromPosition(1, other)));
    }

    private List<Control> GetControls()
    {
        List<Control> controls = new List<Control>();
        foreach (Control control in Controls)
            controls.Add(control);
        return controls;
    }

    private Button CreateButton(string text, EventHandler click)
    {
        // The buttons are square, so that long captions do not take the row control's width; a
        // caption that does not fit ends in an ellipsis and shows whole in the tooltip.
        Button button = new Button();
        button.AutoEllipsis = true;
        button.Width = button.Height;
        button.Text = text;
        toolTip.SetToolTip(button, text);
        button.Click += click;
        return button;
    }
}
