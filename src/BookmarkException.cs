using System;

/// <summary>
/// An edit of the bookmark tree that is not allowed.
/// </summary>
internal sealed class BookmarkException : Exception {
    public BookmarkException(string message) : base(message) {
    }
}
