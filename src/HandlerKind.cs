/// <summary>
/// Where a handler keeps its bookmarks: a file, a folder, or a fixed location with no path.
/// </summary>
internal enum HandlerKind {
    File,
    Folder,
    HardCode
}
