/// <summary>
/// What an ISourceProvider returns.
/// </summary>
internal abstract class DataSourceBase {
}

/// <summary>
/// What an ISourceProvider2 returns: a sequence of items.
/// </summary>
internal interface IntSequence<T> : System.Collections.Generic.IEnumerable<T> {
}
