/// <summary>
/// A tree item that holds children.
/// </summary>
internal interface ParentNode : IBookmarkItem {
    PrileDex.Transmute.Bookmarks.Structure.NodeCollection GetChildren();
}
