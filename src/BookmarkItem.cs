/*
 * Holds one name/value pair, gives it a text form, and looks up a value by name across any
 * sequence of such pairs.
 */
using System;
using System.Collections.Generic;
using System.Text;

internal sealed class BookmarkItem
{
    // Fields
    private string name;
    private string value;

    // Methods
    public BookmarkItem(string name, string value)
    {
        this.name = name;
        this.value = value;
    }

    public string GetName()
    {
        return this.name;
    }

    public string GetValue()
    {
        return this.value;
    }

    public override string ToString()
    {
        // The text is built from the name, a string from StringLookup, the value and a closing
        // double quote, in that order.
        return new StringBuilder().Append(this.GetName()).Append(StringLookup.GetString(-1911947511)).Append(this.GetValue()).Append('"').ToString();
    }

    public static string FindValue(IEnumerable<BookmarkItem> items, string name)
    {
        foreach (BookmarkItem item in items)
        {
            // string.Equals here is ordinal and case-sensitive, and the first match wins, so later
            // pairs with a duplicate name are never returned; no match gives null.
            if (string.Equals(name, item.GetName()))
            {
                return item.GetValue();
            }
        }
        return null;
    }
}
