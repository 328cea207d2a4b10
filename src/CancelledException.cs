using System;

/// <summary>
/// Signals that something was cancelled.
/// </summary>
internal sealed class CancelledException : Exception
{

	/// <summary>
	/// Carries no message or inner exception. The type alone signals the cancellation.
	/// </summary>
	public CancelledException () : base() {}
}
