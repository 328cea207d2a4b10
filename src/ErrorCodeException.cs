/*
 * Exception that carries an integer error code, adds it to the message text, and keeps it across
 * serialization under one looked-up key. The constructors that take no code leave it at zero.
 */
using System;
using System.Runtime.Serialization;
using System.Text;

[Serializable]
internal sealed class ErrorCodeException : Exception, ISerializable
{
    // Fields
    private int errorCode;

    // Methods
    public ErrorCodeException()
    {
    }

    public ErrorCodeException(string message) : base(message)
    {
    }

    public ErrorCodeException(string message, Exception innerException) : base(message, innerException)
    {
    }

    public ErrorCodeException(string message, int errorCode) : base(message)
    {
        this.errorCode = errorCode;
    }

    public ErrorCodeException(string message, int errorCode, Exception innerException) : base(message, innerException)
    {
        this.errorCode = errorCode;
    }

    private ErrorCodeException(SerializationInfo info, StreamingContext context) : base(info, context)
    {
        // This reads the code under the same key that GetObjectData writes, so the two lookups
        // must stay in step; a missing key makes GetInt32 throw and deserialization fails.
        this.errorCode = info.GetInt32(StringLookup.GetString(-1911963417));
    }

    public int GetErrorCode()
    {
        return this.errorCode;
    }

    public override string Message
    {
        get
        {
            StringBuilder builder = new StringBuilder(base.Message);
            // The looked-up format string receives the code and Environment.NewLine as its two
            // arguments and is appended after the base message.
            builder.AppendFormat(StringLookup.GetString(-1911963434), this.errorCode, Environment.NewLine);
            return builder.ToString();
        }
    }

    public override void GetObjectData(SerializationInfo info, StreamingContext context)
    {
        base.GetObjectData(info, context);
        // The base data is written first, then the code is added beside it for the serialization
        // constructor to read back.
        info.AddValue(StringLookup.GetString(-1911963417), this.errorCode);
    }
}
