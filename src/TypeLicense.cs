/*
 * License keyed by the owner type's GUID string; a null type throws at construction, and Dispose
 * releases nothing.
 */
using System;
using System.ComponentModel;

internal sealed class TypeLicense : License
{
	private Type _ownerType;

	public TypeLicense(Type ownerType, LicenseUsageMode usage)
	{
		if (ownerType == null)
		{
			throw new System.NullReferenceException();
		}
		this._ownerType = ownerType;
	}

	public override string LicenseKey
	{
		get
		{
			return this._ownerType.GUID.ToString();
		}
	}

	public override void Dispose()
	{
	}
}
