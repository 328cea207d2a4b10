/*
 * Reads a tagged binary object file and rebuilds it as XML inside an XmlDocument. LoadAsXml checks
 * two leading magic ints and reads a 32-byte trailer for the object count and data length.
 * ParseStream then decodes the body one tagged object at a time into the flat nodes list, in file
 * order. Arrays and dictionaries hold only integer indices into that same list, through the Pool
 * field of ArrayValue and MapValue, so they are resolved only when WriteElement reads them.
 * WriteElement walks down from nodes[0], using openNodes to reject cycles, and adds one element
 * per object. All multi-byte numbers are big-endian.
 */
using System;
using System.IO;
using System.Xml;
using System.Collections;
using System.Reflection;
using System.Text;

internal sealed class BinaryXmlReader
{
	/// <summary>
	/// Both this value and MAGIC_VERSION must match the first two big-endian ints of the file, or
	/// IsBinaryXmlFile returns false and LoadAsXml throws.
	/// </summary>
	private const int MAGIC_HEADER = 1651534953;
	private const int MAGIC_VERSION = 1936994352;
	/// <summary>
	/// A low nibble of 0x0F in a binary, string, Unicode, array or dictionary tag means the real
	/// length follows as a separate int object, read by ReadVariableLength. Smaller nibbles are the
	/// length itself, so only lengths 0 to 14 fit inline.
	/// </summary>
	private const int SIZE_TPART = 0x0F;

	/// <summary>
	/// Object count from the trailer; ParseStream uses it to choose one-byte references (count up
	/// to 255) or two-byte references for arrays and dictionaries.
	/// </summary>
	private int numNodes;
	private int DecodedChecksum;
	private int filterId;
	private int dataLength;
	/// <summary>
	/// Every decoded object in file order. Container indices point into this list, and nodes[0] is
	/// treated as the root.
	/// </summary>
	private ArrayList nodes;
	/// <summary>
	/// Containers on the current WriteElement recursion path, used to detect a container that
	/// contains itself.
	/// </summary>
	private ArrayList openNodes = new ArrayList();

	public BinaryXmlReader() : base()
	{
	}

	/// <summary>
	/// Only the first eight bytes are inspected; a file shorter than four bytes makes ReadInt throw
	/// IOException instead of returning false.
	/// </summary>
	public static bool IsBinaryXmlFile(string filename)
	{
		using (FileStream fs = File.OpenRead(filename))
		{
			int magicHeader = ReadInt(fs);
			int version = ReadInt(fs);

			if (magicHeader == MAGIC_HEADER && version == MAGIC_VERSION)
				return true;
			else
				return false;
		}
	}

	public void LoadAsXml(string filename, XmlDocument ret)
	{
		byte[] data = null;
		using (FileStream fs = System.IO.File.OpenRead(filename))
		{
			int magicHeader = ReadInt(fs);
			int version = ReadInt(fs);

			if (magicHeader != MAGIC_HEADER || version != MAGIC_VERSION)
				throw new IOException("File is not a version 3.01 file");

			// The last 32 bytes are four big-endian longs: checksum, object count, filter id and
			// data length, each narrowed to int.
			fs.Seek(fs.Length - 32, SeekOrigin.Begin);
			DecodedChecksum = (int) ReadLong(fs);
			numNodes = (int) ReadLong(fs);
			filterId = (int) ReadLong(fs);
			dataLength = (int) ReadLong(fs);

			// dataLength includes the eight header bytes, so it must be at least 8 and no larger
			// than the file.
			if (dataLength < 8 || dataLength > fs.Length)
				throw new IOException("Invalid data length: " + dataLength);

			// The body starts right after the header. For example, dataLength 120 gives a 112-byte
			// buffer filled from offset 8.
			data = new byte[dataLength - 8];

			fs.Seek(8, SeekOrigin.Begin);
			fs.Read(data, 0, data.Length);
		}

		// The pool is recreated on each load because ParseStream only appends to it.
		nodes = new ArrayList();

		using (MemoryStream ms = new MemoryStream(data))
		{
			ParseStream(ms);
		}

		// Without at least one object there is no root for WriteElement.
		if (nodes.Count == 0)
			throw new IOException("File contains no objects");

		if (ret == null)
			ret = new XmlDocument();
		// The wrapper element, its attribute name and the attribute value all come from
		// StringLookup; the decoded tree goes under this element.
		XmlElement root = ret.CreateElement(StringLookup.GetString(-1911975793));
		ret.AppendChild(root);
		XmlAttribute attr = ret.CreateAttribute(StringLookup.GetString(-1911948917));
		attr.Value = StringLookup.GetString(-1911960306);
		root.Attributes.Append(attr);

		// Only objects reachable from nodes[0] reach the XML; pooled objects that no container
		// references are left out.
		WriteElement(root, nodes[0]);
	}

	/// <summary>
	/// Turns one pooled object into a single child element of parent, recursing into containers.
	/// The type tests run in order, and an object matching none of them takes the last branch,
	/// which uses ToString.
	/// </summary>
	private void WriteElement(XmlElement parent, object node)
	{
		XmlElement elem = null;

		if (node is MapValue)
		{
			// A container already in openNodes is its own ancestor and would recurse forever.
			// Removing it in finally lets the same container appear again in a separate branch
			// without being mistaken for a cycle.
			if (openNodes.Contains(node))
				throw new IOException("Recursive reference in dictionary");
			openNodes.Add(node);
			try
			{
				MapValue list = (MapValue) node;
				elem = parent.OwnerDocument.CreateElement(StringLookup.GetString(-1911975813));
				// Keys and values become alternating siblings inside the dictionary element: a key
				// element with the key text, then the element produced for its value.
				for (int i = 0; i < list.Keys.Length; i++)
				{
					XmlElement item = parent.OwnerDocument.CreateElement(StringLookup.GetString(-1911975834));
					item.InnerText = list.GetKey(i);
					elem.AppendChild(item);

					WriteElement(elem, list.GetValueAt(i));
				}
			}
			finally
			{
				openNodes.Remove(node);
			}
		}
		else if (node is ArrayValue)
		{
			if (openNodes.Contains(node))
				throw new IOException("Recursive reference in array");
			openNodes.Add(node);
			try
			{
				elem = parent.OwnerDocument.CreateElement(StringLookup.GetString(-1911975828));
				ArrayValue ar = (ArrayValue) node;
				for (int i = 0; i < ar.Indices.Length; i++)
				{
					WriteElement(elem, ar.GetItem(i));
				}
			}
			finally
			{
				openNodes.Remove(node);
			}
		}
		else if (node is string)
		{
			elem = parent.OwnerDocument.CreateElement(StringLookup.GetString(-1911975848));
			elem.InnerText = (string) node;
		}
		else if (node is int)
		{
			elem = parent.OwnerDocument.CreateElement(StringLookup.GetString(-1911975867));
			elem.InnerText = ((int) node).ToString();
		}
		else if (node is long)
		{
			// Integers from ReadIntLength are pooled as long, so they take this branch. int and
			// long share one element name, and so do float and double below.
			elem = parent.OwnerDocument.CreateElement(StringLookup.GetString(-1911975867));
			elem.InnerText = ((long) node).ToString();
		}
		else if (node is float)
		{
			elem = parent.OwnerDocument.CreateElement(StringLookup.GetString(-1911975881));
			elem.InnerText = ((float) node).ToString();
		}
		else if (node is double)
		{
			elem = parent.OwnerDocument.CreateElement(StringLookup.GetString(-1911975881));
			elem.InnerText = ((double) node).ToString();
		}
		else if (node is bool)
		{
			elem = parent.OwnerDocument.CreateElement(StringLookup.GetString(-1911975902));
			elem.InnerText = ((bool) node).ToString();
		}
		else if (node is byte[])
		{
			elem = parent.OwnerDocument.CreateElement(StringLookup.GetString(-1911976631));
			// Binary data is written as Base64 text.
			elem.InnerText = Convert.ToBase64String((byte[]) node);
		}
		else if (node is DateTime)
		{
			elem = parent.OwnerDocument.CreateElement(StringLookup.GetString(-1911975892));
			// The date text uses a format string taken from StringLookup.
			elem.InnerText = ((DateTime) node).ToString(StringLookup.GetString(-1911975909));
		}
		else
		{
			elem = parent.OwnerDocument.CreateElement(StringLookup.GetString(-1911975430));
			elem.InnerText = node.ToString();
		}

		parent.AppendChild(elem);
	}

	/// <summary>
	/// Reads one tag byte at a time until the stream ends or an end tag appears. The high nibble
	/// selects the object type, and the low nibble holds a size, a power-of-two exponent or a
	/// constant. For example, tag 0x52 is a 2-byte ASCII string, and 0x12 is an int of 1 &lt;&lt; 2
	/// = 4 bytes.
	/// </summary>
	private void ParseStream(MemoryStream stream)
	{
		int part;

		while( (part = stream.ReadByte()) != -1)
		{
			//See if we've got opening tags
			int partType = (part & 0xF0) >> 4;
			switch(partType)
			{
				case 0: //Constant

					int constant = part & 0x0F;
					ReadConstant(stream, constant);
					break;

				case 1: //Int

					// The nibble is an exponent: 0 to 3 give 1, 2, 4 or 8 bytes, and larger
					// results are rejected by ReadIntLength.
					int intSize = 1 << (part & 0x0F);
					ReadIntLength(stream, intSize);
					break;

				case 2: //Float
					// Only exponents 2 and 3, that is 4- or 8-byte values, are accepted by
					// ReadFloatLength.
					int floatSize = 1 << (part & 0x0F);
					ReadFloatLength(stream, floatSize);
					break;

				case 3://Reserved for dates
					// Only tag 0x33 is accepted as a date, and it is followed by an 8-byte double.
					if( (part & 0x0F) != 0x03)
						throw new IOException("Reserved: " + System.Convert.ToString(part, 2));

					ReadDateTime(stream);
					break;

				case 4://Binary
					int bytes = part & 0x0F;
					// Example: tag 0x4F means the byte count follows as an int object, while 0x45
					// means five bytes follow directly.
					if(bytes == SIZE_TPART)
					{
						bytes = ReadVariableLength(stream);
					}

					ReadBinary(stream, bytes);
					break;

				case 5://String
					int size = part & 0x0F;
					if(size == SIZE_TPART)
					{
						size = ReadVariableLength(stream);
					}

					ReadAsciiString(stream, size);
					break;

				case 6://Unicode
					int usize = part & 0x0F;
					if(usize == SIZE_TPART)
					{
						usize = ReadVariableLength(stream);
					}

					ReadUnicodeString(stream, usize);
					break;

				case 7://End
					// Parsing stops here without an error, and any bytes after this tag are
					// ignored.
					Console.WriteLine("Reserved: " + System.Convert.ToString(part, 2));
					return;

				case 8://UID: low nibble + 1 bytes, read as an int
					// For example, 0x80 reads one byte and 0x83 reads four. Nibbles of 8 or more
					// ask for over 8 bytes and throw in ReadIntLength.
					int range = (part & 0x0F) + 1;
					ReadIntLength(stream, range);
					break;

				case 9:
					throw new IOException("Reserved: " + System.Convert.ToString(part, 2));

				case 10://Array
					int dsize = part & 0x0F;
					if(dsize == SIZE_TPART)
					{
						dsize = ReadVariableLength(stream);
					}

					// Up to 255 objects fit one-byte indices; larger files use two-byte big-endian
					// indices. The same rule picks the dictionary reader below.
					if(numNodes <= 255)
					{
						ReadSmallArray(stream, dsize);
					}
					else
					{
						ReadLargeArray(stream, dsize);
					}

					break;

				case 11:
					throw new IOException("Reserved: " + System.Convert.ToString(part, 2));
				case 12:
					throw new IOException("Reserved: " + System.Convert.ToString(part, 2));
				case 13://Dictionary
					int asize = part & 0x0F;
					if(asize == SIZE_TPART)
					{
						asize = ReadVariableLength(stream);
					}

					if(numNodes <= 255)
					{
						ReadSmallDictionary(stream, asize);
					}
					else
					{
						ReadLargeDictionary(stream, asize);
					}
					break;

				case 14:
					throw new IOException("Reserved: " + System.Convert.ToString(part, 2));

				case 15:
					throw new IOException("Reserved: " + System.Convert.ToString(part, 2));
			}
		}

		return;
	}

	/// <summary>
	/// Reads the int object that follows a 0x0F length nibble. Example: bytes 0x11 0x01 0x2C give
	/// an int tag with exponent 1, so two bytes follow, and the value 0x012C = 300.
	/// </summary>
	private int ReadVariableLength(MemoryStream stream)
	{
		int length = stream.ReadByte();

		if(length == -1)
			throw new IOException("Invalid byte encountered while reading variable length value");

		//Length must be encoded as an int
		if( (length & 0xF0) >> 4 != 1)
			throw new IOException("Invalid tag: " + System.Convert.ToString(length, 2));

		int lengthBits = 1 << (length & 0x0F);
		if(lengthBits > 8)
			throw new IOException("Unsupported variable length size: " + lengthBits);

		long retValue = 0;

		for(int i = 0; i < lengthBits; i++)
		{
			int next = stream.ReadByte();
			if(next == -1)
				throw new IOException("Invalid byte encountered while reading variable length value");

			//Make space for the next
			retValue <<= 8;
			//Add the lower 8 bits
			retValue |= (long) next;
		}

		// The value may not exceed the bytes left in the body. This caps the size of the string,
		// binary and container arrays allocated from it.
		if(retValue < 0 || retValue > stream.Length - stream.Position)
			throw new IOException("Invalid variable length value: " + retValue);

		return (int) retValue;
	}

	/// <summary>
	/// Null is pooled as a real entry and takes up an index. Constant 0x0F consumes only the tag
	/// and adds nothing, so later indices do not count it. Any other constant throws.
	/// </summary>
	private void ReadConstant(MemoryStream stream, int constant)
	{
		switch(constant)
		{
			case 0x00://Null
				nodes.Add(null);
				break;

			case 0x08: //False
				nodes.Add(false);
				break;

			case 0x09: //True
				nodes.Add(true);
				break;

			default:
				throw new IOException("Invalid constant: " + System.Convert.ToString(constant, 2));

			case 0xF: //Nothing

				break;
		}
	}

	/// <summary>
	/// Each element is a one-byte index into nodes. The target may come later in the file, because
	/// it is looked up only in GetItem.
	/// </summary>
	private void ReadSmallArray(MemoryStream stream, int size)
	{
		BinaryXmlReader.ArrayValue list = new ArrayValue();
		list.Pool = nodes;
		list.Indices = new int[size];

		for(int i = 0; i < size; i++)
		{
			list.Indices[i] = stream.ReadByte() & 0xFF;
			if(list.Indices[i] == -1)
				throw new IOException("Error reading dictionary");
		}

		nodes.Add(list);
	}

	/// <summary>
	/// Indices are two-byte big-endian values masked with 0xFFFF, so they range from 0 to 65535 and
	/// are never negative.
	/// </summary>
	private void ReadLargeArray(MemoryStream stream, int size)
	{
		BinaryXmlReader.ArrayValue list = new ArrayValue();
		list.Pool = nodes;
		list.Indices = new int[size];

		for(int i = 0; i < size; i++)
		{
			list.Indices[i] = (ReadShort(stream) & 0xFFFF);
			if(list.Indices[i] == -1)
				throw new IOException(StringLookup.GetString(-1911972133));
		}

		nodes.Add(list);
	}

	private void ReadBinary(MemoryStream stream, int size)
	{
		byte[] binary = new byte[size];
		stream.Read(binary, 0, binary.Length);

		nodes.Add(binary);
	}

	/// <summary>
	/// All keys are stored first and all values after them, each as a one-byte index; pair i is
	/// Keys[i] with Values[i].
	/// </summary>
	private void ReadSmallDictionary(MemoryStream stream, int size)
	{
		BinaryXmlReader.MapValue list = new MapValue();
		list.Pool = nodes;
		list.Keys = new int[size];
		list.Values = new int[size];

		for(int i = 0; i < size; i++)
			list.Keys[i] = stream.ReadByte() & 0xFF;

		for(int i = 0; i < size; i++)
			list.Values[i] = stream.ReadByte() & 0xFF;

		nodes.Add(list);
	}

	/// <summary>
	/// Same layout as ReadSmallDictionary, but with two-byte indices masked to 0 to 65535.
	/// </summary>
	private void ReadLargeDictionary(MemoryStream stream, int size)
	{
		BinaryXmlReader.MapValue list = new MapValue();
		list.Pool = nodes;
		list.Keys = new int[size];
		list.Values = new int[size];

		for(int i = 0; i < size; i++)
			list.Keys[i] = ReadShort(stream) & 0xFFFF;

		for(int i = 0; i < size; i++)
			list.Values[i] = ReadShort(stream) & 0xFFFF;

		nodes.Add(list);
	}
	/// <summary>
	/// Here size counts bytes, one per character.
	/// </summary>
	private void ReadAsciiString(MemoryStream stream, int size)
	{
		byte[] str = new byte[size];
		stream.Read(str, 0, str.Length);

		string s = System.Text.Encoding.ASCII.GetString(str);
		nodes.Add(s);
	}

	/// <summary>
	/// Builds a big-endian value from length bytes. An 8-byte value with its top bit set becomes a
	/// negative long.
	/// </summary>
	private void ReadIntLength(MemoryStream stream, int length)
	{
		if(length > 8)
			throw new IOException("Unsupported variable int length: " + length);

		long retValue = 0;

		for(int i = 0; i < length; i++)
		{
			int cur = stream.ReadByte();
			if(cur == -1)
				throw new IOException("Invalid byte encountered while reading variable length int");

			retValue <<= 8;
			retValue |= (byte) cur;
		}

		nodes.Add(retValue);
	}

	private void ReadFloatLength(MemoryStream stream, int length)
	{
		switch(length)
		{
			case 4:
				nodes.Add(ReadFloat(stream));
				break;

			case 8:
				nodes.Add(ReadDouble(stream));
				break;

			default:
				throw new IOException("Unsupported variable length float size: " + length);
		}
	}

	/// <summary>
	/// The 8 bytes are still consumed so the next tag is read from the right position, and a
	/// default DateTime is pooled in place of the value.
	/// </summary>
	private void ReadDateTime(MemoryStream stream)
	{
		//Let's just ignore it
		ReadDouble(stream);
		nodes.Add(new DateTime());
	}
	/// <summary>
	/// Here size counts two-byte big-endian characters, not bytes.
	/// </summary>
	private void ReadUnicodeString(MemoryStream stream, int size)
	{
		char[] chars = new char[size];

		for(int i = 0; i < size; i++)
		{
			chars[i] = ReadChar(stream);
		}

		string s = new string(chars);

		nodes.Add(s);
	}

	#region Read Utils
	//Big endian!!!!
	private static char ReadChar(Stream stream)
	{	
		// Each reader takes exactly its width in one Read call and throws IOException on a short
		// read. Bytes are reversed on little-endian hosts so BitConverter sees the stored
		// big-endian order.
		byte[] bytes = new byte[2];

		if(stream.Read(bytes, 0, 2) < 2)
			throw new IOException();

		if(BitConverter.IsLittleEndian)
			Array.Reverse(bytes);

		return BitConverter.ToChar(bytes, 0);
	}

	private static short ReadShort(Stream stream)
	{	
		byte[] bytes = new byte[2];

		if(stream.Read(bytes, 0, 2) < 2)
			throw new IOException();

		if(BitConverter.IsLittleEndian)
			Array.Reverse(bytes);

		return BitConverter.ToInt16(bytes, 0);
	}

	private static int ReadInt(Stream stream)
	{	
		byte[] bytes = new byte[4];

		if(stream.Read(bytes, 0, 4) < 4)
			throw new IOException();

		if(BitConverter.IsLittleEndian)
			Array.Reverse(bytes);

		return BitConverter.ToInt32(bytes, 0);
	}

	private static long ReadLong(Stream stream)
	{	
		byte[] bytes = new byte[8];

		if(stream.Read(bytes, 0, 8) < 8)
			throw new IOException();

		if(BitConverter.IsLittleEndian)
			Array.Reverse(bytes);

		return BitConverter.ToInt64(bytes, 0);
	}

	private static float ReadFloat(Stream stream)
	{	
		byte[] bytes = new byte[4];

		if(stream.Read(bytes, 0, 4) < 4)
			throw new IOException();

		if(BitConverter.IsLittleEndian)
			Array.Reverse(bytes);

		return BitConverter.ToSingle(bytes, 0);
	}

	private static double ReadDouble(Stream stream)
	{	
		byte[] bytes = new byte[8];

		if(stream.Read(bytes, 0, 8) < 8)
			throw new IOException();

		if(BitConverter.IsLittleEndian)
			Array.Reverse(bytes);

		return BitConverter.ToDouble(bytes, 0);
	}
	#endregion

	/// <summary>
	/// A dictionary stored as parallel index arrays into the shared Pool. GetKey also rejects a key
	/// that points to a null entry and uses the target's ToString as the key text.
	/// </summary>
	private sealed class MapValue
	{
		public ArrayList Pool = new ArrayList();
		public int[] Keys = new int[0];
		public int[] Values = new int[0];

		public MapValue() : base()
		{
		}

		public string GetKey(int index)
		{
			if(Keys[index] < 0 || Keys[index] >= Pool.Count || Pool[Keys[index]] == null)
				throw new IOException("Invalid dictionary key index: " + Keys[index]);
			return Pool[Keys[index]].ToString();
		}
		public object GetValueAt(int index)
		{
			if(Values[index] < 0 || Values[index] >= Pool.Count)
				throw new IOException("Invalid dictionary value index: " + Values[index]);
			return Pool[Values[index]];
		}
		public override string ToString()
		{
			StringBuilder sb = new StringBuilder("List {");
			for(int i = 0; i < Keys.Length; i++)
			{
				if(i > 0)
					sb.Append(',');

				if(Keys[i] < 0 || Keys[i] >= Pool.Count)
					sb.Append("Invalid index: " + Keys[i]);
				else if(Pool[Keys[i]] == this)//You can kinda infinite loop on yourself, 
					sb.Append("{this:" + Keys[i]);
				else
					sb.Append(Pool[Keys[i]]);

				sb.Append(':');

				if(Values[i] < 0 || Values[i] >= Pool.Count)
					sb.Append("Invalid index: " + Values[i]);
				else if(Pool[Values[i]] == this)
					sb.Append("{this:" + Values[i]);
				else
					sb.Append(Pool[Values[i]]);
			}
			sb.Append('}');

			return sb.ToString();
		}
	}

	/// <summary>
	/// An array stored as indices into the shared Pool, each one range-checked when GetItem
	/// resolves it.
	/// </summary>
	[DefaultMember("Item")]
	private sealed class ArrayValue
	{
		public ArrayList Pool = new ArrayList();
		public int[] Indices = new int[0];

		public ArrayValue() : base()
		{
		}

		public object GetItem(int index)
		{
			if(Indices[index] < 0 || Indices[index] >= Pool.Count)
				throw new IOException("Invalid array index: " + Indices[index]);
			return Pool[Indices[index]];
		}

		public override string ToString()
		{
			StringBuilder sb = new StringBuilder("{");
			for(int i = 0; i < Indices.Length; i++)
			{
				if(i > 0)
					sb.Append(',');

				// Indices at or beyond Pool.Count and references back to this array both print as
				// the {this: placeholder.
				if(Pool.Count > Indices[i] && Pool[Indices[i]] != this)
					sb.Append(Pool[Indices[i]]);
				else
					sb.Append("{this:" + Indices[i]);


			}
			sb.Append('}');

			return sb.ToString();
		}
	}
}
