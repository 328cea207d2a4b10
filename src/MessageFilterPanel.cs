using System.Windows.Forms;

/// <summary>
/// Each instance registers a filter with Application as soon as it is constructed. The filter
/// applies to the message loop of the thread that built the panel until Dispose or the finalizer removes it.
/// </summary>
internal sealed class MessageFilterPanel : FlowLayoutPanel, FocusableHost
{
    #region Constructors

    public MessageFilterPanel()
        : base()
    {
        AttachMessageFilter();
    }

    #endregion

    #region Destructors

    ~MessageFilterPanel()
    {
        DetachMessageFilter();
    }

    protected override void Dispose(bool disposing)
    {
        if (disposing)
            DetachMessageFilter();
        base.Dispose(disposing);
    }

    #endregion

    #region Properties
    HoverFocusFilter _messageFilter;

    protected HoverFocusFilter GetMessageFilter()
    {
        return _messageFilter;
    }

    protected void SetMessageFilter(HoverFocusFilter value)
    {
        _messageFilter = value;
    }

    #endregion

    #region Methods
    protected void AttachMessageFilter()
    {
        _messageFilter = new HoverFocusFilter(this);
        Application.AddMessageFilter(_messageFilter);
    }

    protected void DetachMessageFilter()
    {
        Application.RemoveMessageFilter(_messageFilter);
        _messageFilter = null;
    }
    #endregion
}
