/*
 * An exception type with the three usual constructors: no arguments, a message, or a message plus
 * the inner exception that caused it.
 */
using System;

internal sealed partial class ProcessingException : Exception
{
    public ProcessingException() { }
    public ProcessingException(string message) : base(message) { }
    public ProcessingException(string message, Exception innerException) : base(message, innerException) { }
}
