/*
 * Static string helpers, alongside members that do nothing or return a fixed default.
 * DecodeBase64Text reads the decoded bytes as UTF-16 text, and InvertChars maps each character to
 * 255 minus its low byte.
 */
using System;

    internal class TextHelpers
    {
        internal static void ApplyFlag(bool e)
        {
        }

        internal static string InvertChars(string e)
        {
            string result = "";
            for (int index = 0; index < e.Length; ++index)
                result = result + (char)(byte.MaxValue - (byte)e[index]);
            return result;
        }

        internal static string DecodeBase64Text(string e)
        {
            byte[] bytes = Convert.FromBase64String(e);
            return System.Text.Encoding.Unicode.GetString(bytes, 0, bytes.Length);
        }

        internal static int GetDefaultIndex()
        {
            return 0;
        }

        internal static object GetEmptyValue()
        {
            return null;
        }

        internal static void Reset()
        {
        }
    }
