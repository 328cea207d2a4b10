/*
 * Bundles the state one porting run needs: an activity, a source document, a target document and
 * the porter options. Each piece can be replaced through its setter. The parameterless constructor
 * starts with new empty activity and document objects.
 */
using PrileDex.Transmute.Bookmarks.Porting;
using PrileDex.Transmute.Bookmarks.Structure;

internal sealed class PortingContext
{
    /// <summary>
    /// Stays null until the full constructor or SetOptions supplies it; its accessors are internal,
    /// unlike the other three.
    /// </summary>
    private BookmarkPorter options = default;
    private Activity activity = new Activity();
    private Document sourceDocument = new Document();
    private Document targetDocument = new Document();

    public PortingContext() { }

    public PortingContext(Activity activity, Document sourceDocument, Document targetDocument, BookmarkPorter options)
    {
        this.activity = activity;
        this.sourceDocument = sourceDocument;
        this.targetDocument = targetDocument;
        this.options = options;
    }

    public Activity GetActivity() { return activity; }
    public void SetActivity(Activity value) { activity = value; }
    public Document GetSourceDocument() { return sourceDocument; }
    public void SetSourceDocument(Document value) { sourceDocument = value; }
    public Document GetTargetDocument() { return targetDocument; }
    public void SetTargetDocument(Document value) { targetDocument = value; }
    internal BookmarkPorter GetOptions() { return options; }
    internal void SetOptions(BookmarkPorter value) { options = value; }
}
