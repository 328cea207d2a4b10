/*
 * Reads an XML bookmark file into the working document. OnOverwrite loads the file at the
 * arguments' place path with an embedded-resource resolver and selects a source root node. It then
 * makes the document's menu folder the same object as its root folder and copies elements into
 * that root folder. MoveProviderBookmarks walks the source recursively and turns matching elements
 * into Bookmark or Folder objects through MoveProviderBookmark and MoveProviderFolder. Those two
 * read optional attributes and child elements and attach each new item to its parent. An error on
 * one element skips that element; only cancellation stops the walk.
 */
using System;
using System.IO;
using System.Text;
using System.Xml;
using PrileDex.Transmute.Bookmarks.Porting;
using PrileDex.Transmute.Bookmarks.Processing;
using PrileDex.Transmute.Bookmarks.Structure;

/// <summary>
/// Imports bookmarks from an XML bookmark file into the working document.
/// </summary>
internal sealed class ImportTask : BookmarkFileTask
{
	#region "Constructors"

	/// <summary>
	/// Creates a new class instance.
	/// </summary>
	public ImportTask()
	{
		// intentionally left blank
	}

	#endregion

	#region "Methods - Protected Instance - Initializations"

	protected override void OnPrepare()
	{
		// Replaces existing progress entries with a single import entry on a scale of 100.
		this.GetProgressTracker().GetEntries().Clear();
		this.GetProgressTracker().GetEntries().Add(ImportProgressKey.Import.ToString(), new ProgressTracker(100.0f));
	}

	protected override void OnOverwrite()
	{
		// parse the source file
		XmlDocument sourceDocument = new XmlDocument();
		sourceDocument.XmlResolver = new EmbeddedResourceResolver(StringLookup.GetString(-1911973298), StringLookup.GetString(-1911973369));
		// Load throws on a missing or malformed file, before anything has been added to the
		// document.
		sourceDocument.Load(this.GetArguments().GetPlace().Path);

		// find the root
		XmlNode sourceRoot = sourceDocument.SelectSingleNode(StringLookup.GetString(-1911974667));

		// use the root folder as the menu folder
		this.GetArguments().GetDocument().SetMenuFolder(this.GetArguments().GetDocument().GetRootFolder());

		// read the source into the root folder
		this.MoveProviderBookmarks(this.GetArguments().GetDocument().GetRootFolder(), sourceRoot, true);
	}

	#endregion

	#region "Methods - Private Instance - Move"

	/// <summary>
	/// Copies each child element of sourceRoot under aFolder, and ignores any other node such as
	/// text or comments. Cancellation is checked once per call, so once per folder level rather
	/// than per item. SelectSingleNode returns null when nothing matches, and a null sourceRoot
	/// makes the loop throw outside the per-item catch.
	/// </summary>
	private void MoveProviderBookmarks(ParentNode aFolder, XmlNode sourceRoot, bool recursive)
	{
		// this can take a while, so check for a user cancellation
		if (this.GetArguments().GetPorter() != null && this.GetArguments().GetPorter().IsCancellationPending())
		{
			throw new TaskCancelException();
		}

		foreach (XmlNode sourceMemberNode in sourceRoot.ChildNodes)
		{
			try
			{
				// string.Compare with false is a case-sensitive, culture-aware comparison, so a
				// name that differs only in case matches neither branch.
				if (string.Compare(sourceMemberNode.Name, StringLookup.GetString(-1911974676), false) == 0)
				{
					this.MoveProviderBookmark(aFolder, sourceMemberNode);
				}
				else if (string.Compare(sourceMemberNode.Name, StringLookup.GetString(-1911948986), false) == 0)
				{
					// The folder is attached to aFolder before its contents are read. An error
					// partway through a subfolder therefore keeps the folder and the children
					// already added.
					Folder newFolder = this.MoveProviderFolder(aFolder, sourceMemberNode);
					if (recursive)
					{
						// recursive is passed on unchanged, so true reads the whole subtree.
						this.MoveProviderBookmarks(newFolder, sourceMemberNode, recursive);
					}
				}
			}
			catch (TaskCancelException)
			{
				// Cancellation from any nested level passes through, while every other exception
				// drops only the current element.
				throw;
			}
			catch (Exception)
			{
				// non-fatal
			}
		}
	}

	/// <summary>
	/// Builds a Bookmark from one element. Name, address, last visit and modified come from
	/// attributes; URL, description and creation date come from child elements. A missing node
	/// leaves that property at the Bookmark's default.
	/// </summary>
	private Bookmark MoveProviderBookmark(ParentNode aFolder, XmlNode sourceElement)
	{
		Bookmark aBookmark = new Bookmark();

		// name
		XmlAttribute nameAttr = sourceElement.Attributes[StringLookup.GetString(-1911949043)];
		if (nameAttr != null)
		{
			aBookmark.SetName(nameAttr.Value);
		}

		// url
		XmlNode urlNode = sourceElement.SelectSingleNode(StringLookup.GetString(-1911979744));
		if (urlNode != null)
		{
			aBookmark.SetUrl(urlNode.InnerText);
		}

		// description
		XmlNode descNode = sourceElement.SelectSingleNode(StringLookup.GetString(-1911972953));
		if (descNode != null)
		{
			aBookmark.SetDescription(descNode.InnerText);
		}

		// created
		XmlNode createdNode = sourceElement.SelectSingleNode(StringLookup.GetString(-1911972924));
		if (createdNode != null)
		{
			string createdText = createdNode.InnerText;
			DateTime createdDate;
			// DateTime.TryParse uses the current culture, and text it cannot read is ignored
			// rather than failing the bookmark.
			if (!string.IsNullOrEmpty(createdText) && DateTime.TryParse(createdText, out createdDate))
			{
				aBookmark.SetCreated(createdDate);
			}
		}

		// address
		XmlAttribute addressAttr = sourceElement.Attributes[StringLookup.GetString(-1911972936)];
		if (addressAttr != null)
		{
			string addressText = addressAttr.Value;
			Uri address;
			// Only absolute URIs are kept, so a relative or malformed address leaves the address
			// unset.
			if (!string.IsNullOrEmpty(addressText) && Uri.TryCreate(addressText, UriKind.Absolute, out address))
			{
				aBookmark.SetAddress(address);
			}
		}

		// last visit
		XmlAttribute visitedAttr = sourceElement.Attributes[StringLookup.GetString(-1911973103)];
		if (visitedAttr != null)
		{
			string visitedText = visitedAttr.Value;
			DateTime lastVisitedDate;
			if (!string.IsNullOrEmpty(visitedText) && DateTime.TryParse(visitedText, out lastVisitedDate))
			{
				aBookmark.SetVisited(lastVisitedDate);
			}
		}

		// modified
		XmlAttribute modifiedAttr = sourceElement.Attributes[StringLookup.GetString(-1911973117)];
		if (modifiedAttr != null)
		{
			string modifiedText = modifiedAttr.Value;
			DateTime modifiedDate;
			if (!string.IsNullOrEmpty(modifiedText) && DateTime.TryParse(modifiedText, out modifiedDate))
			{
				aBookmark.SetModified(modifiedDate);
			}
		}

		// |origin| properties
		aBookmark.SetParent(aFolder);
		// The originating folder is recorded only when the parent is a Folder, and the value is
		// that folder's URL.
		if (aFolder != null && aFolder is Folder)
		{
			aBookmark.SetOriginatingFolder(((Folder)aFolder).GetUrl());
		}

		// go
		aFolder.GetChildren().Add(aBookmark);
		return aBookmark;
	}

	/// <summary>
	/// Reads name, URL, description and creation date the same way MoveProviderBookmark does. A
	/// folder gets no address, visit or modified values and no originating folder.
	/// </summary>
	private Folder MoveProviderFolder(ParentNode aFolder, XmlNode sourceElement)
	{
		Folder aSubFolder = new Folder();

		// name
		XmlAttribute nameAttr = sourceElement.Attributes[StringLookup.GetString(-1911949043)];
		if (nameAttr != null)
		{
			aSubFolder.SetName(nameAttr.Value);
		}

		// url
		XmlNode urlNode = sourceElement.SelectSingleNode(StringLookup.GetString(-1911979744));
		if (urlNode != null)
		{
			aSubFolder.SetUrl(urlNode.InnerText);
		}

		// description
		XmlNode descNode = sourceElement.SelectSingleNode(StringLookup.GetString(-1911972953));
		if (descNode != null)
		{
			aSubFolder.SetDescription(descNode.InnerText);
		}

		// created
		XmlNode createdNode = sourceElement.SelectSingleNode(StringLookup.GetString(-1911972924));
		if (createdNode != null)
		{
			string createdText = createdNode.InnerText;
			DateTime createdDate;
			if (!string.IsNullOrEmpty(createdText) && DateTime.TryParse(createdText, out createdDate))
			{
				aSubFolder.SetCreated(createdDate);
			}
		}

		// |origin| properties
		aSubFolder.SetParent(aFolder);

		// go
		aFolder.GetChildren().Add(aSubFolder);
		// The returned folder becomes the parent for the recursive call in MoveProviderBookmarks.
		return aSubFolder;
	}

	#endregion

	#region "Nested Types"

	/// <summary>
	/// Its ToString name is the dictionary key of the single import progress entry.
	/// </summary>
	protected enum ImportProgressKey
	{
		/// <summary>
		/// Designates the file import step.
		/// </summary>
		Import
	}

	#endregion
}
