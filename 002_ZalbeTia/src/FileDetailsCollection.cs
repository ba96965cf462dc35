using System.Collections.Generic;

namespace ZalbeTia
{
    /// <summary>
    /// The files of a folder (full paths) that match its patterns.
    /// </summary>
    public sealed class FileDetailsCollection : List<string>
    {
    }
}
