using System;
using System.Threading;

namespace Dranefen.General
{
	/// <summary>
	/// Raises Update once the interval (milliseconds) has passed since the last Touch. Each Touch restarts the
	/// wait; Stop cancels it. Update is raised through the synchronization context of the thread that created or
	/// first touched it (the UI thread for a control), else on a timer thread.
	/// </summary>
	public class OnIdleCommand
	{
		private readonly object syncRoot = new object();
		private readonly Timer timer;
		private SynchronizationContext context;
		private int interval;
		private int generation;

		public OnIdleCommand(int interval)
		{
			this.interval = interval;
			context = SynchronizationContext.Current;
			timer = new Timer(OnTimer);
		}

		public event EventHandler Update;

		public int Interval
		{
			get { return interval; }
			set { interval = value; }
		}

		public void Touch()
		{
			lock (syncRoot)
			{
				if (context == null)
					context = SynchronizationContext.Current;
				generation++;
				timer.Change(interval, Timeout.Infinite);
			}
		}

		public void Stop()
		{
			lock (syncRoot)
			{
				generation++;
				timer.Change(Timeout.Infinite, Timeout.Infinite);
			}
		}

		private void OnTimer(object state)
		{
			int touch;
			SynchronizationContext target;
			lock (syncRoot)
			{
				touch = generation;
				target = context;
			}
			if (target != null)
				target.Post(Raise, touch);
			else
				Raise(touch);
		}

		/// <summary>
		/// Raises Update unless a Touch or Stop came after the timer fired.
		/// </summary>
		private void Raise(object touch)
		{
			lock (syncRoot)
			{
				if ((int)touch != generation)
					return;
			}
			EventHandler handler = Update;
			if (handler != null)
				handler(this, EventArgs.Empty);
		}
	}
}
