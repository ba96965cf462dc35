/*
 * Static string helpers. The configuration classes call DecodeBase64 to build their base argument.
 */
using System;
using System.Text;

class TextUtils
{
	internal static void ApplyFlag(bool flag)
	{
	}

	/// <summary>
	/// Maps each char to 255 minus its low byte, so 'A' (65) becomes 190. A char above 255 loses
	/// its high byte first.
	/// </summary>
	internal static string InvertChars(string text)
	{
		string result = "";
		for (int index = 0; index < text.Length; index++)
		{
			result += (char)(255 - (byte)text[index]);
		}
		return result;
	}

	internal static string DecodeBase64(string text)
	{
		byte[] bytes = Convert.FromBase64String(text);
		// Encoding.Unicode reads the bytes as UTF-16 little-endian, two bytes per char.
		string decoded = Encoding.Unicode.GetString(bytes, 0, bytes.Length);
		return decoded;
	}

	internal static int Zero()
	{
		return 0;
	}

	internal static object NullObject()
	{
		return null;
	}

	internal static void Reset()
	{
	}
}
