using System;
using System.Runtime.CompilerServices;
using System.Text;
using Dranefen.General;
using Dranefen.Cultures;
using System.Windows.Forms;
using System.Net.NetworkInformation;
using System.Drawing.Text;

/// <summary>
/// Helper routines for encoded strings.
/// </summary>
internal class StringCodec
{
    private static bool _state;
    private static bool _initialized = false;
    private static bool _checked = false;
    private static bool _enabled = false;

    /// <summary>
    /// Accepts a setting value and does nothing with it.
    /// </summary>
    internal static void Configure(bool value)
    {

    }

    /// <summary>
    /// Return the text with every character inverted against 255.
    /// </summary>
    internal static string InvertCharacters(string text)
    {
        string result = "";
        for (int i = 0; i < text.Length; i++)
            result += (char)(255 - (byte)text[i]);
        
        return result;
    }

    /// <summary>
    /// Return the Unicode text decoded from a Base64 string.
    /// </summary>
    internal static string DecodeBase64(string base64Value)
    {
        byte[] bytes = Convert.FromBase64String(base64Value);
        return Encoding.Unicode.GetString(bytes, 0,
            bytes.Length);
    }

    /// <summary>
    /// Always returns zero.
    /// </summary>
    internal static int GetCode()
    {
        return 0;
    }

    /// <summary>
    /// Always returns null.
    /// </summary>
    internal static object GetValue()
    {
        return null;
    }

    /// <summary>
    /// Does nothing.
    /// </summary>
    internal static void Initialize()
    {
        
    }
}
