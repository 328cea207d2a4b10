using System;
using System.Collections.Generic;
using System.Data.SqlTypes;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;

static class TextHelpers
{
	/// <summary>
	/// Return true if a string contains any whitespace.
	/// </summary>
	/// <param name="source">The source string.</param>
	/// <returns>True if whitespace is found.</returns>
	public static bool ContainsWhitespace(string source)
	{
		if (source == null)
		{
			throw new ArgumentNullException(StringLookup.GetString(-1911983561));
		}

		// Check if any character is whitespace
		for (int i = 0; i < source.Length; i++)
		{
			if (Char.IsWhiteSpace(source[i]))
			{
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// Check if a non-empty string consists solely of whitespace.
	/// </summary>
	/// <param name="s">The source string.</param>
	/// <returns>True if whitespace only; false if empty.</returns>
	public static bool IsBlank(string s)
	{
		if (s == null)
		{
			throw new ArgumentNullException(StringLookup.GetString(-1911983582));
		}

		if (s.Length == 0)
		{
			return false;
		}

		// Check if only whitespace
		for (int i = 0; i < s.Length; i++)
		{
			if (!Char.IsWhiteSpace(s[i]))
			{
				return false;
			}
		}

		return true;
	}

	public static string EnsureSuffix(string s, string ending)
	{
		if (s == null)
		{
			throw new ArgumentNullException(StringLookup.GetString(-1911983575));
		}
		if (ending == null)
		{
			throw new ArgumentNullException(StringLookup.GetString(-1911983596));
		}
		// A string shorter than the ending always gets the ending appended.
		if (s.Length >= ending.Length)
		{
			// Ordinal and case-insensitive, so "a.TXT" with ".txt" comes back unchanged.
			if (string.Compare(s, s.Length - ending.Length, ending, 0, ending.Length, StringComparison.OrdinalIgnoreCase) == 0)
			{
				return s;
			}
			// Also accepts the ending followed by trailing whitespace: "a.txt  " with ".txt" is
			// returned as is, spaces kept.
			if (s.TrimEnd(null).Length >= ending.Length && string.Compare(s.TrimEnd(null), s.TrimEnd(null).Length - ending.Length, ending, 0, ending.Length, StringComparison.OrdinalIgnoreCase) == 0)
			{
				return s;
			}
		}
		return s + ending;
	}

	public static bool IsNullOrEmptySql(SqlString s)
	{
		if (s.IsNull)
		{
			return true;
		}
		return string.IsNullOrEmpty(s.Value);
	}

	public static bool IsNullOrBlank(string s) {
		if (string.IsNullOrEmpty(s)) {
			return true;
		}
		// Cannot throw here, because null was already handled.
		if (IsBlank(s)) {
			return true;
		}
		return false;
	}

	public static void IfNotEmpty(string s, Action<string> nonEmpty)
	{
		IfNotEmpty(s
			, nonEmpty
			, null);
	}

	/// <summary>
	/// The empty callback receives the original null or empty string.
	/// </summary>
	private static void IfNotEmpty(string s, Action<string> nonEmpty, Action<string> empty)
	{
		if (!string.IsNullOrEmpty(s))
		{
			if (nonEmpty != null) nonEmpty(s);
		}
		else
		{
			if (empty != null) empty(s);
		}
	}

	/// <summary>
	/// Indents each and returns results as a string.
	/// </summary>
	/// <param name="source">The source string.</param>
	/// <param name="amount">The amount to indent.</param>
	/// <returns>A string containing all lines indented the specified amount.</returns>
	public static string Indent(string source, int amount)
	{
		return Indent(source, amount, ' ');
	}

	/// <summary>
	/// Indents each and returns results as a string.
	/// </summary>
	/// <param name="source">The source string.</param>
	/// <param name="amount">The amount to indent.</param>
	/// <param name="c">The Character with which to indent, typically space.</param>
	/// <returns>A string containing all lines indented the specified amount.</returns>
	public static string Indent(string source, int amount, char c)
	{
		if (source == null)
		{
			throw new ArgumentNullException(StringLookup.GetString(-1911983613));
		}
		// Zero or negative indents are rejected, not treated as no-op.
		if (amount <= 0)
		{
			throw new ArgumentException(StringLookup.GetString(-1911983602), StringLookup.GetString(-1911983121));
		}
		TextReader tr = new StringReader(source);
		StringWriter sw = new StringWriter();
		// Every line, empty ones included, gets amount copies of c in front.
		LineWriter indent = delegate(TextWriter tw, string line)
		{
			tw.Write(new string(c, amount));
			tw.Write(line);
		};
		IndentCore(tr, sw, indent);
		return sw.ToString();
	}

	/// <summary>
	/// Lines are rejoined with the writer's newline, so mixed \r, \n and \r\n become one style. A
	/// trailing newline in the source is dropped, and an empty source gives an empty result.
	/// </summary>
	private static void IndentCore(TextReader tr, TextWriter tw, LineWriter indent)
	{
		string line;
		bool first = true;
		while ((line = tr.ReadLine()) != null)
		{
			if (!first)
			{
				tw.WriteLine();
			}
			else
			{
				first = false;
			}
			indent.Invoke(tw, line);
		}
	}

	public static string NumberLines(string source)
	{
		if (source == null)
		{
			throw new ArgumentNullException(StringLookup.GetString(-1911983142));
		}
		TextReader tr = new StringReader(source);
		StringWriter sw = new StringWriter();
		int linenumber = 1;
		LineWriter indent = delegate(TextWriter tw, string line)
		{
			// Padded to four columns, so 7 becomes "   7". From 10000 on the column widens.
			tw.Write(linenumber.ToString().PadLeft(4));
			tw.Write(StringLookup.GetString(-1911994296));
			tw.Write(line);
			linenumber++;
		};
		IndentCore(tr, sw, indent);
		return sw.ToString();
	}

	public static string NullIfEmpty(string s)
	{
		if (!String.IsNullOrEmpty(s))
			return s;
		else
			return null;
	}

	/// <summary>
	/// A null source throws from StringReader. As in IndentCore, a trailing newline adds no
	/// separator.
	/// </summary>
	public static string JoinLines(string source, string separator)
	{
		TextReader tr = new StringReader(source);
		StringBuilder sb = new StringBuilder();
		bool first = true;
		string line;
		while ((line = tr.ReadLine()) != null)
		{
			if (first)
			{
				first = false;
			}
			else
			{
				sb.Append(separator);
			}
			sb.Append(line);
		}
		return sb.ToString();
	}

	public static string RemoveWords(string source)
	{
		return RemoveWordsCore(source, null);
	}

	public static string RemoveWords(string source, IList<string> words)
	{
		if (words == null)
		{
			throw new ArgumentNullException(StringLookup.GetString(-1911983167));
		}
		return RemoveWordsCore(source, words);
	}

	private static string RemoveWordsCore(string source, IList<string> words)
	{
		List<string> wordsToRemove = null;
		if (words != null)
		{
			wordsToRemove = new List<string>(words.Count);
			foreach (string word in words)
			{
				// Both sides are upper-cased with the invariant culture, so matching ignores case.
				wordsToRemove.Add(word.ToUpperInvariant());
			}
		}
		Regex regex = new Regex(StringLookup.GetString(-1911983156), RegexOptions.Compiled);
		return regex.Replace(source, delegate(Match match)
		{
			string word = match.Groups[StringLookup.GetString(-1911983543)].Value.ToUpperInvariant();
			// With no list, every regex match is removed.
			if (wordsToRemove == null)
			{
				return string.Empty;
			}
			if (wordsToRemove.Contains(word))
			{
				return string.Empty;
			}
			return match.Value;
		});
	}

	public static string Truncate(string s, int maxLength)
	{
		return Truncate(s, maxLength, StringLookup.GetString(-1911959162));
	}

	public static string Truncate(string s, int maxLength, string suffix)
	{
		if (suffix == null)
		{
			throw new ArgumentNullException(StringLookup.GetString(-1911983241));
		}
		if (maxLength <= 0)
		{
			throw new ArgumentException(StringLookup.GetString(-1911983262), StringLookup.GetString(-1911983310));
		}
		// The suffix must be shorter than maxLength. For example, maxLength 10 with a 3-character
		// suffix keeps 7 characters.
		int keepLength = maxLength - suffix.Length;
		if (keepLength <= 0)
		{
			throw new ArgumentException(StringLookup.GetString(-1911983303));
		}
		if (s != null && s.Length > maxLength)
		{
			// The kept part is trimmed, so the result can be shorter than maxLength.
			return s.Substring(0, keepLength).Trim() + suffix;
		}
		// Null and strings within the limit are returned unchanged.
		return s;
	}

	/// <summary>
	/// Returns a new instance of StringWriter with an initial buffer capacity 
	/// of the given value.
	/// </summary>
	/// <param name="initialCapacity"></param>
	/// <returns></returns>
	public static StringWriter CreateWriter(int initialCapacity)
	{
		return new StringWriter(new StringBuilder(initialCapacity));
	}

	public static int? LengthOrNull(string s)
	{
		if (s == null) return null;
		return (int?)s.Length;
	}

	/// <summary>
	/// Unicode Escape
	/// </summary>
	/// <param name="c"></param>
	/// <returns></returns>
	public static string EscapeChar(char c)
	{
		string result;
		using (System.IO.StringWriter writer = new System.IO.StringWriter())
		{
			WriteUnicodeEscape(writer, c);
			result = writer.ToString();
		}
		return result;
	}

	/// <summary>
	/// Writes a character to a text writer as a Unicode escape sequence.
	/// </summary>
	/// <param name="writer"></param>
	/// <param name="c"></param>
	public static void WriteUnicodeEscape(TextWriter writer, char c)
	{
		Guard.ThrowIfNull(writer, StringLookup.GetString(-1911983876));

		// Splits the 16-bit char into four 4-bit groups, most significant first. For example, 0x41
		// gives 0, 0, 4, 1.
		char ch = HexConverter.ToHexDigit((c >> 12) & 0xf);
		char c2 = HexConverter.ToHexDigit((c >> 8) & 0xf);
		char c3 = HexConverter.ToHexDigit((c >> 4) & 0xf);
		char c4 = HexConverter.ToHexDigit(c & 0xf);

		writer.Write('\\');
		writer.Write('u');
		writer.Write(ch);
		writer.Write(c2);
		writer.Write(c3);
		writer.Write(c4);
	}

	private delegate void LineWriter(TextWriter writer, string line);
}
