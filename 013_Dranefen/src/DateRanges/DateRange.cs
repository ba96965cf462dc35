/*
 * Keeps a from and to DateTime pair as given. Nothing checks that from comes before to.
 */
using System;

// Parameters for the searching

namespace DateRanges
{
	sealed class DateRange
	{
		private DateTime from;
		private DateTime to;

		public DateRange(DateTime from, DateTime to)
		{
			this.from = from;
			this.to = to;
		}

		public DateTime To()
		{
			return this.to;
		}

		public DateTime From()
		{
			return this.from;
		}
	}
}
