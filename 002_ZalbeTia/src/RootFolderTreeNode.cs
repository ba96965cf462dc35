using System;
using System.IO;
using System.Threading;
using Dranefen.General;
using Timer = System.Threading.Timer;

namespace ZalbeTia
{
    public sealed partial class RootFolderTreeNode : BaseFolderTreeNode
    {
        #region Declarations

        private ThreadPriority _LoadingPriority = ThreadPriority.Normal;
        private Thread _LoadingThread = null;
        private int _MaxLoadingDepth = 0;
        private bool _LoadEmptyFolders = false;

        private static int _RefreshDelay = 1000;    // Delay in ms before refreshing the things
        private Timer _RefreshTimer = null;         // Timer object that refreshes the tree shortly after the latest event

        #endregion Declarations

        #region Constructors, Destructor
        public RootFolderTreeNode(string path, string[] patterns) : this(path, patterns, ThreadPriority.Normal)
        {
        }

        public RootFolderTreeNode(string path, string[] patterns, ThreadPriority loadingPriority)
            : base(path, patterns)
        {
            _LoadingPriority = loadingPriority;

            // Attach the FileSystemWatcher events
            FileSystemWatchers.FileSystemContentChanged += FileSystemWatchers_EventProcessor;
        }
        #endregion Constructors, Destructor

        #region Properties

        public ThreadPriority LoadingPriority
        {
            get { return _LoadingPriority; }
            set { _LoadingPriority = value; }
        }

        public int MaxLoadingDepth
        {
            get { return _MaxLoadingDepth; }
            set { _MaxLoadingDepth = value; }
        }

        public bool LoadEmptyFolders
        {
            get { return _LoadEmptyFolders; }
            set { _LoadEmptyFolders = value; }
        }
        #endregion Properties

        #region Public Methods

        public void BeginLoading()
        {
            BeginLoading(false);
        }

        public void AbortLoading()
        {
            // Abort the thread and waits for it to finish
            if (_LoadingThread != null)
            {
                _LoadingThread.Abort();
                _LoadingThread.Join(3000);
                _LoadingThread = null;

                // Terminate all children
                if (ChildNodes == null) return;
                foreach (ChildFolderTreeNode cNode in ChildNodes)
                    cNode.AbortClosestChildrenLoading();
            }
        }

        #endregion Public Methods

        private void FileSystemWatchers_EventProcessor(object sender, ContentChangedEventArgs e)
        {
            if (e.Path == Path)
                EnqueueEvent(e.EventArgs);
        }

        /// <summary>
        /// Disposes of the pending refresh timer and refreshes the node
        /// </summary>
        private void ProcessEvents(object e)
        {
            if (_RefreshTimer != null)
            {
                // Dispose of the timer and set to null
                _RefreshTimer.Dispose();
                _RefreshTimer = null;
            }

            RefreshNode(this);       // Update nodes
        }

        private void LoadingThread(object state)
        {
            InitializeNode(this);

            // Threadsave creation of child nodes
            CreateChildren(this, 0);
            _LoadingThread = null;
        }
    }
}
