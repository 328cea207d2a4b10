/*
 * A BindingList that moves single items or whole selections, raising one ItemMoved notification
 * per move instead of separate remove and add events. The range methods walk the given items
 * forward (top, up) or backward (down, bottom). Each tracks the index already claimed by the
 * previous item, so selected items keep their relative order and never jump over each other.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;

sealed class MovableBindingList<T> : BindingList<T>
{
	public MovableBindingList()
	{
	}

	// Moves the item to [x]
	public void MoveItem(T item, int x)
	{
		// List events are switched off during the remove and insert so listeners see only the
		// ItemMoved notification raised directly through OnListChanged. The previous setting is
		// restored even if the move throws.
		bool raiseEvents = this.RaiseListChangedEvents;
		try
		{
			this.RaiseListChangedEvents = false;

			int fromIndex = this.IndexOf(item);
			this.Remove(item);
			// The index x applies to the list as it stands after the removal.
			this.InsertItem(x, item);

			this.OnListChanged(new ListChangedEventArgs(ListChangedType.ItemMoved, x, fromIndex));
		}
		finally
		{
			this.RaiseListChangedEvents = raiseEvents;
		}
	}

	public void MoveItemAt(int fromIndex, int toIndex)
	{
		bool raiseEvents = this.RaiseListChangedEvents;
		try
		{
			this.RaiseListChangedEvents = false;

			T item = this.Items[fromIndex];
			this.Remove(item);
			this.InsertItem(toIndex, item);

			this.OnListChanged(new ListChangedEventArgs(ListChangedType.ItemMoved, toIndex, fromIndex));
		}
		finally
		{
			this.RaiseListChangedEvents = raiseEvents;
		}
	}

	// Based on list provided, moves the item exactly after the preceding item's last (or at 0 if no preceding items in the list)
	public void MoveRangeToTop(IList<T> items)
	{
		// The variable target is the last index already filled at the top. Example: with items at
		// indices 2 and 3 and target at -1, the first moves to 0 and the second to 1.
		int target = -1;
		for (int i = 0; i < items.Count; i++)
		{
			T thisItem = items[i];

			int thisIndex = this.IndexOf(thisItem);
			if (thisIndex - 1 > target)
				MoveItem(thisItem, ++target);
			else
				target = thisIndex;
		}
	}

	public void MoveRangeUp(IList<T> items)
	{
		int maxClaim = -1;

		for (int i = 0; i < items.Count; i++)
		{
			T item = items[i];

			int origin = this.IndexOf(item);
			// Example: for a selection at indices 0 and 2, the item at 0 cannot move, so maxClaim
			// becomes 0, and the item at 2 moves to 1. Adjacent items at 1 and 2 move to 0 and 1.
			if (origin > 0 && (origin - 1) > maxClaim)
			{
				maxClaim = origin - 1;
				MoveItem(item, (maxClaim));
			}
			else
			{
				maxClaim = origin;
			}
		}
	}

	public void MoveRangeDown(IList<T> items)
	{
		int maxClaim = this.Count;

		for (int i = (items.Count - 1); i >= 0; i--)
		{
			T item = items[i];

			int origin = this.IndexOf(item);
			// Mirrors MoveRangeUp from the end. An item that is already last, or sits directly
			// above a claimed slot, stays put and becomes the new limit.
			if (origin < this.Count - 1 && (origin + 1) < maxClaim)
			{
				maxClaim = origin + 1;
				MoveItem(item, (maxClaim));
			}
			else
			{
				maxClaim = origin;
			}
		}

	}

	public void MoveRangeToBottom(IList<T> items)
	{
		int maxClaim = this.Count;

		for (int i = (items.Count - 1); i >= 0; i--)
		{
			T item = items[i];

			int origin = this.IndexOf(item);
			// Example: in a list of 5 with a selection at indices 1 and 4, the item at 4 stays and
			// maxClaim becomes 4. The item at 1 then moves to index 3, directly above it.
			if ((origin + 1) < maxClaim)
			{
				MoveItem(item, (--maxClaim));
			}
			else
			{
				maxClaim = origin;
			}
		}

	}
}
