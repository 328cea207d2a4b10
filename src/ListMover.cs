using System;
using System.Linq;
using System.Windows.Forms;
using System.Collections.Generic;
using System.Collections;


/// <summary>
/// Provides a set of useful move functions for lists.
/// </summary>
static class ListMover
{
    /// <summary>
    /// Moves the given items in the list to the start of the list. The items will remain 
    /// in the same order they appeared in the list before the method was called.
    /// </summary>
    public static void MoveItemsToStart(IList list, IList items)
    {
        // Index of the last item placed in the front block; -1 while there is none. Items are
        // expected in list order. Example: list [a,b,c,d] with items [b,d] gives [b,d,a,c].
        var previous = -1;

        for (var i = 0; i < items.Count; ++i)
        {
            var item = items[i];
            var index = list.IndexOf(item);

            if (index - 1 > previous) // The item is not yet right after the previously moved item
            {
                // Remove and insert the item so that it fits right after the previous item.
                list.Remove(item);
                // The item sat after slot previous + 1, so removing it first leaves that slot
                // where it was.
                list.Insert(previous = previous + 1, item);
            }

            // We still need to update the "last index" even if we didn't move the item.
            else
                previous = index;
        }
    }

    /// <summary>
    /// Moves the given items one step forward (towards the front) in the list; e.g. to 
    /// the next unselected item in the listbox after the selected item. The items will 
    /// remain in the same order after the method returns.
    /// </summary>
    public static void MoveItemsUp(IList list, IList items)
    {
        // previous is the slot the last handled item ended in, so an item only moves up past an
        // unselected one. Example: [a,b,c,d] with [b,c] gives [b,c,a,d]; [a,b,c] with [a,c] keeps
        // a in place and gives [a,c,b].
        var previous = -1;

        for (var i = 0; i < items.Count; ++i)
        {
            var item = items[i];
            var index = list.IndexOf(item);

            // Check if there's enough free space above the item.
            if (index > 0 && index - 1 > previous)
            {
                // Update the "last index," which is where the following item should be moved to.
                previous = index - 1;

                // Remove and insert the item in the empty space that we just verified we have,
                // unless it would break the ordering of the selected items in the list.
                list.Remove(item);
                list.Insert(previous, item);
            }
            else
                // We couldn't move the item, so just update the index that we have, and try moving the item after this one.
                previous = index;
        }
    }

    /// <summary>
    /// Moves the given items one step towards the end of the list; e.g. past the 
    /// next unselected item after the selected item. The items will 
    /// remain in the same order after the method returns.
    /// </summary>
    public static void MoveItemsDown(IList list, IList items)
    {
        // Mirror of MoveItemsUp, walking from the end. Removing the item shifts the following ones
        // left, so inserting at index + 1 lands it after its former neighbour. Example: [a,b,c,d]
        // with [b,c] gives [a,d,b,c].
        var last = list.Count;

        // Step backwards through the selected items. This guarantees that they will be listed in the same order after moving them.
        for (var i = items.Count - 1; i >= 0; i--)
        {
            var item = items[i];
            var index = list.IndexOf(item);

            // Check if there's enough free space below the item.
            if (index < list.Count - 1 && index + 1 < last)
            {
                // Update the "last index," which is where the following item should be moved to.
                last = index + 1;

                // Remove and insert the item in the empty space that we have, unless it would
                // break the ordering of the selected items in the list.
                list.Remove(item);
                list.Insert(last, item);
            }
            else
                // We couldn't move the item, so just update the index that we have, and try moving the item before this one.
                last = index;
        }
    }

    /// <summary>
    /// Moves the given items from their current position to the end of the list. The items will 
    /// remain in the same order they were in before the method was called.
    /// </summary>
    public static void MoveItemsToEnd(IList list, IList items)
    {
        // Set the last index to the end of the list.
        var last = list.Count;

        // Step backwards through the selected items. This guarantees that they will be inserted at the end in the same order as before.
        for (var i = items.Count - 1; i >= 0; i--)
        {
            var item = items[i];
            var index = list.IndexOf(item);

            // Check if the item is not yet right before the item we previously moved.
            if (index + 1 < last)
            {
                // Remove the item and insert it just before the item we previously inserted.
                list.Remove(item);
                // last - 1 rather than last because removing the item has already shortened the
                // list by one. Example: [a,b,c,d] with [a,c] gives [b,d,a,c].
                list.Insert(last = last - 1, item);
            }
            else
                // We couldn't move the item, so just update the index, and try moving the item before this one.
                last = index;
        }
    }
}
