/// <summary>
/// Declares the contract for a client that holds a loaded bookmark document and moves bookmarks to
/// or from a remote address. Callers subscribe to lifecycle, node-change and message events through
/// paired Add and Remove methods. They start transfers with upload, download or sync calls, can
/// cancel them, and poll status through boolean queries. A set of helpers shapes lists of nodes or
/// items using QueryOptions, for filtering, sorting and deduplication.
/// </summary>
internal interface IBookmarkSyncClient {
    System.Uri GetAddress();
    bool IsConnected();
    bool IsLoaded();
    PrileDex.Transmute.Bookmarks.Structure.Document GetDocument();
    BookmarkHandler GetWorkspace();
    /// <summary>
    /// Events are exposed as Add/Remove method pairs rather than C# event members, so a subscriber
    /// detaches by passing its delegate to the Remove method that matches the Add it used.
    /// </summary>
    void AddSyncStarted(System.EventHandler p0);
    void RemoveSyncStarted(System.EventHandler p0);
    void AddSyncFinished(System.EventHandler p0);
    void RemoveSyncFinished(System.EventHandler p0);
    void AddSyncFailed(System.EventHandler p0);
    void RemoveSyncFailed(System.EventHandler p0);
    void AddSettingsChanged(System.EventHandler p0);
    void RemoveSettingsChanged(System.EventHandler p0);
    void AddWorkspaceChanged(System.EventHandler p0);
    void RemoveWorkspaceChanged(System.EventHandler p0);
    void AddLoaded(System.EventHandler p0);
    void RemoveLoaded(System.EventHandler p0);
    /// <summary>
    /// Node-level notifications carry NodeEventArgs rather than plain EventArgs.
    /// </summary>
    void AddItemAdded(System.EventHandler<NodeEventArgs> p0);
    void RemoveItemAdded(System.EventHandler<NodeEventArgs> p0);
    void AddItemRemoved(System.EventHandler<NodeEventArgs> p0);
    void RemoveItemRemoved(System.EventHandler<NodeEventArgs> p0);
    void AddItemMoved(System.EventHandler<NodeEventArgs> p0);
    void RemoveItemMoved(System.EventHandler<NodeEventArgs> p0);
    void AddItemChanged(System.EventHandler<NodeEventArgs> p0);
    void RemoveItemChanged(System.EventHandler<NodeEventArgs> p0);
    /// <summary>
    /// Error, progress and warning notifications carry MessageEventArgs.
    /// </summary>
    void AddErrorRaised(System.EventHandler<MessageEventArgs> p0);
    void RemoveErrorRaised(System.EventHandler<MessageEventArgs> p0);
    void AddProgressChanged(System.EventHandler<MessageEventArgs> p0);
    void RemoveProgressChanged(System.EventHandler<MessageEventArgs> p0);
    void AddWarningRaised(System.EventHandler<MessageEventArgs> p0);
    void RemoveWarningRaised(System.EventHandler<MessageEventArgs> p0);
    void Reload();
    /// <summary>
    /// Upload, download and the three-argument sync share one signature: a string, a target Uri and
    /// System.Net credentials.
    /// </summary>
    void UploadBookmarks(string p0, System.Uri p1, System.Net.ICredentials p2);
    void DownloadBookmarks(string p0, System.Uri p1, System.Net.ICredentials p2);
    void SyncBookmarks(string p0, System.Uri p1, System.Net.ICredentials p2);
    /// <summary>
    /// This overload takes no string, address or credentials.
    /// </summary>
    void SyncBookmarks();
    void Cancel();
    /// <summary>
    /// Returns nothing, so any effect of populating is on the passed list or map, or on the client
    /// itself.
    /// </summary>
    void Populate(System.Collections.Generic.List<PrileDex.Transmute.Bookmarks.Structure.Node> p0, System.Collections.Generic.Dictionary<PropertyKey, object> p1, QueryOptions p2);
    System.Collections.Generic.List<PrileDex.Transmute.Bookmarks.Structure.Node> FilterNodesInFolder(System.Collections.Generic.List<PrileDex.Transmute.Bookmarks.Structure.Node> p0, PrileDex.Transmute.Bookmarks.Structure.Folder p1, QueryOptions p2);
    System.Collections.Generic.List<PrileDex.Transmute.Bookmarks.Structure.Node> SortNodesInFolder(System.Collections.Generic.List<PrileDex.Transmute.Bookmarks.Structure.Node> p0, PrileDex.Transmute.Bookmarks.Structure.Folder p1, QueryOptions p2);
    void ApplyOptionsToNodes(System.Collections.Generic.List<PrileDex.Transmute.Bookmarks.Structure.Node> p0, QueryOptions p1);
    /// <summary>
    /// These item-level counterparts of the node helpers take the ParentNode whose items are being
    /// shaped and return an IList&lt;IBookmarkItem&gt;.
    /// </summary>
    System.Collections.Generic.IList<IBookmarkItem> ApplyOptionsToItems(ParentNode p0, System.Collections.Generic.IList<IBookmarkItem> p1, QueryOptions p2);
    System.Collections.Generic.IList<IBookmarkItem> FilterItems(ParentNode p0, System.Collections.Generic.IList<IBookmarkItem> p1, QueryOptions p2);
    System.Collections.Generic.IList<IBookmarkItem> SortItems(ParentNode p0, System.Collections.Generic.IList<IBookmarkItem> p1, QueryOptions p2);
    System.Collections.Generic.IList<IBookmarkItem> DeduplicateItems(ParentNode p0, System.Collections.Generic.IList<IBookmarkItem> p1, QueryOptions p2);
    bool CanUpload();
    bool CanDownload();
    bool CanExport();
    bool CanImport();
    bool IsDirty();
    bool IsEmpty();
    bool HasChanges();
    bool HasFolders();
    bool HasBookmarks();
    bool IsEncrypted();
    bool CanRedo();
    bool CanUndo();
    bool IsAuthenticated();
}
