/*
 * A marker attribute with no data, allowed once per property or field.
 */
using System;

[AttributeUsage(AttributeTargets.Property | AttributeTargets.Field, AllowMultiple = false)]
sealed class SkipAttribute : Attribute
{
	public SkipAttribute()
	{
	}
}
