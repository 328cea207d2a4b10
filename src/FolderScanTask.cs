/*
 * Builds a bookmark tree in the task's document from a directory on disk. Each subdirectory
 * becomes a Folder node and each file matching a looked-up pattern becomes a Bookmark node, with
 * _fileCounter counting every node created. OnCreate reads name=value options, makes sure the
 * directory exists, sets the root as menu folder and scans. OnOverwrite scans and then walks the
 * tree with ImportBookmarks, reading each bookmark file's section values and reporting percentage
 * progress against that count. During the root scan a subfolder with the marker name becomes the
 * toolbar folder, or a new one is created on disk; a porter's pending cancellation stops the work
 * with TaskCancelException.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.IO;
using System.Data;
using System.Diagnostics.CodeAnalysis;
using System.Resources;
using PrileDex.Transmute.Bookmarks.Processing;
using PrileDex.Transmute.Bookmarks.Porting;
using PrileDex.Transmute.Bookmarks.Structure;
internal class FolderScanTask : BookmarkFileTask {
    /// <summary>
    /// Keys of the progress entries; OnPrepare registers one entry under the name of Import.
    /// </summary>
    protected enum ProgressKey {
        Import,
    }

    public FolderScanTask() {
    }

    /// <summary>
    /// Both counters are cleared together with the base progress so a rerun starts from zero.
    /// </summary>
    protected override void ResetProgress() {
        base.ResetProgress();
        _fileCounter = 0;
        _importedCounter = 0;
    }

    protected override void OnPrepare() {
        // Replaces any previous entries with a single one of maximum 100, which ImportBookmarks
        // fills with a percentage.
        this.GetProgressTracker().GetEntries().Clear();
        this.GetProgressTracker().GetEntries().Add(ProgressKey.Import.ToString(), new ProgressTracker(100));
    }

    private int _fileCounter = 0;

    private int GetFileCount() {
        return _fileCounter;
    }

    private void SetFileCount(int e) {
        _fileCounter = e;
    }

    private int _importedCounter = 0;

    protected int GetProcessedCount() {
        return _importedCounter;
    }

    protected void SetProcessedCount(int e) {
        _importedCounter = e;
    }

    /// <summary>
    /// Backs Get/SetCreateMarkerFolder and is also read by ScanFolder to decide whether the root
    /// scan picks or creates a marker folder.
    /// </summary>
    private bool _placeInRoot = true;

    protected bool GetCreateMarkerFolder() {
        return _placeInRoot;
    }

    protected void SetCreateMarkerFolder(bool e) {
        _placeInRoot = e;
    }

    /// <summary>
    /// Marker folder name from the options; when null or empty, ResolveMarkerFolderName uses a
    /// looked-up default.
    /// </summary>
    private string _folderName;

    protected string GetMarkerFolderName() {
        return _folderName;
    }

    protected void SetMarkerFolderName(string e) {
        _folderName = e;
    }

    protected override void OnOverwrite() {
        // The count is reset before scanning because ImportBookmarks divides by it for progress.
        SetFileCount(0);
        ScanFolder(this.GetArguments().GetDocument().GetRootFolder(),
        this.GetArguments().GetPlace().Path, true, true);
        ImportBookmarks(this.GetArguments().GetDocument().GetRootFolder());
    }

    private static string createMarkerFolderOption = StringLookup.GetString(-1911974244);
    private static string markerFolderNameOption = StringLookup.GetString(-1911974277);

    protected override void OnCreate() {
        if (!string.IsNullOrEmpty(this.GetArguments().GetPlace().Options)) {
            using (StringReader reader = new StringReader(this.GetArguments().GetPlace().Options)) {
                string line = null;
                string[] parts = null;

                // Each option line splits at its first '=' only, so values may contain '='; lines
                // without one are skipped and names match ignoring case. For example "name =
                // value" gives name "name" and value "value" after trimming.
                while ((line = reader.ReadLine()) != null) {
                    parts = line.Split(new char[] { '=' }, 2);
                    if (parts.Length == 2) {
                        string name = parts[0].Trim();
                        string value = parts[1].Trim();

                        if (string.Equals(name, createMarkerFolderOption, StringComparison.InvariantCultureIgnoreCase)) {
                            // TryParse writes false when the value does not parse, so an
                            // unreadable value turns marker folder handling off.
                            Boolean.TryParse(value, out _placeInRoot);
                        }
                        else if (string.Equals(name, markerFolderNameOption,
                        StringComparison.InvariantCultureIgnoreCase) && !string.IsNullOrEmpty(value)) {
                            // An empty value keeps the previous name.
                            _folderName = value;
                        }
                    }
                }
            }
        }
        SetFileCount(0);
        // The target directory is created when missing, so the scan below starts from an existing,
        // possibly empty, directory.
        if (!Directory.Exists(this.GetArguments().GetPlace().Path)) {
            Directory.CreateDirectory(this.GetArguments().GetPlace().Path);
        }
        // The root node serves as the menu folder; OnOverwrite does not set it.
        this.GetArguments().GetDocument().SetMenuFolder(this.GetArguments().GetDocument().GetRootFolder());
        ScanFolder(this.GetArguments().GetDocument().GetRootFolder(), this.GetArguments().GetPlace().Path,
        true, true);
    }

    protected virtual List<string> ScanFolder(Folder parent, string path,
    bool isRoot, bool recurse) {
        // Checked once per directory, so cancellation takes effect at the next folder visited.
        if (this.GetArguments().GetPorter() != null && this.GetArguments().GetPorter().IsCancellationPending()) {
            throw new TaskCancelException();
        }
        // Returns the file and subdirectory paths of this level only; the lists from the recursive
        // calls are discarded.
        List<string> ret = new List<string>();
        // The root node gets all three flags false and every nested folder gets them true.
        parent.SetIsSelected(!isRoot);
        parent.SetIsChecked(!isRoot);
        parent.SetIsExpanded(!isRoot);

        string[] happyFiles = Directory.GetFiles(path, StringLookup.GetString(-1911974317));
        ret.AddRange(happyFiles);
        // A file that fails to become a bookmark is skipped without stopping the scan.
        foreach (string file in happyFiles) {
            try {
                CreateBookmark(parent, file);
            }
            catch (Exception) {
            }
        }

        bool foundNamedFolder = false;
        // An exception while listing a nested directory is caught in the caller's loop below, so
        // only that subtree is skipped; at the root it reaches the caller.
        string[] subfolders = Directory.GetDirectories(path);
        ret.AddRange(subfolders);
        foreach (string folder in subfolders) {
            try {
                Folder f = CreateFolder(parent, folder);
                // Only direct children of the root are tested, comparing the directory's last path
                // segment with the marker name, ignoring case.
                if (_placeInRoot && isRoot && string.Equals(Path.GetFileName(folder),
                ResolveMarkerFolderName(), StringComparison.CurrentCultureIgnoreCase)) {
                    foundNamedFolder = true;
                    this.GetArguments().GetDocument().SetToolbarFolder(f);
                }
                if (recurse) {
                    ScanFolder(f, folder, false, true);
                }
            }
            catch (TaskCancelException) {
                // Cancellation is rethrown so it unwinds the whole recursion instead of being
                // swallowed with other errors.
                throw;
            }
            catch (Exception) {
            }
        }

        // With no matching subfolder, a marker folder is made and becomes the toolbar folder.
        if (_placeInRoot && isRoot && (!foundNamedFolder)) {
            this.GetArguments().GetDocument().SetToolbarFolder(CreateMarkerFolder(parent, path));
        }

        return ret;
    }
    /// <summary>
    /// Name holds the full path and Url the directory's own name, which CreateBookmark later copies
    /// as the originating folder; the node is appended to parent and counted toward progress.
    /// </summary>
    private Folder CreateFolder(ParentNode parent, string path) {
        DirectoryInfo di = new DirectoryInfo(path);
        Folder f = new Folder();
        f.SetName(path);
        f.SetParent(parent);
        f.SetUrl(di.Name);
        f.SetCreated(di.CreationTimeUtc);
        f.SetModified(di.LastWriteTimeUtc);
        parent.GetChildren().Add(f);
        int filesFound = GetFileCount();
        SetFileCount(filesFound + 1);
        return f;
    }

    private Folder CreateMarkerFolder(Folder parent, string path) {
        // The node is built from the bare marker name before anything is written, and it is
        // returned even when writing fails.
        Folder dummy = CreateFolder(parent, ResolveMarkerFolderName());
        try {
            string dir = Path.Combine(path, ResolveMarkerFolderName());
            string file = Path.Combine(dir, StringLookup.GetString(-1911974305));
            // Writes two looked-up lines into a file inside the marker directory, then marks that
            // file hidden and system and the directory read-only; any failure is ignored.
            using (StreamWriter writer = FileHelper.CreateText(file)) {
                writer.WriteLine(StringLookup.GetString(-1911974323));
                writer.WriteLine(StringLookup.GetString(-1911974363));
            }
            File.SetAttributes(file, FileAttributes.Hidden | FileAttributes.System);
            File.SetAttributes(dir, FileAttributes.ReadOnly);
        }
        catch (Exception) {
        }
        return dummy;
    }

    private string ResolveMarkerFolderName() {
        if (!string.IsNullOrEmpty(_folderName)) {
            return _folderName;
        }
        else {
            return StringLookup.GetString(-1911973909);
        }
    }

    private Bookmark CreateBookmark(ParentNode parent, string path) {
        FileInfo fi = new FileInfo(path);
        Bookmark bm = new Bookmark();
        // Name keeps the full path, which LoadBookmarkDetails later reopens; Url is the file name
        // without its extension, so a file named news.ext gives news. The modified time is left
        // for LoadBookmarkDetails.
        bm.SetName(path);
        bm.SetParent(parent);
        if (parent != null && parent is Folder) {
            bm.SetOriginatingFolder(((Folder)(parent)).GetUrl());
        }
        bm.SetUrl(Path.GetFileNameWithoutExtension(fi.Name));
        bm.SetCreated(fi.CreationTimeUtc);
        parent.GetChildren().Add(bm);
        int filesFound = GetFileCount();
        SetFileCount(filesFound + 1);
        return bm;
    }

    /// <summary>
    /// Reads two values from the same section of the file, each through a separate pass of
    /// ReadIniValue. The address text is stored cleaned as the raw address, while Address is set
    /// only when the uncleaned text parses as an absolute URI.
    /// </summary>
    private void LoadBookmarkDetails(Bookmark bookmark) {
        string path = bookmark.GetName();
        if (File.Exists(path)) {
            bookmark.SetModified(ParseHexFileTime(ReadIniValue(path, StringLookup.GetString(-1911973929),
            StringLookup.GetString(-1911948374))));
            string url = ReadIniValue(path, StringLookup.GetString(-1911973929), StringLookup.GetString(-1911948480));
            bookmark.SetRawAddress(CleanUrl(url));
            Uri uri = null;
            if (Uri.TryCreate(url, UriKind.Absolute, out uri)) {
                bookmark.SetAddress(uri);
            }
        }
    }

    /// <summary>
    /// Null or empty text is returned as given; otherwise every occurrence of one looked-up string
    /// is replaced by another.
    /// </summary>
    private string CleanUrl(string url) {
        if (string.IsNullOrEmpty(url)) {
            return url;
        }
        else {
            return url.Replace(StringLookup.GetString(-1911976523), StringLookup.GetString(-1911976499));
        }
    }

    /// <summary>
    /// Scans the file line by line: a line at least two characters long that starts and ends with
    /// the two marker strings sets the current section to the text between its first and last
    /// character. In that section, a line holding the separator yields the trimmed text after it
    /// when the trimmed text before it equals key. Matching is case-sensitive, the first match
    /// wins, and null means not found.
    /// </summary>
    private string ReadIniValue(string path, string section, string key) {
        if (!File.Exists(path)) {
            throw new FileNotFoundException();
        }
        using (FileStream fs = File.OpenRead(path)) {
            using (StreamReader reader = new StreamReader(fs)) {
                string line = null;
                string sect = null, ln = null;
                while ((line = reader.ReadLine()) != null) {
                    if (line.Length >= 2 && line.StartsWith(StringLookup.GetString(-1911973938)) && line.EndsWith(StringLookup.GetString(-1911973962))) {
                        sect = line.Substring(1, line.Length - 2);
                    }
                    else {
                        if (string.Compare(section, sect) == 0) {
                            if (!string.IsNullOrEmpty(line) && line.Contains(StringLookup.GetString(-1911947305))) {
                                ln = line.Substring(0, line.IndexOf(StringLookup.GetString(-1911947305))).Trim();
                                if (!string.IsNullOrEmpty(ln) && string.Compare(key, ln) == 0) {
                                    return line.Substring(line.IndexOf(StringLookup.GetString(-1911947305)) + 1).Trim();
                                }
                            }
                        }
                    }
                }
            }
        }
        return null;
    }

    /// <summary>
    /// Depth-first walk with an explicit stack, so deep trees need no recursion; children are
    /// pushed in order and therefore popped in reverse.
    /// </summary>
    private void ImportBookmarks(ParentNode root) {
        Stack<IBookmarkItem> stack = new Stack<IBookmarkItem>();
        stack.Push(root);

        while (stack.Count > 0) {
            if (this.GetArguments().GetPorter() != null && this.GetArguments().GetPorter().IsCancellationPending()) {
                throw new TaskCancelException();
            }

            IBookmarkItem item = stack.Pop();
            // Bookmark details are loaded only for items whose action is unset, NoChange or
            // Replace. Folders are also entered for Use, so a Use folder's bookmarks are visited,
            // but each still needs its own qualifying action.
            if (item is Bookmark && (item.GetAction() == null || item.GetAction() == ModificationAction.NoChange
            || item.GetAction() == ModificationAction.Replace)) {
                LoadBookmarkDetails((Bookmark)(item));
            }
            if (item is Folder) {
                if (item.GetAction() == null || item.GetAction() == ModificationAction.NoChange
                || item.GetAction() == ModificationAction.Replace || item.GetAction() == ModificationAction.Use) {
                    foreach (IBookmarkItem child in ((Folder)(item)).GetChildren()) {
                        stack.Push(child);
                    }
                }
            }
            // Every popped item counts, folders included, and progress is the integer percentage
            // of processed over found; for example 3 processed of 8 gives 300 / 8 = 37.5, stored
            // as 37.
            int processed = GetProcessedCount();
            SetProcessedCount(processed + 1);
            if (GetFileCount() > 0) {
                this.GetProgressTracker()[ProgressKey.Import.ToString()].SetCurrentValue((int)((_importedCounter * 100F)
                / GetFileCount()));
                this.UpdateProgress();
            }
        }
    }

    private string GetAttribute(Dictionary<string, string> attrs, string key) {
        if (!attrs.ContainsKey(key)) {
            return null;
        }
        return attrs[key];
    }

    /// <summary>
    /// Expects at least 18 characters: the first 16 are read as eight byte pairs in reverse order,
    /// so 0102030405060708 becomes 0807060504030201. That number is read as a Windows file time and
    /// returned in UTC; shorter or non-hex input returns null.
    /// </summary>
    private DateTime? ParseHexFileTime(string hex) {
        if (string.IsNullOrEmpty(hex)) {
            return null;
        }

        try {
            string lowBits = hex.Substring(0, 16);
            string highBits = hex.Substring(16, 2);
            StringBuilder sb = new StringBuilder(16);
            for (int i = 14; i >= 0; i -= 2) {
                sb.Append(lowBits, i, 2);
            }
            return DateTime.FromFileTime(Convert.ToInt64(sb.ToString(), 16)).ToUniversalTime();
        } catch (Exception) {
        }

        return null;
    }
}
