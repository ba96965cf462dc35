/*
 * Event data carrying a single integer count, fixed at construction.
 */
using System;

namespace Dranefen.Thumbnails
{
	public class ProcessCountEventArgs : EventArgs
	{
		private int count;

		public int Count
		{
			get { return count; }
		}

		public ProcessCountEventArgs(int count)
		{
			this.count = count;
		}
	}
}
