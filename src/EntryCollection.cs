/*
 * A plain Collection of ObjectSerializer items with no added behavior.
 */
using System.Collections.ObjectModel;

internal sealed class EntryCollection : Collection<ObjectSerializer> {
    public EntryCollection() {
    }
}
