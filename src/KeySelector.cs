/// <summary>
/// Picks the key of an item.
/// </summary>
internal delegate K KeySelector<V, K>(V item);
