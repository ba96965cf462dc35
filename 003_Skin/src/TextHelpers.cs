using System;

internal class TextHelpers
{
    internal static string DecodeBase64Unicode(string l)
    {
        byte[] m = System.Convert.FromBase64String(l);
        string n = System.Text.Encoding.Unicode.GetString(m, 0, m.Length);
        return n;
    }
}
