/// <summary>
/// The running task a context hands to its step, polled for cancellation.
/// </summary>
internal interface BookmarkPorter {
    bool IsCancellationPending();
}
