/// <summary>
/// Holds the state of one bookmark operation: a BookmarksPlace, a BookmarkPorter kept as the
/// context, a Document and an active flag, each read and replaced through its own getter and setter
/// pair. Only the three-argument constructor replaces the Document made by the field initializer.
/// The active flag starts false, and the context stays null unless a porter is passed in.
/// </summary>
internal sealed class BookmarkSession {
	private PrileDex.Transmute.Bookmarks.Porting.BookmarksPlace place;

	private bool isActive;

	private BookmarkPorter context;

	/// <summary>
	/// Created here so sessions from the parameterless, one- and two-argument constructors return a
	/// real Document from GetDocument until null is explicitly set.
	/// </summary>
	private PrileDex.Transmute.Bookmarks.Structure.Document document = new PrileDex.Transmute.Bookmarks.Structure.Document();

	public BookmarkSession() {
	}

	public BookmarkSession(PrileDex.Transmute.Bookmarks.Porting.BookmarksPlace place) {
		this.place = place;
		context = null;
	}

	public BookmarkSession(PrileDex.Transmute.Bookmarks.Porting.BookmarksPlace place, BookmarkPorter porter) {
		this.place = place;
		context = porter;
	}

	public BookmarkSession(PrileDex.Transmute.Bookmarks.Porting.BookmarksPlace place, PrileDex.Transmute.Bookmarks.Structure.Document document, BookmarkPorter porter) {
		this.place = place;
		this.document = document;
		context = porter;
	}

	internal PrileDex.Transmute.Bookmarks.Porting.BookmarksPlace GetPlace() {
		return place;
	}

	internal void SetPlace(PrileDex.Transmute.Bookmarks.Porting.BookmarksPlace value) {
		place = value;
	}

	public PrileDex.Transmute.Bookmarks.Structure.Document GetDocument() {
		return document;
	}

	public void SetDocument(PrileDex.Transmute.Bookmarks.Structure.Document value) {
		document = value;
	}

	internal bool GetIsActive() {
		return isActive;
	}

	internal void SetIsActive(bool value) {
		isActive = value;
	}

	internal BookmarkPorter GetContext() {
		return context;
	}

	internal void SetContext(BookmarkPorter value) {
		context = value;
	}

}
