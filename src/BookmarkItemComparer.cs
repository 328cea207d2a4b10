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
		if (x.bww() == y.bww())
			return string.Compare(x.bwx(), y.bwx());
		return string.Compare(x.bww(), y.bww());
	}
}
