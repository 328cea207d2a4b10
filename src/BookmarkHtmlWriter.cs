/*
 * Builds a bookmark export as text in a StringBuilder and then writes it to the job's target path
 * in one go. The base worker's overridden hooks drive it: ReportStarting clears all state, and
 * OnBeforeRun sets up the single Export progress entry. AfterConnectionCheck writes the header,
 * walks the folder tree from the root and closes the root list, and AfterBackupCheck saves the
 * built text. Every append to the output goes through Write, which can escape text, so the builder
 * is the one shared sink. The indentation level, item counters and set of issued ids are instance
 * state that is reset for each run.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Drawing.Imaging;
using PrileDex.Transmute.Bookmarks.Structure;
using PrileDex.Transmute.Bookmarks.Porting;
using PrileDex.Transmute.Bookmarks.Processing;

/// <summary>
/// Provides methods for writing bookmarks to a <a href="http://en.wikipedia.org/wiki/Bookmark_(World_Wide_Web)#Format">NETSCAPE-Bookmark-file-1</a> file.
/// </summary>
internal sealed class BookmarkHtmlWriter : BackupWorker
{
    #region Private

    /// <summary>
    /// Number of Bookmark items in the document, used as the denominator for progress; while it is
    /// zero, no progress updates are made.
    /// </summary>
    private int _totalItems;
    /// <summary>
    /// Count of bookmarks written so far, plus one for the root end; this is the progress
    /// numerator.
    /// </summary>
    private int _processedItems;
    private StringBuilder _contentBuilder = new StringBuilder();
    /// <summary>
    /// Current folder depth; -1 means no folder is open, the root call raises it to 0, and each
    /// nested folder adds one.
    /// </summary>
    private int _indentationLevel = -1;
    /// <summary>
    /// Used as a set of issued id strings; entries are added with null values.
    /// </summary>
    private Dictionary<string, object> _usedIds = new Dictionary<string, object>();

    /// <summary>
    /// Bit flags that can be combined: Escape runs text through escaping before output, and
    /// Required makes empty text throw instead of being skipped.
    /// </summary>
    [Flags]
    private enum WriteOptions : int
    {
        None = 0,
        Escape = 1,
        Required = 2,
    }

    #endregion

    #region Public

    public BookmarkHtmlWriter() : base()
    {

    }

    /// <summary>
    /// Exposes the indentation level, so callers can read it or preset the depth that ProcessFolder
    /// starts from.
    /// </summary>
    public int GetDepth()
    {
        return _indentationLevel;
    }

    public void SetDepth(int depth)
    {
        _indentationLevel = depth;
    }

    #endregion

    #region Protected

    /// <summary>
    /// The member name, through ToString, is the key of the progress entry that OnBeforeRun creates
    /// and the write methods update.
    /// </summary>
    protected enum ProgressKey : int
    {
        Export = 0,
    }

    protected override void ReportStarting()
    {
        base.ReportStarting();

        // Resets every counter and buffer, so a writer reused for another run starts from an empty
        // document at depth -1.
        _totalItems = 0;
        _processedItems = 0;
        _contentBuilder = new StringBuilder();
        _indentationLevel = -1;
        _usedIds = new Dictionary<string, object>();
    }

    protected override void OnBeforeRun()
    {
        // Clearing first leaves exactly one progress entry, keyed by Export, for this run.
        GetProgressTracker().GetEntries().Clear();
        GetProgressTracker().GetEntries().Add(ProgressKey.Export.ToString(), new ProgressTracker(100f));
    }

    protected int GetTotalItems()
    {
        return _totalItems;
    }

    protected void SetTotalItems(int totalItems)
    {
        _totalItems = totalItems;
    }

    protected int GetProcessedItems()
    {
        return _processedItems;
    }

    protected void SetProcessedItems(int processedItems)
    {
        _processedItems = processedItems;
    }

    protected StringBuilder GetOutput()
    {
        return _contentBuilder;
    }

    protected void SetOutput(StringBuilder output)
    {
        _contentBuilder = output;
    }

    protected Dictionary<string, object> GetUsedIds()
    {
        return _usedIds;
    }

    protected void SetUsedIds(Dictionary<string, object> usedIds)
    {
        _usedIds = usedIds;
    }

    protected override void AfterConnectionCheck()
    {
        // The total is taken before any writing, so WriteBookmark can report a percentage after
        // each item.
        SetTotalItems(GetJob().GetDocument().GetChildren().CountOfType(typeof(Bookmark)));

        // The header and root list markers are written whether or not a root folder exists, so an
        // empty document still gets the full wrapper.
        WriteHeader();
        WriteRootStart();

        if (GetJob().GetDocument().GetRootFolder() != null)
        {
            ProcessFolder(GetJob().GetDocument().GetRootFolder(), true);
        }

        WriteRootEnd();
    }

    protected override void AfterBackupCheck()
    {
        // Writes the whole built text at once; the builder holds only what AfterConnectionCheck
        // produced, so that must have run for the file to have content.
        using (StreamWriter streamWriter = FileHelper.CreateText(GetJob().GetPlace().Path))
        {
            streamWriter.Write(GetOutput().ToString());
        }
    }

    #endregion

    #region Private

    /// <summary>
    /// Recursively writes one folder: its opening line (skipped for the root), its list start, all
    /// subfolders, then its bookmarks and separators, then its list end. Within a folder,
    /// subfolders therefore come out before bookmarks and separators, whatever their order among
    /// the children.
    /// </summary>
    private void ProcessFolder(Folder folder, bool isRoot)
    {
        // Cancellation is checked on entry and before each child, so a pending cancel stops the
        // export between items by throwing TaskCancelException.
        if (GetJob().GetPorter() != null && GetJob().GetPorter().IsCancellationPending())
        {
            throw new TaskCancelException();
        }

        // A non-root folder needs a depth of at least 0, which the root call sets up by raising -1
        // to 0.
        if ((_indentationLevel < 0) && (!isRoot))
        {
            throw new Exception();
        }

        ++_indentationLevel;

        if (!isRoot)
        {
            WriteBookmarksFolderStart(folder);
        }

        // The root gets its own list open and close only for RootFolder placement. WriteRootStart and
        // WriteRootEnd always wrap the document.
        if ((!isRoot) || (GetJob().GetPlace().PlacementKind == BookmarkPlacementKind.RootFolder))
        {
            Write(PrepareIndentation());
            WriteLine(StringLookup.GetString(-1911978607));
        }

        foreach (IBookmarkItem child in folder.GetChildren())
        {
            if (GetJob().GetPorter() != null && GetJob().GetPorter().IsCancellationPending())
            {
                throw new TaskCancelException();
            }

            try
            {
                // Children marked for Delete or Detach are left out of the export.
                if (child is Folder && (child.GetAction() != ModificationAction.Delete) &&
                    (child.GetAction() != ModificationAction.Detach))
                {
                    ProcessFolder(((Folder)child), false);
                }
            }
            catch (TaskCancelException)
            {
                // Cancellation is rethrown so it leaves the recursion; any other failure in a
                // subfolder is swallowed, and the walk goes on with the next child.
                throw;
            }
            catch (Exception)
            {
            }
        }

        foreach (IBookmarkItem child in folder.GetChildren())
        {
            if (GetJob().GetPorter() != null && GetJob().GetPorter().IsCancellationPending())
            {
                throw new TaskCancelException();
            }

            try
            {
                // Uses the same Delete and Detach filter as the folder pass; an exception while
                // writing one item is swallowed, so the remaining items are still written.
                if (child is Bookmark && (child.GetAction() != ModificationAction.Delete) &&
                    (child.GetAction() != ModificationAction.Detach))
                {
                    WriteBookmark(((Bookmark)child));
                }
                else if (child is Separator && (child.GetAction() != ModificationAction.Delete) &&
                    (child.GetAction() != ModificationAction.Detach))
                {
                    WriteSeparator();
                }
            }
            catch (Exception)
            {
            }
        }

        if ((!isRoot) || (GetJob().GetPlace().PlacementKind == BookmarkPlacementKind.RootFolder))
        {
            Write(PrepareIndentation());
            WriteLine(StringLookup.GetString(-1911978621));
        }

        // For a RootFolder-placed root the level ends two below where it started, e.g. -1 becomes -2.
        // PrepareIndentation treats any negative level as 0.
        if (isRoot && (GetJob().GetPlace().PlacementKind == BookmarkPlacementKind.RootFolder))
        {
            --_indentationLevel;
        }

        // Undoes the increment made on entry, so after a non-root folder the depth is back where
        // it was.
        --_indentationLevel;
    }

    private void RegisterId(string id)
    {
        // Registering an id that is already present has no effect.
        if (!GetUsedIds().ContainsKey(id))
        {
            GetUsedIds().Add(id, null);
        }
    }

    /// <summary>
    /// Finds the smallest non-negative number whose formatted text has not been issued yet and
    /// records it, so each call returns a new id; with 0 and 1 taken, it returns the text for 2.
    /// </summary>
    private string GetNextId()
    {
        int id = 0;

        while (GetUsedIds().ContainsKey(id.ToString(StringLookup.GetString(-1911963266))))
        {
            ++id;
        }

        GetUsedIds().Add(id.ToString(StringLookup.GetString(-1911963266)), null);

        return id.ToString(StringLookup.GetString(-1911963266));
    }

    /// <summary>
    /// A position below zero or past the end appends instead, so inserting "X" into "abc" at 7
    /// gives "abcX".
    /// </summary>
    private string InsertText(string text, string insertion, int position)
    {
        int index = position;

        if (position < 0 || position > text.Length)
        {
            index = text.Length;
        }

        StringBuilder textBuilder = new StringBuilder(text);
        textBuilder.Insert(index, insertion);

        return textBuilder.ToString();
    }

    /// <summary>
    /// The folder line carries its created and modified times as Unix seconds, one extra attribute
    /// only for the document's toolbar folder, a fresh id, and then the escaped folder text;
    /// WriteAttribute omits attributes whose value is null or empty.
    /// </summary>
    private void WriteBookmarksFolderStart(Folder folder)
    {
        Write(PrepareIndentation());
        Write(StringLookup.GetString(-1911978638));

        WriteAttribute(StringLookup.GetString(-1911978628), FormatTime(folder.GetCreated()));
        WriteAttribute(StringLookup.GetString(-1911978641), FormatTime(folder.GetModified()));

        if (folder == GetJob().GetDocument().GetToolbarFolder())
        {
            WriteAttribute(StringLookup.GetString(-1911978685), StringLookup.GetString(-1911978691));
        }

        WriteId();

        Write(StringLookup.GetString(-1911978712));
        Write(folder.GetUrl(), WriteOptions.Escape);
        WriteLine(StringLookup.GetString(-1911978736));

        WriteDescription(folder.GetDescription());
    }

    private void WriteSeparator()
    {
        Write(StringLookup.GetString(-1911978724));
    }

    /// <summary>
    /// The extra level from PrepareIndentation(true) puts bookmarks one step deeper than their
    /// folder's own line.
    /// </summary>
    private void WriteBookmark(Bookmark bookmark)
    {
        Write(PrepareIndentation(true));
        Write(StringLookup.GetString(-1911978741));

        // A null address gives an empty value, which WriteAttribute skips, so the attribute is
        // left out entirely.
        if (bookmark.GetAddress() == null)
        {
            WriteAttribute(StringLookup.GetString(-1911979276), string.Empty);
        }
        else if (bookmark.GetAddress().Scheme.Equals(StringLookup.GetString(-1911978211)))
        {
            // For this scheme, the raw address text is used after the same two replacements that
            // escaped text gets; the parsed address is used only when the raw text is null.
            WriteAttribute(StringLookup.GetString(-1911979276), GetBookmarkletDecodedUriString(bookmark.GetRawAddress()) ?? bookmark.GetAddress().ToString());
        }
        else
        {
            WriteAttribute(StringLookup.GetString(-1911979276), ((bookmark.GetAddress() != null) ? Bookmark.UriToString(bookmark.GetAddress()) : string.Empty));
        }

        WriteAttribute(StringLookup.GetString(-1911978628), FormatTime(bookmark.GetCreated()));
        WriteAttribute(StringLookup.GetString(-1911979293), FormatTime(bookmark.GetVisited()));
        WriteAttribute(StringLookup.GetString(-1911978641), FormatTime(bookmark.GetModified()));
        // Only the first keyword is written, lower-cased; with no keywords the value is null and
        // the attribute is dropped.
        WriteAttribute(StringLookup.GetString(-1911979312), bookmark.GetKeywords().Count > 0 ? bookmark.GetKeywords()[0].ToLowerInvariant() : null);
        WriteAttribute(StringLookup.GetString(-1911979322), GetImageData(bookmark.GetIcon()));

        WriteId();

        Write(StringLookup.GetString(-1911978712));
        Write(bookmark.GetUrl(), WriteOptions.Escape);
        WriteLine(StringLookup.GetString(-1911979315));

        WriteDescription(bookmark.GetDescription());

        // Progress is updated after each written bookmark: 3 of 8 gives (int)(300 / 8) = 37.
        int processedItems = GetProcessedItems();
        SetProcessedItems(processedItems + 1);

        if (GetTotalItems() > 0)
        {
            GetProgressTracker()[ProgressKey.Export.ToString()].SetCurrentValue((int)((GetProcessedItems() * 100F) / GetTotalItems()));
            UpdateProgress();
        }
    }

    /// <summary>
    /// Null or empty input comes back unchanged; otherwise two fixed replacements are applied in
    /// order, the first result feeding the second.
    /// </summary>
    private string GetBookmarkletDecodedUriString(string uriString)
    {
        if (string.IsNullOrEmpty(uriString))
        {
            return uriString;
        }

        return uriString
            .Replace(StringLookup.GetString(-1911949085), StringLookup.GetString(-1911979336))
            .Replace(StringLookup.GetString(-1911979356), StringLookup.GetString(-1911979348));
    }

    /// <summary>
    /// Saves the icon as PNG, then encodes it as Base64 behind a fixed prefix. Any failure while
    /// saving returns null, which makes WriteAttribute leave out the icon attribute.
    /// </summary>
    private string GetImageData(System.Drawing.Image image)
    {
        if (image == null)
        {
            return null;
        }

        try
        {
            string data = null;

            using (MemoryStream ms = new MemoryStream())
            {
                image.Save(ms, ImageFormat.Png);

                string imageData = Convert.ToBase64String(ms.ToArray(), Base64FormattingOptions.None);
                data = StringLookup.GetString(-1911979366) + imageData;
            }

            return data;
        }
        catch (Exception)
        {
        }

        return null;
    }

    private string PrepareIndentation()
    {
        return PrepareIndentation(false);
    }

    /// <summary>
    /// Repeats a fixed indentation unit once per level; negative levels count as 0 and a bookmark
    /// start adds one, so at depth 2 a bookmark gets three units.
    /// </summary>
    private string PrepareIndentation(bool bookmarkStart)
    {
        int indentationLevel = _indentationLevel < 0 ? 0 : _indentationLevel;

        if (bookmarkStart)
        {
            ++indentationLevel;
        }

        StringBuilder indentationBuilder = new StringBuilder(4 * indentationLevel);

        for (int i = 0; i < indentationLevel; ++i)
        {
            indentationBuilder.Append(StringLookup.GetString(-1911979401));
        }

        return indentationBuilder.ToString();
    }

    private void WriteHeader()
    {
        WriteLine(StringLookup.GetString(-1911979422));
        WriteLine(StringLookup.GetString(-1911979448));
        WriteLine(StringLookup.GetString(-1911979492));
        WriteLine(StringLookup.GetString(-1911979032));
        WriteLine(StringLookup.GetString(-1911979068));
        WriteLine(StringLookup.GetString(-1911979150));
        // The header records the export time as Unix seconds, in the same form as the item
        // timestamps.
        WriteLine(string.Format(StringLookup.GetString(-1911979155), ToUnixTime(DateTime.Now).ToString()));
        WriteLine(string.Empty);
    }

    /// <summary>
    /// This opening and the closing in WriteRootEnd are written without indentation and always wrap
    /// the folder output, whatever the placement kind.
    /// </summary>
    private void WriteRootStart()
    {
        WriteLine(StringLookup.GetString(-1911978607));
    }

    private void WriteRootEnd()
    {
        WriteLine(StringLookup.GetString(-1911978621));

        // The root end counts as one more processed item, so a last progress update happens here.
        int processedItems = GetProcessedItems();
        SetProcessedItems(processedItems + 1);

        if (GetTotalItems() > 0)
        {
            GetProgressTracker()[ProgressKey.Export.ToString()].SetCurrentValue((int)((GetProcessedItems() * 100F) / GetTotalItems()));
            UpdateProgress();
        }
    }

    private void WriteAttribute(string name, string value)
    {
        WriteAttribute(name, value, WriteOptions.Escape);
    }

    /// <summary>
    /// Null or empty values are skipped silently unless Required is set, in which case an exception
    /// is thrown. With Escape, only one fixed replacement is applied to the value before it is
    /// formatted with the name; the XML escaping in Write is not used here.
    /// </summary>
    private void WriteAttribute(string name, string value, WriteOptions writeOptions)
    {
        if (string.IsNullOrEmpty(value))
        {
            if (Convert.ToBoolean(writeOptions & WriteOptions.Required))
            {
                throw new Exception();
            }
            return;
        }

        string invalidatedText = value;

        if (Convert.ToBoolean(writeOptions & WriteOptions.Escape))
        {
            invalidatedText = value.Replace(StringLookup.GetString(-1911979356), StringLookup.GetString(-1911979202));
        }

        Write(string.Format(StringLookup.GetString(-1911979222), name, invalidatedText));
    }

    private void WriteLine(string text)
    {
        WriteLine(text, WriteOptions.None);
    }

    private void WriteLine(string text, WriteOptions writeOptions)
    {
        Write(text, writeOptions);
        Write(Environment.NewLine, WriteOptions.None);
    }

    private void Write(string text)
    {
        Write(text, WriteOptions.None);
    }

    /// <summary>
    /// Text with Escape goes through XmlTextWriter.WriteString, which escapes XML markup
    /// characters, and then through two fixed replacements before it is appended; other text is
    /// appended as is. Empty text is skipped, or throws under Required, as in WriteAttribute.
    /// </summary>
    private void Write(string text, WriteOptions writeOptions)
    {
        if (string.IsNullOrEmpty(text))
        {
            if (Convert.ToBoolean(writeOptions & WriteOptions.Required))
            {
                throw new Exception();
            }
            return;
        }

        if (Convert.ToBoolean(writeOptions & WriteOptions.Escape))
        {
            using (StringWriter stringWriter = new StringWriter(new StringBuilder()))
            {
                using (System.Xml.XmlTextWriter xml = new System.Xml.XmlTextWriter(stringWriter))
                {
                    xml.WriteString(text);
                    string invalidatedText = stringWriter.ToString()
                        .Replace(StringLookup.GetString(-1911949085), StringLookup.GetString(-1911979336))
                        .Replace(StringLookup.GetString(-1911979356), StringLookup.GetString(-1911979202));

                    GetOutput().Append(invalidatedText);
                    return;
                }
            }
        }

        GetOutput().Append(text);
    }

    private void WriteId()
    {
        WriteId(GetNextId());
    }

    private void WriteId(string id)
    {
        // The id is written without escaping; GetNextId produces it from formatted numbers.
        Write(string.Format(StringLookup.GetString(-1911979237), id), WriteOptions.None);
    }

    /// <summary>
    /// A missing or empty description writes nothing; otherwise the escaped text follows a fixed
    /// prefix and ends the line.
    /// </summary>
    private void WriteDescription(string description)
    {
        if (!string.IsNullOrEmpty(description))
        {
            Write(StringLookup.GetString(-1911979251));
            WriteLine(description, WriteOptions.Escape);
        }
    }

    /// <summary>
    /// A missing time returns null, so the attribute is omitted.
    /// </summary>
    private string FormatTime(DateTime? time)
    {
        if (!time.HasValue)
        {
            return null;
        }

        return ToUnixTime(time.Value).ToString();
    }

    /// <summary>
    /// Converts to UTC and counts seconds since the Unix epoch, truncated by the int cast; one day
    /// after the epoch gives 86400.
    /// </summary>
    private int ToUnixTime(DateTime time)
    {
        DateTime epoch = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);

        return (int)(time.ToUniversalTime() - epoch).TotalSeconds;
    }

    #endregion
}
