/*
 * Static helpers that turn encoded strings back into text. One flips each character's low byte
 * against 255, and another reads Base64 as UTF-16 text. The rest return fixed defaults or do
 * nothing.
 */
using System;
using System.Xml.Schema;
using System.Xml.Serialization;
using System.Text;
using System.Web;

internal class StringDecoder
{
    private static bool initialized;

    private static bool disabled = false;
    private static bool cached = false;
    private static bool loaded = false;

    internal static void Initialize(bool enabled)
    {
    }

    internal static string InvertCharacters(string input)
    {
        string result;
        int index;

        result = "";
        index = 0;
        int lastIndex = input.Length - 1;
        while (index <= lastIndex)
        {
            // Casting to byte keeps only the low 8 bits, so each output char is 255 minus that
            // byte. For example, 'A' (65) becomes char 190. Empty input returns "".
            result += (char)(255 - (byte)input[index]);
            index++;
        }
        string decoded = result;
        return decoded;
    }

    internal static string DecodeBase64Unicode(string input)
    {

        byte[] bytes;
        string text;

        // Malformed Base64 makes FromBase64String throw FormatException.
        bytes = Convert.FromBase64String(input);
        // Encoding.Unicode reads the bytes as UTF-16 little-endian, two bytes per character.
        text = Encoding.Unicode.GetString(bytes, 0, bytes.Length);
        return text;
    }

    internal static int GetDefaultNumber()
    {
        return 0;
    }

    internal static object GetDefaultObject()
    {
        return null;
    }

    internal static void Reset()
    {
    }
}
