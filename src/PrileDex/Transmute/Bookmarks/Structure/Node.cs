using System;
using PrileDex.Transmute.Bookmarks.Porting;

namespace PrileDex.Transmute.Bookmarks.Structure
{
	/// <summary>
	/// Base of every tree item; holds the IBookmarkItem state. A new node is selected, expanded
	/// and checked: clearing IsSelected keeps it from being deleted, clearing IsChecked from being
	/// renamed.
	/// </summary>
	[Serializable()]
	abstract class Node : IBookmarkItem
	{
		#region Constructors
		public Node() { }
		/// <summary>
		/// Copies every field, parent and action included.
		/// </summary>
		public Node(Node copy) {
			SetName(copy.GetName());
			SetParent(copy.GetParent());
			SetUrl(copy.GetUrl());
			SetCreated(copy.GetCreated());
			SetModified(copy.GetModified());
			SetIsPinned(copy.IsPinned());
			SetIsHidden(copy.IsHidden());
			SetIsLocked(copy.IsLocked());
			SetAction(copy.GetAction());
			SetIsSelected(copy.IsSelected());
			SetIsExpanded(copy.IsExpanded());
			SetIsChecked(copy.IsChecked());
			SetIsSynced(copy.IsSynced());
			SetIsReadOnly(copy.IsReadOnly());
			SetIsDeleted(copy.IsDeleted());
			SetIsFavorite(copy.IsFavorite());
			SetIsExported(copy.IsExported());
		}
		#endregion

		#region Properties
		private string _name;
		public string GetName()
		{
			return _name;
		}
		public void SetName(string value)
		{
			_name = value;
		}

		private ParentNode _parent;
		public ParentNode GetParent()
		{
			return _parent;
		}
		public void SetParent(ParentNode value)
		{
			_parent = value;
		}

		private string _url;
		public string GetUrl()
		{
			return _url;
		}
		public void SetUrl(string value)
		{
			_url = value;
		}

		private DateTime? _created;
		public DateTime? GetCreated()
		{
			return _created;
		}
		public void SetCreated(DateTime? value)
		{
			_created = value;
		}

		private DateTime? _modified;
		public DateTime? GetModified()
		{
			return _modified;
		}
		public void SetModified(DateTime? value)
		{
			_modified = value;
		}

		private bool _pinned;
		public bool IsPinned()
		{
			return _pinned;
		}
		public void SetIsPinned(bool value)
		{
			_pinned = value;
		}

		private bool _hidden;
		public bool IsHidden()
		{
			return _hidden;
		}
		public void SetIsHidden(bool value)
		{
			_hidden = value;
		}

		private bool _locked;
		public bool IsLocked()
		{
			return _locked;
		}
		public void SetIsLocked(bool value)
		{
			_locked = value;
		}

		private ModificationAction? _action;
		public ModificationAction? GetAction()
		{
			return _action;
		}
		public void SetAction(ModificationAction? value)
		{
			_action = value;
		}

		private bool _selected = true;
		public bool IsSelected()
		{
			return _selected;
		}
		public void SetIsSelected(bool value)
		{
			_selected = value;
		}

		private bool _expanded = true;
		public bool IsExpanded()
		{
			return _expanded;
		}
		public void SetIsExpanded(bool value)
		{
			_expanded = value;
		}

		private bool _checked = true;
		public bool IsChecked()
		{
			return _checked;
		}
		public void SetIsChecked(bool value)
		{
			_checked = value;
		}

		private bool _synced;
		public bool IsSynced()
		{
			return _synced;
		}
		public void SetIsSynced(bool value)
		{
			_synced = value;
		}

		private bool _readOnly;
		public bool IsReadOnly()
		{
			return _readOnly;
		}
		public void SetIsReadOnly(bool value)
		{
			_readOnly = value;
		}

		private bool _deleted;
		public bool IsDeleted()
		{
			return _deleted;
		}
		public void SetIsDeleted(bool value)
		{
			_deleted = value;
		}

		private bool _favorite;
		public bool IsFavorite()
		{
			return _favorite;
		}
		public void SetIsFavorite(bool value)
		{
			_favorite = value;
		}

		private bool _exported;
		public bool IsExported()
		{
			return _exported;
		}
		public void SetIsExported(bool value)
		{
			_exported = value;
		}

		#endregion

		/// <summary>
		/// The node an edit applies to: the node itself.
		/// </summary>
		public Node GetFinalNode()
		{
			return this;
		}

		public abstract object Clone();
	}
}
