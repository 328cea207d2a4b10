/*
 * Holds the shared state for a bookmark operation: a place, a document, a porter and a busy flag.
 * Each is read and replaced through paired Get and Set methods, with no checks.
 */
using PrileDex.Transmute.Bookmarks.Porting;
using PrileDex.Transmute.Bookmarks.Structure;

sealed class BookmarkContext
{
	private BookmarksPlace bookmarksPlace;
	private bool             busy;
	/// <summary>
	/// Starts as a fresh Document, so a context built without one returns a non-null document until
	/// SetDocument or the four-argument constructor passes null.
	/// </summary>
	private Document doc = new Document();
	private BookmarkPorter porter;

	public BookmarkContext() {
		;
	}

	public BookmarkContext(BookmarksPlace place) {
		bookmarksPlace = place;
		porter = null;
	}

	public BookmarkContext(BookmarksPlace place, BookmarkPorter porter) {
		bookmarksPlace = place;
		this.porter = porter;
	}

	public BookmarkContext(
		BookmarksPlace place,
		Document doc,
		BookmarkPorter porter)
	{
		bookmarksPlace = place;
		this.doc = doc;
		this.porter = porter;
	}

	internal BookmarksPlace GetPlace() {
		return bookmarksPlace;
	}

	internal void  SetPlace(BookmarksPlace place)
	{
		this.bookmarksPlace = place;
	}

	public Document GetDocument()
	{
		return doc;
	}

	public void SetDocument(Document doc)
	{
		this.doc = doc;
	}

	internal bool GetBusy() {
		return busy;
	}

	internal void  SetBusy(bool busy) {
		this.busy = busy;
	}

	internal BookmarkPorter GetPorter() {
		return porter;
	}

	internal void  SetPorter(BookmarkPorter porter)
	{
		this.porter = porter;
	}
}
