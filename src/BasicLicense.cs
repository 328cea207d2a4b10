using System;
using System.ComponentModel;

/// <summary>
/// A licence read from a licence code and key. The vendor's signature check is not part of the
/// source, so IsValid cannot verify one and returns false.
/// </summary>
internal sealed class BasicLicense : License
{
	private string _code;
	private LicenseLevel _level;
	private string _key;

	public BasicLicense(Type type, string code, string prefix, string product, LicenseLevel level, int extent, string tstr, string tcstr, string key, string message, string signatureHex, bool flag)
	{
		this._code = code;
		this._level = level;
		this._key = key;
	}

	public bool IsValid()
	{
		return false;
	}

	/// <summary>
	/// The licence code the key was issued for.
	/// </summary>
	public string GetAppendixInfo()
	{
		return this._code;
	}

	public LicenseLevel GetVerType()
	{
		return this._level;
	}

	public override string LicenseKey
	{
		get
		{
			return this._key;
		}
	}

	public override void Dispose()
	{
	}
}
