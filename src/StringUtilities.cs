/*
 * Static helpers for hex-byte conversion, string repetition and splitting text into separated
 * chunks.
 */
using System;
using System.Text;

sealed class StringUtilities
{

	public StringUtilities()
	{
	}

	public static byte[] HexToBytes(string HexString)
	{
		byte[] array = new byte[(int)Math.Ceiling((double)((float)HexString.Length / 2f))];
		int num = -1;
		for (int i = 0; i < HexString.Length; i += 2)
		{
			num++;
			string value;
			// An odd-length input gets a leading zero digit. For "ABC", the array has 2 slots:
			// first "0A", then i becomes -1, then 1, which reads "BC", giving {0x0A, 0xBC}.
			if (i == 0 && HexString.Length % 2 != 0)
			{
				value = "0" + HexString.Substring(i, 1);
				i--;
			}
			else
			{
				value = HexString.Substring(i, 2);
			}
			array[num] = Convert.ToByte(value, 16);
		}
		return array;
	}

	public static string BytesToHex(byte[] PBytes)
	{
		// BitConverter gives upper-case pairs joined by dashes, and the dashes are removed.
		return BitConverter.ToString(PBytes).Replace("-", string.Empty);
	}

	public static string Repeat(string inString, int multiplier)
	{
		var stringBuilder = new StringBuilder(inString.Length * multiplier);
		for (int i = 0; i < multiplier; i++)
		{
			stringBuilder.Append(inString);
		}
		return stringBuilder.ToString();
	}

	public static string ChunkWithSeparator(string inString, int byteDistance, string stampSymbol)
	{
		// An empty separator or a non-positive chunk size returns the input unchanged. Otherwise
		// "ABCDEFG" with 3 and "-" gives "ABC-DEF-G", with a shorter last chunk.
		if (string.IsNullOrEmpty(stampSymbol) || byteDistance <= 0)
		{
			return inString;
		}
		StringBuilder stringBuilder = new StringBuilder();
		int i = 0;
		int num = byteDistance;
		bool flag = true;
		while (i < inString.Length)
		{
			if (!flag)
			{
				stringBuilder.Append(stampSymbol);
			}
			else
			{
				flag = false;
			}
			num = Math.Min(byteDistance, inString.Length - i);
			stringBuilder.Append(inString, i, num);
			i += num;
		}
		return stringBuilder.ToString();
	}

}
