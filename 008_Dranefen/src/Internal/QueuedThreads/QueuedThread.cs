using System.Runtime.CompilerServices;
using System.Threading;

using System.Windows.Forms;

using System.Net.NetworkInformation;
using System.Drawing.Text;

using Dranefen.General;

using Dranefen.General.Threading;

using System.Management;

namespace Dranefen.Internal.QueuedThreads {
    /// <summary>
    /// Wrapper for a thread that holds queued items.
    /// </summary>
    internal sealed class QueuedThread : IQueuedThread
    {
        /// <summary>
        /// Holds the thread object.
        /// </summary>
        private Thread _instance;

        /// <summary>
        /// Holds the thread method.
        /// </summary>
        private QueuedThreadStart _methodToExecute;

        /// <summary>
        /// Holds the thread state.
        /// </summary>
        private QueuedThreadState _state;

        /// <summary>
        /// Holds the thread priority.
        /// </summary>
        private ThreadPriority _priority;

        /// <summary>
        /// Holds a value indication whether the thread is a background thread.
        /// </summary>
        private bool _isBackground;

        /// <summary>
        /// Default constructor.
        /// </summary>
        public QueuedThread(QueuedThreadStart methodToExecute,
            ThreadPriority priority, bool isBackground,
            QueuedThreadState state)
        {
            _isBackground = isBackground;
            _priority = priority;
            _methodToExecute = methodToExecute;
            _state = state;
        }

        static QueuedThread()
        {
        }

        /// <summary>
        /// Gets or sets the thread priority.
        /// </summary>
        public ThreadPriority Priority
        {
            get { return _priority; }
            set { _priority = value; }
        }

        /// <summary>
        /// Gets or sets the thread object.
        /// </summary>
        public Thread Instance
        {
            get { return _instance; }
            set { _instance = value; }
        }

        /// <summary>
        /// Gets the thread method.
        /// </summary>
        public QueuedThreadStart MethodToExecute
        {
            get { return _methodToExecute; }
        }

        /// <summary>
        /// Gets the thread state.
        /// </summary>
        public QueuedThreadState State
        {
            get { return _state; }
        }

        /// <summary>
        /// Gets a value indication whether the thread is a background
        /// thread.
        /// </summary>
        public bool IsBackground
        {
            get { return _isBackground; }
        }

    }
}
