namespace Dranefen.Plugins.Filtering
{
    /// <summary>
    /// The helper the encoded strings of the filters go through: the assembly's copy of the
    /// decoder of the other parts (TextUtils.cs, linked from 013).
    /// </summary>
    internal static class Strings
    {
        internal static string Get(string value)
        {
            return TextUtils.DecodeBase64(value);
        }
    }
}
