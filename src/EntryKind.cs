/// <summary>
/// Whether a setting entry stands for a folder or a bookmark.
/// </summary>
internal enum EntryKind {
    IsFolder,
    IsBookmark
}
