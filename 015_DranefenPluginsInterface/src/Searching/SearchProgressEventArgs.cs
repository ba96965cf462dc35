/*
 * Adds the current file's index and a progress fraction to the search result event data; both are
 * computed once in the constructor and then read only.
 */
using System;

namespace Dranefen.PluginsInterface.Searching
{
    public sealed class SearchProgressEventArgs : SearchResultEventArgs
    {
        private int index;
        private float progress;

        public SearchProgressEventArgs(ExaminedFile currentFile, int currentIndex,int totalFiles)
            : base(currentFile)
        {
            index =  currentIndex;
            // The cast to float avoids integer division: index 5 of 20 gives 0.25, not 0. A
            // totalFiles of zero yields infinity or NaN instead of an exception.
            progress = (float) currentIndex / totalFiles;
        }

        public float Progress
        {
            get { return progress; }
        }

        public int CurrentIndex
        {
            get { return index; }
        }
    }
}
