namespace PrileDex.Transmute.Bookmarks.Porting {
internal enum BookmarkPlacementKind { NewFolder, SpecifiedFolder, RootFolder }
internal enum DuplicateSearchKind { RemoveNone, RemoveAll, RemovePerFolder }
/// <summary>
/// NoChange is first, so a default ModificationAction value is NoChange.
/// </summary>
internal enum ModificationAction { NoChange, Create, Replace, Delete, Detach, Use }
internal enum SortItemKind { None, Name, LastModified, Created, Reversed }
internal enum SortTypeKind { None, FoldersFirst, BookmarksFirst }
}
