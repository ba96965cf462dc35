/// <summary>
/// Static string helpers. DecodeBase64 turns base64 text into bytes read as UTF-16 little-endian,
/// and InvertChars maps each character to 255 minus its low byte. The other members return
/// constants or do nothing.
/// </summary>
internal class TextCodec
{
	internal static void SetState(bool value)
	{
	}

	internal static string InvertChars(string value)
	{
		string result = "";
		for (int index = 0; index < value.Length; index++)
		{
			result += (char)(255 - (byte)value[index]);
		}
		return result;
	}

	internal static string DecodeBase64(string value)
	{
		byte[] bytes = System.Convert.FromBase64String(value);
		return System.Text.Encoding.Unicode.GetString(bytes, 0, bytes.Length);
	}

	internal static int GetDefaultCount()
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
