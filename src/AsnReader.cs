/*
 * Consumes a DER byte buffer from the front. A copy of the input is kept in a list, and each read
 * removes the bytes it returns, so the position is simply how many bytes are gone. Each typed Read
 * method checks the tag byte, decodes the length with ReadLength and compares it with what remains
 * before taking content. The Is methods only peek at the next tag. The sequence and octet string
 * header readers return the length and leave the content for the caller's next reads. Failures
 * surface as AsnParseException carrying the offset at which the failing read began.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;

/// <summary>
/// Reads DER-encoded ASN.1 values one after another from a byte array.
/// </summary>
internal sealed class AsnReader
{
    /// <summary>
    /// Unread bytes; the head of the list is always the next byte to read.
    /// </summary>
    private List<byte> data;
    /// <summary>
    /// Input size, fixed at construction, used with the shrinking list to derive the position.
    /// </summary>
    private int initialCount;

    internal AsnReader(byte[] bytes)
    {
        // The input is copied into the list, so later changes to the caller's array don't affect
        // reading.
        data = new List<byte>(bytes.Length);
        data.AddRange(bytes);
        initialCount = data.Count;
    }

    /// <summary>
    /// Returns the number of bytes read so far.
    /// </summary>
    internal int GetPosition()
    {
        // Example: a 10-byte input with 4 bytes left gives position 6.
        return initialCount - data.Count;
    }

    /// <summary>
    /// Returns the number of bytes that are still unread.
    /// </summary>
    internal int GetRemaining()
    {
        return data.Count;
    }

    /// <summary>
    /// Appends the tag's decimal value to the looked-up message; position is the offset where the
    /// element began, not where the tag check failed.
    /// </summary>
    private AsnParseException CreateTagError(int messageId, byte tag, int position)
    {
        var message = new StringBuilder(StringLookup.GetString(messageId));
        message.AppendFormat(StringLookup.GetString(-1911963025), tag.ToString(CultureInfo.InvariantCulture));
        return new AsnParseException(message.ToString(), position);
    }

    private AsnParseException CreateLengthError(int messageId, int needed, int position)
    {
        var message = new StringBuilder(StringLookup.GetString(messageId));
        // The formatted message reports both the byte count asked for and the count still unread.
        message.AppendFormat(StringLookup.GetString(-1911962428),
            needed.ToString(CultureInfo.InvariantCulture),
            GetRemaining().ToString(CultureInfo.InvariantCulture));
        return new AsnParseException(message.ToString(), position);
    }

    private AsnParseException CreateOutOfRangeError(int position, Exception inner)
    {
        return new AsnParseException(StringLookup.GetString(-1911962966), position, inner);
    }

    /// <summary>
    /// Reads a length in short form or in long form with at most four length bytes.
    /// </summary>
    private int ReadLength()
    {
        var length = 0;
        var position = GetPosition();

        try
        {
            var first = ReadByte();
            // A clear high bit means short form, where the byte is the length itself: 0x25 gives
            // 37.
            if (first == (first & 0x7F))
                return first;

            // In long form the low seven bits count the length bytes that follow, most significant
            // first.
            var octets = first & 0x7F;
            if (octets > 4)
            {
                var message = new StringBuilder(StringLookup.GetString(-1911962903));
                message.AppendFormat(StringLookup.GetString(-1911962935), octets.ToString(CultureInfo.InvariantCulture));
                throw new AsnParseException(message.ToString(), position);
            }

            // Each length byte shifts the total left by eight: 0x82 0x01 0x00 reads two bytes and
            // gives 256.
            while (octets-- != 0)
            {
                length <<= 8;
                length |= ReadByte();
            }
        }
        catch (ArgumentOutOfRangeException ex)
        {
            // Index errors from the list are rewrapped, so callers see only AsnParseException with
            // this read's start offset.
            throw CreateOutOfRangeError(position, ex);
        }

        return length;
    }

    /// <summary>
    /// Skips a tag and returns the content that follows its length.
    /// </summary>
    internal byte[] ReadLengthPrefixed()
    {
        var position = GetPosition();

        try
        {
            // The tag byte is consumed without checking its value, so any tag is accepted here.
            ReadByte();
            var length = ReadLength();
            // Declared lengths beyond the unread bytes are rejected before any content is taken.
            if (length > GetRemaining())
                throw CreateLengthError(-1911963006, length, position);

            return ReadBytes(length);
        }
        catch (ArgumentOutOfRangeException ex)
        {
            throw CreateOutOfRangeError(position, ex);
        }
    }

    internal byte ReadByte()
    {
        var position = GetPosition();
        if (GetRemaining() == 0)
            throw CreateLengthError(-1911963006, 1, position);

        // Goes through ReadBytes, so the single byte is removed from the front like any other
        // content.
        return ReadBytes(1)[0];
    }

    internal byte[] ReadBytes(int count)
    {
        var position = GetPosition();
        if (count > GetRemaining())
            throw CreateLengthError(-1911963006, count, position);

        var result = new byte[count];
        try
        {
            // Copy, then remove from the front; RemoveRange shifts the rest down, so the head
            // stays the next unread byte.
            data.CopyTo(0, result, 0, count);
            data.RemoveRange(0, count);
        }
        catch (ArgumentOutOfRangeException ex)
        {
            throw CreateOutOfRangeError(position, ex);
        }

        return result;
    }

    internal bool IsNull()
    {
        // Peeks without consuming; callers must make sure bytes remain, since index 0 of an empty
        // list throws.
        return data[0] == 0x05;
    }

    internal int ReadNull()
    {
        var position = GetPosition();

        try
        {
            // A DER NULL must be exactly the two bytes 05 00; any other tag or a nonzero length
            // byte is rejected.
            var value = ReadByte();
            if (value != 0x05)
                throw CreateTagError(-1911963019, value, position);

            value = ReadByte();
            if (value != 0)
            {
                var message = new StringBuilder(StringLookup.GetString(-1911963057));
                message.AppendFormat(StringLookup.GetString(-1911963090), value.ToString(CultureInfo.InvariantCulture));
                throw new AsnParseException(message.ToString(), position);
            }

            return 0;
        }
        catch (ArgumentOutOfRangeException ex)
        {
            throw CreateOutOfRangeError(position, ex);
        }
    }

    internal bool IsSequence()
    {
        return data[0] == 0x30;
    }

    internal int ReadSequenceHeader()
    {
        var position = GetPosition();

        try
        {
            var tag = ReadByte();
            if (tag != 0x30)
                throw CreateTagError(-1911963106, tag, position);

            // Only the tag and length are consumed; the returned count covers the sequence's
            // children, which the caller reads next.
            var length = ReadLength();
            if (length > GetRemaining())
                throw CreateLengthError(-1911962396, length, position);

            return length;
        }
        catch (ArgumentOutOfRangeException ex)
        {
            throw CreateOutOfRangeError(position, ex);
        }
    }

    internal bool IsOctetString()
    {
        return data[0] == 0x04;
    }

    internal int ReadOctetStringLength()
    {
        var position = GetPosition();

        try
        {
            var tag = ReadByte();
            if (tag != 0x04)
                throw CreateTagError(-1911962636, tag, position);

            // The content bytes stay unread for the caller, for example through ReadBytes with the
            // returned length.
            var length = ReadLength();
            if (length > GetRemaining())
                throw CreateLengthError(-1911962666, length, position);

            return length;
        }
        catch (ArgumentOutOfRangeException ex)
        {
            throw CreateOutOfRangeError(position, ex);
        }
    }

    internal bool IsBitString()
    {
        return data[0] == 0x03;
    }

    /// <summary>
    /// Reads a bit string header and its unused-bits byte, which must be zero, and returns the number of content bytes.
    /// </summary>
    internal int ReadBitStringLength()
    {
        var position = GetPosition();

        try
        {
            var tag = ReadByte();
            if (tag != 0x03)
                throw CreateTagError(-1911962694, tag, position);

            var length = ReadLength();
            // The first content byte holds the number of unused bits in the last byte; it is
            // removed here, so the returned length excludes it.
            var unusedBits = data[0];
            data.RemoveAt(0);
            // Example: 03 03 00 AB CD returns 2 and leaves AB CD unread.
            var contentLength = length - 1;

            // The unused-bits byte is already consumed when this check fails.
            if (unusedBits != 0)
                throw new AsnParseException(StringLookup.GetString(-1911962730), position);

            return contentLength;
        }
        catch (ArgumentOutOfRangeException ex)
        {
            throw CreateOutOfRangeError(position, ex);
        }
    }

    internal bool IsInteger()
    {
        return data[0] == 0x02;
    }

    internal byte[] ReadIntegerBytes()
    {
        var position = GetPosition();

        try
        {
            var tag = ReadByte();
            if (tag != 0x02)
                throw CreateTagError(-1911962781, tag, position);

            var length = ReadLength();
            if (length > GetRemaining())
                throw CreateLengthError(-1911962792, length, position);

            return ReadBytes(length);
        }
        catch (ArgumentOutOfRangeException ex)
        {
            throw CreateOutOfRangeError(position, ex);
        }
    }

    internal byte[] ReadObjectIdentifierBytes()
    {
        var position = GetPosition();

        try
        {
            var tag = ReadByte();
            if (tag != 0x06)
                throw CreateTagError(-1911962821, tag, position);

            var length = ReadLength();
            if (length > GetRemaining())
                throw CreateLengthError(-1911962850, length, position);

            // Content is copied one byte at a time from the head, giving the same result as
            // ReadBytes with this length.
            var result = new byte[length];
            for (var i = 0; i < length; i++)
            {
                result[i] = data[0];
                data.RemoveAt(0);
            }

            return result;
        }
        catch (ArgumentOutOfRangeException ex)
        {
            throw CreateOutOfRangeError(position, ex);
        }
    }
}
