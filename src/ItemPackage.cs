/*
 * Reads and writes a binary list of BookmarkNode entries. Load replaces the current entries by
 * parsing a byte array. It checks the fixed header, the declared length, each string's terminator
 * and that no bytes are left over, and throws InvalidDataException on any mismatch. Serialize
 * writes the same header, then a size, a version and a count, then each entry's own bytes. The
 * time passed to Load is stamped on every node rather than read from the data.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;

internal sealed class ItemPackage
{
    private List<BookmarkNode> entries;

    public ItemPackage()
    {
        SetEntries(new List<BookmarkNode>());
    }

    public void Load(byte[] data, uint time)
    {
        // Cleared before parsing, so a failed Load leaves only the entries read before the error.
        Entries().Clear();

        using (var stream = new MemoryStream(data))
            using (var reader = new BinaryReader(stream, Encoding.Unicode))
        {
            byte[] header;
            header = reader.ReadBytes(12);
            // The first 12 bytes must equal GetHeader's three four-byte values exactly.
            if (!GetHeader().ToArray().SequenceEqual(header))
            {
                throw new InvalidDataException();
            }
            {
                var payloadLength = reader.ReadUInt32();
                // The length field counts everything after the 12 header bytes, so an empty
                // package of 24 bytes must declare 12.
                if (header.Length + payloadLength != stream.Length)
                {
                    throw new InvalidDataException();
                }
            }
            reader.ReadBytes(4);
            {
                var entryCount = reader.ReadUInt32();
                for (uint i = 0; i < entryCount; i++)
                {
                    // The first eight bytes of each entry are read and discarded.
                    reader.ReadUInt32();
                    reader.ReadBytes(4);
                    uint targetLength = reader.ReadUInt32();
                    byte[] targetRaw = null;
                    string target = null;
                    if (targetLength > 0)
                    {
                        // Lengths are in bytes of UTF-16 text, two bytes per character.
                        targetRaw = reader.ReadBytes((int)targetLength);
                        target = Encoding.Unicode.GetString(targetRaw);
                        if (!target.EndsWith(StringLookup.GetString(-1911949077)))
                        {
                            throw new InvalidDataException();
                        }
                        // The check above requires the lookup string at the end; only the last
                        // character is then dropped.
                        target = target.Substring(0, target.Length - 1);
                    }
                    uint descriptionLength = reader.ReadUInt32();
                    byte[] descriptionRaw = null;
                    string description = null;
                    if (descriptionLength > 0)
                    {
                        descriptionRaw = reader.ReadBytes((int)descriptionLength);
                        description = Encoding.Unicode.GetString(descriptionRaw);
                        if (!description.EndsWith(StringLookup.GetString(-1911949077)))
                        {
                            throw new InvalidDataException();
                        }
                        description = description.Substring(0, description.Length - 1);
                    }
                    reader.ReadBytes(4);
                    uint isFolder = reader.ReadUInt32();
                    var node = new BookmarkNode();
                    node.SetTarget(target);
                    node.SetDescription(description);
                    node.SetTime(time);
                    node.SetIsFolder(isFolder == 1);
                    Entries().Add(node);
                }
                // Trailing bytes after the last entry make the data invalid.
                if (stream.Position != stream.Length)
                {
                    throw new InvalidDataException();
                }
            }
        }
    }

    private List<byte> GetHeader()
    {
        List<byte> header;
        header = new List<byte>();
        header.AddRange(BitConverter.GetBytes(12u));
        header.AddRange(BitConverter.GetBytes(10u));
        header.AddRange(BitConverter.GetBytes(0u));
        return header;
    }

    public List<byte> Serialize()
    {
        List<byte> result;
        int i;
        List<byte> body;
        byte[] bodyBytes;
        result = new List<byte>();
        body = new List<byte>();
        for (i = 0; i < Entries().Count; i++)
        {
            var entryBytes = Entries()[i].Serialize();
            body.AddRange(entryBytes);
        }
        bodyBytes = body.ToArray();
        var header = GetHeader().ToArray();
        // The 12 covers the size, version and count fields that follow the header, matching the
        // check in Load: two entries of 40 bytes each give size 92 and a 104-byte array.
        uint size = (uint) (12 + bodyBytes.Length);
        var version = BitConverter.GetBytes(1u);
        uint count = (uint) Entries().Count;
        result.AddRange(header);
        result.AddRange(BitConverter.GetBytes(size));
        result.AddRange(version);
        result.AddRange(BitConverter.GetBytes(count));
        result.AddRange(bodyBytes);
        return result;
    }

    public List<BookmarkNode> Entries()
    {
        return entries;
    }

    protected void SetEntries(List<BookmarkNode> value)
    {
        entries = value;
    }
}
