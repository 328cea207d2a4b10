/// <summary>
/// Turns a number from 0 to 15 into its lowercase hex digit.
/// </summary>
internal static class HexConverter {
	public static char ToHexDigit(int value) {
		return "0123456789abcdef"[value];
	}
}
