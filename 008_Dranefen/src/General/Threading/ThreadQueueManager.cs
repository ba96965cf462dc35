using System;
using System.Collections.Generic;
using System.Threading;
using Dranefen.Internal.QueuedThreads;

namespace Dranefen.General.Threading
{
	/// <summary>
	/// Runs queued work items on at most maxThreads background threads, in the order they were queued. At most
	/// maxQueuedThreads items wait; past that the oldest waiting one is dropped. AllThreadsCompleted is raised
	/// when the last item ends and none waits; after an Abort it is AllThreadsAborted instead, once the running
	/// items have ended. Both events and ThreadThrewException are raised on the worker thread.
	/// </summary>
	public sealed class ThreadQueueManager
	{
		private readonly object syncRoot = new object();
		private readonly LinkedList<QueuedThread> waiting = new LinkedList<QueuedThread>();
		private readonly List<QueuedThread> running = new List<QueuedThread>();
		private readonly int maxThreads;
		private readonly int maxQueuedThreads;
		private bool aborted;

		public ThreadQueueManager(int maxThreads)
			: this(maxThreads, int.MaxValue)
		{
		}

		public ThreadQueueManager(int maxThreads, int maxQueuedThreads)
		{
			this.maxThreads = maxThreads;
			this.maxQueuedThreads = maxQueuedThreads;
		}

		public event EventHandler AllThreadsCompleted;
		public event EventHandler AllThreadsAborted;
		public event QueuedThreadExceptionHandler ThreadThrewException;
		/// <summary>
		/// Raised on the worker thread when an item's work has run to its end (not aborted, no exception).
		/// </summary>
		public event EventHandler<QueuedThreadEventArgs> ThreadCompleted;

		/// <summary>
		/// Gets whether an item runs or waits.
		/// </summary>
		public bool IsThreadsRunning
		{
			get
			{
				lock (syncRoot)
					return running.Count > 0 || waiting.Count > 0;
			}
		}

		public void EnqueueThread(QueuedThreadStart start, params object[] parameters)
		{
			EnqueueThread(start, ThreadPriority.Normal, parameters);
		}

		public void EnqueueThread(QueuedThreadStart start, ThreadPriority priority, params object[] parameters)
		{
			QueuedThread thread = new QueuedThread(start, priority, true, new QueuedThreadState(parameters));
			lock (syncRoot)
			{
				waiting.AddLast(thread);
				if (waiting.Count > maxQueuedThreads)
					waiting.RemoveFirst();
				StartWaitingThreads();
			}
		}

		public void Abort(AbortMethods method)
		{
			Abort(method, false);
		}

		/// <summary>
		/// Drops the waiting items and stops the running ones as the method says; with wait, returns once they
		/// have ended.
		/// </summary>
		public void Abort(AbortMethods method, bool wait)
		{
			QueuedThread[] stopping;
			lock (syncRoot)
			{
				waiting.Clear();
				stopping = running.ToArray();
				if (stopping.Length > 0)
					aborted = true;
				foreach (QueuedThread thread in stopping)
				{
					if (method == AbortMethods.Aggresive)
						thread.Instance.Abort();
					else if (method == AbortMethods.Soft)
						thread.State.Abort = true;
				}
			}
			if (wait)
			{
				foreach (QueuedThread thread in stopping)
				{
					if (thread.Instance != Thread.CurrentThread)
						thread.Instance.Join();
				}
			}
		}

		/// <summary>
		/// Blocks until no item runs or waits.
		/// </summary>
		public void WaitUntilAllThreadsCompleted()
		{
			lock (syncRoot)
			{
				while (running.Count > 0 || waiting.Count > 0)
					Monitor.Wait(syncRoot);
			}
		}

		private void StartWaitingThreads()
		{
			while (running.Count < maxThreads && waiting.Count > 0)
			{
				QueuedThread thread = waiting.First.Value;
				waiting.RemoveFirst();
				thread.Instance = new Thread(Run);
				thread.Instance.IsBackground = thread.IsBackground;
				thread.Instance.Priority = thread.Priority;
				running.Add(thread);
				thread.Instance.Start(thread);
			}
		}

		private void Run(object item)
		{
			QueuedThread thread = null;
			try
			{
				try
				{
					thread = (QueuedThread)item;
					thread.MethodToExecute(thread.State);
					if (ThreadCompleted != null)
						ThreadCompleted(this, new QueuedThreadEventArgs(thread));
				}
				catch (ThreadAbortException)
				{
					Thread.ResetAbort();
				}
				catch (Exception e)
				{
					if (ThreadThrewException != null)
						ThreadThrewException(this, new QueuedThreadExceptionEventArgs(thread, e));
				}
			}
			finally
			{
				Finish((QueuedThread)item);
			}
		}

		/// <summary>
		/// Runs in a finally block, so an Abort cannot cut it short.
		/// </summary>
		private void Finish(QueuedThread thread)
		{
			bool last, wasAborted;
			lock (syncRoot)
			{
				running.Remove(thread);
				StartWaitingThreads();
				last = running.Count == 0 && waiting.Count == 0;
				wasAborted = aborted;
				if (last)
					aborted = false;
				Monitor.PulseAll(syncRoot);
			}
			if (!last)
				return;
			EventHandler handler = wasAborted ? AllThreadsAborted : AllThreadsCompleted;
			if (handler != null)
				handler(this, EventArgs.Empty);
		}
	}
}
