using System;

/// <summary>
/// How a run was started.
/// </summary>
[Flags]
internal enum ActivityContext {
    None = 0,
    ExecutedFromCommandLine = 1
}
