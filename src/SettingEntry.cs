/// <summary>
/// Holds one key/value setting with an optional extra string and an EntryKind, exposing Extra,
/// Value and Kind both as public fields and through accessor methods.
/// </summary>
internal sealed class SettingEntry
{
    private string key = null;
    public string Extra = null;
    public string Value = null;
    public EntryKind Kind = EntryKind.IsFolder;

    /// <summary>
    /// Defaults the kind to IsFolder, the same value as the field initializer.
    /// </summary>
    public SettingEntry(string key, string value)
    {
        this.SetKey(key);
        this.SetValue(value);
        this.SetKind(EntryKind.IsFolder);
    }

    public SettingEntry(string key, string value, EntryKind kind)
    {
        this.SetKey(key);
        this.SetValue(value);
        this.SetKind(kind);
    }

    /// <summary>
    /// Supplying an extra string marks the entry as IsBookmark.
    /// </summary>
    public SettingEntry(string key, string value, string extra)
    {
        this.SetKey(key);
        this.SetValue(value);
        this.SetExtra(extra);
        this.SetKind(EntryKind.IsBookmark);
    }

    public string GetKey()
    {
        return this.key;
    }

    public void SetKey(string value)
    {
        this.key = value;
    }

    public string GetExtra()
    {
        return this.Extra;
    }

    public void SetExtra(string value)
    {
        this.Extra = value;
    }

    public string GetValue()
    {
        return this.Value;
    }

    public void SetValue(string value)
    {
        this.Value = value;
    }

    public EntryKind GetKind()
    {
        return this.Kind;
    }

    public void SetKind(EntryKind value)
    {
        this.Kind = value;
    }

    public override string ToString()
    {
        // Joins key and value with a looked-up separator; a null key or value contributes an empty
        // string.
        return this.key + StringLookup.GetString(-1911947517) + this.Value;
    }
}
