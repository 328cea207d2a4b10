/*
 * Event data that carries one message string, set when constructed and read back with GetMessage.
 */
using System;

internal sealed class MessageEventArgs : EventArgs
{
    private string message;

    public MessageEventArgs() { }
    public MessageEventArgs(string message)
    {
        this.message = message;
    }

    public string GetMessage() { return message; }
    protected void SetMessage(string value) { message = value; }
}
