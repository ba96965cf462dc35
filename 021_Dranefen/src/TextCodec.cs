internal class TextCodec
{
	internal static void SetState(bool value)
	{
	}

	internal static string InvertChars(string value)
	{
		string text = "";
		for (int num = 0; num < value.Length; num++)
		{
			text += (char)(255 - (byte)value[num]);
		}
		return text;
	}

	internal static string DecodeBase64(string value)
	{
		byte[] array = System.Convert.FromBase64String(value);
		return System.Text.Encoding.Unicode.GetString(array, 0, array.Length);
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
