/*
 * Mutable record of a label, description, timestamp, arbitrary tag, enabled flag and parent. The
 * timestamp is stamped with local time when the object is built. Entries start enabled. Every
 * other field stays null until set. No accessor validates or copies its value.
 */
using System;

internal sealed class EntryMetadata {
    private string label;
    private string description;
    private DateTime timestamp;
    private object tag;
    private ParentNode2 parent;
    private bool isEnabled = true;
    public EntryMetadata() {
        timestamp = DateTime.Now;
    }
    public string GetLabel() {
        return label;
    }
    public void SetLabel(string value) {
        label = value;
    }
    public string GetDescription() {
        return description;
    }
    public void SetDescription(string value) {
        description = value;
    }
    public DateTime GetTimestamp() {
        return timestamp;
    }
    public void SetTimestamp(DateTime value) {
        timestamp = value;
    }
    public object GetTag() {
        return tag;
    }
    public void SetTag(object value) {
        tag = value;
    }
    public bool GetIsEnabled() {
        return isEnabled;
    }
    public void SetIsEnabled(bool value) {
        isEnabled = value;
    }
    public ParentNode2 GetParent() {
        return parent;
    }
    public void SetParent(ParentNode2 value) {
        parent = value;
    }
}
