using System;

/// <summary>
/// An ASN.1 read error at a position of the input.
/// </summary>
internal sealed class AsnParseException : Exception
{
	private int _position;

	public AsnParseException(string message, int position) : base(message)
	{
		this._position = position;
	}

	public AsnParseException(string message, int position, Exception innerException) : base(message, innerException)
	{
		this._position = position;
	}
}
