/// <summary>
/// Describes one readable property of a bookmark item, giving its label, description and value
/// type, plus a reader that pulls the value from an IBookmarkItem.
/// </summary>
internal interface IPropertyDescriptor {
    string Label();
    string Description();
    System.Type ValueType();
    object ReadValue(IBookmarkItem p0);
    string ToString();
}
/// <summary>
/// Bookmark items can be cloned through ICloneable and expose get/set pairs for name, parent, URL,
/// nullable timestamps and a set of boolean flags.
/// </summary>
internal interface IBookmarkItem : System.ICloneable {
    string GetName();
    void SetName(string p0);
    ParentNode GetParent();
    void SetParent(ParentNode p0);
    string GetUrl();
    void SetUrl(string p0);
    System.Nullable<System.DateTime> GetCreated();
    void SetCreated(System.Nullable<System.DateTime> p0);
    System.Nullable<System.DateTime> GetModified();
    void SetModified(System.Nullable<System.DateTime> p0);
    bool IsPinned();
    void SetIsPinned(bool p0);
    bool IsHidden();
    void SetIsHidden(bool p0);
    bool IsLocked();
    void SetIsLocked(bool p0);
    /// <summary>
    /// The action is nullable, so an item may carry no ModificationAction at all.
    /// </summary>
    System.Nullable<PrileDex.Transmute.Bookmarks.Porting.ModificationAction> GetAction();
    void SetAction(System.Nullable<PrileDex.Transmute.Bookmarks.Porting.ModificationAction> p0);
    bool IsSelected();
    void SetIsSelected(bool p0);
    bool IsExpanded();
    void SetIsExpanded(bool p0);
    bool IsChecked();
    void SetIsChecked(bool p0);
    bool IsSynced();
    void SetIsSynced(bool p0);
    bool IsReadOnly();
    void SetIsReadOnly(bool p0);
    bool IsDeleted();
    void SetIsDeleted(bool p0);
    bool IsFavorite();
    void SetIsFavorite(bool p0);
    bool IsExported();
    void SetIsExported(bool p0);
}
/// <summary>
/// Parameterless factory that produces a value of T0 on each call.
/// </summary>
internal delegate T0 ValueFactory<T0>();
internal interface ISourceProvider {
    DataSourceBase GetSource();
}
/// <summary>
/// GetSource here has the same signature as the base GetSource but a different return type, so it
/// hides the base member, and an implementer must supply both, at least one through explicit
/// interface implementation.
/// </summary>
internal interface ISourceProvider2<T0> : ISourceProvider {
    IntSequence<T0> GetSource();
}
