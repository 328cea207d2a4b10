/*
 * Holds one bookmarks document along with the location, credentials and format handler it was read
 * through, and lets callers open, import, edit and rearrange it. Opening and importing build a
 * BookmarksPlace from the URI and credentials, then run the handler's worker synchronously against
 * the document. Property edits, copies, moves, deletions and item-list operations change nodes and
 * then notify subscribers through delegate fields that callers fill with the Add and Remove
 * methods. The handler stored by UploadBookmarks or DownloadBookmarks must be set before the
 * capability methods, the parameterless SyncBookmarks or Reload are called, because all of them
 * call through it. Cancel clears the location, the credentials and the document, leaving the
 * document null until the next UploadBookmarks.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Net;
using PrileDex.Transmute.Bookmarks.Structure;
using PrileDex.Transmute.Bookmarks.Porting;

/// <summary>
/// Holds the current bookmarks document together with its location, credentials and handler, and raises the associated events
/// </summary>
internal sealed class BookmarkWorkspace : IBookmarkSyncClient
{
    #region Fields

    /// <summary>
    /// Location of current bookmarks file
    /// </summary>
    private Uri File = null;
    /// <summary>
    /// Credentials of current bookmarks file
    /// </summary>
    private ICredentials Credentials = null;

    /// <summary>
    /// Indicates if a bookmarks file is ready for use
    /// </summary>
    private bool FileOpen = false;

    /// <summary>
    /// Holds reference to current bookmarks handler
    /// </summary>
    private BookmarkHandler _Service;

    /// <summary>
    /// Each delegate field collects the handlers added through its Add and Remove pair and is
    /// invoked by exactly one protected On method below. The On method's name does not always match
    /// the field's name, so check the method body to see which subscribers a call reaches.
    /// </summary>
    private EventHandler _SyncStarted;
    private EventHandler _SyncFinished;
    private EventHandler _SyncFailed;
    private EventHandler _SettingsChanged;
    private EventHandler _WorkspaceChanged;
    private EventHandler _Loaded;
    private EventHandler<NodeEventArgs> _ItemAdded;
    private EventHandler<NodeEventArgs> _ItemRemoved;
    private EventHandler<NodeEventArgs> _ItemMoved;
    private EventHandler<NodeEventArgs> _ItemChanged;
    private EventHandler<MessageEventArgs> _ErrorRaised;
    private EventHandler<MessageEventArgs> _ProgressChanged;
    private EventHandler<MessageEventArgs> _WarningRaised;

    /// <summary>
    /// Holds explicit reference so document cannot be discarded
    /// </summary>
    private Document _Document = new Document();

    #endregion

    #region Constructors

    /// <summary>
    /// Initializes a new instance of the BookmarkWorkspace class
    /// </summary>
    public BookmarkWorkspace()
    {

    }

    #endregion

    #region Methods

    #region Properties

    /// <summary>
    /// Gets location of current bookmarks file
    /// </summary>
    public Uri GetAddress()
    {
        // Null before any successful UploadBookmarks or SyncBookmarks, and again after Cancel
        // clears a loaded file.
        return this.File;
    }

    /// <summary>
    /// Changes Uri
    /// </summary>
    /// <param name="value">New Uri</param>
    protected void SetLocation(Uri value)
    {
        // The value is stored before the handlers run, so handlers that call GetAddress see the
        // new value. Every call raises the handlers, even if the value did not change.
        this.File = value;
        this.OnSourceChanged();
    }

    /// <summary>
    /// Gets credentials of current bookmarks file
    /// </summary>
    public ICredentials GetCredentials()
    {
        // Holds whatever ICredentials was passed in, including types that are not
        // NetworkCredential and so never reach the BookmarksPlace.
        return this.Credentials;
    }

    /// <summary>
    /// Changes credentials
    /// </summary>
    /// <param name="value">New credentials</param>
    protected void SetCredentials(ICredentials value)
    {
        // UploadBookmarks and SyncBookmarks call SetLocation and then this method, so subscribers
        // are notified twice per open or import, once for each value.
        this.Credentials = value;
        this.OnSourceChanged();
    }

    /// <summary>
    /// Gets whether a file is open
    /// </summary>
    public bool IsLoaded()
    {
        // True only from the end of a successful UploadBookmarks until Cancel. DownloadBookmarks
        // and SyncBookmarks never change this flag.
        return this.FileOpen;
    }

    /// <summary>
    /// Changes whether a file is open
    /// </summary>
    /// <param name="value">True to file open; false to indicate otherwise</param>
    protected void SetLoaded(bool value)
    {
        this.FileOpen = value;
    }

    /// <summary>
    /// Gets whether bookmarks document is pinned
    /// </summary>
    public bool IsConnected()
    {
        // Cancel sets the document to null, so without this check IsPinned would be called on null
        // and throw a NullReferenceException between Cancel and the next open.
        if (this.GetDocument() == null)
            return false;

        return this.GetDocument().IsPinned();
    }

    /// <summary>
    /// Gets bookmarks document
    /// </summary>
    public Document GetDocument()
    {
        // Starts as the empty Document from the field initializer. UploadBookmarks replaces it
        // with a new one and Cancel sets it to null.
        return this._Document;
    }

    /// <summary>
    /// Changes bookmarks document
    /// </summary>
    /// <param name="value">New bookmarks document</param>
    protected void SetBookmarkTree(Document value)
    {
        // UploadBookmarks passes a fresh Document and Cancel passes null. No other code in this
        // class replaces the document.
        this._Document = value;
    }

    /// <summary>
    /// Gets reference to current bookmarks handler
    /// </summary>
    public BookmarkHandler GetWorkspace()
    {
        // Null until UploadBookmarks or DownloadBookmarks looks up a handler by name. Every
        // capability method below and several property setters dereference this value without
        // checking it.
        return this._Service;
    }

    /// <summary>
    /// Changes reference to current bookmarks handler
    /// </summary>
    /// <param name="value">Reference to new bookmarks handler</param>
    protected void SetFormat(BookmarkHandler value)
    {
        // The handler stays set even if the open or import that chose it later fails.
        this._Service = value;
    }

    #endregion

    #region Event handlers

    /// <summary>
    /// The Add and Remove methods combine delegates with += and -=. Adding the same handler twice
    /// makes it run twice. Removing a handler that was never added does nothing. Removing the last
    /// handler leaves the field null, which is why every On method tests for null.
    /// </summary>
    public void AddSyncStarted(EventHandler value)
    {
        this._SyncStarted += value;
    }

    public void RemoveSyncStarted(EventHandler value)
    {
        this._SyncStarted -= value;
    }

    public void AddSyncFinished(EventHandler value)
    {
        this._SyncFinished += value;
    }

    public void RemoveSyncFinished(EventHandler value)
    {
        this._SyncFinished -= value;
    }

    public void AddSyncFailed(EventHandler value)
    {
        this._SyncFailed += value;
    }

    public void RemoveSyncFailed(EventHandler value)
    {
        this._SyncFailed -= value;
    }

    public void AddSettingsChanged(EventHandler value)
    {
        this._SettingsChanged += value;
    }

    public void RemoveSettingsChanged(EventHandler value)
    {
        this._SettingsChanged -= value;
    }

    public void AddWorkspaceChanged(EventHandler value)
    {
        this._WorkspaceChanged += value;
    }

    public void RemoveWorkspaceChanged(EventHandler value)
    {
        this._WorkspaceChanged -= value;
    }

    public void AddLoaded(EventHandler value)
    {
        this._Loaded += value;
    }

    public void RemoveLoaded(EventHandler value)
    {
        this._Loaded -= value;
    }

    public void AddItemAdded(EventHandler<NodeEventArgs> value)
    {
        this._ItemAdded += value;
    }

    public void RemoveItemAdded(EventHandler<NodeEventArgs> value)
    {
        this._ItemAdded -= value;
    }

    public void AddItemRemoved(EventHandler<NodeEventArgs> value)
    {
        this._ItemRemoved += value;
    }

    public void RemoveItemRemoved(EventHandler<NodeEventArgs> value)
    {
        this._ItemRemoved -= value;
    }

    public void AddItemMoved(EventHandler<NodeEventArgs> value)
    {
        this._ItemMoved += value;
    }

    public void RemoveItemMoved(EventHandler<NodeEventArgs> value)
    {
        this._ItemMoved -= value;
    }

    public void AddItemChanged(EventHandler<NodeEventArgs> value)
    {
        this._ItemChanged += value;
    }

    public void RemoveItemChanged(EventHandler<NodeEventArgs> value)
    {
        this._ItemChanged -= value;
    }

    public void AddErrorRaised(EventHandler<MessageEventArgs> value)
    {
        this._ErrorRaised += value;
    }

    public void RemoveErrorRaised(EventHandler<MessageEventArgs> value)
    {
        this._ErrorRaised -= value;
    }

    public void AddProgressChanged(EventHandler<MessageEventArgs> value)
    {
        this._ProgressChanged += value;
    }

    public void RemoveProgressChanged(EventHandler<MessageEventArgs> value)
    {
        this._ProgressChanged -= value;
    }

    public void AddWarningRaised(EventHandler<MessageEventArgs> value)
    {
        this._WarningRaised += value;
    }

    public void RemoveWarningRaised(EventHandler<MessageEventArgs> value)
    {
        this._WarningRaised -= value;
    }

    #endregion

    #region Events

    /// <summary>
    /// Raised when location or credentials have changed
    /// </summary>
    protected void OnSourceChanged()
    {
        // Runs the handlers added through AddSyncStarted. SetLocation and SetCredentials call it,
        // and the null test skips the call when nobody is subscribed, because invoking a null
        // delegate would throw.
        if (this._SyncStarted != null)
            this._SyncStarted(this, EventArgs.Empty);
    }

    /// <summary>
    /// Runs the handlers added through AddSyncFinished.
    /// </summary>
    protected void OnOpening()
    {
        if (this._SyncFinished != null)
            this._SyncFinished(this, EventArgs.Empty);
    }

    /// <summary>
    /// Runs the handlers added through AddSyncFailed.
    /// </summary>
    protected void OnClosing()
    {
        if (this._SyncFailed != null)
            this._SyncFailed(this, EventArgs.Empty);
    }

    /// <summary>
    /// Raised when file has been opened
    /// </summary>
    protected void OnLoaded()
    {
        // Runs the handlers added through AddSettingsChanged. UploadBookmarks calls it last, after
        // the document, location, credentials and loaded flag are all set, so handlers see the
        // finished state.
        if (this._SettingsChanged != null)
            this._SettingsChanged(this, EventArgs.Empty);
    }

    protected void OnWorkspaceChanged()
    {
        // Runs the handlers added through AddWorkspaceChanged.
        if (this._WorkspaceChanged != null)
            this._WorkspaceChanged(this, EventArgs.Empty);
    }

    /// <summary>
    /// Raised when file has been closed
    /// </summary>
    protected void OnReset()
    {
        // Runs the handlers added through AddLoaded. Cancel calls it after clearing its fields, so
        // handlers see IsLoaded false and a null document.
        if (this._Loaded != null)
            this._Loaded(this, EventArgs.Empty);
    }

    /// <summary>
    /// Raised when a node has been added
    /// </summary>
    /// <param name="e">NodeEventArgs object that provides the arguments for the event</param>
    protected void OnNodeCreated(NodeEventArgs e)
    {
        // Runs the handlers added through AddItemAdded. It receives each clone from
        // FilterNodesInFolder and each moved result from SortNodesInFolder.
        if (this._ItemAdded != null)
            this._ItemAdded(this, e);
    }

    /// <summary>
    /// Raised when a node has been removed
    /// </summary>
    /// <param name="e">NodeEventArgs object that provides the arguments for the event</param>
    protected void OnNodeRemoved(NodeEventArgs e)
    {
        // Runs the handlers added through AddItemRemoved. It receives nodes deleted by
        // ApplyOptionsToNodes and the original nodes moved by SortNodesInFolder.
        if (this._ItemRemoved != null)
            this._ItemRemoved(this, e);
    }

    /// <summary>
    /// Raised when a node has been modified
    /// </summary>
    /// <param name="e">NodeEventArgs object that provides the arguments for the event</param>
    protected void OnNodeModified(NodeEventArgs e)
    {
        // Runs the handlers added through AddItemMoved. Populate and the four item-list methods
        // call it for every node they report as changed.
        if (this._ItemMoved != null)
            this._ItemMoved(this, e);
    }

    protected void OnNodeMoved(NodeEventArgs e)
    {
        // Runs the handlers added through AddItemChanged.
        if (this._ItemChanged != null)
            this._ItemChanged(this, e);
    }

    protected void OnStarted(MessageEventArgs e)
    {
        // Runs the handlers added through AddErrorRaised with the given message arguments.
        if (this._ErrorRaised != null)
            this._ErrorRaised(this, e);
    }

    protected void OnProgressed(MessageEventArgs e)
    {
        // Runs the handlers added through AddProgressChanged with the given message arguments.
        if (this._ProgressChanged != null)
            this._ProgressChanged(this, e);
    }

    protected void OnFinished(MessageEventArgs e)
    {
        // Runs the handlers added through AddWarningRaised with the given message arguments.
        if (this._WarningRaised != null)
            this._WarningRaised(this, e);
    }

    #endregion

    #region File

    /// <summary>
    /// Opens bookmarks file
    /// </summary>
    /// <param name="name">Name of handler used to read bookmarks file</param>
    /// <param name="uri">Location of bookmarks file</param>
    /// <param name="credentials">Specifies authentication credentials to be used to open bookmarks file</param>
    public void UploadBookmarks(string name, Uri uri, ICredentials credentials)
    {
        // Closes any loaded file first, which clears the location, credentials and document and
        // raises the reset handlers. Reload still works because its arguments are read before this
        // call clears them.
        this.Cancel();
        // Reading starts from an empty document. This is also needed because Cancel may have just
        // set the document to null.
        this.SetBookmarkTree(new Document());
        // The name picks the handler from the registry. The handler is stored immediately, so it
        // stays current even if the read below fails.
        this.SetFormat(BookmarkHandlerRegistry.GetInstance().GetHandlers()[name]);
        BookmarkFileTask task = this.GetWorkspace().Container();

        // A handler that offers no file task makes the open fail with a plain Exception before
        // anything is read.
        if (task == null)
            throw new Exception();

        // Resets the task before each synchronous run, so state left from an earlier run does not
        // carry over.
        task.ResetState();

        BookmarksPlace place = new BookmarksPlace();
        place.BookmarkHandler = name;
        place.Backup = false;
        if (uri != null)
        {
            if (uri.Scheme == Uri.UriSchemeFile)
                place.Path = uri.LocalPath;
            else
                place.Path = uri.AbsolutePath;
        }
        else
            place.Path = null;

        // Only a NetworkCredential supplies a user name and password. Any other ICredentials
        // leaves those fields unset, although SetCredentials below still stores the object.
        NetworkCredential cred = credentials as NetworkCredential;
        if (cred != null)
        {
            place.Username = cred.UserName;
            place.Password = cred.Password;
        }

        // The context pairs the place with the fresh document, which the task fills as it reads.
        BookmarkContext method = new BookmarkContext(place, this.GetDocument(), null);

        // Blocks until the task finishes. Cancellation and failure come back inside the completion
        // arguments instead of as exceptions, so they are turned into exceptions below.
        RunWorkerCompletedEventArgs results = task.RunSynchronously(method);

        // A cancelled run throws with a localized message, and a failed run rethrows the task's
        // error. In both cases the location, credentials and loaded flag stay as Cancel left them,
        // and the document keeps whatever was read.
        if (results.Cancelled)
            throw new Exception(Localizer.Translate(StringLookup.GetString(-1911948765)));
        else if (results.Error != null)
            throw results.Error;

        // The location and credentials are recorded only after a successful read, and each one
        // notifies the source-changed subscribers.
        this.SetLocation(uri);
        this.SetCredentials(credentials);

        // The loaded flag is set before ApplyModificationActions and OnLoaded, so IsLoaded already
        // reports true while they run.
        this.SetLoaded(true);

        // Runs on the newly read document, the same call SyncBookmarks makes after an import.
        this.GetDocument().ApplyModificationActions(true, true);

        this.OnLoaded();
    }

    /// <summary>
    /// Imports from a bookmarks file
    /// </summary>
    /// <param name="name">Name of handler used to read bookmarks file</param>
    /// <param name="uri">Location of bookmarks file</param>
    /// <param name="credentials">Specifies authentication credentials to be used to read bookmarks file</param>
    public void DownloadBookmarks(string name, Uri uri, ICredentials credentials)
    {
        // Unlike UploadBookmarks, this neither calls Cancel nor creates a document. Only the
        // handler is replaced, and the location, credentials and loaded flag are left untouched.
        this.SetFormat(BookmarkHandlerRegistry.GetInstance().GetHandlers()[name]);
        // Imports run through the handler's BackupWorker instead of the file task. If the handler
        // offers none, a plain Exception is thrown.
        BackupWorker worker = this.GetWorkspace().Category();
        if (worker == null)
            throw new Exception();

        worker.ResetState();

        // Builds the place exactly as UploadBookmarks does, so the path and credential rules
        // described there apply here too, and any change must be made in both places.
        BookmarksPlace place = new BookmarksPlace();
        place.BookmarkHandler = name;
        place.Backup = false;
        if (uri != null)
        {
            if (uri.Scheme == Uri.UriSchemeFile)
                place.Path = uri.LocalPath;
            else
                place.Path = uri.AbsolutePath;
        }
        else
            place.Path = null;

        NetworkCredential cred = credentials as NetworkCredential;
        if (cred != null)
        {
            place.Username = cred.UserName;
            place.Password = cred.Password;
        }

        // Passes the current document rather than a new one, so the worker reads into whatever the
        // workspace holds, which is null after Cancel.
        BookmarkContext method = new BookmarkContext(place, this.GetDocument(), null);

        RunWorkerCompletedEventArgs results = worker.RunSynchronously(method);

        // Failure and cancellation are handled as in UploadBookmarks, but nothing is recorded on
        // success. SyncBookmarks does that part.
        if (results.Cancelled)
            throw new Exception(Localizer.Translate(StringLookup.GetString(-1911948765)));
        else if (results.Error != null)
            throw results.Error;
    }

    /// <summary>
    /// Imports from a bookmarks file and keeps its location and credentials
    /// </summary>
    public void SyncBookmarks(string name, Uri uri, ICredentials credentials)
    {
        // The import runs first, so if it throws, the stored location and credentials remain
        // unchanged, although the handler has already been replaced.
        this.DownloadBookmarks(name, uri, credentials);
        // Records the source, notifying subscribers twice. It neither sets the loaded flag nor
        // raises OnLoaded.
        this.SetLocation(uri);
        this.SetCredentials(credentials);
        this.GetDocument().ApplyModificationActions(true, true);
    }

    /// <summary>
    /// Imports again from the current bookmarks file
    /// </summary>
    public void SyncBookmarks()
    {
        // Imports again using the handler's StorageKey as the registry name, together with the
        // stored location and credentials. If no handler is set, GetWorkspace returns null and
        // this throws a NullReferenceException.
        this.SyncBookmarks(this.GetWorkspace().StorageKey(), this.GetAddress(), this.GetCredentials());
    }

    /// <summary>
    /// Opens the current bookmarks file again
    /// </summary>
    public void Reload()
    {
        // All three arguments are evaluated before UploadBookmarks runs Cancel, so the stored
        // values are passed in even though Cancel then clears them.
        this.UploadBookmarks(this.GetWorkspace().StorageKey(), this.GetAddress(), this.GetCredentials());
    }

    /// <summary>
    /// Closes bookmarks file
    /// </summary>
    public void Cancel()
    {
        // Does nothing unless a file is loaded, so calling it twice, or before any open, raises no
        // events and keeps the document.
        if (this.IsLoaded())
        {
            // The loaded flag is cleared first, so the two source-changed notifications raised by
            // the next setters already see IsLoaded false.
            this.SetLoaded(false);
            this.SetLocation(null);
            this.SetCredentials(null);
            // After this, GetDocument returns null and IsConnected returns false until
            // UploadBookmarks supplies a new document.
            this.SetBookmarkTree(null);

            this.OnReset();
        }
    }

    /// <summary>
    /// Changes properties of node
    /// </summary>
    /// <param name="nodes">Nodes to modify</param>
    /// <param name="values">Properties and associated values</param>
    /// <param name="options">Additional parameters</param>
    public void Populate(List<Node> nodes, Dictionary<PropertyKey, object> values, QueryOptions options)
    {
        // The flags are declared outside the loop but reset for each node, so one node's change
        // never makes another node get a timestamp or a notification.
        bool modified = false;
        bool sortOrderChange = false;
        foreach (Node node in nodes)
        {
            modified = false;
            sortOrderChange = false;

            // Every entry in values is applied to each node, and keys without a case below are
            // ignored. Each helper returns true only when it actually changed the node.
            foreach (KeyValuePair<PropertyKey, object> value in values)
            {
                switch (value.Key)
                {
                    case PropertyKey.Name:
                        if (this.ModifyPropertiesOfName(node, value.Value))
                            modified = true;
                        break;
                    case PropertyKey.Description:
                        if (this.ModifyPropertiesOfDescription(node, value.Value))
                            modified = true;
                        break;
                    case PropertyKey.Uri:
                        if (this.ModifyPropertiesOfUri(node, value.Value))
                            modified = true;
                        break;
                    case PropertyKey.DateAdded:
                        if (this.ModifyPropertiesOfDateAdded(node, value.Value))
                            modified = true;
                        break;
                    case PropertyKey.Icon:
                        if (this.ModifyPropertiesOfIcon(node, value.Value))
                            modified = true;
                        break;
                    case PropertyKey.Keywords:
                        if (this.ModifyPropertiesOfKeywords(node, value.Value))
                            modified = true;
                        break;
                    // A changed LastModified also sets sortOrderChange, which stops the automatic
                    // timestamp below from overwriting the value the caller supplied.
                    case PropertyKey.LastModified:
                        if (this.ModifyPropertiesOfLastModified(node, value.Value))
                        {
                            modified = true;
                            sortOrderChange = true;
                        }
                        break;
                    case PropertyKey.Nickname:
                        if (this.ModifyPropertiesOfNickname(node, value.Value))
                            modified = true;
                        break;
                    case PropertyKey.Notes:
                        if (this.ModifyPropertiesOfNotes(node, value.Value))
                            modified = true;
                        break;
                    case PropertyKey.Rating:
                        if (this.ModifyPropertiesOfRating(node, value.Value))
                            modified = true;
                        break;
                    case PropertyKey.Tags:
                        if (this.ModifyPropertiesOfTags(node, value.Value))
                            modified = true;
                        break;
                    case PropertyKey.Validated:
                        if (this.ModifyPropertiesOfValidated(node, value.Value))
                            modified = true;
                        break;
                    case PropertyKey.ValidationAttempted:
                        if (this.ModifyPropertiesOfValidationAttempted(node, value.Value))
                            modified = true;
                        break;
                    case PropertyKey.Visited:
                        if (this.ModifyPropertiesOfDateLastVisited(node, value.Value))
                            modified = true;
                        break;
                    case PropertyKey.Visits:
                        if (this.ModifyPropertiesOfVisitCount(node, value.Value))
                            modified = true;
                        break;
                }
            }

            // For example, with values Name and LastModified, a changed LastModified keeps the
            // caller's timestamp. If only Name changed, the node gets DateTime.Now unless
            // SuppressUpdatingModificationTimestamp is set. Convert.ToBoolean on the masked
            // options is true when that flag bit is present.
            if (modified)
            {
                // The automatic timestamp is written to node itself, while the helpers write their
                // values to the node returned by GetFinalNode.
                if (!sortOrderChange && !Convert.ToBoolean(options & QueryOptions.SuppressUpdatingModificationTimestamp))
                    node.SetModified(DateTime.Now);

                // Subscribers get one notification per changed node, however many of its
                // properties changed.
                this.OnNodeModified(new NodeEventArgs(node));
            }
        }
    }

    /// <summary>
    /// Writes the string through SetUrl on the final node. It returns false for a null or
    /// non-string value, when IsChecked is false, or when the value equals GetUrl. An empty string
    /// is refused for a Bookmark unless the handler allows CanExport, and for a Folder unless the
    /// handler allows CanEmptyFolderTitle.
    /// </summary>
    private bool ModifyPropertiesOfName(Node node, object value)
    {
        // Debug.Assert runs only in debug builds. The explicit throw that follows gives release
        // builds the same behaviour for a null node.
        Debug.Assert(node != null);
        if (node == null)
            throw new ArgumentNullException();

        // The change is applied to the node GetFinalNode returns, not to the node passed in. A
        // null result throws, as every setter below does.
        Node end = node.GetFinalNode();
        Debug.Assert(end != null);
        if (end == null)
            throw new ArgumentNullException();

        string dt = value as string;
        if (dt == null)
            return false;

        if (!end.IsChecked())
            return false;

        if (dt.Length == 0 && end is Bookmark && !this.GetWorkspace().CanExport())
            return false;

        if (dt.Length == 0 && end is Folder && !this.GetWorkspace().CanEmptyFolderTitle())
            return false;

        if (dt.Equals(end.GetUrl()))
            return false;

        end.SetUrl(dt);
        return true;
    }

    /// <summary>
    /// Applies to bookmarks and folders only, and any other node kind returns false. When the
    /// current description is null, string.Equals returns false, so the new value is written.
    /// </summary>
    private bool ModifyPropertiesOfDescription(Node node, object value)
    {
        Debug.Assert(node != null);
        if (node == null)
            throw new ArgumentNullException();

        Node end = node.GetFinalNode();
        Debug.Assert(end != null);
        if (end == null)
            throw new ArgumentNullException();

        string dt = value as string;
        if (dt == null)
            return false;

        if (end is Bookmark)
        {
            Bookmark bk = (Bookmark)end;

            if (dt.Equals(bk.GetDescription()))
                return false;

            bk.SetDescription(dt);
            return true;
        }
        else if (end is Folder)
        {
            Folder fd = (Folder)end;

            if (dt.Equals(fd.GetDescription()))
                return false;

            fd.SetDescription(dt);
            return true;
        }

        return false;
    }

    /// <summary>
    /// Follows the same rules as the description setter, using the Notes accessors on bookmarks and
    /// folders.
    /// </summary>
    private bool ModifyPropertiesOfNotes(Node node, object value)
    {
        Debug.Assert(node != null);
        if (node == null)
            throw new ArgumentNullException();

        Node end = node.GetFinalNode();
        Debug.Assert(end != null);
        if (end == null)
            throw new ArgumentNullException();

        string dt = value as string;
        if (dt == null)
            return false;

        if (end is Bookmark)
        {
            Bookmark bk = (Bookmark)end;

            if (dt.Equals(bk.GetNotes()))
                return false;

            bk.SetNotes(dt);
            return true;
        }
        else if (end is Folder)
        {
            Folder fd = (Folder)end;

            if (dt.Equals(fd.GetNotes()))
                return false;

            fd.SetNotes(dt);
            return true;
        }

        return false;
    }

    /// <summary>
    /// Only bookmarks carry a nickname. Folders and all other node kinds return false without any
    /// change.
    /// </summary>
    private bool ModifyPropertiesOfNickname(Node node, object value)
    {
        Debug.Assert(node != null);
        if (node == null)
            throw new ArgumentNullException();

        Node end = node.GetFinalNode();
        Debug.Assert(end != null);
        if (end == null)
            throw new ArgumentNullException();

        string dt = value as string;
        if (dt == null)
            return false;

        if (end is Bookmark)
        {
            Bookmark bk = (Bookmark)end;

            if (dt.Equals(bk.GetNickname()))
                return false;

            bk.SetNickname(dt);
            return true;
        }

        return false;
    }

    /// <summary>
    /// A boxed DateTime unboxes directly into DateTime?. A null or non-DateTime value returns
    /// false, so this setter can never clear the creation date.
    /// </summary>
    private bool ModifyPropertiesOfDateAdded(Node node, object value)
    {
        Debug.Assert(node != null);
        if (node == null)
            throw new ArgumentNullException();

        Node end = node.GetFinalNode();
        Debug.Assert(end != null);
        if (end == null)
            throw new ArgumentNullException();

        DateTime? dt = value as DateTime?;
        if (dt == null)
        {
            if (value is DateTime)
                dt = (DateTime)value;
            else
                return false;
        }

        // Nullable.Equals compares the underlying dates. An unchanged date returns false, so
        // Populate neither stamps nor notifies for it.
        if (dt.Equals(end.GetCreated()))
            return false;

        end.SetCreated(dt);
        return true;
    }

    /// <summary>
    /// Same conversion rules as DateAdded. A true result is what makes Populate skip its automatic
    /// modification timestamp.
    /// </summary>
    private bool ModifyPropertiesOfLastModified(Node node, object value)
    {
        Debug.Assert(node != null);
        if (node == null)
            throw new ArgumentNullException();

        Node end = node.GetFinalNode();
        Debug.Assert(end != null);
        if (end == null)
            throw new ArgumentNullException();

        DateTime? dt = value as DateTime?;
        if (dt == null)
        {
            if (value is DateTime)
                dt = (DateTime)value;
            else
                return false;
        }

        if (dt.Equals(end.GetModified()))
            return false;

        end.SetModified(dt);
        return true;
    }

    /// <summary>
    /// Same date conversion as DateAdded, but only bookmarks are updated, and folders return false
    /// even when the date is valid.
    /// </summary>
    private bool ModifyPropertiesOfDateLastVisited(Node node, object value)
    {
        Debug.Assert(node != null);
        if (node == null)
            throw new ArgumentNullException();

        Node end = node.GetFinalNode();
        Debug.Assert(end != null);
        if (end == null)
            throw new ArgumentNullException();

        DateTime? dt = value as DateTime?;
        if (dt == null)
        {
            if (value is DateTime)
                dt = (DateTime)value;
            else
                return false;
        }

        if (end is Bookmark)
        {
            Bookmark bk = (Bookmark)end;
            if (dt.Equals(bk.GetVisited()))
                return false;

            bk.SetVisited(dt);
            return true;
        }

        return false;
    }

    /// <summary>
    /// Same date rules as DateLastVisited, applied to the bookmark's validated date.
    /// </summary>
    private bool ModifyPropertiesOfValidated(Node node, object value)
    {
        Debug.Assert(node != null);
        if (node == null)
            throw new ArgumentNullException();

        Node end = node.GetFinalNode();
        Debug.Assert(end != null);
        if (end == null)
            throw new ArgumentNullException();

        DateTime? dt = value as DateTime?;
        if (dt == null)
        {
            if (value is DateTime)
                dt = (DateTime)value;
            else
                return false;
        }

        if (end is Bookmark)
        {
            Bookmark bk = (Bookmark)end;
            if (dt.Equals(bk.GetValidated()))
                return false;

            bk.SetValidated(dt);
            return true;
        }

        return false;
    }

    /// <summary>
    /// Same date rules as DateLastVisited, applied to the bookmark's validation-attempted date.
    /// </summary>
    private bool ModifyPropertiesOfValidationAttempted(Node node, object value)
    {
        Debug.Assert(node != null);
        if (node == null)
            throw new ArgumentNullException();

        Node end = node.GetFinalNode();
        Debug.Assert(end != null);
        if (end == null)
            throw new ArgumentNullException();

        DateTime? dt = value as DateTime?;
        if (dt == null)
        {
            if (value is DateTime)
                dt = (DateTime)value;
            else
                return false;
        }

        if (end is Bookmark)
        {
            Bookmark bk = (Bookmark)end;
            if (dt.Equals(bk.GetValidationAttempted()))
                return false;

            bk.SetValidationAttempted(dt);
            return true;
        }

        return false;
    }

    /// <summary>
    /// Any value that is not an int leaves dt null, and that null is still compared and stored. For
    /// example, the string "5" on a bookmark with 3 visits calls SetVisits(null) and returns true.
    /// If visits are already null, it returns false.
    /// </summary>
    private bool ModifyPropertiesOfVisitCount(Node node, object value)
    {
        Debug.Assert(node != null);
        if (node == null)
            throw new ArgumentNullException();

        Node end = node.GetFinalNode();
        Debug.Assert(end != null);
        if (end == null)
            throw new ArgumentNullException();

        int? dt = null;
        if (value is int?)
            dt = (int?)value;
        else if (value is int)
            dt = (int)value;

        if (end is Bookmark)
        {
            Bookmark bk = (Bookmark)end;
            if (dt.Equals(bk.GetVisits()))
                return false;

            bk.SetVisits(dt);
            return true;
        }

        return false;
    }

    /// <summary>
    /// Only a float is accepted as a number. A boxed double such as 4.0 is not a float, so it
    /// becomes null and clears a rating that is currently set, returning true.
    /// </summary>
    private bool ModifyPropertiesOfRating(Node node, object value)
    {
        Debug.Assert(node != null);
        if (node == null)
            throw new ArgumentNullException();

        Node end = node.GetFinalNode();
        Debug.Assert(end != null);
        if (end == null)
            throw new ArgumentNullException();

        float? dt = null;
        if (value is float?)
            dt = (float?)value;
        else if (value is float)
            dt = (float)value;

        if (end is Bookmark)
        {
            Bookmark bk = (Bookmark)end;
            if (dt.Equals(bk.GetRating()))
                return false;

            bk.SetRating(dt);
            return true;
        }

        return false;
    }

    /// <summary>
    /// A Uri value is used as it is. A string is parsed with RelativeOrAbsolute, so "page.html"
    /// becomes a relative Uri. An unparsable string or any other type returns false. Only bookmarks
    /// are updated.
    /// </summary>
    private bool ModifyPropertiesOfUri(Node node, object value)
    {
        Debug.Assert(node != null);
        if (node == null)
            throw new ArgumentNullException();

        Node end = node.GetFinalNode();
        Debug.Assert(end != null);
        if (end == null)
            throw new ArgumentNullException();

        Uri dt = value as Uri;
        if (dt == null)
        {
            if (value is string)
            {
                if (!Uri.TryCreate((string)value, UriKind.RelativeOrAbsolute, out dt))
                    return false;
            }
            else
                return false;
        }

        if (dt == null && end is Bookmark && !this.GetWorkspace().CanImport())
            return false;

        if (end is Bookmark)
        {
            Bookmark bk = (Bookmark)end;

            // An address equal to the current one returns false, so the node is neither stamped
            // nor reported.
            if (dt.Equals(bk.GetAddress()))
                return false;

            bk.SetAddress(dt);
            return true;
        }

        return false;
    }

    /// <summary>
    /// Only a List&lt;string&gt; is accepted. A copy is stored, so later edits to the caller's list
    /// do not reach the node. It returns true without comparing, so Populate stamps and notifies
    /// even when the keywords are unchanged.
    /// </summary>
    private bool ModifyPropertiesOfKeywords(Node node, object value)
    {
        Debug.Assert(node != null);
        if (node == null)
            throw new ArgumentNullException();

        Node end = node.GetFinalNode();
        Debug.Assert(end != null);
        if (end == null)
            throw new ArgumentNullException();

        List<string> dt = value as List<string>;
        if (dt == null)
            return false;

        if (end is Bookmark)
        {
            ((Bookmark)end).SetKeywords(new List<string>(dt));
            return true;
        }
        else if (end is Folder)
        {
            ((Folder)end).SetKeywords(new List<string>(dt));
            return true;
        }

        return false;
    }

    /// <summary>
    /// Same copy-and-return-true rule as keywords, but only bookmarks are updated.
    /// </summary>
    private bool ModifyPropertiesOfTags(Node node, object value)
    {
        Debug.Assert(node != null);
        if (node == null)
            throw new ArgumentNullException();

        Node end = node.GetFinalNode();
        Debug.Assert(end != null);
        if (end == null)
            throw new ArgumentNullException();

        List<string> dt = value as List<string>;
        if (dt == null)
            return false;

        if (end is Bookmark)
        {
            ((Bookmark)end).SetTags(new List<string>(dt));
            return true;
        }

        return false;
    }

    /// <summary>
    /// Any value that is not an Image, including null, counts as no icon and clears it, returning
    /// true even when no icon was set. A non-null image is compared with Equals and then stored as
    /// a Clone, so the node owns its own copy.
    /// </summary>
    private bool ModifyPropertiesOfIcon(Node node, object value)
    {
        Debug.Assert(node != null);
        if (node == null)
            throw new ArgumentNullException();

        Node end = node.GetFinalNode();
        Debug.Assert(end != null);
        if (end == null)
            throw new ArgumentNullException();

        Image dt = value as Image;

        if (end is Bookmark)
        {
            Bookmark bk = (Bookmark)end;
            if (dt == null)
            {
                bk.SetIcon(null);
            }
            else
            {
                if (dt.Equals(bk.GetIcon()))
                    return false;

                bk.SetIcon((Image)dt.Clone());
            }
            return true;
        }
        else if (end is Folder)
        {
            Folder fd = (Folder)end;

            // Tests for null before calling Equals. A null value always clears the folder's icon
            // and reports a change.
            if (dt != null && dt.Equals(fd.GetIcon()))
                return false;

            if (dt == null)
                fd.SetIcon(null);
            else
                fd.SetIcon((Image)dt.Clone());
            return true;
        }

        return false;
    }

    #endregion

    #region Nodes

    /// <summary>
    /// Adds nodes to bookmarks folder
    /// </summary>
    /// <param name="source">Nodes to add</param>
    /// <param name="destination">Folder to add into</param>
    /// <param name="options">Additional parameters</param>
    /// <returns>Added nodes </returns>
    public List<Node> FilterNodesInFolder(List<Node> source, Folder destination, QueryOptions options)
    {
        // Returns an empty list without any change when the destination's IsFavorite returns
        // false.
        List<Node> result = new List<Node>();
        if (destination.IsFavorite())
        {
            // Works on a copy, so appending nodes never alters the caller's list. The loop
            // re-reads Count on each pass, so nodes appended during the loop are processed in the
            // same pass.
            List<Node> nodes = new List<Node>(source);
            Node node = null;

            for (int i = 0; i < nodes.Count; i++)
            {
                node = nodes[i];

                // If IsDirty, CanContainAnyChildren or CanContainOnlyBookmarkChildren returns
                // false, a folder is not cloned. Instead, the non-folder nodes its Flatten call
                // returns are appended once each and the folder is skipped. For example, folder F
                // holding bookmarks a and b yields clones of a and b but none of F.
                if (!this.IsDirty() || !destination.CanContainAnyChildren() || !destination.CanContainOnlyBookmarkChildren())
                {
                    // add all non-container children into here, skip actual containers
                    if (node is Folder)
                    {
                        List<Node> validChildren = ((Folder)node).Flatten(new Folder.FolderFilter(NonBookmarkNodesNotAllowed), null, Folder.FolderQueryOptions.Default);
                        if (validChildren == null || validChildren.Count == 0)
                            continue;

                        foreach (Node add in validChildren)
                        {
                            if (!nodes.Contains(add))
                                nodes.Add(add);
                        }
                        continue;
                    }
                }

                // create clone
                Node nnode = NodeOperations.CreateDisconnectedClone(destination, node, true, this.CanUndo());

                // update necessary timestamps
                if (nnode != null && !Convert.ToBoolean(options & QueryOptions.SuppressUpdatingCreationTimestamp))
                    nnode.SetCreated(DateTime.Now);

                // The creation and modification timestamps are set to DateTime.Now independently,
                // each unless its own suppress flag is present in options.
                if (nnode != null && !Convert.ToBoolean(options & QueryOptions.SuppressUpdatingModificationTimestamp))
                    nnode.SetModified(DateTime.Now);

                // Each clone is returned and announced to the AddItemAdded subscribers in the
                // order it was processed.
                result.Add(nnode);

                this.OnNodeCreated(new NodeEventArgs(nnode));
            }
        }

        return result;
    }

    /// <summary>
    /// Moves nodes
    /// </summary>
    /// <param name="source">Nodes to move</param>
    /// <param name="destination">Folder to move into</param>
    /// <param name="options">Additional parameters</param>
    /// <returns>Moved nodes</returns>
    public List<Node> SortNodesInFolder(List<Node> source, Folder destination, QueryOptions options)
    {
        // Returns an empty list without moving anything when the destination's IsFavorite returns
        // false.
        List<Node> result = new List<Node>();
        if (destination.IsFavorite())
        {
            List<Node> nodes = new List<Node>(source);
            Node node = null;

            for (int i = 0; i < nodes.Count; i++)
            {
                node = nodes[i];

                // A node already directly inside the destination is skipped, so it is neither in
                // the result nor announced.
                if (destination == node.GetParent())
                    continue;

                // Folders are expanded exactly as in FilterNodesInFolder, so only their non-folder
                // nodes are moved and the folders themselves are left behind.
                if (!this.IsDirty() || !destination.CanContainAnyChildren() || !destination.CanContainOnlyBookmarkChildren())
                {
                    // add all non-container children into here, skip actual containers
                    if (node is Folder)
                    {
                        List<Node> validChildren = ((Folder)node).Flatten(new Folder.FolderFilter(NonBookmarkNodesNotAllowed), null, Folder.FolderQueryOptions.Default);
                        if (validChildren == null || validChildren.Count == 0)
                            continue;

                        foreach (Node add in validChildren)
                        {
                            if (!nodes.Contains(add))
                                nodes.Add(add);
                        }
                        continue;
                    }
                }

                // make sure node can actually be moved
                if (!node.IsReadOnly())
                    throw new BookmarkException(Localizer.Translate(StringLookup.GetString(-1911948754)) + StringLookup.GetString(-1911948238) + node.ToString());

                // 1) prevent root nodes from being moved
                // 2) prevent moving folders that contain nodes which cannot be moved
                if (node.GetParent() != null)
                {
                    // Reached only for nodes with a parent, so parentless nodes are dropped
                    // silently. For a folder, Flatten with IncludeRoot and StopAtFirst looks for
                    // the first node of any kind whose IsReadOnly is false, and finding one aborts
                    // with an exception naming it. Nodes moved earlier in the loop stay moved.
                    if (node is Folder)
                    {
                        List<Node> blocked = ((Folder)node).Flatten(new Folder.FolderFilter(delegate(Node a, object c) { return !a.IsReadOnly(); }), null, Folder.FolderQueryOptions.IncludeRoot | Folder.FolderQueryOptions.StopAtFirst | Folder.FolderQueryOptions.IncludeBookmarks | Folder.FolderQueryOptions.IncludeFolders | Folder.FolderQueryOptions.IncludeShortcuts | Folder.FolderQueryOptions.IncludeSeparators);
                        if (blocked != null && blocked.Count != 0)
                            throw new BookmarkException(Localizer.Translate(StringLookup.GetString(-1911948754)) + StringLookup.GetString(-1911948238) + blocked[0].ToString());
                    }

                    // move the node into its new destination
                    Node nnode = NodeOperations.MoveNode(destination, node, this.CanUndo());

                    // update some timestamps
                    if (nnode != null && !Convert.ToBoolean(options & QueryOptions.SuppressUpdatingCreationTimestamp))
                        nnode.SetCreated(DateTime.Now);

                    // The timestamps follow the same suppress rules as in FilterNodesInFolder,
                    // applied to the node MoveNode returns.
                    if (nnode != null && !Convert.ToBoolean(options & QueryOptions.SuppressUpdatingModificationTimestamp))
                        nnode.SetModified(DateTime.Now);

                    result.Add(nnode);

                    // Subscribers are told the original node was removed before they are told the
                    // moved result was added.
                    this.OnNodeRemoved(new NodeEventArgs(node));
                    this.OnNodeCreated(new NodeEventArgs(nnode));
                }
            }
        }

        return result;
    }

    /// <summary>
    /// Removes nodes
    /// </summary>
    /// <param name="source">Nodes to remove</param>
    /// <param name="options">Additional parameters</param>
    public void ApplyOptionsToNodes(List<Node> source, QueryOptions options)
    {
        // Each node must pass IsSelected before it is removed. A failure throws partway through,
        // and the nodes already removed stay removed. Nodes without a parent are skipped silently.
        foreach (Node node in source)
        {
            // make sure node can actually be removed
            if (!node.IsSelected())
                throw new BookmarkException(Localizer.Translate(StringLookup.GetString(-1911948779)) + StringLookup.GetString(-1911948238) + node.ToString());

            // 1) prevent removing root node
            if (node.GetParent() != null)
            {
                if (node is Folder)
                {
                    // Searches the folder, including itself, for the first node of any kind whose
                    // IsSelected is false. If one is found, nothing under this folder is deleted.
                    List<Node> blocked = ((Folder)node).Flatten(new Folder.FolderFilter(delegate(Node a, object c) { return !a.IsSelected(); }), null, Folder.FolderQueryOptions.IncludeRoot | Folder.FolderQueryOptions.StopAtFirst | Folder.FolderQueryOptions.IncludeBookmarks | Folder.FolderQueryOptions.IncludeFolders | Folder.FolderQueryOptions.IncludeShortcuts | Folder.FolderQueryOptions.IncludeSeparators);
                    if (blocked != null && blocked.Count != 0)
                        throw new BookmarkException(Localizer.Translate(StringLookup.GetString(-1911948779)) + StringLookup.GetString(-1911948238) + blocked[0].ToString());
                }

                // The node is deleted from its own parent and only then announced to the
                // AddItemRemoved subscribers.
                NodeOperations.DeleteNode(node.GetParent(), node);

                this.OnNodeRemoved(new NodeEventArgs(node));
            }
        }
    }

    /// <summary>
    /// Imports a list of items into a parent
    /// </summary>
    /// <param name="parent">Parent receiving the items</param>
    /// <param name="entries">Items to process</param>
    /// <param name="options">Additional parameters</param>
    /// <returns>List of processed items</returns>
    public IList<IBookmarkItem> ApplyOptionsToItems(ParentNode parent, IList<IBookmarkItem> entries, QueryOptions options)
    {
        // NodeOperations does the import. Every returned item that is a Node is announced through
        // OnNodeModified. Items that are not nodes are returned without an announcement.
        IList<IBookmarkItem> results = NodeOperations.ImportItems(parent, entries);
        for (int i = 0; i < results.Count; i++)
        {
            Node node = results[i] as Node;
            if (node != null)
            {
                this.OnNodeModified(new NodeEventArgs(node));
            }
        }

        return results;
    }

    /// <summary>
    /// Filters a list of items of a parent
    /// </summary>
    public IList<IBookmarkItem> FilterItems(ParentNode parent, IList<IBookmarkItem> entries, QueryOptions options)
    {
        // NodeOperations does the filtering, and the returned nodes are announced exactly as in
        // ApplyOptionsToItems.
        IList<IBookmarkItem> results = NodeOperations.FilterItems(parent, entries);
        for (int i = 0; i < results.Count; i++)
        {
            Node node = results[i] as Node;
            if (node != null)
            {
                this.OnNodeModified(new NodeEventArgs(node));
            }
        }

        return results;
    }

    /// <summary>
    /// Sorts a list of items of a parent
    /// </summary>
    public IList<IBookmarkItem> SortItems(ParentNode parent, IList<IBookmarkItem> entries, QueryOptions options)
    {
        // NodeOperations does the sorting, and each returned node is announced as modified.
        IList<IBookmarkItem> results = NodeOperations.SortItems(parent, entries);
        for (int i = 0; i < results.Count; i++)
        {
            Node node = results[i] as Node;
            if (node != null)
            {
                this.OnNodeModified(new NodeEventArgs(node));
            }
        }

        return results;
    }

    /// <summary>
    /// Removes duplicates from a list of items of a parent
    /// </summary>
    public IList<IBookmarkItem> DeduplicateItems(ParentNode parent, IList<IBookmarkItem> entries, QueryOptions options)
    {
        // NodeOperations removes the duplicates, and each returned node is announced as modified.
        IList<IBookmarkItem> results = NodeOperations.DeduplicateItems(parent, entries);
        for (int i = 0; i < results.Count; i++)
        {
            Node node = results[i] as Node;
            if (node != null)
            {
                this.OnNodeModified(new NodeEventArgs(node));
            }
        }

        return results;
    }

    /// <summary>
    /// Accepts every node that is not a folder
    /// </summary>
    private bool NonBookmarkNodesNotAllowed(Node node, object state)
    {
        // Used as the Flatten filter when folders are expanded: it rejects folders and accepts
        // every other node kind.
        return !(node is Folder);
    }

    #endregion

    #region Capabilities

    /// <summary>
    /// The capability methods forward to the current handler and throw a NullReferenceException
    /// when none is set. Some map to differently named handler calls: CanUpload reports CanRename.
    /// </summary>
    public bool CanUpload()
    {
        return this.GetWorkspace().CanRename();
    }

    public bool CanDownload()
    {
        // CanDownload reports the handler's CanCopy.
        return this.GetWorkspace().CanCopy();
    }

    public bool CanExport()
    {
        return this.GetWorkspace().CanExport();
    }

    public bool CanEmptyFolderTitle()
    {
        return this.GetWorkspace().CanEmptyFolderTitle();
    }

    public bool CanImport()
    {
        return this.GetWorkspace().CanImport();
    }

    public bool IsDirty()
    {
        return this.GetWorkspace().IsDirty();
    }

    public bool IsEmpty()
    {
        return this.GetWorkspace().IsEmpty();
    }

    public bool HasChanges()
    {
        return this.GetWorkspace().HasChanges();
    }

    public bool HasFolders()
    {
        return this.GetWorkspace().HasFolders();
    }

    public bool HasBookmarks()
    {
        return this.GetWorkspace().HasBookmarks();
    }

    public bool IsEncrypted()
    {
        return this.GetWorkspace().IsEncrypted();
    }

    public bool CanRedo()
    {
        // CanRedo reports the handler's IsShared.
        return this.GetWorkspace().IsShared();
    }

    public bool CanUndo()
    {
        // This value is passed to the clone and move operations in FilterNodesInFolder and
        // SortNodesInFolder.
        return this.GetWorkspace().CanUndo();
    }

    public bool IsAuthenticated()
    {
        return this.GetWorkspace().IsAuthenticated();
    }

    #endregion

    #endregion
}
