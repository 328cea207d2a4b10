/*
 * Defines column descriptors that each turn one value of a bookmark item into a displayable cell
 * through IPropertyDescriptor. Every column returns a raw StringLookup entry as its Label, passes
 * another entry through Localizer.Translate for its Description, reports the CLR type of its
 * values, and uses Description as its ToString. ReadValue tests the item's concrete type, Bookmark
 * or Folder, and falls back to an empty string, zero or null for other items. The list-valued
 * columns share ListToString.
 */
using System;
using System.Text;
using System.Collections.Generic;

using PrileDex.Transmute.Bookmarks.Structure;

internal sealed class BookmarkColumns
{
	public BookmarkColumns()
	{}

	/// <summary>
	/// Joins entries with CRLF and puts no separator after the last one, so ["a","b"] gives
	/// "a\r\nb" and an empty list gives an empty string.
	/// </summary>
	private static string ListToString(List<String> list)
	{
		StringBuilder sb = new StringBuilder();

		bool first = true;
		foreach (string s in list)
		{
			if (!first)
				sb.Append("\r\n");
			sb.Append(s);
			first = false;
		}

		return sb.ToString();
	}

	#region Field Accessors
	/// <summary>
	/// Reads the notes of a Bookmark or Folder; other items give an empty string.
	/// </summary>
	public sealed class IdColumn : IPropertyDescriptor
	{
		public String Label()
		{
			return StringLookup.GetString(-1911948413);
		}
		public String Description()
		{
			return Localizer.Translate(StringLookup.GetString(-1911948401));
		}
		public Type ValueType()
		{
			return typeof(String);
		}

		public object ReadValue(IBookmarkItem item)
		{
			if (item is Bookmark)
			{
				return ((Bookmark)item).GetNotes();
			}
			else if (item is Folder)
			{
				return ((Folder)item).GetNotes();
			}
			return String.Empty;
		}

		public override String ToString()
		{
			return Description();
		}
	}
	/// <summary>
	/// Returns GetModified for any item without a type check, matching the nullable DateTime value
	/// type.
	/// </summary>
	public sealed class DateAddedColumn : IPropertyDescriptor
	{
		public String Label()
		{
			return StringLookup.GetString(-1911948374);
		}
		public String Description()
		{
			return Localizer.Translate(StringLookup.GetString(-1911948395));
		}
		public Type ValueType()
		{
			return typeof(DateTime?);
		}

		public object ReadValue(IBookmarkItem item)
		{
			return item.GetModified();
		}

		public override String ToString()
		{
			return Description();
		}
	}
	/// <summary>
	/// Joins a Bookmark's or Folder's keywords one per line; other items give an empty string.
	/// </summary>
	public sealed class KeywordsColumn : IPropertyDescriptor
	{
		public String Label()
		{
			return StringLookup.GetString(-1911948339);
		}
		public String Description()
		{
			return Localizer.Translate(StringLookup.GetString(-1911948356));
		}
		public Type ValueType()
		{
			return typeof(String);
		}

		public object ReadValue(IBookmarkItem item)
		{
			if (item is Bookmark)
			{
				return ListToString(((Bookmark)item).GetKeywords());
			}
			else if (item is Folder)
			{
				return ListToString(((Folder)item).GetKeywords());
			}
			return String.Empty;
		}

		public override String ToString()
		{
			return Description();
		}
	}
	/// <summary>
	/// Reports the Count of the list returned by a folder's GetChildren.
	/// </summary>
	public sealed class ChildCountColumn : IPropertyDescriptor
	{
		public String Label()
		{
			return StringLookup.GetString(-1911948800);
		}
		public String Description()
		{
			return Localizer.Translate(StringLookup.GetString(-1911948301));
		}
		public Type ValueType()
		{
			return typeof(int);
		}

		/// <summary>
		/// Returns 0 both for non-folders and for folders whose GetChildren() is null, so the value is
		/// always an int matching ValueType.
		/// </summary>
		public object ReadValue(IBookmarkItem item)
		{
			if (item is Folder)
			{
				if (((Folder)item).GetChildren() != null)
				{
					return ((Folder)item).GetChildren().Count;
				}
				return 0;
			}
			return 0;
		}

		public override String ToString()
		{
			return Description();
		}
	}
	/// <summary>
	/// Joins a Bookmark's or Folder's tags one per line; other items give an empty string.
	/// </summary>
	public sealed class TagsColumn : IPropertyDescriptor
	{
		public String Label()
		{
			return StringLookup.GetString(-1911948427);
		}
		public String Description()
		{
			return Localizer.Translate(StringLookup.GetString(-1911948448));
		}
		public Type ValueType()
		{
			return typeof(String);
		}

		public object ReadValue(IBookmarkItem item)
		{
			if (item is Bookmark)
			{
				return ListToString(((Bookmark)item).GetTags());
			}
			else if (item is Folder)
			{
				return ListToString(((Folder)item).GetTags());
			}
			return String.Empty;
		}

		public override String ToString()
		{
			return Description();
		}
	}
	/// <summary>
	/// Returns a Bookmark's GetVisited value. Folders and other items give null, unlike the text
	/// columns, which give an empty string.
	/// </summary>
	public sealed class LastModifiedColumn : IPropertyDescriptor
	{
		public String Label()
		{
			return StringLookup.GetString(-1911948492);
		}
		public String Description()
		{
			return Localizer.Translate(StringLookup.GetString(-1911948506));
		}
		public Type ValueType()
		{
			return typeof(DateTime?);
		}

		public object ReadValue(IBookmarkItem item)
		{
			if (item is Bookmark)
			{
				return ((Bookmark)item).GetVisited();
			}
			return null;
		}

		public override String ToString()
		{
			return Description();
		}
	}
	/// <summary>
	/// Returns GetUrl for any item without a type check.
	/// </summary>
	public sealed class ParentNameColumn : IPropertyDescriptor
	{
		public String Label()
		{
			return StringLookup.GetString(-1911948434);
		}
		public String Description()
		{
			return Localizer.Translate(StringLookup.GetString(-1911948454));
		}
		public Type ValueType()
		{
			return typeof(String);
		}

		public object ReadValue(IBookmarkItem item)
		{
			return item.GetUrl();
		}

		public override String ToString()
		{
			return Description();
		}
	}
	/// <summary>
	/// Formats a Bookmark's address with Bookmark.UriToString; folders and other items give an
	/// empty string.
	/// </summary>
	public sealed class UrlColumn : IPropertyDescriptor
	{
		public String Label()
		{
			return StringLookup.GetString(-1911948480);
		}
		public String Description()
		{
			return Localizer.Translate(StringLookup.GetString(-1911948466));
		}
		public Type ValueType()
		{
			return typeof(String);
		}

		public object ReadValue(IBookmarkItem item)
		{
			if (item is Bookmark)
			{
				return Bookmark.UriToString(((Bookmark)item).GetAddress());
			}
			return String.Empty;
		}

		public override String ToString()
		{
			return Description();
		}
	}
	/// <summary>
	/// Reads the description of a Bookmark or Folder; other items give an empty string.
	/// </summary>
	public sealed class LocationColumn : IPropertyDescriptor
	{
		public String Label()
		{
			return StringLookup.GetString(-1911948335);
		}
		public String Description()
		{
			return Localizer.Translate(StringLookup.GetString(-1911948345));
		}
		public Type ValueType()
		{
			return typeof(String);
		}

		public object ReadValue(IBookmarkItem item)
		{
			if (item is Bookmark)
			{
				return ((Bookmark)item).GetDescription();
			}
			else if (item is Folder)
			{
				return ((Folder)item).GetDescription();
			}
			return String.Empty;
		}

		public override String ToString()
		{
			return Description();
		}
	}
	/// <summary>
	/// Returns GetCreated for any item without a type check.
	/// </summary>
	public sealed class LastVisitedColumn : IPropertyDescriptor
	{
		public String Label()
		{
			return StringLookup.GetString(-1911948295);
		}
		public String Description()
		{
			return Localizer.Translate(StringLookup.GetString(-1911948309));
		}
		public Type ValueType()
		{
			return typeof(DateTime?);
		}

		public object ReadValue(IBookmarkItem item)
		{
			return item.GetCreated();
		}

		public override String ToString()
		{
			return Description();
		}
	}
	#endregion
}
