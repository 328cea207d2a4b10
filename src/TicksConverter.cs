using System;
using System.Globalization;

/// <summary>
/// Formats values as JSON text, and converts dates to and from JavaScript milliseconds.
/// </summary>
internal static class TicksConverter {
	private const long InitialJavaScriptDateTicks = 621355968000000000;

	public static string Null {
		get { return "null"; }
	}

	public static string Undefined {
		get { return "undefined"; }
	}

	public static string ToString(string value, char quote) {
		return ScriptEscaper.EscapeString(value, quote, true);
	}

	public static string ToString(int value) { return value.ToString(CultureInfo.InvariantCulture); }
	public static string ToString(uint value) { return value.ToString(CultureInfo.InvariantCulture); }
	public static string ToString(long value) { return value.ToString(CultureInfo.InvariantCulture); }
	public static string ToString(ulong value) { return value.ToString(CultureInfo.InvariantCulture); }
	public static string ToString(float value) { return value.ToString("R", CultureInfo.InvariantCulture); }
	public static string ToString(double value) { return value.ToString("R", CultureInfo.InvariantCulture); }
	public static string ToString(bool value) { return value ? "true" : "false"; }
	public static string ToString(short value) { return value.ToString(CultureInfo.InvariantCulture); }
	public static string ToString(ushort value) { return value.ToString(CultureInfo.InvariantCulture); }
	public static string ToString(char value) { return ((int)value).ToString(CultureInfo.InvariantCulture); }
	public static string ToString(byte value) { return value.ToString(CultureInfo.InvariantCulture); }
	public static string ToString(sbyte value) { return value.ToString(CultureInfo.InvariantCulture); }
	public static string ToString(decimal value) { return value.ToString(CultureInfo.InvariantCulture); }

	/// <summary>
	/// Writes a date as a JavaScript constructor call, e.g. new Date(0) for 1970-01-01 UTC.
	/// </summary>
	public static string ToString(DateTime value) {
		return "new Date(" + ToJavaScriptMilliseconds(value).ToString(CultureInfo.InvariantCulture) + ")";
	}

	public static long ToJavaScriptMilliseconds(DateTime value) {
		return (value.ToUniversalTime().Ticks - InitialJavaScriptDateTicks) / 10000;
	}

	public static DateTime JavaScriptMillisecondsToLocalTime(long milliseconds) {
		return new DateTime(milliseconds * 10000 + InitialJavaScriptDateTicks, DateTimeKind.Utc).ToLocalTime();
	}
}
