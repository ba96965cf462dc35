/*
 * Event arguments and per-run state for queued threads: one type carries the thread, the exception
 * variant adds the thrown exception, and the state object holds a parameter array and an abort
 * flag.
 */
using System;

namespace Dranefen.General.Threading
{
	public class QueuedThreadEventArgs : EventArgs
	{
		private IQueuedThread _thread;

		public QueuedThreadEventArgs(IQueuedThread thread)
		{
			_thread = thread;
		}
		public IQueuedThread Thread
		{
			get { return _thread; }
		}
	}
	public sealed class QueuedThreadExceptionEventArgs : QueuedThreadEventArgs
	{
		private Exception _exception;

		public QueuedThreadExceptionEventArgs(IQueuedThread thread,
			Exception exception) : base(thread)
		{
			_exception = exception;
		}
		public Exception Exception
		{
			get { return _exception; }
			set { _exception = value; }
		}
	}
	
	public sealed class QueuedThreadState
	{
		/// <summary>
		/// Volatile, so a flag set on another thread is seen by the running work without a lock.
		/// </summary>
		private volatile bool abort;
		private object[] parameters;

		public QueuedThreadState(object[] parameters)
		{
			this.parameters = parameters;
		}
		public bool Abort
		{
			get { return abort; }
			set { abort = value; }
		}
		public object[] Parameters
		{
			get { return parameters; }
			set { parameters = value; }
		}
	}
}
