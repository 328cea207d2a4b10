/*
 * Holds a bookmarks place, a structure document and an owning BookmarkPorter together so they can
 * travel as one object. The parameterless constructor starts with a fresh place and document and
 * no owner. The three-argument constructor stores whatever it is given, null included.
 */
using PrileDex.Transmute.Bookmarks.Structure;
using PrileDex.Transmute.Bookmarks.Porting;

internal sealed class BookmarkContext2 {
    private PrileDex.Transmute.Bookmarks.Porting.BookmarksPlace place = new PrileDex.Transmute.Bookmarks.Porting.BookmarksPlace();
    private PrileDex.Transmute.Bookmarks.Structure.Document document = new PrileDex.Transmute.Bookmarks.Structure.Document();
    private BookmarkPorter owner;
    public BookmarkContext2() {
    }
    public BookmarkContext2(PrileDex.Transmute.Bookmarks.Porting.BookmarksPlace place, PrileDex.Transmute.Bookmarks.Structure.Document document, BookmarkPorter owner) {
        this.place = place;
        this.document = document;
        this.owner = owner;
    }
    public BookmarksPlace GetPlace() {
        return place;
    }
    public void SetPlace(BookmarksPlace value) {
        place = value;
    }
    public PrileDex.Transmute.Bookmarks.Structure.Document GetDocument() {
        return document;
    }
    public void SetDocument(PrileDex.Transmute.Bookmarks.Structure.Document value) {
        document = value;
    }
    /// <summary>
    /// Owner access is internal, while the place and document accessors are public.
    /// </summary>
    internal BookmarkPorter GetOwner() {
        return owner;
    }
    internal void SetOwner(BookmarkPorter value) {
        owner = value;
    }
}
