/*
 * Builds client callback scripts for an ASP.NET page and escapes text into quoted string literals.
 * Both GetCallbackScript overloads ask the page's ClientScriptManager for an asynchronous callback
 * reference and wrap it between a looked-up prefix and suffix. EscapeString picks a writer size
 * from the text length and hands the writer to WriteEscapedString. That method writes the optional
 * quotes and passes each character through WriteEscapedChar, which substitutes special characters
 * and writes the rest unchanged.
 */
using System;

internal static class ScriptEscaper {
	public static string GetCallbackScript(System.Web.UI.Page page, System.Web.UI.Control control) {
		string script = page.ClientScript.GetCallbackEventReference(control, StringLookup.GetString(-1911982465), StringLookup.GetString(-1911982509), StringLookup.GetString(-1911982521), StringLookup.GetString(-1911982543), true);
		script = StringLookup.GetString(-1911982555) + script + StringLookup.GetString(-1911985933);
		return script;
	}

	public static string GetCallbackScript(System.Web.UI.Page page, System.Web.UI.Control control, string argument) {
		// The argument is placed between two copies of one looked-up string, and the prefix
		// differs from the one used by the argument-less overload.
		string script = page.ClientScript.GetCallbackEventReference(control, StringLookup.GetString(-1911949085) + argument + StringLookup.GetString(-1911949085), StringLookup.GetString(-1911982509), StringLookup.GetString(-1911982521), StringLookup.GetString(-1911982543), true);
		script = StringLookup.GetString(-1911982104) + script + StringLookup.GetString(-1911985933);
		return script;
	}

	public static void WriteEscapedChar(System.IO.TextWriter writer, char value, char quote) {
		switch (value) {
			case '\t':
			writer.Write(StringLookup.GetString(-1911982147));
			return;
			case '\n':
			writer.Write(StringLookup.GetString(-1911982166));
			return;
			case '\r':
			writer.Write(StringLookup.GetString(-1911982189));
			return;
			case '\f':
			writer.Write(StringLookup.GetString(-1911982184));
			return;
			case '\b':
			writer.Write(StringLookup.GetString(-1911982207));
			return;
			case '\\':
			writer.Write(StringLookup.GetString(-1911982194));
			return;
			case '\'':
			// 39 is the code of the single quote, so the first replacement is used only when
			// single quotes delimit the literal; under any other quote a different looked-up
			// string is written.
			writer.Write(quote == 39 ? StringLookup.GetString(-1911982217) : StringLookup.GetString(-1911949085));
			return;
			case '\"':
			writer.Write(quote == 34 ? StringLookup.GetString(-1911982212) : StringLookup.GetString(-1911979356));
			return;
			default:
			// Codes 32 and up are written literally; a control character not matched above, such
			// as code 1, goes to TextHelpers.WriteUnicodeEscape.
			if (value > 31) {
				writer.Write(value);
				return;
			}
			TextHelpers.WriteUnicodeEscape(writer, value);
			return;
		}
	}

	public static void WriteEscapedString(System.IO.TextWriter writer, string text, char quote, bool addQuotes) {
		if (addQuotes) {
			writer.Write(quote);
		}
		// A null text writes no characters, so with addQuotes the output is just the two quote
		// characters.
		if (text != null) {
			for (int index = 0; index < text.Length; index++) {
				WriteEscapedChar(writer, text[index], quote);
			}
		}
		if (addQuotes) {
			writer.Write(quote);
		}
	}

	public static string EscapeString(string text) {
		return EscapeString(text, '\"', true);
	}

	public static string EscapeString(string text, char quote, bool addQuotes) {
		// CreateWriter receives the text's length when LengthOrNull yields one, otherwise 16.
		System.Nullable<int> length = TextHelpers.LengthOrNull(text);
		using (System.IO.StringWriter writer = TextHelpers.CreateWriter((length.HasValue ? length.GetValueOrDefault() : 16))) {
			WriteEscapedString(writer, text, quote, addQuotes);
			return writer.ToString();
		}
	}

}
