/*
 * Application-wide message filter that redirects message 522 to one wrapped control. The control
 * must be a FocusableHost that can take focus but lacks it, and the cursor must be inside its
 * client area. The message is then resent to that control and swallowed.
 */
using System;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;

internal sealed class HoverFocusFilter : IMessageFilter
{
    private Control control;

    [DllImport("user32.dll")]
    private static extern bool GetCursorPos(ref Point p);

    [DllImport("user32.dll")]
    private static extern IntPtr SendMessage(IntPtr hWnd, int msg, IntPtr wParam, IntPtr lParam);

    public HoverFocusFilter(Control c)
    {
        control = c;
    }

    public bool PreFilterMessage(ref Message m)
    {
        if ((m.Msg == 522) && control.CanFocus && !control.Focused && (control is FocusableHost))
        {
            Rectangle bounds;
            Point cursor;
            bounds = control.RectangleToScreen(control.ClientRectangle);
            cursor = new Point();
            GetCursorPos(ref cursor);
            // Strict comparisons leave out the edge pixels: with bounds.X 100 and width 50, only
            // cursor X values 101 to 149 match.
            if (cursor.X > bounds.X && cursor.X < bounds.X + bounds.Width
                              && cursor.Y > bounds.Y && cursor.Y < bounds.Y + bounds.Height)
            {
                SendMessage(control.Handle, m.Msg, m.WParam, m.LParam);
                return true;
            }
        }
        return false;
    }
}
