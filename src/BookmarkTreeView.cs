/*
 * Shows a bookmark hierarchy in a WinForms tree. Setting a root node rebuilds the tree from a
 * Folder, or from a Document's root folder, and tags each node with the item it shows. Items whose
 * action is Detach are left out, and a detached folder takes its whole subtree with it. Each
 * node's icon key is chosen from the item's pending modification action. Every rebuild runs
 * between BeginUpdate and EndUpdate, so the control repaints once.
 */
using System.Windows.Forms;
using PrileDex.Transmute.Bookmarks.Porting;
using PrileDex.Transmute.Bookmarks.Structure;

sealed class BookmarkTreeView : TreeView
{
	protected ContainerNode rootNode;

	public BookmarkTreeView()
	{
		ImageList = TreeImages.GetImageList();
	}

	~BookmarkTreeView()
	{
		ImageList = null;
	}

	public ContainerNode GetRootNode()
	{
		return rootNode;
	}

	public void SetRootNode(ContainerNode node)
	{
		rootNode = node;
		if (rootNode == null)
		{
			ClearTree();
		}
		else
		{
			PopulateTree(rootNode);
		}
	}

	protected void ClearTree()
	{
		BeginUpdate();
		Nodes.Clear();
		EndUpdate();
	}

	protected void PopulateTree(ContainerNode node)
	{
		BeginUpdate();
		Nodes.Clear();
		// A root of any other ContainerNode type leaves the tree empty.
		if (node is Folder)
		{
			AddFolder(null, (Folder)node, isRoot: true);
		}
		else if (node is Document)
		{
			AddFolder(null, ((Document)node).GetRootFolder(), isRoot: true);
		}
		EndUpdate();
	}

	/// <summary>
	/// Within a folder, subfolders are added before bookmarks, and each group keeps the order of
	/// the children. So a folder holding [link A, folder B] shows B first, then A.
	/// </summary>
	private void AddFolder(ItemTreeNode parent, Folder folder, bool isRoot)
	{
		if (folder.GetAction() != ModificationAction.Detach)
		{
			ItemTreeNode folderNode = CreateFolderNode(parent, folder, isRoot);
			foreach (IBookmarkItem child in folder.GetChildren())
			{
				if (child is Folder)
				{
					AddFolder(folderNode, (Folder)child, isRoot: false);
				}
			}
			foreach (IBookmarkItem child in folder.GetChildren())
			{
				if (child is Bookmark && child.GetAction() != ModificationAction.Detach)
				{
					AddBookmark(folderNode, (Bookmark)child, false);
				}
			}
			if (isRoot)
			{
				folderNode.Expand();
			}
		}
	}

	private ItemTreeNode CreateFolderNode(ItemTreeNode parent, Folder folder, bool isRoot)
	{
		var itemTreeNode = new ItemTreeNode();
		itemTreeNode.Text = folder.GetUrl();
		itemTreeNode.SetItem(folder);
		// A null action counts as unchanged. An action not matched by these branches sets no image
		// key, so the node keeps the tree's default image.
		if (!folder.GetAction().HasValue || folder.GetAction() == ModificationAction.NoChange || folder.GetAction() == ModificationAction.Use)
		{
			itemTreeNode.ImageKey = "Folder";
			itemTreeNode.SelectedImageKey = "Folder";
		}
		else if (folder.GetAction() == ModificationAction.Create)
		{
			itemTreeNode.ImageKey = "FolderCreated";
			itemTreeNode.SelectedImageKey = "FolderCreated";
		}
		else if (folder.GetAction() == ModificationAction.Delete)
		{
			itemTreeNode.ImageKey = "FolderDeleted";
			itemTreeNode.SelectedImageKey = "FolderDeleted";
		}
		else if (folder.GetAction() == ModificationAction.Replace)
		{
			itemTreeNode.ImageKey = "FolderReplaced";
			itemTreeNode.SelectedImageKey = "FolderReplaced";
		}
		// For the root, parent is null and the node goes straight into the tree's own Nodes.
		if (isRoot)
		{
			Nodes.Add(itemTreeNode);
			itemTreeNode.Expand();
		}
		else
		{
			parent.Nodes.Add(itemTreeNode);
		}
		return itemTreeNode;
	}

	private void AddBookmark(ItemTreeNode parent, Bookmark bookmark, bool isRoot)
	{
		var itemTreeNode = new ItemTreeNode();
		itemTreeNode.Text = bookmark.GetUrl();
		itemTreeNode.SetItem(bookmark);
		if (!bookmark.GetAction().HasValue || bookmark.GetAction() == ModificationAction.NoChange || bookmark.GetAction() == ModificationAction.Use)
		{
			itemTreeNode.ImageKey = "Link";
			itemTreeNode.SelectedImageKey = "Link";
		}
		else if (bookmark.GetAction() == ModificationAction.Create)
		{
			itemTreeNode.ImageKey = "LinkCreated";
			itemTreeNode.SelectedImageKey = "LinkCreated";
		}
		else if (bookmark.GetAction() == ModificationAction.Delete)
		{
			itemTreeNode.ImageKey = "LinkDeleted";
			itemTreeNode.SelectedImageKey = "LinkDeleted";
		}
		else if (bookmark.GetAction() == ModificationAction.Replace)
		{
			itemTreeNode.ImageKey = "LinkReplaced";
			itemTreeNode.SelectedImageKey = "LinkReplaced";
		}
		if (isRoot)
		{
			Nodes.Add(itemTreeNode);
		}
		else
		{
			parent.Nodes.Add(itemTreeNode);
		}
	}

	/// <summary>
	/// A tree node that keeps a reference to the bookmark item it displays.
	/// </summary>
	private sealed class ItemTreeNode : TreeNode
	{
		protected IBookmarkItem item;

		public ItemTreeNode()
		{
		}

		public IBookmarkItem GetItem()
		{
			return item;
		}

		public void SetItem(IBookmarkItem value)
		{
			item = value;
		}
	}
}
