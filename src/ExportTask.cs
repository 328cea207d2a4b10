/*
 * Builds an XML bookmark file from the job's document in two passes, driven by the base worker's
 * hooks. AfterConnectionCheck creates an XmlDocument, lays down a fixed skeleton that holds
 * toolbar and menu folder nodes, then writes the document's toolbar, menu and root folders into
 * it. AfterBackupCheck serializes that document, rewrites the text with a regular expression and
 * writes it to the job's path. Every folder and bookmark element is placed through
 * GetOrCreateValue, which pairs a key element with the value element that follows it. The
 * counters, the XML document and the set of issued IDs live in fields that ReportStarting resets
 * for each run.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using System.Xml;
using PrileDex.Transmute.Bookmarks.Porting;
using PrileDex.Transmute.Bookmarks.Processing;
using PrileDex.Transmute.Bookmarks.Structure;

/// <summary>
/// Exports the bookmark document to an XML bookmark file.
/// </summary>
internal sealed class ExportTask : BackupWorker
{
	#region "Fields - Private - Mutable"

	/// <summary>
	/// Number of bookmarks, taken before writing starts. It is the divisor for progress and stays
	/// zero when the document has none.
	/// </summary>
	private int m_totalCount;
	private int m_processedCount;
	/// <summary>
	/// Built in AfterConnectionCheck and read in AfterBackupCheck, so the first must run before the
	/// second or this is still null.
	/// </summary>
	private XmlDocument m_document;
	/// <summary>
	/// Used as a set of every GUID issued in the current run, with all values null. ReportStarting
	/// replaces it for each run.
	/// </summary>
	private Dictionary<Guid, object> m_usedIds = new Dictionary<Guid, object>();

	#endregion

	#region "Constructors"

	/// <summary>
	/// Creates a new class instance.
	/// </summary>
	public ExportTask()
	{
		// intentionally left blank
	}

	#endregion

	#region "Methods - Protected Instance - Initializations"

	/// <summary>
	/// Clears the counters and the ID set so that a reused task starts each run with nothing
	/// carried over from the previous export.
	/// </summary>
	protected override void ReportStarting()
	{
		base.ReportStarting();
		m_totalCount = 0;
		m_processedCount = 0;
		m_usedIds = new Dictionary<Guid, object>();
	}

	/// <summary>
	/// Replaces any existing progress entries with a single export entry on a scale of 100, which
	/// matches the percentage that WriteBookmark stores.
	/// </summary>
	protected override void OnBeforeRun()
	{
		this.GetProgressTracker().GetEntries().Clear();
		this.GetProgressTracker().GetEntries().Add(ExportProgressKey.Export.ToString(), new ProgressTracker(100.0f));
	}

	#endregion

	#region "Properties - Protected Instance - Mutable"

	protected int GetTotalCount()
	{
		return m_totalCount;
	}

	protected void SetTotalCount(int aValue)
	{
		m_totalCount = aValue;
	}

	protected int GetProcessedCount()
	{
		return m_processedCount;
	}

	protected void SetProcessedCount(int aValue)
	{
		m_processedCount = aValue;
	}

	protected XmlDocument GetDocument()
	{
		return m_document;
	}

	protected void SetDocument(XmlDocument aValue)
	{
		m_document = aValue;
	}

	protected Dictionary<Guid, object> GetUsedIds()
	{
		return m_usedIds;
	}

	protected void SetUsedIds(Dictionary<Guid, object> aValue)
	{
		m_usedIds = aValue;
	}

	#endregion

	#region "Methods - Protected Instance - Export"

	protected override void AfterConnectionCheck()
	{
		// Counted before any folder is written so that WriteBookmark can compute a percentage from
		// the first bookmark on.
		this.SetTotalCount(this.GetJob().GetDocument().GetChildren().CountOfType(typeof(Bookmark)));

		// build the target document
		this.SetDocument(new XmlDocument());
		// The lookup value passed here as the first argument is also the document type's system
		// identifier in BuildSkeleton.
		this.GetDocument().XmlResolver = new EmbeddedResourceResolver(StringLookup.GetString(-1911972036), StringLookup.GetString(-1911972623));

		XmlNode rootNode = null;
		XmlNode toolbarNode = null;
		XmlNode menuNode = null;
		// The three out nodes receive the root, toolbar and menu contents. The toolbar and menu
		// nodes are folder elements nested inside the root element's children container.
		this.BuildSkeleton(this.GetDocument(), out rootNode, out toolbarNode, out menuNode);

		// write the folders
		if (this.GetJob().GetDocument().GetToolbarFolder() != null)
		{
			// Top-level calls pass true, so each folder's children go straight into the skeleton
			// node with no new folder element. Each call also passes the flag that lets that
			// particular folder past the skip checks in WriteFolder.
			this.WriteFolder(this.GetJob().GetDocument().GetToolbarFolder(), toolbarNode, true, FolderFlags.ToolbarFolder);
		}
		if (this.GetJob().GetDocument().GetMenuFolder() != null)
		{
			this.WriteFolder(this.GetJob().GetDocument().GetMenuFolder(), menuNode, true, FolderFlags.MenuFolder);
		}
		if (this.GetJob().GetDocument().GetRootFolder() != null)
		{
			// If the root folder is the same object as the toolbar or menu folder, this call
			// returns at the matching check in WriteFolder, and its children appear only under the
			// earlier node.
			this.WriteFolder(this.GetJob().GetDocument().GetRootFolder(), rootNode, true, FolderFlags.RootFolder);
		}
	}

	protected override void AfterBackupCheck()
	{
		// The whole tree is serialized to one string first, and only then is the file written.
		this.SaveText(this.Serialize(this.GetDocument()));
	}

	#endregion

	#region "Methods - Private Instance - Output"

	private string Serialize(XmlDocument aDocument)
	{
		string xml = null;
		using (MemoryStream stream = new MemoryStream())
		{
			using (StreamWriter writer = new StreamWriter(stream, Encoding.UTF8))
			{
				aDocument.Save(writer);
				stream.Flush();
				// Rewinds the memory stream so that the reader starts at the beginning of what
				// Save wrote.
				stream.Position = 0L;
				using (StreamReader reader = new StreamReader(stream))
				{
					xml = reader.ReadToEnd();
				}
			}
		}

		// Multiline lets anchors in the lookup pattern match at every line. The replacement is
		// applied to the whole serialized text before it is saved.
		Regex cleanup = new Regex(StringLookup.GetString(-1911972676), RegexOptions.Multiline);
		return cleanup.Replace(xml, StringLookup.GetString(-1911972719));
	}

	private void SaveText(string aText)
	{
		// FileHelper opens the file at the job's place path, and the writer is disposed after the
		// single write.
		using (StreamWriter writer = FileHelper.CreateText(this.GetJob().GetPlace().Path))
		{
			writer.Write(aText);
		}
	}

	#endregion

	#region "Methods - Private Instance - Write"

	private void WriteFolder(Folder aFolder, XmlNode parentNode, bool isTopLevel, FolderFlags flags)
	{
		// this can take a while, so check for a user cancellation
		if (this.GetJob().GetPorter() != null && this.GetJob().GetPorter().IsCancellationPending())
		{
			// Cancellation is checked when the method is entered and again before each child, so a
			// large tree stops within one item. The exception passes through the per-item catches.
			throw new TaskCancelException();
		}

		// The document's toolbar and menu folders are written only by their own top-level call. If
		// recursion reaches them again with FolderFlags.None, they are skipped so their contents
		// are not written twice.
		if (object.ReferenceEquals(aFolder, this.GetJob().GetDocument().GetToolbarFolder()) && (flags & FolderFlags.ToolbarFolder) == 0)
		{
			return;
		}
		if (object.ReferenceEquals(aFolder, this.GetJob().GetDocument().GetMenuFolder()) && (flags & FolderFlags.MenuFolder) == 0)
		{
			return;
		}

		XmlNode targetNode = parentNode;
		// Top-level folders reuse the skeleton node. A nested folder gets its own element from
		// WriteFolderNode, and that element becomes the parent of the folder's children.
		if (!isTopLevel)
		{
			targetNode = this.WriteFolderNode(aFolder, parentNode);
		}

		foreach (IBookmarkItem item in aFolder.GetChildren())
		{
			if (this.GetJob().GetPorter() != null && this.GetJob().GetPorter().IsCancellationPending())
			{
				throw new TaskCancelException();
			}

			try
			{
				if (item is Folder)
				{
					// Items whose action is Delete or Detach are left out of the file, together
					// with everything below them.
					if (item.GetAction() != ModificationAction.Delete && item.GetAction() != ModificationAction.Detach)
					{
						this.WriteFolder((Folder)item, targetNode, false, FolderFlags.None);
					}
				}
			}
			catch (TaskCancelException)
			{
				// Cancellation must propagate. Any other error while writing a subfolder drops
				// that subfolder, and the loop moves on to the next item.
				throw;
			}
			catch (Exception)
			{
				// non-fatal
			}

			// Bookmarks have their own try block, so a bookmark that fails is skipped without
			// ending the folder.
			try
			{
				if (item is Bookmark)
				{
					if (item.GetAction() != ModificationAction.Delete && item.GetAction() != ModificationAction.Detach)
					{
						this.WriteBookmark((Bookmark)item, targetNode);
					}
				}
			}
			catch (Exception)
			{
				// non-fatal
			}
		}
	}

	/// <summary>
	/// Appends one bookmark element to the parent's children container. A details sub-node holds
	/// the address, an ID and the title. The element itself then gets the address, the item type
	/// and a second ID, and progress advances.
	/// </summary>
	private void WriteBookmark(Bookmark aBookmark, XmlNode parentNode)
	{
		// The title written out is the bookmark's GetUrl value. The address is the absolute URI
		// taken from GetAddress.
		string title = aBookmark.GetUrl();
		string itemType = StringLookup.GetString(-1911972729);
		string address = aBookmark.GetAddress().AbsoluteUri;
		string firstId = this.NewId().ToString(StringLookup.GetString(-1911972739)).ToUpperInvariant();
		// Two separate IDs are drawn, one for the details node and one for the bookmark element.
		// NewId keeps them different from each other and from every earlier ID in the run.
		string secondId = this.NewId().ToString(StringLookup.GetString(-1911972739)).ToUpperInvariant();

		// Finds or creates the parent's children container. Folder elements from WriteFolderNode
		// already have one, so sibling bookmarks collect in the same container.
		XmlNode childrenNode = this.GetOrCreateValue(parentNode, StringLookup.GetString(-1911948800), StringLookup.GetString(-1911975828));
		XmlElement bookmarkElement = parentNode.OwnerDocument.CreateElement(StringLookup.GetString(-1911975813));
		childrenNode.AppendChild(bookmarkElement);

		XmlNode detailsNode = this.GetOrCreateValue(bookmarkElement, StringLookup.GetString(-1911972763), StringLookup.GetString(-1911975813));
		// An empty key selects the empty-key lookup path, so the address value follows a key
		// element whose text is empty.
		this.GetOrCreateValue(detailsNode, string.Empty, StringLookup.GetString(-1911975848)).InnerText = address;
		this.GetOrCreateValue(detailsNode, StringLookup.GetString(-1911972775), StringLookup.GetString(-1911975848)).InnerText = firstId;
		this.GetOrCreateValue(detailsNode, StringLookup.GetString(-1911979744), StringLookup.GetString(-1911975848)).InnerText = title;

		this.GetOrCreateValue(bookmarkElement, StringLookup.GetString(-1911972813), StringLookup.GetString(-1911975848)).InnerText = address;
		this.GetOrCreateValue(bookmarkElement, StringLookup.GetString(-1911972829), StringLookup.GetString(-1911975848)).InnerText = itemType;
		this.GetOrCreateValue(bookmarkElement, StringLookup.GetString(-1911972775), StringLookup.GetString(-1911975848)).InnerText = secondId;

		// progress
		this.SetProcessedCount(this.GetProcessedCount() + 1);
		// The zero check avoids dividing by zero. Example: the 3rd of 8 bookmarks gives 3 * 100f /
		// 8 = 37.5, which the int cast stores as 37.
		if (this.GetTotalCount() > 0)
		{
			this.GetProgressTracker()[ExportProgressKey.Export.ToString()].SetCurrentValue((int)(this.GetProcessedCount() * 100f / this.GetTotalCount()));
			this.UpdateProgress();
		}
	}

	/// <summary>
	/// Creates a folder element in the parent's children container and fills in its title, type and
	/// ID. The returned element is the parent that later bookmarks and subfolders are appended
	/// under.
	/// </summary>
	private XmlNode WriteFolderNode(Folder aFolder, XmlNode parentNode)
	{
		string title = aFolder.GetUrl();
		string itemType = StringLookup.GetString(-1911972843);
		string id = this.NewId().ToString(StringLookup.GetString(-1911972739)).ToUpperInvariant();

		XmlNode childrenNode = this.GetOrCreateValue(parentNode, StringLookup.GetString(-1911948800), StringLookup.GetString(-1911975828));
		XmlElement folderElement = parentNode.OwnerDocument.CreateElement(StringLookup.GetString(-1911975813));
		childrenNode.AppendChild(folderElement);

		// Created up front so that an empty folder still has its children container and later
		// GetOrCreateValue calls find it instead of adding another.
		this.GetOrCreateValue(folderElement, StringLookup.GetString(-1911948800), StringLookup.GetString(-1911975828));
		this.GetOrCreateValue(folderElement, StringLookup.GetString(-1911948434), StringLookup.GetString(-1911975848)).InnerText = title;
		this.GetOrCreateValue(folderElement, StringLookup.GetString(-1911972829), StringLookup.GetString(-1911975848)).InnerText = itemType;
		this.GetOrCreateValue(folderElement, StringLookup.GetString(-1911972775), StringLookup.GetString(-1911975848)).InnerText = id;
		return folderElement;
	}

	/// <summary>
	/// Draws again while the GUID is already in the set, then records it, so no two IDs written in
	/// one run are equal.
	/// </summary>
	private Guid NewId()
	{
		Guid id = Guid.NewGuid();
		while (this.GetUsedIds().ContainsKey(id))
		{
			id = Guid.NewGuid();
		}
		this.GetUsedIds().Add(id, null);
		return id;
	}

	/// <summary>
	/// Adds the declaration and the document type, builds the root element and writes the toolbar
	/// and menu folder nodes into its children container. Only then does it wrap the root in the
	/// document element and append that element.
	/// </summary>
	private void BuildSkeleton(XmlDocument aDocument, out XmlNode rootNode, out XmlNode toolbarNode, out XmlNode menuNode)
	{
		XmlDeclaration declaration = aDocument.CreateXmlDeclaration(StringLookup.GetString(-1911960306), StringLookup.GetString(-1911974135), null);
		aDocument.AppendChild(declaration);
		XmlDocumentType documentType = aDocument.CreateDocumentType(StringLookup.GetString(-1911975793), StringLookup.GetString(-1911972420), StringLookup.GetString(-1911972036), null);
		aDocument.AppendChild(documentType);

		// root
		XmlElement rootElement = aDocument.CreateElement(StringLookup.GetString(-1911975813));
		this.GetOrCreateValue(rootElement, StringLookup.GetString(-1911948800), StringLookup.GetString(-1911975828));
		rootNode = rootElement;
		this.GetOrCreateValue(rootElement, StringLookup.GetString(-1911972478), StringLookup.GetString(-1911975848)).InnerText = StringLookup.GetString(-1911972506);
		this.GetOrCreateValue(rootElement, StringLookup.GetString(-1911972829), StringLookup.GetString(-1911975848)).InnerText = StringLookup.GetString(-1911972843);
		this.GetOrCreateValue(rootElement, StringLookup.GetString(-1911972775), StringLookup.GetString(-1911975848)).InnerText = this.NewId().ToString(StringLookup.GetString(-1911972739)).ToUpperInvariant();

		// toolbar
		Folder toolbarFolder = new Folder();
		// These Folder objects only give WriteFolderNode a title and never join the job's
		// document. The real toolbar and menu contents are written into the returned nodes later.
		toolbarFolder.SetUrl(StringLookup.GetString(-1911972498));
		toolbarNode = this.WriteFolderNode(toolbarFolder, rootNode);

		// menu
		Folder menuFolder = new Folder();
		menuFolder.SetUrl(StringLookup.GetString(-1911972515));
		menuNode = this.WriteFolderNode(menuFolder, rootNode);

		// document element
		XmlElement documentElement = aDocument.CreateElement(StringLookup.GetString(-1911975793));
		XmlAttribute versionAttr = aDocument.CreateAttribute(StringLookup.GetString(-1911948917));
		// The version attribute takes the same lookup value as the version in the XML declaration.
		versionAttr.Value = StringLookup.GetString(-1911960306);
		documentElement.Attributes.Append(versionAttr);
		// The root element is attached here, after its subtree is complete.
		documentElement.AppendChild(rootElement);
		aDocument.AppendChild(documentElement);
	}

	/// <summary>
	/// Case-sensitive form of the overload below.
	/// </summary>
	private XmlNode GetOrCreateValue(XmlNode aNode, string key, string valueElementName)
	{
		return this.GetOrCreateValue(aNode, key, valueElementName, false);
	}

	/// <summary>
	/// Returns the value element paired with key under aNode. It selects the key element by an
	/// XPath built from the key and, if one is found, takes the key's next sibling as the value. If
	/// no key element exists, it appends a key element holding the key as text and then an empty
	/// value element, in that order.
	/// </summary>
	private XmlNode GetOrCreateValue(XmlNode aNode, string key, string valueElementName, bool ignoreCase)
	{
		string path = null;
		if (string.IsNullOrEmpty(key))
		{
			path = StringLookup.GetString(-1911972559);
		}
		else
		{
			path = string.Format(StringLookup.GetString(-1911972589), key);
		}

		XmlNode keyNode = aNode.SelectSingleNode(path);
		XmlNode valueNode = null;
		if (keyNode == null)
		{
			keyNode = aNode.OwnerDocument.CreateElement(StringLookup.GetString(-1911975834));
			keyNode.InnerText = key;
			aNode.AppendChild(keyNode);
			valueNode = aNode.OwnerDocument.CreateElement(valueElementName);
			aNode.AppendChild(valueNode);
		}
		else
		{
			valueNode = keyNode.NextSibling;
			// && binds tighter than ||. A new value element is made when the key has no next
			// sibling, or when a name is given and the sibling's name differs under a
			// culture-aware comparison that follows ignoreCase.
			if (valueNode == null || valueElementName != null && string.Compare(valueNode.Name, valueElementName, ignoreCase) != 0)
			{
				valueNode = aNode.OwnerDocument.CreateElement(valueElementName);
				// In this case the new value element goes at the end of aNode, not directly after
				// the key element.
				aNode.AppendChild(valueNode);
			}
		}
		return valueNode;
	}

	#endregion

	#region "Nested Types"

	/// <summary>
	/// Its ToString name is the dictionary key of the single export progress entry.
	/// </summary>
	protected enum ExportProgressKey
	{
		/// <summary>
		/// Designates the file export step.
		/// </summary>
		Export
	}

	#endregion
}
