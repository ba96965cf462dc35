/*
 * Turns encoded text back into strings: c.w passes Base64 input to DecodeBase64, which reads the
 * bytes as UTF-16 little-endian, while InvertChars maps each character separately.
 */
using System;
using System.Text;

internal class StringDecoder
{
	private static bool firstFlag = false;

	private static bool secondFlag = false;

	private static bool thirdFlag = false;

	private static bool fourthFlag;

	internal static void Initialize(bool enabled)
	{
	}

	internal static string InvertChars(string text)
	{
		string str = "";
		for (int i = 0; i < text.Length; i++)
		{
			// The cast keeps only the low byte, so 'A' (65) becomes char 190, and any char above
			// 255 loses its high byte first.
			str = str + (char)(255 - (byte)text[i]);
		}
		return str;
	}

	internal static string DecodeBase64(string text)
	{
		byte[] bytes = Convert.FromBase64String(text);
		return Encoding.Unicode.GetString(bytes, 0, (int)bytes.Length);
	}

	internal static int GetZero()
	{
		return 0;
	}

	internal static object GetNull()
	{
		return null;
	}

	internal static void DoNothing()
	{
	}
}

/// <summary>
/// The short name the controls call the string decoder by.
/// </summary>
internal static class c
{
	internal static string w(string text)
	{
		return StringDecoder.DecodeBase64(text);
	}
}
