/*
 * Removes bookmarks with repeated addresses, and optionally folders left empty, from a bookmark
 * document as a background task. OnDoWork reads a BookmarksContext from the work argument, checks
 * its document and place, and returns at once when the place asks for neither duplicate removal
 * nor empty-folder removal. DeleteFrom then walks the tree from the root folder. In each folder it
 * checks the bookmarks first, then recurses into sub-folders, and last decides whether the folder
 * itself goes. In RemoveAll mode one dictionary is shared by the whole walk, while RemovePerFolder
 * uses a new dictionary for each folder.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using PrileDex.Transmute.Bookmarks.Porting;
using PrileDex.Transmute.Bookmarks.Structure;

internal sealed class DuplicateRemovalWorker : BackgroundTaskBase
{
	/// <summary>
	/// Replaced in OnDoWork by the work argument, so the value given to the constructor is not what
	/// DeleteFrom reads.
	/// </summary>
	private BookmarksContext context;

	/// <summary>
	/// Addresses already kept anywhere in the tree in RemoveAll mode; because the walk is
	/// depth-first, the first bookmark met with an address keeps it and later ones are removed.
	/// </summary>
	private Dictionary<Uri, IBookmarkItem> bookmarksByUri = new Dictionary<Uri, IBookmarkItem>();

	public DuplicateRemovalWorker()
		: base()
	{

	}

	public DuplicateRemovalWorker(BookmarksContext argument)
	: this()
	{
		context = argument;
	}

	protected BookmarksContext GetContext()
	{
		return context;
	}

	protected void SetContext(BookmarksContext value)
	{
		context = value;
	}

	protected Dictionary<Uri, IBookmarkItem> GetBookmarksByUri()
	{
		return bookmarksByUri;
	}

	protected void SetBookmarksByUri(Dictionary<Uri, IBookmarkItem> value)
	{
		bookmarksByUri = value;
	}

	protected override void OnDoWork(object sender, DoWorkEventArgs e)
	{
		// The as-cast yields null for an argument of another type, which the following check turns
		// into ArgumentNullException.
		SetContext(e.Argument as BookmarksContext);
		if (GetContext() == null || GetContext().GetDocument() == null || GetContext().GetPlace() == null)
		{
			throw new ArgumentNullException();
		}
		// With RemoveNone and no empty-folder removal there is nothing to do, so the tree is not
		// walked.
		if (GetContext().GetPlace().DuplicateRemoveKind == DuplicateSearchKind.RemoveNone &&
			!GetContext().GetPlace().RemoveEmptyFolders)
		{
			return;
		}
		DeleteFrom(GetContext().GetDocument().GetRootFolder());
	}

	private void DeleteFrom(Folder target)
	{
		// Stays null unless the mode is RemovePerFolder, and it is only used in that branch.
		Dictionary<Uri, IBookmarkItem> duplicateUrls = null;
		if (GetContext().GetPlace().DuplicateRemoveKind == DuplicateSearchKind.RemovePerFolder)
		{
			duplicateUrls = new Dictionary<Uri, IBookmarkItem>();
		}

		foreach (IBookmarkItem item in target.GetChildren())
		{
			var bkm = item as Bookmark;
			if (bkm != null)
			{
				// detect by status
				if (bkm.GetAction() != ModificationAction.Delete &&
					bkm.GetAction() != ModificationAction.Detach)
				{
					if (GetContext().GetPlace().DuplicateRemoveKind == DuplicateSearchKind.RemovePerFolder)
					{
						// Bookmarks with a null address are never treated as duplicates and never
						// claim an address.
						if (bkm.GetAddress() != null)
						{
							if (duplicateUrls.ContainsKey(bkm.GetAddress()))
							{
								target.RemoveChild(bkm);
							}
							else
							{
								duplicateUrls.Add(bkm.GetAddress(), bkm);
							}
						}
					}
					else if (GetContext().GetPlace().DuplicateRemoveKind == DuplicateSearchKind.RemoveAll)
					{
						if (bkm.GetAddress() != null)
						{
							// Example: in RemoveAll mode, a root bookmark to X is kept and a
							// bookmark to X in a sub-folder is removed, because root bookmarks are
							// checked before any recursion.
							if (GetBookmarksByUri().ContainsKey(bkm.GetAddress()))
							{
								target.RemoveChild(bkm);
							}
							else
							{
								GetBookmarksByUri().Add(bkm.GetAddress(), bkm);
							}
						}
					}
				}
			}
		}

		// Sub-folders are visited in a second pass, so a folder's own bookmarks claim their
		// addresses before nested ones do; folders marked Delete or Detach are not entered.
		foreach (IBookmarkItem item in target.GetChildren())
		{
			var folder = item as Folder;
			if (folder != null)
			{
				if (folder.GetAction() != ModificationAction.Delete &&
					folder.GetAction() != ModificationAction.Detach)
				{
					DeleteFrom(folder);
				}
			}
		}

		// This runs after the recursion, so a folder emptied by nested removals can also go. The
		// root has no Folder parent and is never removed.
		if (GetContext().GetPlace().RemoveEmptyFolders)
		{
			var parentFolder = target.GetParent() as Folder;
			if (parentFolder != null)
			{
				if (target.GetChildren() == null ||
					target.GetChildren().Count == 0)
				{
					// A folder with no children is removed only when it is selected.
					if (target.IsSelected())
					{
						parentFolder.RemoveChild(target);
					}
				}
				else
				{
					// Set when any child is not marked Delete or Detach; when every child is
					// marked, the folder is removed whether or not it is selected.
					bool isContainsChanges = false;
					foreach (IBookmarkItem child in target.GetChildren())
					{
						if (child.GetAction() != ModificationAction.Delete &&
							child.GetAction() != ModificationAction.Detach)
						{
							isContainsChanges = true;
							break;
						}
					}
					if (!isContainsChanges)
					{
						parentFolder.RemoveChild(target);
					}
				}
			}
		}
	}
}
