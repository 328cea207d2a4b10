using System;
using System.Windows.Forms;
using System.Drawing;

/// <summary>
/// Displays a single message, usually along the bottom of a form. The icon and background color of the bar
/// depend on whether the message reports a success, a warning or an error.
/// </summary>
sealed partial class MessageBar : UserControl
{
    /// <summary>
    /// ShowMessage styles the bar only for these three values; any other value still sets the text
    /// and shows the bar, keeping the previous colour and icon.
    /// </summary>
    public enum MessageType
    {
        Success = 0,
        Warning = 1,
        Error = 2
    }

    #region Static Fields

    /// <summary>
    /// Shared by every bar. The static constructor fills the icons before any bar exists; changing
    /// them affects every bar without a custom icon from its next ShowMessage on.
    /// </summary>
    private static Image successIcon = null, warningIcon = null, errorIcon = null;
    private static Color successColor = Color.DarkSeaGreen;
    private static Color warningColor = Color.Khaki;
    private static Color errorColor = Color.DarkSalmon;

    /// <summary>
    /// Base64 image data, decoded once by LoadStaticBitmaps: blank placeholder icons (the art is not
    /// part of the source).
    /// </summary>
    private static string successIconData = "iVBORw0KGgoAAAANSUhEUgAAABAAAAAQCAYAAAAf8/9hAAAAEklEQVR4nGNgGAWjYBSMAggAAAQQAAFVN1rQAAAAAElFTkSuQmCC";
    private static string warningIconData = "iVBORw0KGgoAAAANSUhEUgAAABAAAAAQCAYAAAAf8/9hAAAAEklEQVR4nGNgGAWjYBSMAggAAAQQAAFVN1rQAAAAAElFTkSuQmCC";
    private static string errorIconData = "iVBORw0KGgoAAAANSUhEUgAAABAAAAAQCAYAAAAf8/9hAAAAEklEQVR4nGNgGAWjYBSMAggAAAQQAAFVN1rQAAAAAElFTkSuQmCC";
    #endregion

    #region Instance Fields

    private Image customSuccessIcon;
    private Image customWarningIcon;
    private Image customErrorIcon;
    /// <summary>
    /// Color.Empty and a null icon mean there is no per-bar override, so ShowMessage falls back to
    /// the shared static value.
    /// </summary>
    private Color customSuccessColor = Color.Empty;
    private Color customWarningColor = Color.Empty;
    private Color customErrorColor = Color.Empty;

    #endregion

    static MessageBar()
    {
        LoadStaticBitmaps();
    }

    public MessageBar()
    {
        InitializeComponent();
    }

    /// <summary>
    /// Returns the success, warning, or error message as string (whatever message is currently shown). 
    /// Returns an empty string after the bar has been hidden.
    /// </summary>
    /// <returns></returns>
    public string GetMessage()
    {
        // Before the first ShowMessage or SetMessage this returns the designer text, not an empty
        // string.
        return msgLabel.Text;
    }

    public void SetMessage(string message)
    {
        // Changes only the text; colour, icon and visibility stay as they are.
        msgLabel.Text = message;
    }

    #region Event Handlers

    private void closeButton_Click(object sender, EventArgs e)
    {
        // Calls this class's Hide, which also clears the text. Because Hide is declared with new,
        // a call through a Control or UserControl reference runs the base Hide and leaves the text
        // in place.
        Hide();
    }

    #endregion

    #region Static Properties/Fields

    public static Image GetSuccessIcon()
    {
        return successIcon;
    }

    protected static void SetSuccessIcon(Image image)
    {
        successIcon = image;
    }

    public static Image GetWarningIcon()
    {
        return warningIcon;
    }

    protected static void SetWarningIcon(Image image)
    {
        warningIcon = image;
    }

    public static Image GetErrorIcon()
    {
        return errorIcon;
    }

    protected static void SetErrorIcon(Image image)
    {
        errorIcon = image;
    }

    public static Color GetSuccessColor()
    {
        return successColor;
    }

    protected static void SetSuccessColor(Color color)
    {
        successColor = color;
    }

    public static Color GetWarningColor()
    {
        return warningColor;
    }

    protected static void SetWarningColor(Color color)
    {
        warningColor = color;
    }

    public static Color GetErrorColor()
    {
        return errorColor;
    }

    protected static void SetErrorColor(Color color)
    {
        errorColor = color;
    }

    public Image GetCustomSuccessIcon()
    {
        return customSuccessIcon;
    }

    protected void SetCustomSuccessIcon(Image value)
    {
        customSuccessIcon = value;
    }

    public Image GetCustomWarningIcon()
    {
        return customWarningIcon;
    }

    protected void SetCustomWarningIcon(Image value)
    {
        customWarningIcon = value;
    }

    public Image GetCustomErrorIcon()
    {
        return customErrorIcon;
    }

    protected void SetCustomErrorIcon(Image value)
    {
        customErrorIcon = value;
    }

    public Color GetCustomSuccessColor()
    {
        return customSuccessColor;
    }

    public void SetCustomSuccessColor(Color value)
    {
        customSuccessColor = value;
    }

    public Color GetCustomWarningColor()
    {
        return customWarningColor;
    }

    public void SetCustomWarningColor(Color value)
    {
        customWarningColor = value;
    }

    public Color GetCustomErrorColor()
    {
        return customErrorColor;
    }

    public void SetCustomErrorColor(Color value)
    {
        customErrorColor = value;
    }

    #endregion
    #region Private Helpers

    private static Bitmap LoadBitmap(string data)
    {
        // A Bitmap loaded from a stream keeps using that stream, so this bitmap is only used as
        // the source of a copy.
        return new Bitmap(new System.IO.MemoryStream(Convert.FromBase64String(data)));
    }

    private static void LoadStaticBitmaps()
    {
        // Each icon is copied and scaled to 16x16, the size of iconPictureBox, so the stored copy
        // no longer depends on the decoding stream.
        SetSuccessIcon(new Bitmap(LoadBitmap(successIconData), 16, 16));
        SetWarningIcon(new Bitmap(LoadBitmap(warningIconData), 16, 16));
        SetErrorIcon(new Bitmap(LoadBitmap(errorIconData), 16, 16));


    }
    #endregion


    /// <summary>
    /// Shows the given message as an error.
    /// </summary>
    /// <param name="message"></param>
    public void ShowMessage(string message) { ShowMessage(message, MessageType.Error); }


    /// <summary>
    /// Shows the given message with the icon and color of the given message type.
    /// </summary>
    /// <param name="message"></param>
    /// <param name="messageType"></param>
    public void ShowMessage(string message, MessageType messageType)
    {
        msgLabel.Text = message;

        if (messageType == MessageType.Success)
        {
            // A custom colour, if set, wins over the shared one; the icon below follows the same
            // rule.
            BackColor = customSuccessColor != Color.Empty ? customSuccessColor : GetSuccessColor();
            iconPictureBox.Image = customSuccessIcon ?? GetSuccessIcon();
        }
        else if (messageType == MessageType.Warning)
        {
            BackColor = customWarningColor != Color.Empty ? customWarningColor : GetWarningColor();
            iconPictureBox.Image = customWarningIcon ?? GetWarningIcon();
        }
        else if (messageType == MessageType.Error)
        {
            BackColor = customErrorColor != Color.Empty ? customErrorColor : GetErrorColor();
            iconPictureBox.Image = customErrorIcon ?? GetErrorIcon();
        }

        Visible = true;
    }

    /// <summary>
    /// Hides the bar and clears its message.
    /// </summary>
    public new void Hide()
    {
        Visible = false;
        msgLabel.Text = string.Empty; // Clear the message to indicate to GetMessage() that there are no messages currently being displayed.
    }

    /// <summary>
    /// 
    /// </summary>
    /// <param name="disposing"></param>
    protected override void Dispose(bool disposing)
    {
        if (disposing && (components != null))
        {
            components.Dispose();
        }
        base.Dispose(disposing);
    }
}
