/*
 * Option enumerations for porting: where bookmarks are placed, how duplicates are removed,
 * per-item actions, and sort order.
 */
namespace PrileDex.Transmute.Bookmarks.Porting {
public enum BookmarkPlacementKind { NewFolder, SpecifiedFolder, RootFolder }
public enum DuplicateSearchKind { RemoveNone, RemoveAll, RemovePerFolder }
/// <summary>
/// IBookmarkItem's GetAction and SetAction carry this type wrapped in Nullable.
/// </summary>
public enum ModificationAction { NoChange, Create, Replace, Delete, Detach, Use }
public enum SortItemKind { None, Name, LastModified, Created, Reversed }
public enum SortTypeKind { None, FoldersFirst, BookmarksFirst }
}
