/// <summary>
/// The editable properties of a node.
/// </summary>
internal enum PropertyKey {
    Name,
    Description,
    Uri,
    DateAdded,
    Icon,
    Keywords,
    LastModified,
    Nickname,
    Notes,
    Rating,
    Tags,
    Validated,
    ValidationAttempted,
    Visited,
    Visits
}
