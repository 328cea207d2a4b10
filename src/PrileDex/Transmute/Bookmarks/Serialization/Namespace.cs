// Imported by BookmarkExporter; holds no types.
namespace PrileDex.Transmute.Bookmarks.Serialization {
}
