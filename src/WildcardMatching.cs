using System;
using System.Text;
using System.Diagnostics.CodeAnalysis;
using System.Text.RegularExpressions;

/// <summary>
/// A static (shared) style helper class for regular expressions.
/// </summary>
internal static class WildcardMatching
{
	/// <summary>
	/// Checks if a string is a match.
	/// Converts each wildcard character to regex equivalent.
	/// </summary>
	/// <param name="value">String.</param>
	/// <param name="pattern">Pattern.</param>
	/// <returns></returns>
	public static bool MatchesPattern(string value, string pattern)
	{
		// Escaping first makes every regex metacharacter literal, so only the wildcard characters
		// replaced next get a special meaning. The replacements act on their escaped forms.
		pattern = Regex.Escape(pattern);
		pattern = pattern.Replace(StringLookup.GetString(-1911950221), StringLookup.GetString(-1911950216)).Replace(StringLookup.GetString(-1911950240), StringLookup.GetString(-1911950231));
		// This prefix and suffix are added here but not by ToRegexPattern.
		pattern = StringLookup.GetString(-1911950250) + pattern + StringLookup.GetString(-1911950242);
		return Regex.IsMatch(value, pattern);
	}

	/// <summary>
	/// Checks if a string is a match.
	/// Converts each wildcard character to regex equivalent.
	/// </summary>
	/// <param name="value">String.</param>
	/// <param name="pattern">Pattern.</param>
	/// <param name="options">Options.</param>
	/// <returns></returns>
	public static bool MatchesPattern(string value, string pattern, RegexOptions options)
	{
		pattern = Regex.Escape(pattern);
		pattern = pattern.Replace(StringLookup.GetString(-1911950221), StringLookup.GetString(-1911950216)).Replace(StringLookup.GetString(-1911950240), StringLookup.GetString(-1911950231));
		pattern = StringLookup.GetString(-1911950250) + pattern + StringLookup.GetString(-1911950242);
		return Regex.IsMatch(value, pattern, options);
	}

	/// <summary>
	/// Escapes the text and converts its wildcard characters to regex equivalents.
	/// </summary>
	/// <param name="text">Text</param>
	public static string ToRegexPattern(string text)
	{
		// Same conversion as MatchesPattern, but without the added prefix and suffix.
		return Regex.Escape(text).Replace(StringLookup.GetString(-1911950221), StringLookup.GetString(-1911950216)).Replace(StringLookup.GetString(-1911950240), StringLookup.GetString(-1911950231));
	}
}
