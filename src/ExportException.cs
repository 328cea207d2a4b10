/*
 * Exception type whose three constructors pass their arguments unchanged to the base Exception.
 */
using System;

internal sealed class ExportException : Exception
{
    public ExportException()
    {
    }

    public ExportException(string message)
         : base(message)
    {
    }

    public ExportException(string message,
        Exception innerException)
        : base(message, innerException)
    {
    }
}
