/*
 * Exports a bookmark tree to an XML file through the BackupWorker hooks. ReportStarting clears the
 * counters and used IDs, OnBeforeRun sets up a single Export progress entry, and
 * AfterConnectionCheck builds a new XmlDocument and writes the tree into it depth-first.
 * AfterBackupCheck then saves that document to the place's path. Folder and bookmark elements draw
 * on one shared ID sequence, and only bookmarks move the progress bar.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Xml;
using PrileDex.Transmute.Bookmarks.Porting;
using PrileDex.Transmute.Bookmarks.Processing;
using PrileDex.Transmute.Bookmarks.Structure;

internal class BookmarkXmlExporter : BackupWorker
{
	#region Fields

	/// <summary>
	/// Denominator for progress, taken from CountOfType for Bookmark in AfterConnectionCheck; when
	/// it is zero, progress is never updated.
	/// </summary>
	int totalCount;
	int exported;
	XmlDocument document;
	/// <summary>
	/// Used as a set of IDs already handed out; the values are always null.
	/// </summary>
	Dictionary<string, object> ids = new Dictionary<string,object>();

	#endregion

	#region Constructor

	public BookmarkXmlExporter()
	{
	}

	#endregion

	#region Protected Methods

	/// <summary>
	/// Clearing the IDs here makes each run number its elements from 0 again.
	/// </summary>
	protected override void ReportStarting()
	{
		base.ReportStarting();
		this.totalCount = 0;
		this.exported = 0;
		this.ids = new Dictionary<string, object>();
	}

	protected override void OnBeforeRun()
	{
		GetProgressTracker().GetEntries().Clear();
		// The key is ProgressKind.Export.ToString(), the same key WriteBookmarkNode uses to find
		// this entry.
		GetProgressTracker().GetEntries().Add(
			ProgressKind.Export.ToString(),
			new ProgressTracker(100f));
	}

	protected int GetTotalCount()
	{
		return this.totalCount;
	}

	protected void SetTotalCount(int value)
	{
		this.totalCount = value;
	}

	protected int GetProcessedCount()
	{
		return this.exported;
	}

	protected void SetProcessedCount(int value)
	{
		this.exported = value;
	}

	protected XmlDocument GetDocument()
	{
		return this.document;
	}

	protected void SetDocument(XmlDocument value)
	{
		this.document = value;
	}

	protected Dictionary<string, object> GetUsedNames()
	{
		return this.ids;
	}

	protected void SetUsedNames(Dictionary<string, object> value)
	{
		this.ids = value;
	}

	protected override void AfterConnectionCheck()
	{
		this.SetTotalCount(GetJob().GetDocument().GetChildren().CountOfType(typeof(Bookmark)));

		this.SetDocument(new XmlDocument());
		this.GetDocument().XmlResolver = new EmbeddedResourceResolver(
			StringLookup.GetString(-1911973298),
			StringLookup.GetString(-1911973369));

		this.WriteXmlHeader(GetDocument());

		// The lookup key matches the root element name created in WriteXmlHeader, so this selects
		// that root element.
		XmlNode folder = GetDocument().SelectSingleNode(StringLookup.GetString(-1911974667));
		if (GetJob().GetDocument().GetRootFolder() != null)
			WriteFolderNode(GetJob().GetDocument().GetRootFolder(), folder, true);
	}

	protected override void AfterBackupCheck()
	{
		// Uses the document built in AfterConnectionCheck; it is null until that method has run.
		GetDocument().Save(GetJob().GetPlace().Path);
	}

	private void WriteFolderNode(Folder folder, XmlNode parent, bool root)
	{
		// Cancellation is checked once on entry and again before each child, and surfaces as
		// TaskCancelException.
		if (GetJob().GetPorter() != null && GetJob().GetPorter().IsCancellationPending())
			throw new TaskCancelException();

		XmlNode _folder = parent;
		if (!root)
			_folder = WriteTitledNode(folder, parent);
		foreach (IBookmarkItem node in folder.GetChildren())
		{
			if (GetJob().GetPorter() != null && GetJob().GetPorter().IsCancellationPending())
				throw new TaskCancelException();

			try
			{
				if (node is Folder) // Process folders
				{
					// Folders marked Delete or Detach are skipped together with their whole
					// subtree.
					if (node.GetAction() != ModificationAction.Delete
						&& node.GetAction() != ModificationAction.Detach)
					{
						WriteFolderNode((Folder)node, _folder, false);
					}
				}
			}
			catch (TaskCancelException)
			{
				// Only cancellation escapes; any other failure in a subfolder is swallowed, and
				// the loop moves on to the next sibling.
				throw;
			}
			catch (Exception)
			{
			}

			try
			{
				if (node is Bookmark) // Process bookmarks
				{
					if (node.GetAction() != ModificationAction.Delete
						&& node.GetAction() != ModificationAction.Detach)
					{
						WriteBookmarkNode((Bookmark)node, _folder);
					}
				}
			}
			catch (Exception)
			{
			}
		}
	}

	private void WriteBookmarkNode(Bookmark bookmark, XmlNode parent)
	{
		// The text from GetUrl goes into the title element, and the address goes into the URI
		// attribute.
		string title = bookmark.GetUrl();
		string uri = bookmark.GetAddress().AbsoluteUri;
		string id = GetID();
		XmlElement el = parent.OwnerDocument.CreateElement(StringLookup.GetString(-1911974676));
		if (!string.IsNullOrEmpty(id))
		{
			XmlAttribute attrId = parent.OwnerDocument.CreateAttribute(StringLookup.GetString(-1911949043));
			attrId.Value = id;
			el.Attributes.Append(attrId);
		}

		if (bookmark.GetCreated() != null)
		{
			XmlAttribute attrAdd = parent.OwnerDocument.CreateAttribute(StringLookup.GetString(-1911972924));
			// Creation time is written in UTC, in the format from the lookup string.
			attrAdd.Value = bookmark.GetCreated().Value.ToUniversalTime().ToString(StringLookup.GetString(-1911972944));
			el.Attributes.Append(attrAdd);
		}

		XmlAttribute attrUri = parent.OwnerDocument.CreateAttribute(StringLookup.GetString(-1911972936));
		attrUri.Value = uri;
		el.Attributes.Append(attrUri);

		XmlElement title_el = parent.OwnerDocument.CreateElement(StringLookup.GetString(-1911979744));
		title_el.InnerText = title;
		el.AppendChild(title_el);

		if (bookmark.GetDescription() != null)
		{
			XmlElement comment = parent.OwnerDocument.CreateElement(StringLookup.GetString(-1911972953));
			comment.InnerText = bookmark.GetDescription();
			el.AppendChild(comment);
		}

		parent.AppendChild(el);

		{
			int count = GetProcessedCount();
			SetProcessedCount(count + 1);
			// For example, with 3 of 8 bookmarks written, 3 * 100f / 8 = 37.5 is truncated to 37.
			if (GetTotalCount() > 0)
			{
				GetProgressTracker()[ProgressKind.Export.ToString()].SetCurrentValue(
					(int)(GetProcessedCount() * 100f / GetTotalCount()));
				UpdateProgress();
			}
		}
	}

	/// <summary>
	/// Like WriteBookmarkNode, but with no URI and no progress step; it returns the new element so
	/// the folder's children nest inside it.
	/// </summary>
	private XmlNode WriteTitledNode(Folder folder, XmlNode parent)
	{
		string title = folder.GetUrl();
		string id = GetID();
		XmlElement el = parent.OwnerDocument.CreateElement(StringLookup.GetString(-1911948986));
		if (!string.IsNullOrEmpty(id))
		{
			XmlAttribute attrId = parent.OwnerDocument.CreateAttribute(StringLookup.GetString(-1911949043));
			attrId.Value = id;
			el.Attributes.Append(attrId);
		}

		if (folder.GetCreated() != null)
		{
			XmlAttribute attrAdd = parent.OwnerDocument.CreateAttribute(StringLookup.GetString(-1911972924));
			attrAdd.Value = folder.GetCreated().Value.ToUniversalTime().ToString(StringLookup.GetString(-1911972944));
			el.Attributes.Append(attrAdd);
		}

		XmlElement title_el = parent.OwnerDocument.CreateElement(StringLookup.GetString(-1911979744));
		title_el.InnerText = title;
		el.AppendChild(title_el);

		if (folder.GetDescription() != null)
		{
			XmlElement comment = parent.OwnerDocument.CreateElement(StringLookup.GetString(-1911972953));
			comment.InnerText = folder.GetDescription();
			el.AppendChild(comment);
		}

		parent.AppendChild(el);
		return el;
	}

	/// <summary>
	/// Scans upward from 0 for the first unused number. Since IDs are only added during a run, the
	/// calls yield 0, 1, 2 and so on in document order, and each call rescans from 0.
	/// </summary>
	private string GetID()
	{
		int id = 0;
		while (GetUsedNames().ContainsKey(id.ToString(StringLookup.GetString(-1911963266))))
			++id;
		GetUsedNames().Add(id.ToString(StringLookup.GetString(-1911963266)), null);
		return id.ToString(StringLookup.GetString(-1911963266));
	}

	protected virtual void WriteXmlHeader(XmlDocument document)
	{
		XmlDeclaration __declaration = document.CreateXmlDeclaration(
			StringLookup.GetString(-1911960306),
			StringLookup.GetString(-1911974135),
			null);
		document.AppendChild(__declaration);
		// The document type's name is the same lookup key as the root element's name, and its
		// system id shares a key with the resolver set up in AfterConnectionCheck.
		XmlDocumentType __doc = document.CreateDocumentType(
			StringLookup.GetString(-1911974667),
			StringLookup.GetString(-1911973016),
			StringLookup.GetString(-1911973298),
			null);
		document.AppendChild(__doc);
		XmlElement root = document.CreateElement(StringLookup.GetString(-1911974667));
		XmlAttribute attrEncoding = document.CreateAttribute(StringLookup.GetString(-1911948917));
		attrEncoding.Value = StringLookup.GetString(-1911960306);
		root.Attributes.Append(attrEncoding);
		document.AppendChild(root);
	}

	/// <summary>
	/// Each name, as a string, keys an entry in the progress tracker.
	/// </summary>
	protected enum ProgressKind
	{
		Export = 0
	}

	#endregion
}
