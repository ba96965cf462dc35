/*
 * Holds a date window together with a Common.ComparisonKind value named lookAt. From and To return
 * the bounds as given, with no ordering check.
 */
using System;

// Parameters for the searching

namespace LookAtDates
{
	sealed class LookAtDateParams
	{
		private Common.ComparisonKind lookAt;
		private DateTime from;
		private DateTime to;

		public LookAtDateParams(Common.ComparisonKind lookAt, DateTime from, DateTime to)
		{
			this.lookAt = lookAt;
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

		public Common.ComparisonKind LookAt()
		{
			return this.lookAt;
		}
	}
}
