using System;

/// <summary>
/// Options of the workspace edits; bits may be combined.
/// </summary>
[Flags]
internal enum QueryOptions {
    None = 0,
    SuppressUpdatingModificationTimestamp = 1,
    SuppressUpdatingCreationTimestamp = 2
}
