using System;
using PrileDex.Transmute.Bookmarks.Porting;

namespace PrileDex.Transmute.Bookmarks.Structure
{
	/// <summary>
	/// The tree edits behind ContainerNode. Nothing is unlinked here: removal only marks the node,
	/// so callers may edit a child list while they loop over it, and ApplyModificationActions takes
	/// marked nodes out later. Each edit pins the node and its ancestors up to the document, which
	/// marks them changed.
	/// </summary>
	static class NodeTree
	{
		/// <summary>
		/// Appends the child, makes the container its parent and marks it Create.
		/// </summary>
		public static IBookmarkItem AddChild(ContainerNode container, IBookmarkItem child)
		{
			child.SetParent(container);
			container.GetChildren().Add(child);
			Mark(child, ModificationAction.Create, false);
			return child;
		}

		/// <summary>
		/// Puts a copy of other in the place of the existing child and marks it Replace. The copy
		/// keeps the existing child's name (its id) and, for containers, shares its child list.
		/// </summary>
		public static IBookmarkItem InsertChild(ContainerNode container, IBookmarkItem existing, IBookmarkItem other)
		{
			IBookmarkItem replacement = (IBookmarkItem)other.Clone();
			replacement.SetName(existing.GetName());
			replacement.SetParent(container);
			if (existing is ContainerNode && replacement is ContainerNode)
			{
				((ContainerNode)replacement).SetChildren(((ContainerNode)existing).GetChildren());
				((ContainerNode)replacement).GetChildren().SetContainingNodeForChildList((ContainerNode)replacement);
			}
			container.GetChildren()[container.GetChildren().IndexOf(existing)] = replacement;
			Mark(replacement, ModificationAction.Replace, false);
			return replacement;
		}

		/// <summary>
		/// Marks the child and everything below it Delete.
		/// </summary>
		public static void RemoveChild(ContainerNode container, IBookmarkItem child)
		{
			Mark(child, ModificationAction.Delete, true);
		}

		/// <summary>
		/// Marks the child and everything below it Detach.
		/// </summary>
		public static void DetachChild(ContainerNode container, IBookmarkItem child)
		{
			Mark(child, ModificationAction.Detach, true);
		}

		/// <summary>
		/// The merge calls this in its Create branches: the child is appended as AddChild does.
		/// </summary>
		public static IBookmarkItem FindChildNode(ContainerNode container, IBookmarkItem child)
		{
			return AddChild(container, child);
		}

		/// <summary>
		/// Returns the child folder whose title (GetUrl) equals the name, or a new folder of that
		/// title added with AddChild.
		/// </summary>
		public static Folder FindFolder(ContainerNode container, string folderName)
		{
			foreach (IBookmarkItem child in container.GetChildren())
				if (child is Folder && child.GetUrl() == folderName)
					return (Folder)child;
			Folder folder = new Folder();
			folder.SetUrl(folderName);
			return (Folder)AddChild(container, folder);
		}

		private static void Mark(IBookmarkItem node, ModificationAction action, bool withChildren)
		{
			node.SetAction(action);
			node.SetIsPinned(true);
			if (withChildren && node is ContainerNode)
				foreach (IBookmarkItem child in ((ContainerNode)node).GetChildren())
					Mark(child, action, true);
			for (ParentNode parent = node.GetParent(); parent != null; parent = parent.GetParent())
				parent.SetIsPinned(true);
		}
	}
}
