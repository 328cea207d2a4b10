/*
 * Imports a JSON bookmark file into the task's document. OnOverwrite reads the whole file and
 * checks its required structure, throwing a localized error at the first mismatch. It then builds
 * one top-level folder for each of three root objects, in menu, toolbar, other order, and
 * registers each as the matching special folder. LoadFolder recurses through the child lists,
 * creating items through AddBookmark and AddFolder and converting timestamps with ConvertTickDate.
 * OnCreate instead locates the special folders by name under an existing root folder.
 */
using System;
using System.IO;
using System.Text;
using PrileDex.Transmute.Bookmarks.Processing;
using PrileDex.Transmute.Bookmarks.Structure;

/// <summary>
/// Chrome import or plug-in.
/// </summary>
internal sealed class JsonBookmarkImporter : BookmarkFileTask
{
    public JsonBookmarkImporter()
    {
    }

    protected override void ResetProgress()
    {
        base.ResetProgress();
    }

    protected override void OnPrepare()
    {
        // Replaces all progress entries with a single entry of weight 100, keyed by the mode name,
        // so progress is tracked through that one entry.
        this.GetProgressTracker().GetEntries().Clear();
        this.GetProgressTracker().GetEntries().Add(JsonImportMode.Import.ToString(), new ProgressTracker(100f));
    }

    protected override void OnOverwrite()
    {
        Folder root = this.GetArguments().GetDocument().GetRootFolder();

        string chromeData = string.Empty;
        // The file is read completely into memory before parsing; a missing or unreadable file
        // throws out of this method.
        using (StreamReader reader = File.OpenText(this.GetArguments().GetPlace().Path))
        {
            chromeData = reader.ReadToEnd();
        }


        using (StringReader stringReader = new StringReader(chromeData))
        {
            JsonObject Root = null;
            JsonObject Roots = null;
            JsonObject other = null;
            using (JsonReader JSONStreamReader = new JsonReader(stringReader))
            {
                JsonDeserializer JSONReader = new JsonDeserializer();
                Root = JSONReader.Deserialize(JSONStreamReader) as JsonObject;
                if (Root == null)
                {
                    throw new Exception(Localizer.Translate(StringLookup.GetString(-1911948899)));
                }
                // A root object with fewer than two members is rejected before any individual key
                // is checked.
                if (Root.Count < 2)
                {
                    throw new Exception(Localizer.Translate(StringLookup.GetString(-1911948899)));
                }
                // The value under this key must match the expected text, ignoring case; a mismatch
                // gets its own error message, distinct from the structural one.
                if (!Root.ContainsKey(StringLookup.GetString(-1911948917)) || string.Compare(Root[StringLookup.GetString(-1911948917)].ToString(), StringLookup.GetString(-1911948939), true) != 0)
                {
                    throw new Exception(Localizer.Translate(StringLookup.GetString(-1911948931)));
                }
                if (!Root.ContainsKey(StringLookup.GetString(-1911948966)))
                {
                    throw new Exception(Localizer.Translate(StringLookup.GetString(-1911948899)));
                }
                Roots = Root[StringLookup.GetString(-1911948966)] as JsonObject;
                if (Roots == null)
                {
                    throw new Exception(Localizer.Translate(StringLookup.GetString(-1911948899)));
                }
                // Both of these objects under Roots are required; the third one is optional and is
                // handled after them.
                if (!Roots.ContainsKey(StringLookup.GetString(-1911978283)))
                {
                    throw new Exception(Localizer.Translate(StringLookup.GetString(-1911948899)));
                }
                JsonObject delicious_bmarks = Roots[StringLookup.GetString(-1911978283)] as JsonObject;
                if (delicious_bmarks == null)
                {
                    throw new Exception(Localizer.Translate(StringLookup.GetString(-1911948899)));
                }
                if (!Roots.ContainsKey(StringLookup.GetString(-1911978334)))
                {
                    throw new Exception(Localizer.Translate(StringLookup.GetString(-1911948899)));
                }
                JsonObject stacks = Roots[StringLookup.GetString(-1911978334)] as JsonObject;
                if (stacks == null)
                {
                    throw new Exception(Localizer.Translate(StringLookup.GetString(-1911948899)));
                }

                // Loaded in this order, so the menu folder becomes the root's first new child and
                // the toolbar folder its second; addSpecialFolders true leaves both unselected,
                // unchecked and collapsed.
                this.LoadFolder(root, stacks, false, true, FolderFlags.MenuFolder);
                this.LoadFolder(root, delicious_bmarks, false, true, FolderFlags.ToolbarFolder);

                other = null;
                if (Roots.ContainsKey(StringLookup.GetString(-1911978367)))
                {
                    other = Roots[StringLookup.GetString(-1911978367)] as JsonObject;
                }
                else
                {
                    // When the optional object is absent, a placeholder is built and stored in
                    // Roots. It has an empty child list, a name, a folder type, and date fields
                    // set to the value AddFolder skips. An empty third folder is therefore still
                    // created and registered.
                    other = new JsonObject();
                    other.Add(StringLookup.GetString(-1911948999), new ObjectList());
                    other.Add(StringLookup.GetString(-1911949016), StringLookup.GetString(-1911962372));
                    other.Add(StringLookup.GetString(-1911949031), StringLookup.GetString(-1911962372));
                    other.Add(StringLookup.GetString(-1911960980), StringLookup.GetString(-1911978322));
                    other.Add(StringLookup.GetString(-1911978246), StringLookup.GetString(-1911948986));
                    Roots.Add(StringLookup.GetString(-1911978367), other);
                }
                this.LoadFolder(root, other, false, true, FolderFlags.OtherFolder);
            }
        }
    }


    protected override void OnCreate()
    {
        // Looks each special folder up by name under the root folder; the incoming folder is read
        // back from GetMenuFolder, so it must be set after SetMenuFolder.
        this.GetArguments().GetDocument().SetToolbarFolder(this.GetArguments().GetDocument().GetRootFolder().FindFolder(StringLookup.GetString(-1911978271)));

        this.GetArguments().GetDocument().SetMenuFolder(this.GetArguments().GetDocument().GetRootFolder().FindFolder(StringLookup.GetString(-1911978296)));

        this.GetArguments().GetDocument().SetOtherFolder(this.GetArguments().GetDocument().GetRootFolder().FindFolder(StringLookup.GetString(-1911978322)));

        this.GetArguments().GetDocument().SetIncomingFolder(this.GetArguments().GetDocument().GetMenuFolder());
    }

    private void LoadFolder(ParentNode parentFolder, JsonObject children, bool isRoot, bool addSpecialFolders, FolderFlags specialFolder)
    {
        // Checked once per folder, before that folder is created; folders already built stay in
        // the document when the import is cancelled.
        if (this.GetArguments().GetPorter() != null && this.GetArguments().GetPorter().IsCancellationPending())
        {
            throw new TaskCancelException();
        }

        Folder addedFolder = null;
        if (!isRoot)
        {
            addedFolder = this.AddFolder(parentFolder, children);
        }
        else
        {
            // With isRoot true, the given parent itself is used and no new folder is created; the
            // cast requires that parent to be a Folder.
            addedFolder = (Folder)parentFolder;
        }

        // Special top-level folders end up unselected, unchecked and collapsed; nested folders,
        // loaded with addSpecialFolders false, end up selected, checked and expanded.
        addedFolder.SetIsSelected(!addSpecialFolders);
        addedFolder.SetIsChecked(!addSpecialFolders);
        addedFolder.SetIsExpanded(!addSpecialFolders);

        // specialFolder is tested flag by flag, so a value combining flags would register one
        // folder for several roles.
        if (Convert.ToBoolean(specialFolder & FolderFlags.ToolbarFolder))
        {
            this.GetArguments().GetDocument().SetToolbarFolder(addedFolder);
        }

        if (Convert.ToBoolean(specialFolder & FolderFlags.MenuFolder))
        {
            this.GetArguments().GetDocument().SetMenuFolder(addedFolder);
            // A menu folder is both the menu and the incoming folder.
            this.GetArguments().GetDocument().SetIncomingFolder(addedFolder);
        }

        if (Convert.ToBoolean(specialFolder & FolderFlags.OtherFolder))
        {
            this.GetArguments().GetDocument().SetOtherFolder(addedFolder);
        }

        if (children.ContainsKey(StringLookup.GetString(-1911948999)))
        {
            // The child list is cast directly. A value of another type throws here; the caller's
            // catch absorbs this for nested folders, but it passes out of OnOverwrite for the
            // three top-level ones.
            foreach (object child in (ObjectList)children[StringLookup.GetString(-1911948999)])
            {
                JsonObject Child = child as JsonObject;
                if (Child != null)
                {
                    // Children that are not objects, lack a type string or have an unrecognized
                    // type are skipped silently; the type comparison is case-sensitive.
                    if (Child.ContainsKey(StringLookup.GetString(-1911978246)))
                    {
                        string childType = Child[StringLookup.GetString(-1911978246)] as string;
                        if (!string.IsNullOrEmpty(childType))
                        {
                            if (string.Compare(childType, StringLookup.GetString(-1911949005), false) == 0)
                            {
                                try
                                {
                                    // A failing bookmark is dropped without affecting its
                                    // siblings.
                                    this.AddBookmark(addedFolder, Child);
                                }
                                catch (Exception) { }
                            }
                            else if (string.Compare(childType, StringLookup.GetString(-1911948986), false) == 0)
                            {
                                try
                                {
                                    // Cancellation is rethrown so it unwinds every level of the
                                    // recursion, while any other failure drops only this
                                    // subfolder.
                                    this.LoadFolder(addedFolder, Child, false, false, FolderFlags.None);
                                }
                                catch (TaskCancelException) { throw; }
                                catch (Exception) { }
                            }
                        }
                    }
                }
            }
        }
    }

    private Folder AddFolder(ParentNode parentFolder, JsonObject children)
    {
        if (children == null)
        {
            throw new ArgumentNullException();
        }

        // The name value is stored through SetUrl and the folder name is left null; AddBookmark
        // reads this value back as the originating folder of each child.
        string name = children[StringLookup.GetString(-1911960980)] as string;
        string dateCreated = null;
        if (children.ContainsKey(StringLookup.GetString(-1911949016)))
        {
            dateCreated = children[StringLookup.GetString(-1911949016)] as string;
        }
        string dateModified = null;
        if (children.ContainsKey(StringLookup.GetString(-1911949031)))
        {
            dateModified = children[StringLookup.GetString(-1911949031)] as string;
        }

        Folder folder = new Folder();
        folder.SetName(null);
        folder.SetParent(parentFolder);
        folder.SetUrl(name);
        // A date is parsed only when present and not equal, ignoring case, to one fixed lookup
        // string. A non-numeric value throws from long.Parse before the folder is attached, so the
        // parent stays unchanged.
        if (!string.IsNullOrEmpty(dateCreated) && string.Compare(dateCreated, StringLookup.GetString(-1911962372), true) != 0) {
            folder.SetCreated(new DateTime?(this.ConvertTickDate(dateCreated)));
        }
        if (!string.IsNullOrEmpty(dateModified) && string.Compare(dateModified, StringLookup.GetString(-1911962372), true) != 0)
        {
            folder.SetModified(new DateTime?(this.ConvertTickDate(dateModified)));
        }

        // Add to parent folder.
        parentFolder.GetChildren().Add(folder);

        return folder;
    }

    private Bookmark AddBookmark(ParentNode parentFolder, JsonObject children)
    {
        if (children == null)
        {
            throw new ArgumentNullException();
        }

        string name = children[StringLookup.GetString(-1911960980)] as string;
        string url2 = children[StringLookup.GetString(-1911949005)] as string;
        string dateCreated = null;
        if (children.ContainsKey(StringLookup.GetString(-1911949016)))
        {
            dateCreated = children[StringLookup.GetString(-1911949016)] as string;
        }
        string dateModified = null;
        if (children.ContainsKey(StringLookup.GetString(-1911949031)))
        {
            dateModified = children[StringLookup.GetString(-1911949031)] as string;
        }

        Bookmark bookmark = new Bookmark();
        bookmark.SetName(null);
        bookmark.SetParent(parentFolder);
        // The originating folder is the parent's Url value, which AddFolder fills from the
        // folder's name entry.
        if (parentFolder != null && parentFolder is Folder)
        {
            bookmark.SetOriginatingFolder(((Folder)parentFolder).GetUrl());
        }
        bookmark.SetUrl(name);
        if (!string.IsNullOrEmpty(dateCreated) && string.Compare(dateCreated, StringLookup.GetString(-1911962372), true) != 0)
        {
            bookmark.SetCreated(new DateTime?(this.ConvertTickDate(dateCreated)));
        }
        if (!string.IsNullOrEmpty(dateModified) && string.Compare(dateModified, StringLookup.GetString(-1911962372), true) != 0)
        {
            bookmark.SetModified(new DateTime?(this.ConvertTickDate(dateModified)));
        }
        Uri nodeUri;
        // The link text becomes the address only if it parses as an absolute URI; otherwise the
        // bookmark is kept without an address.
        if (!string.IsNullOrEmpty(url2) && Uri.TryCreate(url2, UriKind.Absolute, out nodeUri))
        {
            bookmark.SetAddress(nodeUri);
        }

        // Add to parent folder.
        parentFolder.GetChildren().Add(bookmark);

        return bookmark;
    }

    private DateTime ConvertTickDate(string ticks)
    {
        // long.Parse throws FormatException or OverflowException on text that is not a whole
        // number fitting in 64 bits.
        return this.ConvertTickDate(long.Parse(ticks));
    }

    /// <summary>
    /// Converts a tick date, counted in microseconds since 1601, to a DateTime.
    /// </summary>
    private DateTime ConvertTickDate(long ticks)
    {
        DateTime date1 = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc); // the date you want to start with.
        // 11644473600000000 is the count of microseconds between the 1601 and 1970 epochs, so
        // subtracting it rebases the value to the Unix epoch; the integer division then drops the
        // fractional second. Example: 11644473601500000 gives 1, which is one second after the
        // 1970 start.
        long l1 = (ticks - 11644473600000000L) / 1000000L;
        DateTime date2 = date1.AddSeconds(l1);
        return date2;
    }

    /// <summary>
    /// The only member; its name is the key of the single progress entry added in OnPrepare.
    /// </summary>
    protected enum JsonImportMode
    {
        Import = 0
    }
}
