/*
 * Moves selected items of a list in place, either one step or all the way toward the front or
 * back, and returns the items that actually moved. Each method sorts the selection by current
 * index, visiting front-to-back for moves toward the front and back-to-front otherwise. It tracks
 * the last position where it placed or left an item, so selected items never pass one another. The
 * single-item wrappers report whether that item moved.
 */
using System;
using System.Collections.Generic;
using System.Linq;

internal sealed class ListReorderer
{
    public IList<T> ReorderForward<T>(IList<T> list, IList<T> items)
    {
        IList<T> target = list;
        int lastIndex = -1;
        List<T> added;
        int i;
        T item;
        added = new List<T>();
        lastIndex = -1;
        // Sorted before any move, and ToList fixes the order. Each moved item goes right after the
        // previous one, packing the selection at the top: [a,b,c,d] with b and d becomes
        // [b,d,a,c].
        var ordered = items.OrderBy(add => target.IndexOf(add)).ToList();
        for (i = 0; i < ordered.Count; i++)
        {
            item = ordered[i];
            int index = target.IndexOf(item);
            if (index - 1 > lastIndex)
            {
                target.Remove(item);
                target.Insert(++lastIndex, item);
                added.Add(item);
            }
            else
            {
                lastIndex = index;
            }
        }
        return added;
    }

    public bool ReorderForwardItem<T>(IList<T> list, T item)
    {
        return ReorderForward(list, new List<T> { item }).Count > 0;
    }

    public IList<T> ReorderForwardSkipFirst<T>(IList<T> list, IList<T> items)
    {
        var target = list;
        List<T> added;
        int index;
        added = new List<T>();
        int lastVisitedIndex = -1;
        // OrderBy buffers all keys when the loop starts, so later moves don't change the visiting
        // order.
        foreach (var item in items.OrderBy(target.IndexOf))
        {
            index = target.IndexOf(item);
            // Moves up one place unless already first or directly below a selected item that
            // stayed put: [a,b,c,d] with b and d becomes [b,a,d,c].
            if (index > 0 && index - 1 > lastVisitedIndex)
            {
                lastVisitedIndex = index - 1;
                target.Remove(item);
                target.Insert(lastVisitedIndex, item);
                added.Add(item);
            }
            else
            {
                lastVisitedIndex = index;
            }
        }
        return added;
    }

    public bool ReorderForwardSkipFirstItem<T>(IList<T> list, T item)
    {
        return ReorderForwardSkipFirst(list, new List<T> { item }).Count > 0;
    }

    public IList<T> ReorderBackward<T>(IList<T> list, IList<T> items)
    {
        var target = list;
        List<T> added;
        int index;
        added = new List<T>();
        int lastVisitedIndex = target.Count;
        foreach (var item in items.OrderBy(target.IndexOf).Reverse())
        {
            index = target.IndexOf(item);
            // Mirror of the forward step: moves down one place unless last or directly above a
            // selected item that stayed put.
            if (index < target.Count - 1 && index + 1 < lastVisitedIndex)
            {
                lastVisitedIndex = index + 1;
                target.Remove(item);
                target.Insert(lastVisitedIndex, item);
                added.Add(item);
            }
            else
            {
                lastVisitedIndex = index;
            }
        }
        return added;
    }

    public bool ReorderBackwardItem<T>(IList<T> list, T item)
    {
        return ReorderBackward(list, new List<T> { item }).Count > 0;
    }

    public IList<T> ReorderBackwardFromEnd<T>(IList<T> list, IList<T> items)
    {
        IList<T> target = list;
        List<T> added;
        added = new List<T>();
        int lastVisitedIndex = target.Count;
        foreach (var item in items.OrderBy(target.IndexOf).Reverse())
        {
            int index = target.IndexOf(item);
            if (index + 1 < lastVisitedIndex)
            {
                target.Remove(item);
                // Decrementing packs the selection at the bottom: [a,b,c,d] with a and b becomes
                // [c,d,a,b].
                target.Insert(--lastVisitedIndex, item);
                added.Add(item);
            }
            else
            {
                lastVisitedIndex = index;
            }
        }
        return added;
    }

    public bool ReorderBackwardFromEndItem<T>(IList<T> list, T item)
    {
        return ReorderBackwardFromEnd(list, new List<T> { item }).Count > 0;
    }
}
