/*
 * Imports bookmarks from a SQLite database, whose path comes from the task arguments, into the
 * folder tree of the arguments' document. OnOverwrite reads root names with their ids and a list
 * of flagged ids, and inserts any missing root rows through EnsureRootFolders. It then loads one
 * table into an in-memory DataSet and imports up to three top-level folders found by scalar
 * queries. ImportFolder walks that DataSet recursively and hands rows to CreateFolder and
 * CreateBookmark, which build the nodes and advance progress. OnCreate then assigns the document's
 * toolbar, menu and other folders by finding them under the root.
 */
using PrileDex.Transmute.Bookmarks.Processing;
using PrileDex.Transmute.Bookmarks.Structure;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SQLite;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.IO;
using System.Windows.Forms;

internal sealed class SqliteBookmarkImporter : BookmarkFileTask
{
    /// <summary>
    /// Set to the row count of the loaded table before any folder is imported; progressDone counts
    /// each folder and bookmark created, and the two give the percentage.
    /// </summary>
    private int progressTotal;
    private int progressDone;
    /// <summary>
    /// Tables[0] holds every row from the main query and is the only source FindRow, ImportFolder
    /// and GetTagNames read; it stays null until OnOverwrite fills it.
    /// </summary>
    private System.Data.DataSet dataSet;
    /// <summary>
    /// Maps each root name from the first query to its folder id. Dictionary.Add throws on a
    /// repeated name, which ends OnOverwrite.
    /// </summary>
    private Dictionary<string, long> urlIds;
    /// <summary>
    /// Ids whose attribute value read in OnOverwrite equals 4; CreateFolder marks a folder with one
    /// of these ids as read-only.
    /// </summary>
    private List<long> flaggedIds;
    public SqliteBookmarkImporter() { }
    /// <summary>
    /// Recreates the collections so a new run does not carry over ids or rows from an earlier one.
    /// </summary>
    protected override void ResetProgress()
    {
        base.ResetProgress();
        progressTotal = 0;
        progressDone = 0;
        dataSet = null;
        urlIds = new Dictionary<string, long>();
        flaggedIds = new List<long>();
    }
    protected override void OnPrepare()
    {
        GetProgressTracker().GetEntries().Clear();
        // Registers the only progress entry under the name of ProgressKey.Import, which
        // CreateFolder and CreateBookmark later update with values from 0 to 100.
        GetProgressTracker().GetEntries().Add(ProgressKey.Import.ToString(), new ProgressTracker(100.0f));
    }
    protected int GetProgressTotal() { return progressTotal; }
    protected void SetProgressTotal(int value) { progressTotal = value; }
    protected int GetProgressDone() { return progressDone; }
    protected void SetProgressDone(int value) { progressDone = value; }
    public System.Data.DataSet GetDataSet() { return dataSet; }
    public void SetDataSet(System.Data.DataSet value) { dataSet = value; }
    public Dictionary<string, long> GetUrlIds() { return urlIds; }
    public void SetUrlIds(Dictionary<string, long> value) { urlIds = value; }
    public List<long> GetFlaggedIds() { return flaggedIds; }
    public void SetFlaggedIds(List<long> value) { flaggedIds = value; }
    protected override void OnOverwrite()
    {
        // The root's container and favorite flags are cleared before anything is imported beneath
        // it.
        Folder root = GetArguments().GetDocument().GetRootFolder();
        root.SetCanContainOnlyBookmarkChildren(false);
        root.SetIsFavorite(false);
        root.SetCanContainAnyChildren(false);
        SQLiteConnection connection = new SQLiteConnection(StringLookup.GetString(-1911977257) + GetArguments().GetPlace().Path + StringLookup.GetString(-1911977269));
        // The finally block disposes the connection on every exit, including a TaskCancelException
        // thrown from deep inside ImportFolder.
        try
        {
            connection.Open();
            using (SQLiteCommand rootsCommand = new SQLiteCommand(connection))
            {
                rootsCommand.CommandText = StringLookup.GetString(-1911977387);
                using (SQLiteDataReader rootsReader = rootsCommand.ExecuteReader())
                {
                    while (rootsReader.Read())
                    {
                        string rootName = (string)rootsReader[StringLookup.GetString(-1911977438)];
                        // The casts to long need the driver to return these columns as Int64; any
                        // other type raises InvalidCastException.
                        long folderId = (long)rootsReader[StringLookup.GetString(-1911977454)];
                        GetUrlIds().Add(rootName, folderId);
                    }
                }
            }
            using (SQLiteCommand flagsCommand = new SQLiteCommand(connection))
            {
                flagsCommand.CommandText = StringLookup.GetString(-1911977749);
                using (SQLiteDataReader flagsReader = flagsCommand.ExecuteReader())
                {
                    while (flagsReader.Read())
                    {
                        long itemId = (long)flagsReader[StringLookup.GetString(-1911977780)];
                        long attributeId = (long)flagsReader[StringLookup.GetString(-1911977794)];
                        // Only rows whose attribute value is exactly 4 are recorded; all others
                        // are read and ignored.
                        if (attributeId == 4)
                        {
                            GetFlaggedIds().Add(itemId);
                        }
                    }
                }
            }
            // Runs before the main select, so root rows it inserts are part of the DataSet and can
            // be found by FindRow during the import.
            EnsureRootFolders(connection);
            using (SQLiteCommand selectCommand = new SQLiteCommand(StringLookup.GetString(-1911977834), connection))
            {
                using (SQLiteDataAdapter adapter = new SQLiteDataAdapter(selectCommand))
                {
                    SetDataSet(new System.Data.DataSet());
                    adapter.Fill(GetDataSet());
                    // Makes the column read as id the table's primary key, so two rows with the
                    // same id cannot coexist; FindRow still scans rows one by one.
                    GetDataSet().Tables[0].PrimaryKey = new DataColumn[] { GetDataSet().Tables[0].Columns[StringLookup.GetString(-1911949043)] };
                    // Counts every row in the table, while progress advances only for folders and
                    // bookmarks actually created, so the final percentage can stay below 100.
                    SetProgressTotal(GetDataSet().Tables[0].Rows.Count);
                    {
                        object menuResult = null;
                        using (SQLiteCommand menuCommand = new SQLiteCommand(connection))
                        {
                            menuCommand.CommandText = StringLookup.GetString(-1911977470);
                            // ExecuteScalar returns the first column of the first row, or null
                            // when the query finds no row, in which case this folder is skipped.
                            menuResult = menuCommand.ExecuteScalar();
                            if (menuResult != null)
                            {
                                long menuId = (long)menuResult;
                                // The root is renamed to this id before the import, so it shares
                                // its name with the child folder CreateFolder builds from the same
                                // row.
                                root.SetName(menuId.ToString());
                                // Both flag bits are set, so CreateFolder stores the new folder as
                                // both the incoming folder and the menu folder. Passing isRoot
                                // true leaves it unselected, unchecked and collapsed.
                                ImportFolder(root, menuId, false, true, FolderFlags.IncomingFolder | FolderFlags.MenuFolder);
                            }
                        }
                    }
                    {
                        object otherResult = null;
                        using (SQLiteCommand otherCommand = new SQLiteCommand(connection))
                        {
                            otherCommand.CommandText = StringLookup.GetString(-1911977097);
                            otherResult = otherCommand.ExecuteScalar();
                            if (otherResult != null)
                            {
                                long otherId = (long)otherResult;
                                ImportFolder(root, otherId, false, true, FolderFlags.OtherFolder);
                            }
                        }
                    }
                    {
                        object toolbarResult = null;
                        using (SQLiteCommand toolbarCommand = new SQLiteCommand(connection))
                        {
                            toolbarCommand.CommandText = StringLookup.GetString(-1911977013);
                            toolbarResult = toolbarCommand.ExecuteScalar();
                            if (toolbarResult != null)
                            {
                                long toolbarId = (long)toolbarResult;
                                ImportFolder(root, toolbarId, false, true, FolderFlags.ToolbarFolder);
                            }
                        }
                    }
                    // Returning inside the using blocks still disposes the adapter and command
                    // before the outer finally disposes the connection.
                    return;
                }
            }
        }
        finally
        {
            if (connection != null) connection.Dispose();
        }
    }
    /// <summary>
    /// Finds three folders under the root by names looked up with the same keys that
    /// EnsureRootFolders uses for titles. Each folder has its selection, expansion and check
    /// cleared and its action set to Use. The incoming folder then becomes the menu folder,
    /// replacing whatever CreateFolder stored.
    /// </summary>
    protected override void OnCreate()
    {
        GetArguments().GetDocument().SetToolbarFolder(GetArguments().GetDocument().GetRootFolder().FindFolder(StringLookup.GetString(-1911976324)));
        GetArguments().GetDocument().GetToolbarFolder().SetIsSelected(false);
        GetArguments().GetDocument().GetToolbarFolder().SetIsExpanded(false);
        GetArguments().GetDocument().GetToolbarFolder().SetIsChecked(false);
        GetArguments().GetDocument().GetToolbarFolder().SetAction(PrileDex.Transmute.Bookmarks.Porting.ModificationAction.Use);
        GetArguments().GetDocument().SetMenuFolder(GetArguments().GetDocument().GetRootFolder().FindFolder(StringLookup.GetString(-1911976244)));
        GetArguments().GetDocument().GetMenuFolder().SetIsSelected(false);
        GetArguments().GetDocument().GetMenuFolder().SetIsExpanded(false);
        GetArguments().GetDocument().GetMenuFolder().SetIsChecked(false);
        GetArguments().GetDocument().GetMenuFolder().SetAction(PrileDex.Transmute.Bookmarks.Porting.ModificationAction.Use);
        GetArguments().GetDocument().SetOtherFolder(GetArguments().GetDocument().GetRootFolder().FindFolder(StringLookup.GetString(-1911976407)));
        GetArguments().GetDocument().GetOtherFolder().SetIsSelected(false);
        GetArguments().GetDocument().GetOtherFolder().SetIsExpanded(false);
        GetArguments().GetDocument().GetOtherFolder().SetIsChecked(false);
        GetArguments().GetDocument().GetOtherFolder().SetAction(PrileDex.Transmute.Bookmarks.Porting.ModificationAction.Use);
        GetArguments().GetDocument().SetIncomingFolder(GetArguments().GetDocument().GetMenuFolder());
    }
    /// <summary>
    /// Linear scan of the table for the row whose id matches, returning null when none does.
    /// CreateFolder and CreateBookmark index the result without a check, so an unknown id ends in
    /// an exception.
    /// </summary>
    private DataRow FindRow(long id)
    {
        foreach (DataRow row in GetDataSet().Tables[0].Rows)
            if ((long)row[StringLookup.GetString(-1911949043)] == id)
                return row;
        return null;
    }
    private void ImportFolder(Folder parent, long folderId, bool useParent, bool isRoot, FolderFlags flags)
    {
        // Cancellation is checked on entry to every folder, so it takes effect between folders,
        // not between bookmarks.
        if (GetArguments().GetPorter() != null && GetArguments().GetPorter().IsCancellationPending())
            throw new TaskCancelException();
        Folder folder = null;
        if (!useParent)
        {
            folder = CreateFolder(parent, folderId, flags);
        }
        else
        {
            folder = parent;
        }
        // Top-level folders (isRoot true) end up unselected, unchecked and collapsed, while every
        // nested folder is selected, checked and expanded.
        folder.SetIsSelected(!isRoot);
        folder.SetIsChecked(!isRoot);
        folder.SetIsExpanded(!isRoot);
        long childId = 0L, childType = 0L;
        // Select returns only rows matching the filter built from this folder's id, ordered by the
        // looked-up sort expression. Children are therefore added in that order.
        string filter = string.Format(StringLookup.GetString(-1911977566), ((long)folderId).ToString());
        string sort = StringLookup.GetString(-1911977577);
        var children = GetDataSet().Tables[0].Select(filter, sort);
        foreach(DataRow child in children)
        {
            childId = (long)child[StringLookup.GetString(-1911949043)];
            childType = (long)child[StringLookup.GetString(-1911978246)];
            long position = (long)child[StringLookup.GetString(-1911976865)];
            // A child read as 1 becomes a bookmark and one read as 2 becomes a folder; rows with
            // any other value are passed over. A failing bookmark is dropped alone, and its
            // siblings continue.
            if (childType == 1)
            {
                try
                {
                    CreateBookmark(folder, childId);
                }
                catch (Exception) { }
            }
            else if (childType == 2)
            {
                try
                {
                    // Any exception from this subfolder other than a cancel, including one raised at
                    // deeper levels, is caught here, and the loop moves on to the next child.
                    ImportFolder(folder, childId, false, false, FolderFlags.None);
                }
                catch (TaskCancelException) { throw; }
                catch (Exception) { continue; }
            }
        }
    }
    /// <summary>
    /// Builds one folder from its row and adds it to the parent before its children are imported. A
    /// row whose value read as type is not 2 throws. That throw is swallowed for nested folders but
    /// leaves OnOverwrite for top-level ones.
    /// </summary>
    private Folder CreateFolder(Folder parent, long folderId, FolderFlags flags)
    {
        DataRow row = FindRow(folderId);
        long id = (long)row[StringLookup.GetString(-1911949043)];
        long type = (long)row[StringLookup.GetString(-1911978246)];
        long position = (long)row[StringLookup.GetString(-1911976865)];
        string title = row[StringLookup.GetString(-1911979744)] as string;
        long dateAdded = 0;
        // A date is taken only when the stored value is a long; DBNull or any other type leaves 0,
        // and 0 later means no date is set.
        try
        {
            if (row[StringLookup.GetString(-1911979732)] is long)
            {
                dateAdded = (long)row[StringLookup.GetString(-1911979732)];
            }
        }
        catch (Exception) { }
        long lastModified = 0;
        try
        {
            if (row[StringLookup.GetString(-1911979748)] is long)
            {
                lastModified = (long)row[StringLookup.GetString(-1911979748)];
            }
        }
        catch (Exception) { }
        if (type != 2)
            throw new Exception();
        Folder folder = new Folder();
        // The folder's name is its numeric id as text, while the row's title goes into Url;
        // CreateBookmark later copies that Url as the originating folder.
        folder.SetName(id.ToString());
        folder.SetParent(parent);
        folder.SetUrl(title);
        if (GetFlaggedIds().Contains(id))
        {
            folder.SetIsReadOnly(true);
        }
        if (dateAdded != 0)
        {
            folder.SetCreated(FromMicroseconds(dateAdded));
        }
        if (lastModified != 0)
        {
            folder.SetModified(FromMicroseconds(lastModified));
        }
        // Each bit is tested on its own, so a combination sets several document folders at once;
        // for example, IncomingFolder with MenuFolder sets both to this folder.
        if (Convert.ToBoolean(flags & FolderFlags.IncomingFolder))
        {
            GetArguments().GetDocument().SetIncomingFolder(folder);
        }
        if (Convert.ToBoolean(flags & FolderFlags.MenuFolder))
        {
            GetArguments().GetDocument().SetMenuFolder(folder);
        }
        if (Convert.ToBoolean(flags & FolderFlags.ToolbarFolder))
        {
            GetArguments().GetDocument().SetToolbarFolder(folder);
        }
        if (Convert.ToBoolean(flags & FolderFlags.OtherFolder))
        {
            GetArguments().GetDocument().SetOtherFolder(folder);
        }
        if (Convert.ToBoolean(flags & FolderFlags.RootFolder))
        {
            GetArguments().GetDocument().SetRootFolder(folder);
        }
        parent.GetChildren().Add(folder);
        int done = GetProgressDone();
        SetProgressDone(done + 1);
        if (GetProgressTotal() > 0)
        {
            // Percentage of all table rows handled so far, truncated by the int cast; for example,
            // 3 done out of 12 rows gives 3 * 100 / 12 = 25.
            GetProgressTracker()[ProgressKey.Import.ToString()].SetCurrentValue((int)(GetProgressDone() * 100.0f / GetProgressTotal()));
            UpdateProgress();
        }
        return folder;
    }
    /// <summary>
    /// Loads a table through a looked-up query. For each root name and id in urlIds with no row of
    /// that id, it adds a new folder row dated now. The rows are written back with commands
    /// generated by SQLiteCommandBuilder, and only when at least one row was added.
    /// </summary>
    private void EnsureRootFolders(SQLiteConnection connection)
    {
        SQLiteCommand selectCommand = null;
        SQLiteDataAdapter adapter = null;
        SQLiteCommandBuilder builder = null;
        try
        {
            selectCommand = new SQLiteCommand(StringLookup.GetString(-1911977296), connection);
            adapter = new SQLiteDataAdapter(selectCommand);
            builder = new SQLiteCommandBuilder(adapter);
            // Passing true makes the generated commands use column names for their parameter
            // names.
            adapter.UpdateCommand = builder.GetUpdateCommand(true);
            adapter.InsertCommand = builder.GetInsertCommand(true);
            adapter.DeleteCommand = builder.GetDeleteCommand(true);
            DataTable table;
            System.Data.DataSet tableSet = new System.Data.DataSet();
            table = new DataTable(StringLookup.GetString(-1911976825));
            adapter.Fill(table);
            tableSet.Tables.Add(table);
            long folderId;
            bool changed = false;
            bool exists;
            foreach (var rootEntry in GetUrlIds())
            {
                folderId = rootEntry.Value;
                string rootName = rootEntry.Key;
                exists = false;
                // Existence is decided by id alone; a row with the right id but another type or
                // title counts as present.
                foreach (DataRow existing in table.Rows)
                {
                    if (folderId == (long)existing[StringLookup.GetString(-1911949043)])
                    {
                        exists = true;
                        break;
                    }
                }
                if (!exists)
                {
                    changed = true;
                    DataRow newRow;
                    // One timestamp is taken once, so the two date fields of the new row are
                    // equal.
                    System.DateTime now = System.DateTime.Now;
                    long id = folderId;
                    long type = 2;
                    long? placeId = null;
                    // Defaults for a root not matched below: parent 1 and position two less than
                    // the id, so id 5 gets position 3. The first matched name instead gets parent
                    // 0 and position 0.
                    long parentId = 1;
                    long position = folderId - 2;
                    long dateAdded = ToMicroseconds(now);
                    long lastModified = ToMicroseconds(now);
                    // Stays empty when the root name matches none of the five looked-up names;
                    // names are compared ignoring case.
                    string title = string.Empty;
                    if (string.Equals(rootName, StringLookup.GetString(-1911977590), StringComparison.InvariantCultureIgnoreCase))
                    {
                        parentId = 0;
                        position = 0;
                        title = StringLookup.GetString(-1911976244);
                    }
                    else if (string.Equals(rootName, StringLookup.GetString(-1911977609), StringComparison.InvariantCultureIgnoreCase))
                    {
                        title = StringLookup.GetString(-1911976244);
                    }
                    else if (string.Equals(rootName, StringLookup.GetString(-1911977630), StringComparison.InvariantCultureIgnoreCase))
                    {
                        title = StringLookup.GetString(-1911976324);
                    }
                    else if (string.Equals(rootName, StringLookup.GetString(-1911977620), StringComparison.InvariantCultureIgnoreCase))
                    {
                        title = StringLookup.GetString(-1911948427);
                    }
                    else if (string.Equals(rootName, StringLookup.GetString(-1911977637), StringComparison.InvariantCultureIgnoreCase))
                    {
                        title = StringLookup.GetString(-1911976407);
                    }
                    newRow = tableSet.Tables[0].NewRow();
                    newRow[StringLookup.GetString(-1911949043)] = id;
                    newRow[StringLookup.GetString(-1911978246)] = type;
                    if (placeId != null)
                        newRow[StringLookup.GetString(-1911976902)] = placeId;
                    newRow[StringLookup.GetString(-1911976279)] = parentId;
                    newRow[StringLookup.GetString(-1911976865)] = position;
                    newRow[StringLookup.GetString(-1911979744)] = title;
                    newRow[StringLookup.GetString(-1911979732)] = dateAdded;
                    newRow[StringLookup.GetString(-1911979748)] = lastModified;
                    tableSet.Tables[0].Rows.Add(newRow);
                }
            }
            if (changed)
            {
                // Update sends an INSERT for each row added above, since they are the only rows in
                // the Added state.
                adapter.Update(table);
            }
        }
        finally
        {
            if (selectCommand != null)
                selectCommand.Dispose();
            if (adapter.UpdateCommand != null)
                adapter.UpdateCommand.Dispose();
            if (adapter.InsertCommand != null)
                adapter.InsertCommand.Dispose();
            if (adapter.DeleteCommand != null)
                adapter.DeleteCommand.Dispose();
            if (adapter != null)
                adapter.Dispose();
        }
    }
    /// <summary>
    /// Counts microseconds since the Unix epoch: a tick is 100 ns, so one second after the epoch is
    /// 10,000,000 ticks, which divides by 10 to 1,000,000.
    /// </summary>
    private long ToMicroseconds(System.DateTime time)
    {
        System.DateTime epoch = new System.DateTime(1970, 1, 1, 0, 0, 0, System.DateTimeKind.Utc);
        return (time.Ticks - epoch.Ticks) / 10;
    }
    /// <summary>
    /// Builds one bookmark from its row, rejecting any row whose value read as type is not 1. Title
    /// goes into Url and the address into RawAddress and Address, then tags, icon and dates are
    /// filled in. Only after that is the bookmark added to the parent and counted for progress.
    /// </summary>
    private PrileDex.Transmute.Bookmarks.Structure.Bookmark CreateBookmark(ParentNode parent, long bookmarkId)
    {
        var row = FindRow(bookmarkId);
        long id = (long)row[StringLookup.GetString(-1911949043)];
        long type = (long)row[StringLookup.GetString(-1911978246)];
        long? placeId = null;
        if (row.IsNull(StringLookup.GetString(-1911976902)))
        {
            placeId = null;
        }
        else
        {
            placeId = (long)row[StringLookup.GetString(-1911976902)];
        }
        long position = (long)row[StringLookup.GetString(-1911976865)];
        string title = row[StringLookup.GetString(-1911979744)] as string;
        string address = row[StringLookup.GetString(-1911949005)] as string;
        byte[] iconData = null;
        try
        {
            // Icon bytes and dates are taken only when the stored value has the expected type, so
            // DBNull leaves them null or 0.
            if (row[StringLookup.GetString(-1911976631)] is byte[])
                iconData = (byte[])row[StringLookup.GetString(-1911976631)];
        }
        catch (Exception) { }
        long dateAdded = 0;
        try
        {
            if (row[StringLookup.GetString(-1911979732)] is long)
                dateAdded = (long)row[StringLookup.GetString(-1911979732)];
        }
        catch (Exception) { }
        long lastModified = 0;
        try
        {
            if (row[StringLookup.GetString(-1911979748)] is long)
                lastModified = (long)row[StringLookup.GetString(-1911979748)];
        }
        catch (Exception) { }
        if (type != 1)
            throw new Exception();
        PrileDex.Transmute.Bookmarks.Structure.Bookmark bookmark = new PrileDex.Transmute.Bookmarks.Structure.Bookmark();
        bookmark.SetName(id.ToString());
        bookmark.SetParent(parent);
        // Records the parent's Url, which CreateFolder fills with the folder's title, as the
        // folder this bookmark came from.
        if (parent != null && parent is PrileDex.Transmute.Bookmarks.Structure.Folder)
            bookmark.SetOriginatingFolder(((PrileDex.Transmute.Bookmarks.Structure.Folder)parent).GetUrl());
        bookmark.SetUrl(title);
        if (!string.IsNullOrEmpty(address))
        {
            // The normalized text is kept as the raw address. Address is set only when the
            // unnormalized text parses as an absolute URI, so a relative or malformed address
            // leaves it unset.
            bookmark.SetRawAddress(NormalizeAddress(address));
            System.Uri uri = null;
            if (System.Uri.TryCreate(address, System.UriKind.Absolute, out uri))
                bookmark.SetAddress(uri);
        }
        // placeId.Value throws InvalidOperationException for a row whose place column is null;
        // this happens before the bookmark is attached, so ImportFolder's catch drops it.
        List<string> tags = GetTagNames(placeId.Value);
        bookmark.GetTags().Clear();
        if (tags != null && tags.Count != 0) bookmark.GetTags().AddRange(tags);
        if (iconData != null && iconData.Length != 0)
        {
            // LoadIcon returns null when the bytes do not decode as an image, so such a bookmark
            // ends up with a null icon.
            bookmark.SetIcon(LoadIcon(iconData));
        }
        if (dateAdded != 0)
        {
            bookmark.SetCreated(FromMicroseconds(dateAdded));
        }
        if (lastModified != 0)
        {
            bookmark.SetModified(FromMicroseconds(lastModified));
        }
        parent.GetChildren().Add(bookmark);
        int done = GetProgressDone();
        SetProgressDone(done + 1);
        if (GetProgressTotal() > 0)
        {
            GetProgressTracker()[ProgressKey.Import.ToString()].SetCurrentValue((int)(GetProgressDone() * 100.0f / GetProgressTotal()));
            UpdateProgress();
        }
        return bookmark;
    }
    /// <summary>
    /// Returns null or empty input unchanged; otherwise it replaces every occurrence of one
    /// looked-up substring with another.
    /// </summary>
    private string NormalizeAddress(string address) { if (string.IsNullOrEmpty(address)) return address; return address.Replace(StringLookup.GetString(-1911976499), StringLookup.GetString(-1911976523)); }
    private Image LoadIcon(byte[] data)
    {
        Image result = null;
        try
        {
            using (MemoryStream stream = new MemoryStream(data))
            {
                // The image is copied into a new bitmap while the stream is still open. The
                // returned image therefore does not need the stream after the using block disposes
                // it.
                Image image = Image.FromStream(stream);
                result = ToBitmap(image);
            }
        }
        catch (Exception) { }
        return result;
    }
    private Image ToBitmap(Image image)
    {
        return ToBitmap(image, image.Width, image.Height);
    }
    /// <summary>
    /// Draws the image scaled into a new 32-bit ARGB bitmap of the given size with bicubic
    /// interpolation; the source image is not disposed here.
    /// </summary>
    private Image ToBitmap(Image image, int width, int height)
    {
        Bitmap bitmap = new Bitmap(width, height, PixelFormat.Format32bppArgb);
        using (Graphics graphics = Graphics.FromImage(bitmap))
        {
            graphics.InterpolationMode = InterpolationMode.HighQualityBicubic;
            graphics.DrawImage(image, 0, 0, width, height);
        }
        return bitmap;
    }
    private Image ToBitmap(System.Drawing.Icon icon)
    {
        return ToBitmap(icon, icon.Width, icon.Height);
    }
    /// <summary>
    /// Same as the image overload, but it renders an Icon into the target rectangle.
    /// </summary>
    private Image ToBitmap(System.Drawing.Icon icon, int width, int height)
    {
        Bitmap bitmap = new Bitmap(width, height, PixelFormat.Format32bppArgb);
        using (Graphics graphics = Graphics.FromImage(bitmap))
        {
            graphics.InterpolationMode = InterpolationMode.HighQualityBicubic;
            graphics.DrawIcon(icon, new Rectangle(0, 0, width, height));
        }
        return bitmap;
    }
    /// <summary>
    /// Inverse of ToMicroseconds: 1,500,000 becomes AddSeconds(1.5), giving one and a half seconds
    /// after the epoch with Kind Utc.
    /// </summary>
    private System.DateTime FromMicroseconds(long microseconds)
    {
        System.DateTime epoch = new System.DateTime(1970, 1, 1, 0, 0, 0, System.DateTimeKind.Utc);
        return epoch.AddSeconds(microseconds / 1000000.0);
    }
    /// <summary>
    /// Two passes over the table. The first collects the parent id of every row of type 1 whose
    /// place id equals the one given, including the bookmark itself. The second keeps the titles of
    /// type-2 rows with those ids, parent 4 and a non-empty title. For example, bookmarks under
    /// folders 2 and 15, where only folder 15 has parent 4, yield one tag: folder 15's title.
    /// </summary>
    private List<string> GetTagNames(long placeId)
    {
        DataRow row;
        int index;
        long type;
        long parentId;
        long? rowPlaceId;
        long unusedPosition;
        string title;
        List<string> tagNames = new List<string>();
        List<long> tagFolderIds = new List<long>();
        long id;
        for (index = 0; index < GetDataSet().Tables[0].Rows.Count; index++)
        {
            row = GetDataSet().Tables[0].Rows[index];
            // Values of a Deleted row cannot be read, so such rows, and detached ones, are skipped
            // in both passes.
            if (row.RowState != DataRowState.Deleted && row.RowState != DataRowState.Detached)
            {
                id = (long)row[StringLookup.GetString(-1911949043)];
                type = (long)row[StringLookup.GetString(-1911978246)];
                if (row.IsNull(StringLookup.GetString(-1911976902)))
                {
                    rowPlaceId = null;
                }
                else
                {
                    rowPlaceId = (long)row[StringLookup.GetString(-1911976902)];
                }
                parentId = (long)row[StringLookup.GetString(-1911976279)];
                title = row[StringLookup.GetString(-1911979744)] as string;
                var candidate = rowPlaceId;
                var wanted = placeId;
                // A row with a null place id never matches, because the non-null test is required
                // along with the equal values.
                if (((candidate.GetValueOrDefault() == wanted) && (candidate != null)) && (type == 1))
                {
                    tagFolderIds.Add(parentId);
                }
            }
        }
        for (index = 0; index < GetDataSet().Tables[0].Rows.Count; index++)
        {
            row = GetDataSet().Tables[0].Rows[index];
            if (row.RowState != DataRowState.Deleted && row.RowState != DataRowState.Detached)
            {
                id = (long)row[StringLookup.GetString(-1911949043)];
                type = (long)row[StringLookup.GetString(-1911978246)];
                if (row.IsNull(StringLookup.GetString(-1911976902)))
                {
                    rowPlaceId = null;
                }
                else
                {
                    rowPlaceId = (long)row[StringLookup.GetString(-1911976902)];
                }
                parentId = (long)row[StringLookup.GetString(-1911976279)];
                title = row[StringLookup.GetString(-1911979744)] as string;
                // Each qualifying folder row adds its title once even if several bookmarks sharing
                // the place sit in it, because the match runs over rows, not over collected ids.
                if (tagFolderIds.Contains(id) && (type == 2) && (parentId == 4) && !string.IsNullOrEmpty(title))
                {
                    tagNames.Add(title);
                }
            }
        }
        return tagNames;
    }
    /// <summary>
    /// Its only member is named Import; that name is the key of the progress entry created in
    /// OnPrepare and updated during the import.
    /// </summary>
    protected enum ProgressKey
    {
        Import = 0
    }
}
