/*
 * Groups a bookmarks place, its document and the porter used for import, so they travel together.
 */
using PrileDex.Transmute.Bookmarks.Porting;
using PrileDex.Transmute.Bookmarks.Structure;

/// <summary>
/// Holds a bookmarks place, its document and the import context.
/// </summary>
internal sealed class PlaceContext {
	/// <summary>
	/// Without constructor arguments, place and document start as new instances, and the import
	/// context stays null until it is set.
	/// </summary>
	private BookmarkPorter importContext;
	private BookmarksPlace place = new BookmarksPlace();
	private Document document = new Document();

	public PlaceContext() {
	}

	/// <summary>
	/// Stores the given references as they are, nulls included.
	/// </summary>
	public PlaceContext(BookmarksPlace place, Document document, BookmarkPorter importContext) {
		this.place = place;
		this.document = document;
		this.importContext = importContext;
	}

	public BookmarksPlace GetPlace() {
		return place;
	}

	public void SetPlace(BookmarksPlace value) {
		place = value;
	}

	public Document GetDocument() {
		return document;
	}

	public void SetDocument(Document value) {
		document = value;
	}

	internal BookmarkPorter GetImportContext() {
		return importContext;
	}

	internal void SetImportContext(BookmarkPorter value) {
		importContext = value;
	}
}
