using System;
using System.Collections.Generic;
using System.Text;

/// <summary>
/// One entry of an ItemPackage: a target path, a description, a number and a folder flag.
/// </summary>
internal sealed class BookmarkNode
{
    private string target;
    private string description;
    private uint time;
    private bool isFolder;

    public void SetTarget(string value)
    {
        target = value;
    }

    public string GetDescription()
    {
        return description;
    }

    public void SetDescription(string value)
    {
        description = value;
    }

    public void SetTime(uint value)
    {
        time = value;
    }

    public bool IsFolder()
    {
        return isFolder;
    }

    public void SetIsFolder(bool value)
    {
        isFolder = value;
    }

    /// <summary>
    /// The entry in the layout ItemPackage.Load reads: number, 4 bytes, target, description,
    /// 4 bytes, folder flag. Each string is a uint32 byte length and UTF-16 text ending in the
    /// terminator; a null string has length 0.
    /// </summary>
    public IEnumerable<byte> Serialize()
    {
        List<byte> bytes = new List<byte>();
        bytes.AddRange(BitConverter.GetBytes(time));
        bytes.AddRange(new byte[4]);
        foreach (string text in new string[] { target, description })
        {
            byte[] raw = text == null ? new byte[0] : Encoding.Unicode.GetBytes(text + StringLookup.GetString(-1911949077));
            bytes.AddRange(BitConverter.GetBytes((uint)raw.Length));
            bytes.AddRange(raw);
        }
        bytes.AddRange(new byte[4]);
        bytes.AddRange(BitConverter.GetBytes(isFolder ? 1u : 0u));
        return bytes;
    }
}
