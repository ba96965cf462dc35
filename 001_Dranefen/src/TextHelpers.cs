/*
 * Static string helpers: one inverts each character code against 255, another decodes Base64 into
 * UTF-16 text.
 */
using System;

internal static class TextHelpers
{
    internal static void ApplySettings(bool value)
    {
    }

    internal static string ReverseText(string text)
    {
        string result = "";
        int index;
        for (index = 0; index < text.Length; index++)
        {
            // Each character is cast to a byte and subtracted from 255, so 'A' (65) becomes 190;
            // applying the method twice returns characters up to 255 unchanged.
            result += ((char)(((byte)255) - (byte)text[index]));
        }

        return result;
    }

    internal static string DecodeBase64Text(string text)
    {
        byte[] bytes = Convert.FromBase64String(text);
        // The bytes are read as UTF-16 little-endian, so each character takes two bytes.
        string decoded = System.Text.Encoding.Unicode.GetString(bytes, 0, bytes.Length);
        return decoded;
    }

    internal static int GetDefaultIndex()
    {
        return 0;
    }

    internal static object GetNullValue()
    {
        return null;
    }

    internal static void ResetState()
    {
    }
}
