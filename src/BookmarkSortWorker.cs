/*
 * Sorts the children of every folder in a bookmark document in place, as a background task.
 * OnDoWork takes a BookmarksContext from the work argument, reads the sort settings from its
 * place, and walks the folder tree from the root with a stack. It bubble-sorts each folder's child
 * list before pushing that folder's subfolders. Each adjacent pair is judged by IsBiggerThan,
 * which applies the type order first, then either the all-items order or the separate bookmark and
 * folder orders. An index dictionary, rebuilt on each run, keeps each item's position from before
 * its folder was sorted, and the Reversed order relies on it.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using PrileDex.Transmute.Bookmarks.Porting;
using PrileDex.Transmute.Bookmarks.Structure;

/// <summary>
/// Runs one sort over a whole document per OnDoWork call; the context is replaced from the work
/// argument at the start of each run.
/// </summary>
internal sealed class BookmarkSortWorker : BackgroundTaskBase
{
    /// <summary>
    /// Context of the current run; OnDoWork sets it from the work argument, so a context passed to
    /// the constructor is overwritten there.
    /// </summary>
    private BookmarksContext myContext;
    /// <summary>
    /// Maps each compared item to its index in its parent's children. An entry is added only on the
    /// item's first comparison, during the first bubble pass, before the item has left its starting
    /// slot, so each recorded index is the item's position before the sort.
    /// </summary>
    private Dictionary<IBookmarkItem, int> myItemIndexes;
    public BookmarkSortWorker()
        : base()
    {
    }

    public BookmarkSortWorker(BookmarksContext context)
    {
        myContext = context;
    }
    protected BookmarksContext GetContext()
    {
        return myContext;
    }
    protected void SetContext(BookmarksContext value)
    {
        myContext = value;
    }
    protected Dictionary<IBookmarkItem, int> GetItemIndexes()
    {
        return myItemIndexes;
    }
    protected void SetItemIndexes(Dictionary<IBookmarkItem, int> value)
    {
        myItemIndexes = value;
    }
    protected override void OnDoWork(object sender, DoWorkEventArgs e)
    {
        SetContext(e.Argument as BookmarksContext);
        // The argument must be a BookmarksContext with both a document and a place, or the task fails.
        if (GetContext() == null || GetContext().GetDocument() == null || GetContext().GetPlace() == null) { throw new ArgumentNullException(); }
        // With no sort order of any kind set, the tree is left untouched and no index dictionary
        // is built.
        if (GetContext().GetPlace().TypeSortOrder == SortTypeKind.None
            && GetContext().GetPlace().AllSortOrder == SortItemKind.None
            && GetContext().GetPlace().BookmarkSortOrder == SortItemKind.None
            && GetContext().GetPlace().FolderSortOrder == SortItemKind.None)
        {
            return;
        }

        // A fresh dictionary per run, so positions recorded for an earlier document or order are
        // not reused.
        SetItemIndexes(new Dictionary<IBookmarkItem, int>());
        // Depth-first walk without recursion; the order folders are visited in doesn't matter,
        // since each folder's list is sorted on its own.
        Stack<Folder> pending = new Stack<Folder>();
        Folder folder;

        pending.Push(GetContext().GetDocument().GetRootFolder());
        while (pending.Count > 0)
        {
            folder = pending.Pop();
            // Bubble sort: n passes of n-1 adjacent comparisons, swapping only when IsBiggerThan
            // returns true, so pairs it treats as equal keep their order. Example with
            // FoldersFirst and children [Bookmark A, Folder F]: IsBiggerThan(A, F) is true, so A
            // moves after F, giving [F, A]. Four children cost 4 × 3 = 12 comparisons.
            for (int i = 0; i < folder.GetChildren().Count; i++)
            {
                for (int j = 0; j < folder.GetChildren().Count - 1; j++)
                {
                    if (IsBiggerThan(folder.GetChildren()[j], folder.GetChildren()[j + 1]))
                    {
                        // Removing the item at j and inserting it at j+1 swaps the pair within the
                        // same list.
                        var temp = folder.GetChildren()[j];
                        folder.GetChildren().RemoveAt(j);
                        folder.GetChildren().Insert(j + 1, temp);
                    }
                }
            }
            // Only folders are pushed; bookmarks have no children to sort.
            foreach (var item in folder.GetChildren())
            {
                var next = item as Folder;
                if (next != null)
                {
                    pending.Push(next);
                }
            }
        }
    }

    /// <summary>
    /// Returns true when left should come after right, which makes the caller swap them. Before any
    /// rule, it records each item's position in its parent's children if that position is not yet
    /// known. An item with no parent, or not found among its parent's children, gets no entry.
    /// </summary>
    private bool IsBiggerThan(IBookmarkItem left, IBookmarkItem right)
    {
        if (!GetItemIndexes().ContainsKey(left) && left.GetParent() != null && left.GetParent().GetChildren() != null && left.GetParent().GetChildren().Contains(left))
        {
            GetItemIndexes()[left] = left.GetParent().GetChildren().IndexOf(left);
        }
        if (!GetItemIndexes().ContainsKey(right) && right.GetParent() != null && right.GetParent().GetChildren() != null && right.GetParent().GetChildren().Contains(right))
        {
            GetItemIndexes()[right] = right.GetParent().GetChildren().IndexOf(right);
        }
        // A pair in the wrong kind order returns true here, and one in the right kind order
        // returns false. Other pairs fall through to the item rules.
        if (left is Bookmark && right is Folder && GetContext().GetPlace().TypeSortOrder == SortTypeKind.FoldersFirst)
        {
            return true;
        }
        if (left is Folder && right is Bookmark && GetContext().GetPlace().TypeSortOrder == SortTypeKind.BookmarksFirst)
        {
            return true;
        }
        if ((left is Folder && right is Bookmark && GetContext().GetPlace().TypeSortOrder == SortTypeKind.FoldersFirst)
            || (left is Bookmark && right is Folder && GetContext().GetPlace().TypeSortOrder == SortTypeKind.BookmarksFirst))
        {
            return false;
        }

        // When set, this applies to every pair not settled by the type order, mixed kinds
        // included, and the per-kind orders are never reached.
        if (GetContext().GetPlace().AllSortOrder != SortItemKind.None)
        {
            bool b = false;
            if (GetContext().GetPlace().AllSortOrder == SortItemKind.Name)
            {
                // Name order compares GetUrl values case-insensitively, ascending: "b" against "A"
                // gives true, so "A" ends up first.
                b = string.Compare(left.GetUrl(), right.GetUrl(), true) > 0;
            }
            else if (GetContext().GetPlace().AllSortOrder == SortItemKind.Created)
            {
                // Undated items go last. Only an undated left with a dated right returns true; two
                // undated items, or a dated left with an undated right, stay as they are. Two
                // dates sort ascending, oldest first.
                if ((!left.GetCreated().HasValue && !right.GetCreated().HasValue)
                || (left.GetCreated().HasValue && !right.GetCreated().HasValue))
                {
                    b = false;
                }
                else if (!left.GetCreated().HasValue && right.GetCreated().HasValue)
                {
                    b = true;
                }
                else
                {
                    b = DateTime.Compare(left.GetCreated().Value, right.GetCreated().Value) > 0;
                }
            }
            else if (GetContext().GetPlace().AllSortOrder == SortItemKind.LastModified)
            {
                // Same rule as creation dates, using modification dates.
                if ((!left.GetModified().HasValue && !right.GetModified().HasValue)
                || (left.GetModified().HasValue && !right.GetModified().HasValue))
                {
                    b = false;
                }
                else if (!left.GetModified().HasValue && right.GetModified().HasValue)
                {
                    b = true;
                }
                else
                {
                    b = DateTime.Compare(left.GetModified().Value, right.GetModified().Value) > 0;
                }
            }
            else if (GetContext().GetPlace().AllSortOrder == SortItemKind.Reversed)
            {
                // Returns true whenever left started ahead of right, so the folder ends in the
                // reverse of its pre-sort order. For [A, B, C] with indexes 0, 1, 2, pass one
                // gives [B, C, A] and pass two gives [C, B, A].
                if (GetItemIndexes()[left] < GetItemIndexes()[right])
                {
                    b = true;
                }
                else
                {
                    b = false;
                }
            }
            // The reversed flag negates the chosen comparison, turning ascending into descending.
            if (GetContext().GetPlace().AllSortOrderReversed)
            {
                b = !b;
            }
            return b;
        }
        // Reached only when no all-items order is set, and only for two bookmarks. A bookmark and
        // folder pair not settled by the type order falls through to the final false and keeps its
        // order.
        if (GetContext().GetPlace().BookmarkSortOrder != SortItemKind.None && left is Bookmark && right is Bookmark)
        {
            bool b = false;
            // Same rules as the all-items branch, driven by the bookmark settings.
            if (GetContext().GetPlace().BookmarkSortOrder == SortItemKind.Name)
            {
                b = string.Compare(left.GetUrl(), right.GetUrl(), true) > 0;
            }
            else if (GetContext().GetPlace().BookmarkSortOrder == SortItemKind.Created)
            {
                if ((!left.GetCreated().HasValue && !right.GetCreated().HasValue)
               || (left.GetCreated().HasValue && !right.GetCreated().HasValue))
                {
                    b = false;
                }
                else if (!left.GetCreated().HasValue && right.GetCreated().HasValue)
                {
                    b = true;
                }
                else
                {
                    b = DateTime.Compare(left.GetCreated().Value, right.GetCreated().Value) > 0;
                }
            }
            else if (GetContext().GetPlace().BookmarkSortOrder == SortItemKind.LastModified)
            {
                if ((!left.GetModified().HasValue && !right.GetModified().HasValue)
                || (left.GetModified().HasValue && !right.GetModified().HasValue))
                {
                    b = false;
                }
                else if (!left.GetModified().HasValue && right.GetModified().HasValue)
                {
                    b = true;
                }
                else
                {
                    b = DateTime.Compare(left.GetModified().Value, right.GetModified().Value) > 0;
                }
            }
            else if (GetContext().GetPlace().BookmarkSortOrder == SortItemKind.Reversed)
            {
                if (GetItemIndexes()[left] < GetItemIndexes()[right])
                {
                    b = true;
                }
                else
                {
                    b = false;
                }
            }

            if (GetContext().GetPlace().BookmarkSortOrderReversed)
            {
                b = !b;
            }
            return b;
        }
        if (GetContext().GetPlace().FolderSortOrder != SortItemKind.None && left is Folder && right is Folder)
        {
            bool b = false;
            // Same rules again, driven by the folder settings and applied to two folders only.
            if (GetContext().GetPlace().FolderSortOrder == SortItemKind.Name)
            {
                b = string.Compare(left.GetUrl(), right.GetUrl(), true) > 0;
            }
            else if (GetContext().GetPlace().FolderSortOrder == SortItemKind.Created)
            {
                if ((!left.GetCreated().HasValue && !right.GetCreated().HasValue)
                || (left.GetCreated().HasValue && !right.GetCreated().HasValue))
                {
                    b = false;
                }
                else if (!left.GetCreated().HasValue && right.GetCreated().HasValue)
                {
                    b = true;
                }
                else
                {
                    b = DateTime.Compare(left.GetCreated().Value, right.GetCreated().Value) > 0;
                }
            }
            else if (GetContext().GetPlace().FolderSortOrder == SortItemKind.LastModified)
            {
                if ((!left.GetModified().HasValue && !right.GetModified().HasValue)
                || (left.GetModified().HasValue && !right.GetModified().HasValue))
                {
                    b = false;
                }
                else if (!left.GetModified().HasValue && right.GetModified().HasValue)
                {
                    b = true;
                }
                else
                {
                    b = DateTime.Compare(left.GetModified().Value, right.GetModified().Value) > 0;
                }
            }
            else if (GetContext().GetPlace().FolderSortOrder == SortItemKind.Reversed)
            {
                if (GetItemIndexes()[left] < GetItemIndexes()[right])
                {
                    b = true;
                }
                else
                {
                    b = false;
                }
            }

            if (GetContext().GetPlace().FolderSortOrderReversed)
            {
                b = !b;
            }
            return b;
        }
        // No rule applies, so the pair counts as in order and is not swapped.
        return false;
    }
}
