using System;

/// <summary>
/// A failure in the JSON converters.
/// </summary>
internal sealed class AppException : Exception {
    public AppException(string message) : base(message) {
    }
}
