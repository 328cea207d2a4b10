/*
 * Produces DER encodings from keys, integers, strings and object identifiers. Static factory
 * methods wrap content in DerElement objects that carry a one-byte tag, and nothing is serialized
 * until Encode is called, which computes the length bytes and joins tag, length and content.
 * Container factories such as Sequence, BitString and OctetString call Encode on their children
 * and use the joined bytes as their own content, so a tree of elements becomes nested bytes from
 * the leaves up. The key methods build fixed nestings from the .NET key parameters and return the
 * top-level bytes in an EncodedKey. Besides two shared static arrays used as zero and empty
 * values, no state is kept between calls.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Security.Cryptography;

/// <summary>
/// Encodes keys and values with the Distinguished Encoding Rules (DER) of ASN.1.
/// </summary>
internal sealed class DerEncoder
{
    #region Private

    /// <summary>
    /// Shared single zero byte for empty integers and default lengths; it is returned and wrapped
    /// without copying, so its content must stay zero.
    /// </summary>
    private static byte[] zeroByte = new byte[1];
    /// <summary>
    /// Shared empty array returned wherever a result has no bytes; callers do not get a fresh
    /// array.
    /// </summary>
    private static byte[] emptyBytes = new byte[0];

    #endregion

    #region Public

    public DerEncoder()
    {
    }

    #endregion

    #region Internal

    /// <summary>
    /// Nests SEQUENCE { SEQUENCE { OID, SEQUENCE { p, q, g } }, BIT STRING { INTEGER y } }, and
    /// every number is made non-negative by PositiveInteger.
    /// </summary>
    internal static EncodedKey EncodePublicKey(DSAParameters parameters)
    {
        DerElement p = PositiveInteger(parameters.P);
        DerElement q = PositiveInteger(parameters.Q);
        DerElement g = PositiveInteger(parameters.G);
        DerElement domainParameters = Sequence(new DerElement[] { p, q, g });
        DerElement oid = ObjectIdentifier(StringLookup.GetString(-1911961697));
        DerElement algorithm = Sequence(new DerElement[] { oid, domainParameters });
        DerElement publicKey = BitString(PositiveInteger(parameters.Y));

        return new EncodedKey(Sequence(new DerElement[] { algorithm, publicKey }).Encode(), StringLookup.GetString(-1911961737));
    }

    /// <summary>
    /// Nests SEQUENCE { SEQUENCE { OID, NULL }, BIT STRING { SEQUENCE { modulus, exponent } } }.
    /// </summary>
    internal static EncodedKey EncodePublicKey(RSAParameters parameters)
    {
        DerElement oid = ObjectIdentifier(StringLookup.GetString(-1911961757));
        DerElement algorithm = Sequence(new DerElement[] { oid, Null() });
        DerElement modulus = PositiveInteger(parameters.Modulus);
        DerElement exponent = PositiveInteger(parameters.Exponent);
        DerElement publicKey = BitString(Sequence(new DerElement[] { modulus, exponent }));

        return new EncodedKey(Sequence(new DerElement[] { algorithm, publicKey }).Encode(), StringLookup.GetString(-1911961737));
    }

    /// <summary>
    /// Nests SEQUENCE { INTEGER 0, SEQUENCE { OID, SEQUENCE { p, q, g } }, OCTET STRING { INTEGER x
    /// } }, with the version built from the shared zero byte.
    /// </summary>
    internal static EncodedKey EncodePrivateKey(DSAParameters parameters)
    {
        DerElement version = Integer(zeroByte);
        DerElement p = PositiveInteger(parameters.P);
        DerElement q = PositiveInteger(parameters.Q);
        DerElement g = PositiveInteger(parameters.G);
        DerElement domainParameters = Sequence(new DerElement[] { p, q, g });
        DerElement oid = ObjectIdentifier(StringLookup.GetString(-1911961697));
        DerElement algorithm = Sequence(new DerElement[] { oid, domainParameters });
        DerElement privateKey = OctetString(PositiveInteger(parameters.X));

        return new EncodedKey(Sequence(new DerElement[] { version, algorithm, privateKey }).Encode(), StringLookup.GetString(-1911961762));
    }

    /// <summary>
    /// The inner OCTET STRING holds SEQUENCE { 0, modulus, exponent, D, P, Q, DP, DQ, InverseQ },
    /// and the same version element also opens the outer SEQUENCE { 0, SEQUENCE { OID, NULL },
    /// OCTET STRING }.
    /// </summary>
    internal static EncodedKey EncodePrivateKey(RSAParameters parameters)
    {
        DerElement version;
        DerElement modulus = PositiveInteger(parameters.Modulus);
        DerElement exponent = PositiveInteger(parameters.Exponent);
        DerElement d = PositiveInteger(parameters.D);
        DerElement p = PositiveInteger(parameters.P);
        DerElement q = PositiveInteger(parameters.Q);
        DerElement dp = PositiveInteger(parameters.DP);
        DerElement dq = PositiveInteger(parameters.DQ);
        DerElement inverseQ = PositiveInteger(parameters.InverseQ);

        version = Integer(new byte[1]);

        DerElement privateKey = OctetString(Sequence(new DerElement[] { version, modulus, exponent, d, p, q, dp, dq, inverseQ }));
        DerElement algorithm = Sequence(new DerElement[] { ObjectIdentifier(StringLookup.GetString(-1911961757)), Null() });

        return new EncodedKey(Sequence(new DerElement[] { version, algorithm, privateKey }).Encode(), StringLookup.GetString(-1911961762));
    }

    /// <summary>
    /// A null child throws; OptionalSequence gives an empty 30 00 instead.
    /// </summary>
    internal static DerElement Sequence(DerElement element)
    {
        if (IsEmpty(element))
        {
            throw new ArgumentException(StringLookup.GetString(-1911961781));
        }

        return new DerElement(0x30, element.Encode());
    }

    /// <summary>
    /// Concat drops null entries inside the array, so only a null or empty array throws.
    /// </summary>
    internal static DerElement Sequence(DerElement[] elements)
    {
        if (IsEmpty(elements))
        {
            throw new ArgumentException(StringLookup.GetString(-1911961781));
        }

        return new DerElement(0x30, Concat(elements));
    }

    /// <summary>
    /// Unlike Sequence, a missing child gives an empty SEQUENCE, encoded as 30 00.
    /// </summary>
    internal static DerElement OptionalSequence(DerElement element)
    {
        if (IsEmpty(element))
        {
            return new DerElement(0x30, emptyBytes);
        }

        return new DerElement(0x30, element.Encode());
    }

    internal static DerElement OptionalSequence(DerElement[] elements)
    {
        if (IsEmpty(elements))
        {
            return new DerElement(0x30, emptyBytes);
        }

        return new DerElement(0x30, Concat(elements));
    }

    internal static DerElement BitString(byte[] value)
    {
        return BitString(value, 0u);
    }

    /// <summary>
    /// The first content byte records how many low bits of the last byte are padding, from 0 to 7,
    /// so [0xA0] with 5 unused bits encodes as 03 02 05 A0. An empty value gives 03 00 with no
    /// count byte.
    /// </summary>
    internal static DerElement BitString(byte[] value, uint unusedBits)
    {
        if (IsEmpty(value))
        {
            return new DerElement(0x03, emptyBytes);
        }

        if (unusedBits >= 8u)
        {
            throw new ArgumentException(StringLookup.GetString(-1911961835));
        }

        byte[] content = Concat(new byte[] { (byte)unusedBits }, value);

        return new DerElement(0x03, content);
    }

    /// <summary>
    /// Uses the child's full encoding as the bit string content, with no unused bits.
    /// </summary>
    internal static DerElement BitString(DerElement element)
    {
        if (IsEmpty(element))
        {
            return new DerElement(0x03, emptyBytes);
        }

        return BitString(element.Encode(), 0u);
    }

    internal static DerElement BitString(DerElement[] elements)
    {
        if (IsEmpty(elements))
        {
            return new DerElement(0x03, emptyBytes);
        }

        return BitString(Concat(elements), 0u);
    }

    /// <summary>
    /// Encodes a string of binary digits as a bit string.
    /// </summary>
    internal static DerElement BitString(string bits)
    {
        if (IsEmpty(bits))
        {
            return BitString(emptyBytes);
        }

        int unusedBits;
        int i;
        int width = bits.Length;

        // Pads the digit count up to a multiple of eight: 10 digits give 6 unused bits, and 16
        // give 8, which is reset to 0 below.
        unusedBits = 8 - width % 8;

        if (8 == unusedBits)
        {
            unusedBits = 0;
        }

        for (i = 0; i < unusedBits; ++i)
        {
            // Appends the padding text once per unused bit, so each block read below has eight
            // characters.
            bits += StringLookup.GetString(-1911962372);
        }

        // The byte count rounds up, so 10 digits make 2 bytes.
        int byteWidth = (width + 7) / 8;
        List<byte> bytes = new List<byte>();

        for (i = 0; i < byteWidth; ++i)
        {
            string block = bits.Substring(i * 8, 8);
            byte next = 0;

            try
            {
                // Each block is parsed in base 2; a block that does not parse stops the loop,
                // keeps the bytes parsed so far and reports 0 unused bits.
                next = Convert.ToByte(block, 2);
            }
            catch (FormatException)
            {
                unusedBits = 0;
                break;
            }
            catch (OverflowException)
            {
                unusedBits = 0;
                break;
            }

            bytes.Add(next);
        }

        return BitString(bytes.ToArray(), (uint)unusedBits);
    }

    /// <summary>
    /// Empty or null input gives 04 00.
    /// </summary>
    internal static DerElement OctetString(byte[] value)
    {
        if (IsEmpty(value))
        {
            return new DerElement(0x04, emptyBytes);
        }

        return new DerElement(0x04, value);
    }

    /// <summary>
    /// A null child gives one zero content byte, encoded as 04 01 00, unlike OctetString(byte[]),
    /// which gives 04 00 for empty input.
    /// </summary>
    internal static DerElement OctetString(DerElement element)
    {
        if (IsEmpty(element))
        {
            return new DerElement(0x04, 0);
        }

        return new DerElement(0x04, element.Encode());
    }

    internal static DerElement OctetString(DerElement[] elements)
    {
        if (IsEmpty(elements))
        {
            return new DerElement(0x04, 0);
        }

        return new DerElement(0x04, Concat(elements));
    }

    /// <summary>
    /// Encodes a string of hexadecimal digits as an octet string.
    /// </summary>
    internal static DerElement OctetString(string hex)
    {
        if (IsEmpty(hex))
        {
            return OctetString(emptyBytes);
        }

        // Reads two hex digits per byte; an odd last digit is ignored, and parsing stops at the
        // first pair that is not valid hex, keeping the earlier bytes, so "0aff1" gives 0A FF.
        int byteWidth = hex.Length / 2;
        List<byte> bytes = new List<byte>();

        for (int i = 0; i < byteWidth; ++i)
        {
            string hexStr = hex.Substring(i * 2, 2);
            byte next = 0;

            try
            {
                next = Convert.ToByte(hexStr, 16);
            }
            catch (FormatException)
            {
                break;
            }
            catch (OverflowException)
            {
                break;
            }

            bytes.Add(next);
        }

        return OctetString(bytes.ToArray());
    }

    /// <summary>
    /// The bytes are used as given, so sign and minimal form are up to the caller; empty input
    /// becomes 02 01 00.
    /// </summary>
    internal static DerElement Integer(byte[] value)
    {
        if (IsEmpty(value))
        {
            return Integer(zeroByte);
        }

        return new DerElement(0x02, value);
    }

    /// <summary>
    /// Encodes an unsigned big-endian number as an integer, prefixing a zero byte
    /// when the high bit is set.
    /// </summary>
    internal static DerElement PositiveInteger(byte[] value)
    {
        byte[] result = null;
        // Works on a copy, so the element does not share the caller's array; a null or empty value
        // becomes a single zero.
        byte[] copy = CloneArray(value);

        if (IsEmpty(copy))
        {
            copy = zeroByte;
        }

        // A set top bit would read as negative, so a zero byte is put in front: [0x80] becomes 00
        // 80 and encodes as 02 02 00 80, while [0x7F] stays 02 01 7F.
        if (copy.Length != 0 && copy[0] > 127)
        {
            result = new byte[copy.Length + 1];
            result[0] = 0;
            Array.Copy(copy, 0, result, 1, value.Length);
        }
        else
        {
            result = copy;
        }

        return Integer(result);
    }

    /// <summary>
    /// Empty input encodes zero, and all-zero input is kept as given. Input whose first byte is 128
    /// or more passes through unchanged; any other value is replaced by its two's complement, so
    /// [0x01] is written as FF.
    /// </summary>
    internal static DerElement EncodeInteger(byte[] value)
    {
        if (IsEmpty(value))
        {
            return Integer(zeroByte);
        }

        if (IsZeroValue(value))
        {
            return Integer(value);
        }

        if (value[0] >= 128)
        {
            return Integer(value);
        }

        return Integer(TwosComplement(value));
    }

    /// <summary>
    /// Encode leaves out the length for tag 0x05, so the single zero content byte completes the
    /// standard 05 00 encoding.
    /// </summary>
    internal static DerElement Null()
    {
        return new DerElement(0x05, new byte[1]);
    }

    /// <summary>
    /// Removes the zero bytes at the start of the array.
    /// </summary>
    internal static byte[] TrimLeadingZeros(byte[] value)
    {
        // Null, empty or all-zero input gives a new empty array; otherwise leading zeros are
        // dropped from a copy, so 00 00 05 becomes 05.
        if (IsEmpty(value) || IsZeroValue(value))
        {
            return new byte[0];
        }

        byte[] pureList = CloneArray(value);
        int i = 0;

        foreach (byte b in pureList)
        {
            if (b != 0)
            {
                break;
            }
            ++i;
        }

        if (i == pureList.Length)
        {
            return value;
        }

        byte[] trimList = new byte[pureList.Length - i];
        Array.Copy(pureList, i, trimList, 0, trimList.Length);

        return trimList;
    }

    /// <summary>
    /// Removes the zero bytes at the end of the array.
    /// </summary>
    internal static byte[] TrimTrailingZeros(byte[] value)
    {
        // Reverses a copy, trims leading zeros and reverses back, so 01 00 00 becomes 01; null,
        // empty or all-zero input gives the shared empty array.
        if (IsEmpty(value) || IsZeroValue(value))
        {
            return emptyBytes;
        }

        byte[] pureList = CloneArray(value);
        Array.Reverse(pureList);

        byte[] trimList = TrimLeadingZeros(pureList);
        Array.Reverse(trimList);

        return trimList;
    }

    /// <summary>
    /// Encodes a dotted object identifier such as "1.2.3".
    /// </summary>
    internal static DerElement ObjectIdentifier(string value)
    {
        if (IsEmpty(value))
        {
            return null;
        }

        // Segments may be separated by dots or spaces. Parsing stops at the first empty or
        // non-numeric segment and keeps the arcs before it.
        string[] oidSegments = value.Split(new char[] { ' ', '.' });

        if (IsEmpty(oidSegments))
        {
            return null;
        }

        ulong result = 0;
        List<ulong> parts = new List<ulong>();

        foreach (string next in oidSegments)
        {
            if (next.Length == 0)
            {
                break;
            }

            try
            {
                result = Convert.ToUInt64(next, CultureInfo.InvariantCulture);
            }
            catch (FormatException)
            {
                break;
            }
            catch (OverflowException)
            {
                break;
            }

            parts.Add(result);
        }

        if (parts.Count == 0)
        {
            return null;
        }

        List<byte> bytes = new List<byte>();

        if (parts.Count >= 1)
        {
            // The first two arcs share one byte, computed as first * 40 + second and cast to a
            // byte; "1.2.840" gives 42 (0x2A).
            result = parts[0] * 40;
        }

        if (parts.Count >= 2)
        {
            result += parts[1];
        }

        bytes.Add((byte)result);

        // Each later arc is written in base 128, most significant group first, with the high bit
        // set on every byte except the last. For 840 the loop collects C8 and 86, the high bit of
        // the low group is cleared to give 48, and reversing yields 86 48, so "1.2.840" encodes as
        // 2A 86 48.
        for (int i = 2; i < parts.Count; ++i)
        {
            List<byte> segment = new List<byte>();
            ulong remaining = parts[i];

            do
            {
                segment.Add((byte)(0x80UL | (remaining & 0x7FUL)));
                remaining >>= 7;
            }
            while (remaining != 0);

            byte[] segmentBytes = segment.ToArray();
            segmentBytes[0] = (byte)(0x7F & segmentBytes[0]);

            Array.Reverse(segmentBytes);

            foreach (byte b in segmentBytes)
            {
                bytes.Add(b);
            }
        }

        return ObjectIdentifier(bytes.ToArray());
    }

    /// <summary>
    /// Null or empty input returns null rather than an element, and Concat then leaves it out of
    /// any enclosing sequence.
    /// </summary>
    internal static DerElement ObjectIdentifier(byte[] value)
    {
        if (IsEmpty(value))
        {
            return null;
        }

        return new DerElement(0x06, value);
    }

    #endregion

    #region Private

    /// <summary>
    /// Inverts every bit of a copy; empty input gives the shared empty array.
    /// </summary>
    private static byte[] OnesComplement(byte[] value)
    {
        if (IsEmpty(value))
        {
            return emptyBytes;
        }

        byte[] result = CloneArray(value);

        for (int i = result.Length - 1; i >= 0; --i)
        {
            result[i] = (byte)~result[i];
        }

        return result;
    }

    /// <summary>
    /// Negates a big-endian number by inverting each byte and adding one from the lowest byte up;
    /// all-zero input comes back as a copy. A carry left after the top byte adds a leading FF byte.
    /// </summary>
    private static byte[] TwosComplement(byte[] value)
    {
        if (IsEmpty(value))
        {
            return emptyBytes;
        }

        if (IsZeroValue(value))
        {
            return CloneArray(value);
        }

        byte[] result = CloneArray(value);
        int carry = 1;

        for (int i = result.Length - 1; i >= 0; --i)
        {
            result[i] = (byte)~result[i];
            int sum = result[i] + carry;
            result[i] = (byte)(sum & 0xFF);

            if (0x100 == (sum & 0x100))
            {
                carry = 1;
            }
            else
            {
                carry = 0;
            }
        }

        byte[] extended = null;

        if (1 == carry)
        {
            extended = new byte[result.Length + 1];
            extended[0] = 0xFF;
            Array.Copy(result, 0, extended, 1, result.Length);
        }
        else
        {
            extended = result;
        }

        return extended;
    }

    /// <summary>
    /// Encodes each non-null element twice, once to size the buffer and once to copy it, so the
    /// output follows array order with nulls skipped.
    /// </summary>
    private static byte[] Concat(DerElement[] elements)
    {
        if (IsEmpty(elements))
        {
            return new byte[0];
        }

        int totalLength = 0;

        foreach (DerElement element in elements)
        {
            if (element != null)
            {
                totalLength += element.Encode().Length;
            }
        }

        byte[] content = new byte[totalLength];
        int offset = 0;

        foreach (DerElement element in elements)
        {
            if (element != null)
            {
                byte[] piece = element.Encode();
                Array.Copy(piece, 0, content, offset, piece.Length);
                offset += piece.Length;
            }
        }

        return content;
    }

    private static byte[] Concat(byte[] first, byte[] second)
    {
        return Concat(new byte[][] { first, second });
    }

    /// <summary>
    /// Places contents of all pieces together.
    /// </summary>
    private static byte[] Concat(byte[][] pieces)
    {
        // Skips null pieces and joins the rest, in order, into one new array.
        if (IsEmpty(pieces))
        {
            return new byte[0];
        }

        int totalLength = 0;

        foreach (byte[] piece in pieces)
        {
            if (piece != null)
            {
                totalLength += piece.Length;
            }
        }

        byte[] content = new byte[totalLength];
        int lastVal = 0;

        foreach (byte[] piece in pieces)
        {
            if (piece != null)
            {
                Array.Copy(piece, 0, content, lastVal, piece.Length);
                lastVal += piece.Length;
            }
        }

        return content;
    }

    /// <summary>
    /// Null or empty input returns the shared empty array rather than a new one.
    /// </summary>
    private static byte[] CloneArray(byte[] array)
    {
        if (IsEmpty(array))
        {
            return emptyBytes;
        }

        byte[] pureList = new byte[array.Length];
        Array.Copy(array, pureList, array.Length);

        return pureList;
    }

    /// <summary>
    /// Null or empty input counts as not zero; otherwise the result is true only when every byte is
    /// zero.
    /// </summary>
    private static bool IsZeroValue(byte[] buf)
    {
        if (IsEmpty(buf))
        {
            return false;
        }

        bool isZeroValue = true;

        for (int i = 0; i < buf.Length; ++i)
        {
            if (buf[i] != 0)
            {
                isZeroValue = false;
                break;
            }
        }

        return isZeroValue;
    }

    private static bool IsEmpty(byte[] data)
    {
        if (data == null || data.Length == 0)
        {
            return true;
        }

        return false;
    }

    private static bool IsEmpty(string s)
    {
        if (s == null || s.Length == 0)
        {
            return true;
        }

        return false;
    }

    private static bool IsEmpty(string[] s)
    {
        if (s == null || s.Length == 0)
        {
            return true;
        }

        return false;
    }

    private static bool IsEmpty(DerElement element)
    {
        if (element == null)
        {
            return true;
        }

        return false;
    }

    private static bool IsEmpty(DerElement[] elements)
    {
        if (elements == null || elements.Length == 0)
        {
            return true;
        }

        return false;
    }

    private static bool IsEmpty(byte[][] ba)
    {
        if (ba == null || ba.Length == 0)
        {
            return true;
        }

        return false;
    }

    #endregion

    /// <summary>
    /// Represents a single tag-length-value element.
    /// </summary>
    internal sealed class DerElement
    {
        #region Private

        private bool _hasExplicitLength;
        private byte[] _tag;
        private byte[] _lengthBytes;
        private byte[] _content;

        #endregion

        #region Public

        /// <summary>
        /// Stores the one byte as the whole content, so DerElement(0x04, 0) encodes as 04 01 00.
        /// </summary>
        public DerElement(byte tag, byte content)
        {
            _hasExplicitLength = false;
            _tag = new byte[] { tag };
            _content = new byte[] { content };
        }

        public DerElement(byte tag, byte[] content)
        {
            _hasExplicitLength = false;
            _tag = new byte[] { tag };
            _content = content;
        }

        /// <summary>
        /// Lengths given here are written as they are and never recomputed.
        /// </summary>
        public DerElement(byte tag, byte[] lengthBytes, byte[] content)
        {
            _hasExplicitLength = true;
            _tag = new byte[] { tag };
            _lengthBytes = lengthBytes;
            _content = content;
        }

        public byte[] GetTag()
        {
            if (_tag == null)
            {
                return DerEncoder.emptyBytes;
            }

            return _tag;
        }

        /// <summary>
        /// For an element without an explicit length, this stays empty until Encode has computed
        /// the length.
        /// </summary>
        public byte[] GetLengthBytes()
        {
            if (_lengthBytes == null)
            {
                return DerEncoder.emptyBytes;
            }

            return _lengthBytes;
        }

        public byte[] GetContent()
        {
            if (_content == null)
            {
                return DerEncoder.emptyBytes;
            }

            return _content;
        }

        /// <summary>
        /// The next Encode picks up the new content, because the length is recomputed on every
        /// call.
        /// </summary>
        public void SetContent(byte[] content)
        {
            _content = content;
        }

        #endregion

        #region Internal

        /// <summary>
        /// Explicit lengths are used as stored; otherwise the length is recomputed from the current
        /// content, and NULL elements are written as tag plus content with no length bytes.
        /// </summary>
        internal byte[] Encode()
        {
            if (_hasExplicitLength)
            {
                return Concat(new byte[][] { _tag, _lengthBytes, _content });
            }

            ComputeLengthBytes();

            if (0x05 == _tag[0])
            {
                return Concat(new byte[][] { _tag, _content });
            }

            return Concat(new byte[][] { _tag, _lengthBytes, _content });
        }

        #endregion

        #region Private

        private bool HasExplicitLength()
        {
            return _hasExplicitLength;
        }

        private void SetHasExplicitLength(bool hasExplicitLength)
        {
            _hasExplicitLength = hasExplicitLength;
        }

        private void ComputeLengthBytes()
        {
            // Null content encodes a length of zero.
            if (_content == null)
            {
                _lengthBytes = DerEncoder.zeroByte;
                return;
            }

            if (0x05 == _tag[0])
            {
                _lengthBytes = DerEncoder.emptyBytes;
                return;
            }

            byte[] length = null;

            // Below 128 the short form is one byte; larger lengths use 0x81 to 0x84, followed by
            // one to four big-endian bytes, so a 300-byte content gets 82 01 2C.
            if (_content.Length < 128)
            {
                length = new byte[1];
                length[0] = (byte)_content.Length;
            }
            else if (_content.Length <= 0xFF)
            {
                length = new byte[2];
                length[0] = 0x81;
                length[1] = (byte)(_content.Length & 0xFF);
            }
            else if (_content.Length <= 0xFFFF)
            {
                length = new byte[3];
                length[0] = 0x82;
                length[1] = (byte)((_content.Length & 0xFF00) >> 8);
                length[2] = (byte)(_content.Length & 0xFF);
            }
            else if (_content.Length <= 0xFFFFFF)
            {
                length = new byte[4];
                length[0] = 0x83;
                length[1] = (byte)((_content.Length & 0xFF0000) >> 16);
                length[2] = (byte)((_content.Length & 0xFF00) >> 8);
                length[3] = (byte)(_content.Length & 0xFF);
            }
            else
            {
                length = new byte[5];
                length[0] = 0x84;
                length[1] = (byte)((_content.Length & 0xFF000000L) >> 24);
                length[2] = (byte)((_content.Length & 0xFF0000) >> 16);
                length[3] = (byte)((_content.Length & 0xFF00) >> 8);
                length[4] = (byte)(_content.Length & 0xFF);
            }

            _lengthBytes = length;
        }

        /// <summary>
        /// Joins like the outer class's Concat: nulls are skipped and the pieces are copied in
        /// order.
        /// </summary>
        private byte[] Concat(byte[][] pieces)
        {
            if (DerEncoder.IsEmpty(pieces))
            {
                return new byte[0];
            }

            int totalLength = 0;

            foreach (byte[] piece in pieces)
            {
                if (piece != null)
                {
                    totalLength += piece.Length;
                }
            }

            byte[] content = new byte[totalLength];
            int offset = 0;

            foreach (byte[] piece in pieces)
            {
                if (piece != null)
                {
                    Array.Copy(piece, 0, content, offset, piece.Length);
                    offset += piece.Length;
                }
            }

            return content;
        }

        #endregion
    }

    /// <summary>
    /// Wraps encoded key data.
    /// </summary>
    internal sealed class EncodedKey
    {
        #region Private

        /// <summary>
        /// Holds the full top-level encoding of the key, as built by the encoder.
        /// </summary>
        private byte[] _keyBytes;
        private string _algorithmOid;

        #endregion

        #region Internal

        internal EncodedKey(byte[] keyBytes, string algorithmOid)
        {
            _keyBytes = keyBytes;

            _algorithmOid = algorithmOid;
        }

        /// <summary>
        /// A null array counts as length zero.
        /// </summary>
        internal int GetKeyLength()
        {
            if (_keyBytes == null)
            {
                return 0;
            }

            return _keyBytes.Length;
        }

        /// <summary>
        /// Returns the stored array itself, so changes made by the caller show up in this object; a
        /// null array gives a new empty one.
        /// </summary>
        internal byte[] GetKeyBytes()
        {
            if (_keyBytes == null)
            {
                return new byte[0];
            }

            return _keyBytes;
        }

        internal string GetAlgorithmOid()
        {
            return _algorithmOid;
        }

        #endregion
    }
}
