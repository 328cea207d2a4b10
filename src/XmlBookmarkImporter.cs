/*
 * Imports an XML bookmark file, in text or binary form, into the task's document. OnOverwrite
 * loads the file into an XmlDocument with an EmbeddedResourceResolver and hands the selected root
 * node to LoadFolder. LoadFolder walks key nodes, each paired by FindValueNode with the value node
 * that follows it. AddBookmark and AddFolder build the items, and top-level folders whose id
 * matches one of two names become the toolbar and menu folders. OnCreate instead looks those two
 * folders up by name, makes the root the other folder, and makes the menu folder the incoming one.
 */
using System;
using System.Text;
using System.Xml;
using PrileDex.Transmute.Bookmarks.Processing;
using PrileDex.Transmute.Bookmarks.Structure;

internal sealed class XmlBookmarkImporter : BookmarkFileTask
{
    public XmlBookmarkImporter()
    {
    }

    protected override void OnPrepare()
    {
        this.GetProgressTracker().GetEntries().Clear();
        // Replaces all progress entries with one entry of weight 100, keyed by the mode name.
        this.GetProgressTracker().GetEntries().Add(XmlImportMode.Import.ToString(), new ProgressTracker(100f));
    }

    public override void ResetState()
    {
        base.ResetState();
    }

    protected override void OnOverwrite()
    {
        XmlDocument document = new XmlDocument();
        document.XmlResolver = new EmbeddedResourceResolver(StringLookup.GetString(-1911972036), StringLookup.GetString(-1911972623));
        // Binary files get an XML declaration and a document type node first, and then
        // BinaryXmlReader fills in the rest; text files are loaded directly.
        if (BinaryXmlReader.IsBinaryXmlFile(this.GetArguments().GetPlace().Path))
        {
            XmlDeclaration xmlDecl = document.CreateXmlDeclaration(StringLookup.GetString(-1911960306), StringLookup.GetString(-1911974135), null);
            document.AppendChild(xmlDecl);
            XmlDocumentType docType = document.CreateDocumentType(StringLookup.GetString(-1911975793), StringLookup.GetString(-1911972420), StringLookup.GetString(-1911972036), null);
            document.AppendChild(docType);
            BinaryXmlReader reader = new BinaryXmlReader();
            reader.LoadAsXml(this.GetArguments().GetPlace().Path, document);
        }
        else
        {
            document.Load(this.GetArguments().GetPlace().Path);
        }
        XmlNode root = document.SelectSingleNode(StringLookup.GetString(-1911973134));
        // Starts at the document's root folder with both loadSubfolders and addSpecialFolders
        // true, so top-level items land directly in that root.
        this.LoadFolder(this.GetArguments().GetDocument().GetRootFolder(), root, true, true);
    }

    protected override void OnCreate()
    {
        // Both named folders are looked up and set to unselected, unchecked and collapsed, the
        // same state LoadFolder gives them.
        this.GetArguments().GetDocument().SetToolbarFolder(this.GetArguments().GetDocument().GetRootFolder().FindFolder(StringLookup.GetString(-1911972498)));
        this.GetArguments().GetDocument().GetToolbarFolder().SetIsSelected(false);
        this.GetArguments().GetDocument().GetToolbarFolder().SetIsChecked(false);
        this.GetArguments().GetDocument().GetToolbarFolder().SetIsExpanded(false);

        this.GetArguments().GetDocument().SetMenuFolder(this.GetArguments().GetDocument().GetRootFolder().FindFolder(StringLookup.GetString(-1911972515)));
        this.GetArguments().GetDocument().GetMenuFolder().SetIsSelected(false);
        this.GetArguments().GetDocument().GetMenuFolder().SetIsChecked(false);
        this.GetArguments().GetDocument().GetMenuFolder().SetIsExpanded(false);

        // The other folder is the root itself, not a named child.
        this.GetArguments().GetDocument().SetOtherFolder(this.GetArguments().GetDocument().GetRootFolder());
        // This must follow SetMenuFolder, since its argument is read from GetMenuFolder().
        this.GetArguments().GetDocument().SetIncomingFolder(this.GetArguments().GetDocument().GetMenuFolder());
    }

    private void LoadFolder(ParentNode parentFolder, XmlNode parentNode, bool loadSubfolders, bool addSpecialFolders)
    {
        // Checked once per folder level, before its children are read.
        if (this.GetArguments().GetPorter() != null && this.GetArguments().GetPorter().IsCancellationPending())
        {
            throw new TaskCancelException();
        }

        // The children are the value node paired with a fixed key; when there is none, nothing is
        // added.
        XmlNode childrenNode = this.FindValueNode(parentNode, StringLookup.GetString(-1911948800), StringLookup.GetString(-1911975828));
        if (childrenNode != null)
        {
            foreach (XmlNode child in childrenNode.ChildNodes)
            {
                // The type value is compared case-sensitively; children whose type matches neither
                // the bookmark nor the folder text are skipped.
                XmlNode keyTypeNode = this.FindValueNode(child, StringLookup.GetString(-1911972829), StringLookup.GetString(-1911975848), false);
                if (string.Compare(keyTypeNode.InnerText, StringLookup.GetString(-1911972729), false) == 0)
                {
                    try
                    {
                        // A failing bookmark is dropped without affecting its siblings.
                        this.AddBookmark(parentFolder, child);
                    }
                    catch (Exception) { }
                }
                else if (string.Compare(keyTypeNode.InnerText, StringLookup.GetString(-1911972843), false) == 0)
                {
                    try
                    {
                        Folder addedFolder = this.AddFolder(parentFolder, child);
                        // Only calls with addSpecialFolders true, which is the top level, match
                        // special folders; the folder's id value is compared ignoring case.
                        if (addSpecialFolders && string.Compare(addedFolder.GetUrl(), StringLookup.GetString(-1911972498), true) == 0)
                        {
                            this.GetArguments().GetDocument().SetToolbarFolder(addedFolder);
                            addedFolder.SetIsSelected(false);
                            addedFolder.SetIsChecked(false);
                            addedFolder.SetIsExpanded(false);
                        }
                        if (addSpecialFolders && string.Compare(addedFolder.GetUrl(), StringLookup.GetString(-1911972515), true) == 0)
                        {
                            this.GetArguments().GetDocument().SetMenuFolder(addedFolder);
                            addedFolder.SetIsSelected(false);
                            addedFolder.SetIsChecked(false);
                            addedFolder.SetIsExpanded(false);
                            // The incoming folder is fed from GetMenuFolder() only after SetMenuFolder,
                            // in the same order as in OnCreate.
                            this.GetArguments().GetDocument().SetIncomingFolder(this.GetArguments().GetDocument().GetMenuFolder());
                        }
                        // The recursion always passes loadSubfolders true and addSpecialFolders
                        // false, so the whole tree is loaded but special folders are recognized
                        // only at the top.
                        if (loadSubfolders)
                        {
                            this.LoadFolder(addedFolder, child, true, false);
                        }
                    }
                    catch (TaskCancelException)
                    {
                        // Cancellation unwinds every level. Any other error drops only this
                        // folder's remaining work; the folder was already attached by AddFolder
                        // and keeps the children loaded so far.
                        throw;
                    }
                    catch (Exception) { }
                }
            }
        }
    }

    private Bookmark AddBookmark(ParentNode parentFolder, XmlNode node)
    {
        Bookmark bookmark = new Bookmark();

        // Address, name and Url all come from a dictionary nested under one key; if it is missing,
        // the bookmark is still added with none of them set.
        XmlNode uriDictionaryNode = this.FindValueNode(node, StringLookup.GetString(-1911972763), StringLookup.GetString(-1911975813));
        if (uriDictionaryNode != null)
        {
            // An empty key text makes FindValueNode use its fixed default path instead of a key
            // lookup.
            XmlNode uriNode = this.FindValueNode(uriDictionaryNode, string.Empty, StringLookup.GetString(-1911975848));
            if (uriNode != null)
            {
                string uriText = uriNode.InnerText;
                Uri nodeUri;
                if (!string.IsNullOrEmpty(uriText) && Uri.TryCreate(uriText, UriKind.Absolute, out nodeUri))
                {
                    bookmark.SetAddress(nodeUri);
                }
            }

            XmlNode titleNode = this.FindValueNode(uriDictionaryNode, StringLookup.GetString(-1911972775), StringLookup.GetString(-1911975848));
            if (titleNode != null)
            {
                bookmark.SetName(titleNode.InnerText);
            }

            XmlNode idNode = this.FindValueNode(uriDictionaryNode, StringLookup.GetString(-1911979744), StringLookup.GetString(-1911975848));
            if (idNode != null)
            {
                // The id value becomes the bookmark's Url, not its address.
                bookmark.SetUrl(idNode.InnerText);
            }
        }

        bookmark.SetParent(parentFolder);
        if (parentFolder != null && parentFolder is Folder)
        {
            // Records the parent's Url, the id that AddFolder read, as the originating folder.
            bookmark.SetOriginatingFolder(((Folder)parentFolder).GetUrl());
        }

        // Add to parent folder.
        parentFolder.GetChildren().Add(bookmark);

        return bookmark;
    }

    private Folder AddFolder(ParentNode parentFolder, XmlNode node)
    {
        Folder folder = new Folder();

        XmlNode titleNode = this.FindValueNode(node, StringLookup.GetString(-1911972775), StringLookup.GetString(-1911975848));
        if (titleNode != null)
        {
            folder.SetName(titleNode.InnerText);
        }

        // Name comes from the title value and Url from the id value; missing nodes leave the field
        // unset, and the folder is attached either way.
        XmlNode idNode = this.FindValueNode(node, StringLookup.GetString(-1911948434), StringLookup.GetString(-1911975848));
        if (idNode != null)
        {
            folder.SetUrl(idNode.InnerText);
        }

        folder.SetParent(parentFolder);

        // Add to parent folder.
        parentFolder.GetChildren().Add(folder);

        return folder;
    }

    private XmlNode FindValueNode(XmlNode node, string subNodeKeyText, string subNodeName)
    {
        return this.FindValueNode(node, subNodeKeyText, subNodeName, false);
    }

    /// <summary>
    /// Selects a key node by an XPath built from subNodeKeyText, or by a fixed path when that text
    /// is null or empty, and takes the node right after it as the value. Returns null when no key
    /// node matches or the key has no next sibling.
    /// </summary>
    private XmlNode FindValueNode(XmlNode node, string subNodeKeyText, string subNodeName, bool ignoreCase)
    {
        string subNodeKeyPathText = null;
        if (string.IsNullOrEmpty(subNodeKeyText))
        {
            subNodeKeyPathText = StringLookup.GetString(-1911973149);
        }
        else
        {
            subNodeKeyPathText = string.Format(StringLookup.GetString(-1911972589), subNodeKeyText);
        }
        XmlNode keyNode = node.SelectSingleNode(subNodeKeyPathText);
        if (keyNode != null)
        {
            // Values are found by position, not by a parent-child relation: the key node's next
            // sibling.
            XmlNode typeNode = keyNode.NextSibling;
            if (typeNode != null && (subNodeName != null || string.Compare(typeNode.Name, subNodeName, ignoreCase) == 0))
            {
                return typeNode;
            }
        }

        return null;
    }

    /// <summary>
    /// The only member; its name keys the single progress entry added in OnPrepare.
    /// </summary>
    protected enum XmlImportMode
    {
        Import = 0
    }
}
