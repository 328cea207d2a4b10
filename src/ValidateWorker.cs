/*
 * Background task that groups a document's live bookmarks by address and removes those whose
 * address fails a reachability check, when the place's ValidateBookmarks flag is set. OnDoWork
 * takes the context from the worker argument, and CollectBookmarks walks the folder tree to fill
 * bookmarksByUri. RemoveUnreachableBookmarks then checks each address on the thread pool in
 * batches of ten, waiting for each batch to finish before pruning. The dictionary lives on the
 * instance, so a second run adds to the entries of the first.
 */
using PrileDex.Transmute.Bookmarks.Porting;
using PrileDex.Transmute.Bookmarks.Structure;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Threading;

internal sealed class ValidateWorker : BackgroundTaskBase
{
    // Fields
    private BookmarksContext context;
    /// <summary>
    /// Each address maps to the distinct bookmarks that use it, so one check covers every bookmark
    /// that shares a URI.
    /// </summary>
    private Dictionary<Uri, List<IBookmarkItem>> bookmarksByUri;

    // Methods
    public ValidateWorker()
    {
        this.bookmarksByUri = new Dictionary<Uri, List<IBookmarkItem>>();
    }

    public ValidateWorker(BookmarksContext context) : base()
    {
        this.bookmarksByUri = new Dictionary<Uri, List<IBookmarkItem>>();
        this.context = context;
    }

    protected BookmarksContext GetContext()
    {
        return this.context;
    }

    protected void SetContext(BookmarksContext value)
    {
        this.context = value;
    }

    protected Dictionary<Uri, List<IBookmarkItem>> GetBookmarksByUri()
    {
        return this.bookmarksByUri;
    }

    protected void SetBookmarksByUri(Dictionary<Uri, List<IBookmarkItem>> value)
    {
        this.bookmarksByUri = value;
    }

    protected override void OnDoWork(object sender, DoWorkEventArgs e)
    {
        // The worker argument replaces any context given to the constructor; a missing context,
        // document or place throws ArgumentNullException with no parameter name.
        this.SetContext(e.Argument as BookmarksContext);
        if (((this.GetContext() == null) || (this.GetContext().GetDocument() == null)) || (this.GetContext().GetPlace() == null))
        {
            throw new ArgumentNullException();
        }
        if (this.GetContext().GetPlace().ValidateBookmarks)
        {
            this.CollectBookmarks(this.GetContext().GetDocument().GetRootFolder());
            this.RemoveUnreachableBookmarks();
        }
    }

    private void CollectBookmarks(Folder folder)
    {
        ModificationAction? nullable;
        foreach (IBookmarkItem item in folder.GetChildren())
        {
            Bookmark bookmark = item as Bookmark;
            if (bookmark != null)
            {
                nullable = bookmark.GetAction();
                ModificationAction delete = ModificationAction.Delete;
                // A bookmark is collected only if its action is neither Delete nor Detach and it
                // has an address; a null action passes both action tests through the HasValue
                // check.
                if (((nullable.GetValueOrDefault() != delete) || !nullable.HasValue) && (((nullable = bookmark.GetAction()).GetValueOrDefault() != ModificationAction.Detach) || !nullable.HasValue) && (bookmark.GetAddress() != null))
                {
                    List<IBookmarkItem> list = null;
                    if (this.GetBookmarksByUri().ContainsKey(bookmark.GetAddress()))
                    {
                        list = this.GetBookmarksByUri()[bookmark.GetAddress()];
                    }
                    else
                    {
                        list = new List<IBookmarkItem>();
                        this.GetBookmarksByUri().Add(bookmark.GetAddress(), list);
                    }
                    // Contains keeps the same bookmark object from being listed twice under one
                    // address.
                    if (!list.Contains(bookmark))
                    {
                        list.Add(bookmark);
                    }
                }
            }
        }
        // Subfolders are walked in a second pass, after this folder's own bookmarks; a folder
        // marked Delete or Detach is skipped along with its whole subtree.
        foreach (IBookmarkItem item2 in folder.GetChildren())
        {
            Folder subFolder = item2 as Folder;
            if (subFolder != null)
            {
                nullable = subFolder.GetAction();
                ModificationAction delete = ModificationAction.Delete;
                if (((nullable.GetValueOrDefault() != delete) || !nullable.HasValue) && (((nullable = subFolder.GetAction()).GetValueOrDefault() != ModificationAction.Detach) || !nullable.HasValue))
                {
                    this.CollectBookmarks(subFolder);
                }
            }
        }
    }

    private void RemoveUnreachableBookmarks()
    {
        List<ManualResetEvent> objs = new List<ManualResetEvent>();
        List<LinkChecker> list2 = new List<LinkChecker>();
        // This is the batch size. With 25 addresses, the waits happen after indexes 9, 19 and 24,
        // giving batches of 10, 10 and 5; an empty dictionary queues nothing and never waits.
        int num = 10;
        {
            int num3 = -1;
            foreach (KeyValuePair<Uri, List<IBookmarkItem>> pair in this.GetBookmarksByUri())
            {
                num3++;
                ManualResetEvent event2 = new ManualResetEvent(false);
                objs.Add(event2);
                LinkChecker checker = new LinkChecker(pair.Key, event2);
                list2.Add(checker);
                // Each checker keeps the event it was built with. WaitAll below blocks until every
                // event in the batch is set, and batches of ten stay well under WaitAll's
                // 64-handle limit.
                ThreadPool.QueueUserWorkItem(new WaitCallback(checker.OnCheckCompleted));
                if ((num3 == (this.GetBookmarksByUri().Count - 1)) || (((num3 + 1) % num) == 0))
                {
                    WaitHandle.WaitAll(objs.ToArray());
                    for (int i = 0; i < list2.Count; i++)
                    {
                        if (!list2[i].IsReachable())
                        {
                            // The list is found by the checker's TargetUri. A removed bookmark
                            // leaves its parent folder but stays in the dictionary; only the
                            // folders change here, so the dictionary being enumerated is not
                            // modified.
                            List<IBookmarkItem> list = this.GetBookmarksByUri()[list2[i].TargetUri()];
                            if ((list != null) && (list.Count > 0))
                            {
                                foreach (IBookmarkItem item in list)
                                {
                                    Bookmark bookmark = item as Bookmark;
                                    if (((bookmark != null) && (bookmark.GetParent() != null)) && ((bookmark.GetParent() as Folder) != null))
                                    {
                                        (bookmark.GetParent() as Folder).RemoveChild(bookmark);
                                    }
                                }
                            }
                        }
                    }
                    // Fresh lists start the next batch, so the checkers already handled are not
                    // waited on or evaluated again.
                    objs = new List<ManualResetEvent>();
                    list2 = new List<LinkChecker>();
                }
            }
            return;
        }
    }
}
