using System;
using System.Collections.Generic;
using PrileDex.Transmute.Bookmarks.Porting;
using PrileDex.Transmute.Bookmarks.Structure;

/// <summary>
/// Node edits of the workspace, done through ContainerNode's tree edits.
/// </summary>
internal static class NodeOperations {
    /// <summary>
    /// Adds a copy of the node to the destination and returns the copy.
    /// </summary>
    public static Node CreateDisconnectedClone(Folder destination, Node node, bool deep, bool undoable) {
        return (Node)destination.AddChild((IBookmarkItem)node.Clone());
    }

    /// <summary>
    /// Adds a copy of the node to the destination and detaches the node from its parent.
    /// </summary>
    public static Node MoveNode(Folder destination, Node node, bool undoable) {
        Node moved = CreateDisconnectedClone(destination, node, true, undoable);
        ((ContainerNode)node.GetParent()).DetachChild(node);
        return moved;
    }

    public static void DeleteNode(ParentNode parent, Node node) {
        ((ContainerNode)parent).RemoveChild(node);
    }

    /// <summary>
    /// Adds a copy of each entry to the parent and returns the copies.
    /// </summary>
    public static IList<IBookmarkItem> ImportItems(ParentNode parent, IList<IBookmarkItem> entries) {
        List<IBookmarkItem> result = new List<IBookmarkItem>();
        foreach (IBookmarkItem entry in entries)
            result.Add(((ContainerNode)parent).AddChild((IBookmarkItem)entry.Clone()));
        return result;
    }

    /// <summary>
    /// Returns the entries that are children of the parent and not marked Delete or Detach.
    /// </summary>
    public static IList<IBookmarkItem> FilterItems(ParentNode parent, IList<IBookmarkItem> entries) {
        List<IBookmarkItem> result = new List<IBookmarkItem>();
        foreach (IBookmarkItem entry in entries)
            if (parent.GetChildren().Contains(entry) && entry.GetAction() != ModificationAction.Delete && entry.GetAction() != ModificationAction.Detach)
                result.Add(entry);
        return result;
    }

    /// <summary>
    /// Returns the entries ordered by title.
    /// </summary>
    public static IList<IBookmarkItem> SortItems(ParentNode parent, IList<IBookmarkItem> entries) {
        List<IBookmarkItem> result = new List<IBookmarkItem>(entries);
        result.Sort(delegate(IBookmarkItem a, IBookmarkItem b) { return string.Compare(a.GetUrl(), b.GetUrl(), StringComparison.CurrentCultureIgnoreCase); });
        return result;
    }

    /// <summary>
    /// Removes from the parent every entry whose title and address an earlier entry has; returns
    /// the removed entries.
    /// </summary>
    public static IList<IBookmarkItem> DeduplicateItems(ParentNode parent, IList<IBookmarkItem> entries) {
        List<IBookmarkItem> result = new List<IBookmarkItem>();
        Dictionary<string, object> seen = new Dictionary<string, object>();
        foreach (IBookmarkItem entry in entries) {
            string key = entry.GetUrl() + "\n" + (entry is Bookmark ? Bookmark.UriToString(((Bookmark)entry).GetAddress()) : null);
            if (seen.ContainsKey(key)) {
                ((ContainerNode)parent).RemoveChild(entry);
                result.Add(entry);
            } else {
                seen[key] = null;
            }
        }
        return result;
    }
}
