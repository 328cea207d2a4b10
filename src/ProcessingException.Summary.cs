using System;

/// <summary>
/// Has no message or data of its own, so callers can tell it apart only by its type.
/// </summary>
internal sealed partial class ProcessingException : Exception
{
}
