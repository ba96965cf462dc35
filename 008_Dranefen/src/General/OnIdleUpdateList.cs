using System;
using System.Collections;
using System.Collections.Generic;

namespace Dranefen.General
{
	/// <summary>
	/// Collects items and raises Update once the interval (500 ms unless set) has passed without a new one.
	/// The Update handlers enumerate the list to get the collected items, which are then removed; items added
	/// meanwhile wait for the next Update. Without Update handlers the items stay in the list.
	/// </summary>
	public class OnIdleUpdateList<T> : IEnumerable<T>
	{
		private readonly List<T> items = new List<T>();
		private readonly OnIdleCommand command = new OnIdleCommand(500);
		private List<T> updating;

		public OnIdleUpdateList()
		{
			command.Update += OnIdle;
		}

		public event EventHandler Update;

		public int Interval
		{
			get { return command.Interval; }
			set { command.Interval = value; }
		}

		public void Add(T item)
		{
			lock (items)
				items.Add(item);
			command.Touch();
		}

		public bool Contains(T item)
		{
			lock (items)
				return items.Contains(item);
		}

		/// <summary>
		/// Drops the collected items; no Update follows.
		/// </summary>
		public void Cancel()
		{
			command.Stop();
			lock (items)
				items.Clear();
		}

		private void OnIdle(object sender, EventArgs e)
		{
			EventHandler handler = Update;
			if (handler == null)
				return;
			lock (items)
			{
				updating = new List<T>(items);
				items.Clear();
			}
			try
			{
				handler(this, EventArgs.Empty);
			}
			finally
			{
				updating = null;
			}
		}

		public IEnumerator<T> GetEnumerator()
		{
			lock (items)
				return new List<T>(updating ?? items).GetEnumerator();
		}

		IEnumerator IEnumerable.GetEnumerator()
		{
			return GetEnumerator();
		}
	}
}
