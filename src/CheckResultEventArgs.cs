using System;

/// <summary>
/// Carries the found version or the exception of a check.
/// </summary>
internal sealed class CheckResultEventArgs : EventArgs
{
	#region "Constructors"

	/// <summary>
	/// Creates a new class instance.
	/// </summary>
	public CheckResultEventArgs()
	{
		// Without a found version, GetVersion returns an empty Version (0.0) rather than null.
		m_foundVersion = new Version();
		m_exception = null;
	}

	/// <summary>
	/// Creates a new class instance.
	/// </summary>
	/// <param name="aFoundVersion">found version</param>
	public CheckResultEventArgs(Version aFoundVersion)
	{
		// The version is stored as given, so a null passed here is what GetVersion returns.
		m_foundVersion = aFoundVersion;
		m_exception = null;
	}

	/// <summary>
	/// Creates a new class instance.
	/// </summary>
	/// <param name="anException">the exception</param>
	public CheckResultEventArgs(Exception anException)
	{
		m_foundVersion = new Version();
		m_exception = anException;
	}

	#endregion

	#region "Properties - Public Instance - Version"

	public Version GetVersion()
	{
		return m_foundVersion;
	}

	protected void SetVersion(Version aValue)
	{
		m_foundVersion = aValue;
	}

	private Version m_foundVersion;
	#endregion

	#region "Properties - Public Instance - Immutable"
	/// <summary>
	/// Null unless the instance was built from an exception or SetError was called.
	/// </summary>
	public Exception GetError()
	{
		return this.m_exception;
	}

	protected void SetError(Exception aValue)
	{
		m_exception = aValue;
	}

	private Exception m_exception;
	#endregion
}
