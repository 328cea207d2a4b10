using System.Collections.Generic;

/// <summary>
/// Orders bookmark items by their first key, then by their second.
/// </summary>
internal sealed class BookmarkItemComparer : IComparer<BookmarkItem> {
	public BookmarkItemComparer() {
	}

	public int Compare(BookmarkItem x, BookmarkItem y) {
		// Ties on the first key are broken by the second; a null x or y throws
		// NullReferenceException.
		if (x.GetName() == y.GetName())
			return string.Compare(x.GetValue(), y.GetValue());
		return string.Compare(x.GetName(), y.GetName());
	}
}
