using System;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Wraps a comparison delegate as a comparer.
/// </summary>
internal sealed class ComparisonComparer<T> : IComparer<T>, IComparer
{
	private readonly Comparison<T> m_comparison;

	/// <summary>
	/// Creates a new class instance.
	/// </summary>
	/// <param name="aComparison">the comparison</param>
	public ComparisonComparer(Comparison<T> aComparison)
	{
		m_comparison = aComparison;
	}

	public int Compare(T x, T y)
	{
		return m_comparison(x, y);
	}

	/// <summary>
	/// The non-generic form casts both arguments to T. An argument of another type throws
	/// InvalidCastException, and so does null when T is a value type.
	/// </summary>
	public int Compare(object x, object y)
	{
		return m_comparison((T)x, (T)y);
	}
}
