/*
 * Static helpers that turn stored encoded strings back into readable text.
 */
using System;
using System.Text;

/// <summary>
/// Decodes encoded text.
/// </summary>
internal class TextCodec
{
  internal static string InvertCharCodes(string value)
  {
    string result = "";
    for (int i = 0; i < value.Length; i++)
      result += (char) (255 - (byte) value[i]);
    return result;
  }

  internal static string DecodeBase64Unicode(string value)
  {
    byte[] bytes = Convert.FromBase64String(value);
    return Encoding.Unicode.GetString(bytes, 0, bytes.Length);
  }
}
