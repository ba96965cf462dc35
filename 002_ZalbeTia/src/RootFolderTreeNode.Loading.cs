using System;
using System.IO;
using System.Threading;
using Dranefen.General;
using Timer = System.Threading.Timer;

namespace ZalbeTia
{
    public sealed partial class RootFolderTreeNode
    {
        /// <summary>
        /// Starts loading the folder tree on its own thread; with wait, returns once it is loaded.
        /// </summary>
        public void BeginLoading(bool wait)
        {
            AbortLoading();

            Thread thread = new Thread(new ParameterizedThreadStart(LoadingThread));
            thread.IsBackground = true;
            thread.Priority = _LoadingPriority;
            _LoadingThread = thread;
            thread.Start(null);

            if (wait)
                thread.Join();
        }

        /// <summary>
        /// Reads the root's own meta-data and watches its folder for changes.
        /// </summary>
        private void InitializeNode(BaseFolderTreeNode node)
        {
            LoadNode(node);

            if (Directory.Exists(node.Path))
                FileSystemWatchers.AddWatcher(node.Path);
        }

        /// <summary>
        /// A change under the root: the refresh runs _RefreshDelay ms after the latest change.
        /// </summary>
        private void EnqueueEvent(FileSystemEventArgs e)
        {
            lock (this)
            {
                if (_RefreshTimer == null)
                    _RefreshTimer = new Timer(new TimerCallback(ProcessEvents), e, _RefreshDelay, Timeout.Infinite);
                else
                    _RefreshTimer.Change(_RefreshDelay, Timeout.Infinite);
            }
        }
    }
}
