using System.Collections.Generic;

/// <summary>
/// A bookmark place kind as the registry and the run engine see it. ItemDescriptor implements it;
/// BookmarkHandlerRegistry finds the implementations by this interface.
/// </summary>
internal interface BookmarkHandler {
    string StorageKey();
    BookmarkFileTask Container();
    BackupWorker Category();
    HandlerKind Kind();
    string Tooltip();
    string StatusText();
    string Description();
    System.Drawing.Image Thumbnail();
    string MissingMessage();
    bool CanExport();
    bool CanImport();
    string Subtitle();
    string Extension();
    bool CanCopy();
    bool CanRename();
    List<string> GetPaths();
    /// <summary>
    /// Editing state queries forwarded by BookmarkWorkspace.
    /// </summary>
    bool CanEmptyFolderTitle();
    bool IsDirty();
    bool IsEmpty();
    bool HasChanges();
    bool HasFolders();
    bool HasBookmarks();
    bool IsEncrypted();
    bool IsShared();
    bool CanUndo();
    bool IsAuthenticated();
}
