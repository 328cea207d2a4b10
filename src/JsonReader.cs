using System;
using System.Globalization;
using System.IO;
using System.Text;

/// <summary>
/// Reads JSON text one token at a time. Commas and colons are skipped; a string followed by a
/// colon is a property name. Integers are read as long, other numbers as double.
/// </summary>
internal sealed class JsonReader : IDisposable {
	private TextReader reader;
	private JsonToken tokenType;
	private object value;

	public JsonReader(TextReader reader) {
		if (reader == null)
			throw new ArgumentNullException("reader");
		this.reader = reader;
	}

	public JsonToken GetTokenType() {
		return tokenType;
	}

	public object GetValue() {
		return value;
	}

	/// <summary>
	/// Reads the next token; returns false at the end of the text.
	/// </summary>
	public bool MoveNext() {
		value = null;
		int c = reader.Read();
		while (c != -1 && (char.IsWhiteSpace((char)c) || c == ',' || c == ':'))
			c = reader.Read();
		switch (c) {
			case -1:
				tokenType = JsonToken.None;
				return false;
			case '{':
				tokenType = JsonToken.StartObject;
				break;
			case '}':
				tokenType = JsonToken.EndObject;
				break;
			case '[':
				tokenType = JsonToken.StartArray;
				break;
			case ']':
				tokenType = JsonToken.EndArray;
				break;
			case '"':
			case '\'':
				value = ReadString((char)c);
				while (reader.Peek() != -1 && char.IsWhiteSpace((char)reader.Peek()))
					reader.Read();
				tokenType = reader.Peek() == ':' ? JsonToken.PropertyName : JsonToken.String;
				break;
			default:
				string text = ((char)c) + ReadWord();
				if (text == "true" || text == "false") {
					tokenType = JsonToken.Boolean;
					value = text == "true";
				} else if (text == "null") {
					tokenType = JsonToken.Null;
				} else if (text == "undefined") {
					tokenType = JsonToken.Undefined;
				} else if (text.IndexOfAny(new char[] { '.', 'e', 'E' }) < 0) {
					tokenType = JsonToken.Integer;
					value = long.Parse(text, NumberStyles.AllowLeadingSign, CultureInfo.InvariantCulture);
				} else {
					tokenType = JsonToken.Float;
					value = double.Parse(text, NumberStyles.Float, CultureInfo.InvariantCulture);
				}
				break;
		}
		return true;
	}

	private string ReadWord() {
		StringBuilder text = new StringBuilder();
		while (reader.Peek() != -1 && (char.IsLetterOrDigit((char)reader.Peek()) || "+-.".IndexOf((char)reader.Peek()) >= 0))
			text.Append((char)reader.Read());
		return text.ToString();
	}

	private string ReadString(char quote) {
		StringBuilder text = new StringBuilder();
		int c;
		while ((c = reader.Read()) != quote) {
			if (c == -1)
				throw new FormatException("Unterminated string");
			if (c == '\\') {
				c = reader.Read();
				switch (c) {
					case 'b': c = '\b'; break;
					case 'f': c = '\f'; break;
					case 'n': c = '\n'; break;
					case 'r': c = '\r'; break;
					case 't': c = '\t'; break;
					case 'u':
						char[] hex = new char[4];
						reader.Read(hex, 0, 4);
						c = int.Parse(new string(hex), NumberStyles.HexNumber, CultureInfo.InvariantCulture);
						break;
				}
			}
			text.Append((char)c);
		}
		return text.ToString();
	}

	public void Dispose() {
		reader.Dispose();
	}
}
