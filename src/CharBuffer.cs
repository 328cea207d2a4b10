/*
 * A growable char array that appends one character at a time and builds strings from the used part
 * of the array.
 */
using System;

sealed class CharBuffer
{
	private char[] buffer;
	private int length;

	public CharBuffer()
	{
		buffer = EmptyBuffer;
	}

	public CharBuffer(int capacity)
	{
		buffer = new char[capacity];
	}

	private static char[] EmptyBuffer = new char[0];

	public int GetLength()
	{
		return length;
	}

	public void SetLength(int value)
	{
		length = value;
	}

	public void Append(char value)
	{
		if (length + 1 > buffer.Length)
		{
			Grow(1);
		}
		buffer[length++] = value;
	}

	public void Clear()
	{
		// Clear drops the array instead of zeroing it, so the next Append allocates a new one.
		buffer = EmptyBuffer;
		length = 0;
	}

	private void Grow(int minimum)
	{
		// New capacity is length + 2 × minimum. A full 4-char buffer grows to 6 slots, and the
		// empty starting buffer grows to 2.
		char[] newBuffer = new char[length + minimum * 2];
		Array.Copy(buffer, newBuffer, length);
		buffer = newBuffer;
	}

	public override string ToString()
	{
		return Substring(0, length);
	}

	public string Substring(int start, int count)
	{
		return new string(buffer, start, count);
	}
}
