/*
 * Event data that carries the examined file a search event refers to; the file is set once in the
 * constructor and exposed read-only.
 */
using System;

namespace Dranefen.PluginsInterface.Searching
{
    public class SearchResultEventArgs : EventArgs
    {
        private ExaminedFile _currentFile;

        public SearchResultEventArgs(ExaminedFile currentFile)
        {
            this._currentFile = currentFile;
        }

        public ExaminedFile CurrentFile
        {
            get { return _currentFile; }
        }
    }
}
