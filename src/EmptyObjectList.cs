/*
 * Read-only object list whose shared static Empty instance wraps a newly created empty list.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;

internal sealed class EmptyObjectList : ReadOnlyCollection<object>
{
	public EmptyObjectList(IList<object> items) : base(items)
	{
	}

	public static readonly EmptyObjectList Empty = new EmptyObjectList(new List<object>());
}
