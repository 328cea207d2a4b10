/*
 * An attribute carrying one settable text label, allowed once per property or field.
 */
using System;

[AttributeUsage(AttributeTargets.Property | AttributeTargets.Field, AllowMultiple = false)]
sealed class LabelAttribute : Attribute
{
	private string label;

	public LabelAttribute(string label)
	{
		this.label = label;
	}

	public string Label
	{
		get
		{
			return label;
		}
		set
		{
			label = value;
		}
	}
}
