using System;
using System.Collections.Generic;
using System.Drawing;

namespace PrileDex.Transmute.Bookmarks.Structure
{
	/// <summary>
	/// A container of bookmarks, separators and other folders, with its own description, icon,
	/// keywords, notes and tags.
	/// </summary>
	[Serializable()]
	class Folder : ContainerNode
	{
		/// <summary>
		/// Decides whether Flatten returns a node; the object is the state passed to Flatten.
		/// </summary>
		public delegate bool FolderFilter(Node node, object state);

		/// <summary>
		/// Which nodes Flatten returns. With no Include flag for a kind set, every kind is returned.
		/// </summary>
		[Flags]
		public enum FolderQueryOptions
		{
			Default = 0,
			IncludeRoot = 1,
			StopAtFirst = 2,
			IncludeBookmarks = 4,
			IncludeFolders = 8,
			IncludeShortcuts = 16,
			IncludeSeparators = 32
		}

		#region Constructors
		public Folder() : base() { }
		public Folder(Node copy) : base(copy) { }
		public Folder(Folder copy) : base(copy) {
			SetDescription(copy.GetDescription());
			SetIcon(copy.GetIcon() != null ? (Image)copy.GetIcon().Clone() : null);
			SetKeywords(new List<string>(copy.GetKeywords()));
			SetNotes(copy.GetNotes());
			_tags = new List<string>(copy.GetTags());
			SetCanContainAnyChildren(copy.CanContainAnyChildren());
			SetCanContainOnlyBookmarkChildren(copy.CanContainOnlyBookmarkChildren());
		}
		#endregion

		#region Properties
		private string _description = null;
		public string GetDescription()
		{
			return _description;
		}
		public void SetDescription(string value)
		{
			_description = value;
		}

		private Image _icon = null;
		public Image GetIcon()
		{
			return _icon;
		}
		public void SetIcon(Image value)
		{
			_icon = value;
		}

		private List<string> _keywords = new List<string>();
		public List<string> GetKeywords()
		{
			return _keywords;
		}
		public void SetKeywords(List<string> value)
		{
			_keywords = value;
		}

		private string _notes = null;
		public string GetNotes()
		{
			return _notes;
		}
		public void SetNotes(string value)
		{
			_notes = value;
		}

		private List<string> _tags = new List<string>();
		public List<string> GetTags()
		{
			return _tags;
		}

		private bool _canContainAnyChildren = true;
		public bool CanContainAnyChildren()
		{
			return _canContainAnyChildren;
		}
		public void SetCanContainAnyChildren(bool value)
		{
			_canContainAnyChildren = value;
		}

		private bool _canContainOnlyBookmarkChildren = true;
		public bool CanContainOnlyBookmarkChildren()
		{
			return _canContainOnlyBookmarkChildren;
		}
		public void SetCanContainOnlyBookmarkChildren(bool value)
		{
			_canContainOnlyBookmarkChildren = value;
		}
		#endregion

		#region ICloneable
		public override object Clone()
		{
			return new Folder(this);
		}
		#endregion

		/// <summary>
		/// Returns the nodes of this subtree, in depth-first order, whose kind the options include
		/// and for which the filter returns true. The folder itself is included only with IncludeRoot.
		/// </summary>
		public List<Node> Flatten(FolderFilter filter, object state, FolderQueryOptions options)
		{
			List<Node> found = new List<Node>();
			FolderQueryOptions kinds = options & (FolderQueryOptions.IncludeBookmarks | FolderQueryOptions.IncludeFolders | FolderQueryOptions.IncludeShortcuts | FolderQueryOptions.IncludeSeparators);
			Stack<Node> stack = new Stack<Node>();
			stack.Push(this);
			while (stack.Count > 0)
			{
				Node node = stack.Pop();
				FolderQueryOptions kind = node is Folder ? FolderQueryOptions.IncludeFolders : node is Separator ? FolderQueryOptions.IncludeSeparators : FolderQueryOptions.IncludeBookmarks;
				if ((node != this || (options & FolderQueryOptions.IncludeRoot) != 0) && (kinds == 0 || (kinds & kind) != 0) && filter(node, state))
				{
					found.Add(node);
					if ((options & FolderQueryOptions.StopAtFirst) != 0)
						break;
				}
				if (node is ContainerNode)
				{
					NodeCollection children = ((ContainerNode)node).GetChildren();
					for (int i = children.Count - 1; i >= 0; i--)
						stack.Push((Node)children[i]);
				}
			}
			return found;
		}
	}
}
