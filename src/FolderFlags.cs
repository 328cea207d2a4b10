using System;

/// <summary>
/// The special roles an imported folder can take in its document; bits may be combined.
/// </summary>
[Flags]
internal enum FolderFlags {
    None = 0,
    IncomingFolder = 1,
    ToolbarFolder = 2,
    MenuFolder = 4,
    OtherFolder = 8,
    RootFolder = 16
}
