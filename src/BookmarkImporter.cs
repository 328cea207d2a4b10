using System;
using System.IO;
using PrileDex.Transmute.Bookmarks.Processing;
using PrileDex.Transmute.Bookmarks.Structure;

/// <summary>
/// Reads the JSON tree BookmarkExporter3 writes: a root node whose children are the menu, toolbar,
/// tag and unfiled group nodes. Each group but the tag group becomes a folder under the root.
/// </summary>
internal sealed class BookmarkImporter : BookmarkFileTask
{
    protected override void OnPrepare()
    {
        this.GetProgressTracker().GetEntries().Clear();
        this.GetProgressTracker().GetEntries().Add(ProgressKey.Import.ToString(), new ProgressTracker(100f));
    }

    protected override void OnOverwrite()
    {
        JsonObject root;
        using (StreamReader reader = File.OpenText(this.GetArguments().GetPlace().Path))
        using (JsonReader jsonReader = new JsonReader(reader))
        {
            root = new JsonDeserializer().Deserialize(jsonReader) as JsonObject;
        }
        if (root == null || !(root[StringLookup.GetString(-1911948999)] is ObjectList))
        {
            throw new Exception(Localizer.Translate(StringLookup.GetString(-1911948899)));
        }

        // Groups are told apart by their root-name value; the tag group only repeats bookmarks.
        foreach (object child in (ObjectList)root[StringLookup.GetString(-1911948999)])
        {
            JsonObject group = child as JsonObject;
            string rootName = group != null && group.ContainsKey(StringLookup.GetString(-1911976240)) ? group[StringLookup.GetString(-1911976240)] as string : null;
            if (rootName == StringLookup.GetString(-1911976392))
                continue;
            Folder folder = this.LoadFolder(this.GetArguments().GetDocument().GetRootFolder(), group);
            if (rootName == StringLookup.GetString(-1911976294))
            {
                this.GetArguments().GetDocument().SetMenuFolder(folder);
                this.GetArguments().GetDocument().SetIncomingFolder(folder);
            }
            else if (rootName == StringLookup.GetString(-1911976356))
                this.GetArguments().GetDocument().SetToolbarFolder(folder);
            else if (rootName == StringLookup.GetString(-1911976442))
                this.GetArguments().GetDocument().SetOtherFolder(folder);
        }
    }

    protected override void OnCreate()
    {
        this.GetArguments().GetDocument().SetMenuFolder(this.GetArguments().GetDocument().GetRootFolder().FindFolder(StringLookup.GetString(-1911976244)));
        this.GetArguments().GetDocument().SetToolbarFolder(this.GetArguments().GetDocument().GetRootFolder().FindFolder(StringLookup.GetString(-1911976324)));
        this.GetArguments().GetDocument().SetOtherFolder(this.GetArguments().GetDocument().GetRootFolder().FindFolder(StringLookup.GetString(-1911976407)));
        this.GetArguments().GetDocument().SetIncomingFolder(this.GetArguments().GetDocument().GetMenuFolder());
    }

    /// <summary>
    /// Adds a folder for node and reads its children; a child that fails to read is skipped.
    /// </summary>
    private Folder LoadFolder(ParentNode parent, JsonObject node)
    {
        if (this.GetArguments().GetPorter() != null && this.GetArguments().GetPorter().IsCancellationPending())
        {
            throw new TaskCancelException();
        }

        Folder folder = new Folder();
        this.ReadNode(folder, parent, node);
        foreach (object child in (ObjectList)node[StringLookup.GetString(-1911948999)])
        {
            try
            {
                JsonObject childNode = (JsonObject)child;
                string type = childNode[StringLookup.GetString(-1911978246)] as string;
                if (type == StringLookup.GetString(-1911976205))
                {
                    this.LoadFolder(folder, childNode);
                }
                else if (type == StringLookup.GetString(-1911976060))
                {
                    Bookmark bookmark = new Bookmark();
                    this.ReadNode(bookmark, folder, childNode);
                    bookmark.SetOriginatingFolder(folder.GetUrl());
                    Uri address;
                    if (Uri.TryCreate(childNode[StringLookup.GetString(-1911976065)] as string, UriKind.Absolute, out address))
                    {
                        bookmark.SetAddress(address);
                    }
                }
            }
            catch (TaskCancelException)
            {
                throw;
            }
            catch (Exception)
            {
            }
        }
        return folder;
    }

    /// <summary>
    /// Title goes to Url, the id to Name; dates are microseconds since 1970, description is the
    /// value of the first annotation.
    /// </summary>
    private void ReadNode(Node item, ParentNode parent, JsonObject node)
    {
        item.SetUrl(node[StringLookup.GetString(-1911979744)] as string);
        item.SetName(node[StringLookup.GetString(-1911949043)] as string);
        item.SetCreated(this.ReadDate(node, StringLookup.GetString(-1911979732)));
        item.SetModified(this.ReadDate(node, StringLookup.GetString(-1911979748)));
        if (node.ContainsKey(StringLookup.GetString(-1911976040)))
        {
            string description = ((JsonObject)((ObjectList)node[StringLookup.GetString(-1911976040)])[0])[StringLookup.GetString(-1911961015)] as string;
            if (item is Folder)
                ((Folder)item).SetDescription(description);
            else
                ((Bookmark)item).SetDescription(description);
        }
        item.SetParent(parent);
        parent.GetChildren().Add(item);
    }

    private DateTime? ReadDate(JsonObject node, string key)
    {
        long microseconds;
        if (!node.ContainsKey(key) || !long.TryParse(node[key] as string, out microseconds))
            return null;
        return new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc).AddTicks(microseconds * 10L);
    }

    private enum ProgressKey
    {
        Import = 0
    }
}
