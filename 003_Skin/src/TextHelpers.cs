/*
 * Converts Base64 text to a string by reading the decoded bytes as UTF-16 little-endian.
 */
using System;

internal class TextHelpers
{
    internal static string DecodeBase64Unicode(string value)
    {
        byte[] bytes = System.Convert.FromBase64String(value);
        return System.Text.Encoding.Unicode.GetString(bytes, 0, bytes.Length);
    }
}
