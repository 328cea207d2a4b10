/*
 * XORs bytes with a repeating key, with string wrappers that convert through UnicodeEncoding,
 * where each character becomes two bytes, and Base64. XOR with the same key is its own inverse, so
 * encrypt and decrypt both call XorWithKey, and DecryptFromBase64 reverses EncryptToBase64 given
 * the same key.
 */
using System;
using System.Text;

internal sealed class XorCipher {
	public XorCipher() {}
	public static string DecryptFromBase64(string p_Base64Text, string p_Key) {
		UnicodeEncoding lv_UTF8Encoding = new UnicodeEncoding();
		byte[] lv_Encrypted = Convert.FromBase64String(p_Base64Text);
		byte[] lv_Key = lv_UTF8Encoding.GetBytes(p_Key);
		byte[] lv_Decrypted = DecryptBytes(lv_Encrypted, lv_Key);
		return lv_UTF8Encoding.GetString(lv_Decrypted);
	}
	public static byte[] DecryptBytes(byte[] p_Encoded, byte[] p_Key) {
		return XorWithKey(p_Encoded, p_Key);
	}
	public static string EncryptToBase64(string p_Text, string p_Key) {
		UnicodeEncoding lv_UTF8Encoding = new UnicodeEncoding();
		byte[] lv_Text = lv_UTF8Encoding.GetBytes(p_Text);
		byte[] lv_Key = lv_UTF8Encoding.GetBytes(p_Key);
		return Convert.ToBase64String(EncryptBytes(lv_Text, lv_Key));
	}
	public static byte[] EncryptBytes(byte[] p_Text, byte[] p_Key) {
		return XorWithKey(p_Text, p_Key);
	}
	/// <summary>
	/// The key index wraps to 0 after the last key byte, so with a 2-byte key, text bytes 0, 1 and
	/// 2 use key bytes 0, 1 and 0. Output length equals input length. An empty key with non-empty
	/// text throws IndexOutOfRangeException.
	/// </summary>
	private static byte[] XorWithKey(byte[] p_Text, byte[] p_Key) {
		byte[] lv_Return = new byte[p_Text.Length];
		int lv_k = 0;
		for (int lv_i = 0; lv_i < p_Text.Length; lv_i++) {
			lv_Return[lv_i] = (byte) (p_Text[lv_i] ^ p_Key[lv_k]);
			lv_k++;
			if (lv_k >= p_Key.Length) {
				lv_k = 0;
			}
		}
		return lv_Return;
	}
}
