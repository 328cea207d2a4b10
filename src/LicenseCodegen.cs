/// <summary>
/// Placeholder for the licence text format: the delimiters stripped from a code and key, and the
/// vendor's XOR mask (STP), which is not part of the source. No key is made for it, so every key
/// is refused.
/// </summary>
internal static class LicenseCodegen
{
	internal static class LicenseComponent
	{
		public static string SingleLineDelimiter
		{
			get { return "//"; }
		}

		public static string MultiLineStartDelimiter
		{
			get { return "/*"; }
		}

		public static string MultiLineEndDelimiter
		{
			get { return "*/"; }
		}

		public static string AlternateMultiLineStartDelimiter
		{
			get { return "(*"; }
		}

		public static string STP
		{
			get { return string.Empty; }
		}
	}
}
