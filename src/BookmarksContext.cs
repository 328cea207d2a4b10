using PrileDex.Transmute.Bookmarks.Porting;
using PrileDex.Transmute.Bookmarks.Structure;

/// <summary>
/// Holds a place, a document and the owning BookmarkPorter together in one object.
/// </summary>
internal sealed class BookmarksContext
{
	/// <summary>
	/// Starts with a fresh BookmarksPlace and Document and a null owner.
	/// </summary>
	public BookmarksContext()
	{
		// intentionally left blank
	}

	/// <summary>
	/// Arguments are stored as given, so a null here replaces the default place or document.
	/// </summary>
	public BookmarksContext(BookmarksPlace aPlace, Document aDocument, BookmarkPorter anOwner)
	{
		m_place = aPlace;
		m_document = aDocument;
		m_owner = anOwner;
	}

	#region "Properties - Public Instance - Mutable"
	
	/// <summary>
	/// Returns the source.
	/// </summary>
	public BookmarksPlace GetPlace()
	{
		return m_place;
	}

	/// <summary>
	/// Sets the source.
	/// </summary>
	public void SetPlace(BookmarksPlace aValue)
	{
		m_place = aValue;
	}
	private BookmarksPlace m_place = new BookmarksPlace();

	/// <summary>
	/// Returns the document.
	/// </summary>
	public Document GetDocument()
	{
		return m_document;
	}

	/// <summary>
	/// Sets the document.
	/// </summary>
	public void SetDocument(Document aValue)
	{
		m_document = aValue;
	}
	private Document m_document = new Document();

	/// <summary>
	/// Returns the owner.
	/// </summary>
	internal BookmarkPorter GetOwner()
	{
		return m_owner;
	}

	/// <summary>
	/// Sets the owner.
	/// </summary>
	internal void SetOwner(BookmarkPorter aValue)
	{
		m_owner = aValue;
	}
	#endregion

	#region "Fields - Private - Mutable"
	/// <summary>
	/// Has no initializer, so the owner stays null until it is set.
	/// </summary>
	BookmarkPorter m_owner;
	#endregion
}
