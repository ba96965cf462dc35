/*
 * Static string helpers: one decodes Base64 bytes as UTF-16 little-endian text, another maps each
 * char to 255 minus its low byte, and the rest return fixed values or do nothing.
 */
using System;
using System.Text;

internal class TextCodec {
	internal static void ApplyFlag(bool flag) { return; }
	internal static string InvertChars(string value) { string result = ""; for (int index = 0; index < value.Length; index++)result += (char)(255 - (byte)value[index]); return result; }
	internal static string DecodeBase64Text(string value) { byte[] bytes = Convert.FromBase64String(value); return Encoding.Unicode.GetString(bytes, 0, bytes.Length); }
	internal static int GetZero() { return 0; }
	internal static object GetNull() { return null; }
	internal static void DoNothing() { return; }
}
