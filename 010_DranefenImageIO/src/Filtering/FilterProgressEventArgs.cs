/*
 * Holds a current byte position and a byte total for progress reporting. It derives a percentage
 * from them, and both values stay settable after construction.
 */
using System;

namespace Dranefen.ImageIO.Filtering
{
	public sealed class FilterProgressEventArgs : EventArgs
	{
		long totalBytes, currentByte;

		public FilterProgressEventArgs() : this(0, 0) { }
		public FilterProgressEventArgs(long currentByte, long totalBytes)
		{
			this.currentByte = currentByte;
			this.totalBytes = totalBytes;
		}

		public float ProgressPercents
		{
			// The product is computed in long and then divided as float, so 50 of 200 gives 25. A
			// TotalBytes of zero yields NaN or infinity instead of throwing.
			get { return currentByte * 100 / (float)totalBytes; }
		}
		public long TotalBytes
		{
			get { return totalBytes; }
			set { totalBytes = value; }
		}
		public long CurrentByte
		{
			get { return currentByte; }
			set { currentByte = value; }
		}
	}
}
