/// <summary>
/// Status carried by a progress message.
/// </summary>
internal enum ParentNode2 {
    EMPTY
}
