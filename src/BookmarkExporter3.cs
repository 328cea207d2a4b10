/*
 * Exports the job's bookmark document as a JSON tree and writes it to the job's target path.
 * AfterConnectionCheck builds a fixed root holding four container nodes, then walks the menu,
 * toolbar and other folders recursively into three of them, while bookmark tags are gathered as
 * folders in the fourth, kept as fallbackRoot. Folder, bookmark, tag folder and tag entry nodes
 * all take their number field from the shared processedItems counter, which also drives the single
 * Export progress entry registered in OnBeforeRun. AfterBackupCheck serializes whatever tree root
 * holds, so it depends on AfterConnectionCheck having built that tree first.
 */
using PrileDex.Transmute.Bookmarks.Porting;
using PrileDex.Transmute.Bookmarks.Processing;
using PrileDex.Transmute.Bookmarks.Structure;
using System;
using System.IO;
using System.Text;

internal sealed class BookmarkExporter3 : BackupWorker
{
    /// <summary>
    /// Denominator of the progress percentage, set in AfterConnectionCheck and reset to zero in
    /// ReportStarting.
    /// </summary>
    private int totalItems;
    /// <summary>
    /// Running counter shared by CreateFolderNode, ExportBookmark and ExportTags; each new node
    /// takes the value from before its increment, so nodes created in one run get increasing
    /// numbers without repeats.
    /// </summary>
    private int processedItems;
    private StringBuilder output = new StringBuilder();

    /// <summary>
    /// Top of the exported tree and the only object AfterBackupCheck serializes.
    /// </summary>
    private JsonObject root;
    /// <summary>
    /// Fourth container built by CreateRootNodes; ExportTags searches and extends its child list
    /// with one folder per distinct tag.
    /// </summary>
    private JsonObject fallbackRoot;

    public BookmarkExporter3()
    {
    }

    /// <summary>
    /// Clears both counters so progress from an earlier run does not carry into this one.
    /// </summary>
    protected override void ReportStarting()
    {
        base.ReportStarting();
        totalItems = 0;
        processedItems = 0;
        this.output = new StringBuilder();
    }

    /// <summary>
    /// Replaces any registered trackers with a single entry under the Export key, created with 100,
    /// which CreateFolderNode and ExportBookmark later update with a percentage.
    /// </summary>
    protected override void OnBeforeRun()
    {
        this.GetProgressTracker().GetEntries().Clear();
        this.GetProgressTracker().GetEntries().Add(BookmarkExporter3.ProgressKey.Export.ToString(), new ProgressTracker(100f));
    }

    protected int GetTotalItems()
    {
      return this.totalItems;
    }

    protected void SetTotalItems(int value)
    {
      this.totalItems = value;
    }

    protected int GetProcessedItems()
    {
      return this.processedItems;
    }

    protected void SetProcessedItems(int value)
    {
      this.processedItems = value;
    }

    protected StringBuilder GetOutput()
    {
      return this.output;
    }

    protected void SetOutput(StringBuilder value)
    {
      this.output = value;
    }

    protected JsonObject GetRoot()
    {
      return this.root;
    }

    protected void SetRoot(JsonObject value)
    {
      this.root = value;
    }

    protected JsonObject GetFallbackRoot()
    {
      return this.fallbackRoot;
    }

    protected void SetFallbackRoot(JsonObject value)
    {
      this.fallbackRoot = value;
    }

    protected override void AfterConnectionCheck()
    {
      // The progress denominator is whatever CountOfType reports for Bookmark items among the
      // document's children.
      this.SetTotalItems(this.GetJob().GetDocument().GetChildren().CountOfType(typeof (Bookmark)));
      this.root = (JsonObject) null;
      JsonObject bookmarkFileRootNode = (JsonObject) null;
      JsonObject bookmarkSeparatorNode = (JsonObject) null;
      this.fallbackRoot = (JsonObject) null;
      JsonObject favoriteNode = (JsonObject) null;
      // CreateRootNodes fills all five out values; root's child list holds the other four in the
      // order file root, separator, tag (kept as fallbackRoot), favorite.
      this.CreateRootNodes(out this.root, out bookmarkFileRootNode, out bookmarkSeparatorNode, out this.fallbackRoot, out favoriteNode);
      if (this.GetRoot() == null)
        throw new Exception(Localizer.Translate(StringLookup.GetString(-1911948899)));
      // Top-level folders are passed with isRootFolder true, so their children go straight into
      // the matching container without an extra folder node; an absent folder leaves its container
      // with an empty child list.
      if (this.GetJob().GetDocument().GetMenuFolder() != null)
        this.ExportFolder(this.GetJob().GetDocument().GetMenuFolder(), bookmarkFileRootNode, true);
      if (this.GetJob().GetDocument().GetToolbarFolder() != null)
        this.ExportFolder(this.GetJob().GetDocument().GetToolbarFolder(), bookmarkSeparatorNode, true);
      if (this.GetJob().GetDocument().GetOtherFolder() == null)
        return;
      this.ExportFolder(this.GetJob().GetDocument().GetOtherFolder(), favoriteNode, true);
    }

    protected override void AfterBackupCheck()
    {
      // Creates the file at the job's path and writes root in compact form; the JSON writer is
      // disposed in the finally block before the stream writer's using block ends.
      using (StreamWriter text = FileHelper.CreateText(this.GetJob().GetPlace().Path))
      {
        JsonTextWriter writer = new JsonTextWriter(text);
        try
        {
          writer.SetFormatting(Formatting.None);
          new JsonDeserializer().Serialize(writer, (object) this.GetRoot());
        }
        finally
        {
          ((IDisposable) writer).Dispose();
        }
      }
    }

    /// <summary>
    /// Checks for cancellation on entry and again before each child, so a cancel request stops the
    /// walk between items. Children marked Delete or Detach are skipped entirely. Nested folders
    /// recurse with isRootFolder false, which makes CreateFolderNode add a node for them under
    /// parent, while bookmarks are added directly to parent.
    /// </summary>
    private void ExportFolder(Folder folder, JsonObject rootNode, bool isRootFolder)
    {
      if (this.GetJob().GetPorter() != null && this.GetJob().GetPorter().IsCancellationPending())
        throw new TaskCancelException();
      JsonObject parent;
      if (!isRootFolder)
        parent = this.CreateFolderNode(folder, rootNode, isRootFolder);
      else
        parent = rootNode;
      foreach (IBookmarkItem child in folder.GetChildren())
      {
        if (this.GetJob().GetPorter() != null && this.GetJob().GetPorter().IsCancellationPending())
                throw new TaskCancelException();
        try
        {
          if (child is Folder && (child.GetAction() != ModificationAction.Delete && child.GetAction() != ModificationAction.Detach))
            this.ExportFolder((Folder) child, parent, false);
        }
        catch (TaskCancelException)
        {
          // Rethrown ahead of the general catch so a cancel raised deep in the recursion ends the
          // whole export; any other failure in a child folder's subtree is dropped and the loop
          // moves on to the next sibling.
          throw;
        }
        catch (Exception)
        {
        }
        // A bookmark whose export throws is skipped, and its siblings are still exported.
        try
        {
          if (child is Bookmark && (child.GetAction() != ModificationAction.Delete && child.GetAction() != ModificationAction.Detach))
            this.ExportBookmark((Bookmark) child, parent);
        }
        catch (Exception)
        {
        }
      }
    }

    /// <summary>
    /// Builds the fixed skeleton: every node gets the same timestamp for both date fields and an
    /// empty child list under the same key, and the last three also carry a position field.
    /// bookmarkNode's child list receives the other four in order, giving them indexes 0 to 3.
    /// </summary>
    private void CreateRootNodes(out JsonObject bookmarkNode, out JsonObject bookmarkFileRootNode, out JsonObject bookmarkSeparatorNode, out JsonObject bookmarkTagNode, out JsonObject favoriteNode)
    {
      // Taken once so all container nodes share identical date values.
      string str = this.FormatTimestamp(new DateTime?(DateTime.Now));
      bookmarkNode = new JsonObject();
      bookmarkNode.Add(StringLookup.GetString(-1911979744), (object) string.Empty);
      bookmarkNode.Add(StringLookup.GetString(-1911949043), (object) StringLookup.GetString(-1911948939));
      bookmarkNode.Add(StringLookup.GetString(-1911979732), (object) str);
      bookmarkNode.Add(StringLookup.GetString(-1911979748), (object) str);
      bookmarkNode.Add(StringLookup.GetString(-1911978246), (object) StringLookup.GetString(-1911976205));
      bookmarkNode.Add(StringLookup.GetString(-1911976240), (object) StringLookup.GetString(-1911976225));
      ObjectList children = new ObjectList();
      bookmarkNode.Add(StringLookup.GetString(-1911948999), (object) children);
      bookmarkFileRootNode = new JsonObject();
      bookmarkFileRootNode.Add(StringLookup.GetString(-1911979744), (object) StringLookup.GetString(-1911976244));
      bookmarkFileRootNode.Add(StringLookup.GetString(-1911949043), (object) StringLookup.GetString(-1911976287));
      bookmarkFileRootNode.Add(StringLookup.GetString(-1911976279), (object) StringLookup.GetString(-1911948939));
      bookmarkFileRootNode.Add(StringLookup.GetString(-1911979732), (object) str);
      bookmarkFileRootNode.Add(StringLookup.GetString(-1911979748), (object) str);
      bookmarkFileRootNode.Add(StringLookup.GetString(-1911978246), (object) StringLookup.GetString(-1911976205));
      bookmarkFileRootNode.Add(StringLookup.GetString(-1911976240), (object) StringLookup.GetString(-1911976294));
      bookmarkFileRootNode.Add(StringLookup.GetString(-1911948999), (object) new ObjectList());
      children.Add((object) bookmarkFileRootNode);
      bookmarkSeparatorNode = new JsonObject();
      bookmarkSeparatorNode.Add(StringLookup.GetString(-1911976336), (object) StringLookup.GetString(-1911948939));
      bookmarkSeparatorNode.Add(StringLookup.GetString(-1911979744), (object) StringLookup.GetString(-1911976324));
      bookmarkSeparatorNode.Add(StringLookup.GetString(-1911949043), (object) StringLookup.GetString(-1911976364));
      bookmarkSeparatorNode.Add(StringLookup.GetString(-1911976279), (object) StringLookup.GetString(-1911948939));
      bookmarkSeparatorNode.Add(StringLookup.GetString(-1911979732), (object) str);
      bookmarkSeparatorNode.Add(StringLookup.GetString(-1911979748), (object) str);
      bookmarkSeparatorNode.Add(StringLookup.GetString(-1911978246), (object) StringLookup.GetString(-1911976205));
      bookmarkSeparatorNode.Add(StringLookup.GetString(-1911976240), (object) StringLookup.GetString(-1911976356));
      bookmarkSeparatorNode.Add(StringLookup.GetString(-1911948999), (object) new ObjectList());
      children.Add((object) bookmarkSeparatorNode);
      bookmarkTagNode = new JsonObject();
      bookmarkTagNode.Add(StringLookup.GetString(-1911976336), (object) StringLookup.GetString(-1911976287));
      bookmarkTagNode.Add(StringLookup.GetString(-1911979744), (object) StringLookup.GetString(-1911948427));
      bookmarkTagNode.Add(StringLookup.GetString(-1911949043), (object) StringLookup.GetString(-1911976400));
      bookmarkTagNode.Add(StringLookup.GetString(-1911976279), (object) StringLookup.GetString(-1911948939));
      bookmarkTagNode.Add(StringLookup.GetString(-1911979732), (object) str);
      bookmarkTagNode.Add(StringLookup.GetString(-1911979748), (object) str);
      bookmarkTagNode.Add(StringLookup.GetString(-1911978246), (object) StringLookup.GetString(-1911976205));
      bookmarkTagNode.Add(StringLookup.GetString(-1911976240), (object) StringLookup.GetString(-1911976392));
      bookmarkTagNode.Add(StringLookup.GetString(-1911948999), (object) new ObjectList());
      children.Add((object) bookmarkTagNode);
      favoriteNode = new JsonObject();
      favoriteNode.Add(StringLookup.GetString(-1911976336), (object) StringLookup.GetString(-1911976364));
      favoriteNode.Add(StringLookup.GetString(-1911979744), (object) StringLookup.GetString(-1911976407));
      favoriteNode.Add(StringLookup.GetString(-1911949043), (object) StringLookup.GetString(-1911948939));
      favoriteNode.Add(StringLookup.GetString(-1911976279), (object) StringLookup.GetString(-1911948939));
      favoriteNode.Add(StringLookup.GetString(-1911979732), (object) str);
      favoriteNode.Add(StringLookup.GetString(-1911979748), (object) str);
      favoriteNode.Add(StringLookup.GetString(-1911978246), (object) StringLookup.GetString(-1911976205));
      favoriteNode.Add(StringLookup.GetString(-1911976240), (object) StringLookup.GetString(-1911976442));
      favoriteNode.Add(StringLookup.GetString(-1911948999), (object) new ObjectList());
      children.Add((object) favoriteNode);
    }

    /// <summary>
    /// Requires parentNode to hold an ObjectList under the child-list key and throws otherwise. The
    /// position field is the parent's child count before this node is appended, so a parent already
    /// holding 2 entries gives "2"; it is written only when isRootFolder is false, which is how
    /// ExportFolder always calls this. Missing created or modified dates fall back to the moment
    /// the call began.
    /// </summary>
    private JsonObject CreateFolderNode(Folder folder, JsonObject parentNode, bool isRootFolder)
    {
      DateTime now = DateTime.Now;
      if (!parentNode.ContainsKey(StringLookup.GetString(-1911948999)))
        throw new Exception();
      ObjectList children = parentNode[StringLookup.GetString(-1911948999)] as ObjectList;
      if (children == null)
        throw new Exception();
      JsonObject folderNode = new JsonObject();
      if (!isRootFolder)
        folderNode.Add(StringLookup.GetString(-1911976336), (object) children.Count.ToString());
      folderNode.Add(StringLookup.GetString(-1911979744), (object) folder.GetUrl());
      // The node's number is the counter value before the increment further down.
      folderNode.Add(StringLookup.GetString(-1911949043), (object) this.GetProcessedItems().ToString());
      folderNode.Add(StringLookup.GetString(-1911976279), (object) folder.GetParent().GetName());
      folderNode.Add(StringLookup.GetString(-1911979732), (object) this.FormatTimestamp(new DateTime?(folder.GetCreated() ?? now)));
      folderNode.Add(StringLookup.GetString(-1911979748), (object) this.FormatTimestamp(new DateTime?(folder.GetModified() ?? now)));
      // A non-empty description becomes a one-item annotations list; a null or empty one adds no
      // annotations key at all.
      if (!string.IsNullOrEmpty(folder.GetDescription()))
      {
        ObjectList annotations = new ObjectList();
        JsonObject annotation = new JsonObject();
        annotation.Add(StringLookup.GetString(-1911960980), (object) StringLookup.GetString(-1911975965));
        annotation.Add(StringLookup.GetString(-1911975996), (object) StringLookup.GetString(-1911962372));
        annotation.Add(StringLookup.GetString(-1911976016), (object) StringLookup.GetString(-1911976400));
        annotation.Add(StringLookup.GetString(-1911976030), (object) StringLookup.GetString(-1911976019));
        annotation.Add(StringLookup.GetString(-1911978246), (object) StringLookup.GetString(-1911976364));
        annotation.Add(StringLookup.GetString(-1911961015), (object) folder.GetDescription());
        annotations.Add((object) annotation);
        folderNode.Add(StringLookup.GetString(-1911976040), (object) annotations);
      }
      folderNode.Add(StringLookup.GetString(-1911978246), (object) StringLookup.GetString(-1911976205));
      folderNode.Add(StringLookup.GetString(-1911948999), (object) new ObjectList());
      children.Add((object) folderNode);
      int num = this.GetProcessedItems();
      this.SetProcessedItems(num + 1);
      // Skipped when the total is zero, so no division by zero occurs. Example: 5 processed of 20
      // gives (int)(5 * 100 / 20) = 25.
      if (this.GetTotalItems() > 0)
      {
        this.GetProgressTracker()[BookmarkExporter3.ProgressKey.Export.ToString()].SetCurrentValue((int) ((float) this.GetProcessedItems() * 100f / (float) this.GetTotalItems()));
        this.UpdateProgress();
      }
      return folderNode;
    }

    /// <summary>
    /// Uses the same parent checks and node fields as CreateFolderNode, then adds a bookmark type
    /// value and the address string from Bookmark.UriToString; the node gets no child list.
    /// </summary>
    private void ExportBookmark(Bookmark bookmark, JsonObject parentNode)
    {
      DateTime now = DateTime.Now;
      if (!parentNode.ContainsKey(StringLookup.GetString(-1911948999)))
        throw new Exception();
      ObjectList children = parentNode[StringLookup.GetString(-1911948999)] as ObjectList;
      if (children == null)
        throw new Exception();
      JsonObject bookmarkNode = new JsonObject();
      bookmarkNode.Add(StringLookup.GetString(-1911976336), (object) children.Count.ToString());
      bookmarkNode.Add(StringLookup.GetString(-1911979744), (object) bookmark.GetUrl());
      bookmarkNode.Add(StringLookup.GetString(-1911949043), (object) this.GetProcessedItems().ToString());
      bookmarkNode.Add(StringLookup.GetString(-1911976279), (object) bookmark.GetParent().GetName());
      bookmarkNode.Add(StringLookup.GetString(-1911979732), (object) this.FormatTimestamp(new DateTime?(bookmark.GetCreated() ?? now)));
      bookmarkNode.Add(StringLookup.GetString(-1911979748), (object) this.FormatTimestamp(new DateTime?(bookmark.GetModified() ?? now)));
      if (!string.IsNullOrEmpty(bookmark.GetDescription()))
      {
        ObjectList annotations = new ObjectList();
        JsonObject annotation = new JsonObject();
        annotation.Add(StringLookup.GetString(-1911960980), (object) StringLookup.GetString(-1911975965));
        annotation.Add(StringLookup.GetString(-1911975996), (object) StringLookup.GetString(-1911962372));
        annotation.Add(StringLookup.GetString(-1911976016), (object) StringLookup.GetString(-1911976400));
        annotation.Add(StringLookup.GetString(-1911976030), (object) StringLookup.GetString(-1911976019));
        annotation.Add(StringLookup.GetString(-1911978246), (object) StringLookup.GetString(-1911976364));
        annotation.Add(StringLookup.GetString(-1911961015), (object) bookmark.GetDescription());
        annotations.Add((object) annotation);
        bookmarkNode.Add(StringLookup.GetString(-1911976040), (object) annotations);
      }
      bookmarkNode.Add(StringLookup.GetString(-1911978246), (object) StringLookup.GetString(-1911976060));
      bookmarkNode.Add(StringLookup.GetString(-1911976065), (object) Bookmark.UriToString(bookmark.GetAddress()));
      children.Add((object) bookmarkNode);
      // Incremented before ExportTags runs, so tag folders and entries get numbers after this
      // bookmark's.
      int num = this.GetProcessedItems();
      this.SetProcessedItems(num + 1);
      // A null or empty tag list adds nothing to the tag container.
      if (bookmark.GetTags() != null && bookmark.GetTags().Count != 0)
        this.ExportTags(bookmark, bookmarkNode);
      if (this.GetTotalItems() <= 0)
        return;
      this.GetProgressTracker()[BookmarkExporter3.ProgressKey.Export.ToString()].SetCurrentValue((int) ((float) this.GetProcessedItems() * 100f / (float) this.GetTotalItems()));
      this.UpdateProgress();
    }

    /// <summary>
    /// For each tag, takes the first node in fallbackRoot's child list whose value under the key
    /// holding the tag text matches it under current-culture comparison, or creates and appends a
    /// new tag folder. It then adds an entry for the bookmark inside that folder, so repeated tags
    /// reuse one folder. Example: a bookmark numbered 7 with one new tag yields a tag folder
    /// numbered "8" and an entry "9" whose parent field holds "8", leaving the counter at 10.
    /// </summary>
    private void ExportTags(Bookmark bookmark, JsonObject bookmarkNode)
    {
      if (this.fallbackRoot == null)
        throw new NullReferenceException();
      ObjectList tagFolders = this.fallbackRoot[StringLookup.GetString(-1911948999)] as ObjectList;
      foreach (string tag in bookmark.GetTags())
      {
        DateTime now = DateTime.Now;
        JsonObject tagNode = (JsonObject) null;
        foreach (JsonObject candidate in tagFolders)
        {
          if (candidate.ContainsKey(StringLookup.GetString(-1911979744)))
          {
            string strA = candidate[StringLookup.GetString(-1911979744)] as string;
            // Empty values never match, and the first match ends the search.
            if (!string.IsNullOrEmpty(strA) && string.Equals(strA, tag, StringComparison.CurrentCulture))
            {
              tagNode = candidate;
              break;
            }
          }
        }
        if (tagNode == null)
        {
          tagNode = new JsonObject();
          tagNode.Add(StringLookup.GetString(-1911979744), (object) tag);
          tagNode.Add(StringLookup.GetString(-1911949043), (object) this.GetProcessedItems().ToString());
          tagNode.Add(StringLookup.GetString(-1911976279), (object) StringLookup.GetString(-1911976400));
          tagNode.Add(StringLookup.GetString(-1911979732), (object) this.FormatTimestamp(new DateTime?(now)));
          tagNode.Add(StringLookup.GetString(-1911979748), (object) this.FormatTimestamp(new DateTime?(now)));
          tagNode.Add(StringLookup.GetString(-1911978246), (object) StringLookup.GetString(-1911976205));
          tagNode.Add(StringLookup.GetString(-1911948999), (object) new ObjectList());
          tagFolders.Add((object) tagNode);
          int num = this.GetProcessedItems();
          this.SetProcessedItems(num + 1);
        }
        JsonObject entry = new JsonObject();
        entry.Add(StringLookup.GetString(-1911979744), (object) bookmark.GetUrl());
        entry.Add(StringLookup.GetString(-1911949043), (object) this.GetProcessedItems().ToString());
        // This field holds the parent's name in folder and bookmark nodes, but here it takes the
        // tag folder's number, which links the entry to its folder.
        entry.Add(StringLookup.GetString(-1911976279), (object) (tagNode[StringLookup.GetString(-1911949043)] as string));
        entry.Add(StringLookup.GetString(-1911979732), (object) this.FormatTimestamp(new DateTime?(now)));
        entry.Add(StringLookup.GetString(-1911979748), (object) this.FormatTimestamp(new DateTime?(now)));
        entry.Add(StringLookup.GetString(-1911978246), (object) StringLookup.GetString(-1911976060));
        entry.Add(StringLookup.GetString(-1911976065), (object) Bookmark.UriToString(bookmark.GetAddress()));
        (tagNode[StringLookup.GetString(-1911948999)] as ObjectList).Add((object) entry);
        int num1 = this.GetProcessedItems();
        this.SetProcessedItems(num1 + 1);
      }
    }

    /// <summary>
    /// Returns null only when no value is given; every caller here passes one, so callers always
    /// get a decimal count of microseconds.
    /// </summary>
    private string FormatTimestamp(DateTime? dateTime)
    {
      if (!dateTime.HasValue)
        return (string) null;
      return this.ToUnixMicroseconds(dateTime.Value).ToString();
    }

    private long ToUnixMicroseconds(DateTime time)
    {
      // Ticks count 100 ns, so dividing by 10 gives microseconds. For example, one second after
      // the epoch gives 1,000,000.
      return (time.ToUniversalTime().Ticks - new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc).Ticks) / 10L;
    }

    /// <summary>
    /// Its one value's ToString names the progress entry registered in OnBeforeRun and updated by
    /// the export methods, so both sides always resolve to the same entry.
    /// </summary>
    protected enum ProgressKey
    {
      Export = 0,
    }
}
