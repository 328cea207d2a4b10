using System;
using System.Collections.Generic;

namespace PrileDex.Transmute.Bookmarks.Structure
{
	/// <summary>
	/// The child list of a container.
	/// </summary>
	[Serializable()]
	class NodeCollection : List<IBookmarkItem>
	{
		/// <summary>
		/// Makes the given container the parent of every item in the list.
		/// </summary>
		public void SetContainingNodeForChildList(ContainerNode container)
		{
			foreach (IBookmarkItem item in this)
				item.SetParent(container);
		}

		/// <summary>
		/// Counts the items of the given type in this list and in the lists below it.
		/// </summary>
		public int CountOfType(Type type)
		{
			int count = 0;
			foreach (IBookmarkItem item in this)
			{
				if (type.IsInstanceOfType(item))
					count++;
				if (item is ContainerNode)
					count += ((ContainerNode)item).GetChildren().CountOfType(type);
			}
			return count;
		}
	}
}
