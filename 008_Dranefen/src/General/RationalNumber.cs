/*
 * Holds a fraction as two longs and turns it into a double.
 */
namespace Dranefen.General
{
	public struct RationalNumber
	{
		public static readonly RationalNumber Empty = new RationalNumber();
		public long Numerator, Denominator;

		public static RationalNumber CreateValues(long numerator, long denominator)
		{
			return new RationalNumber
			{
				Numerator = numerator,
				Denominator = denominator
			};
		}
		
		public double GetResult()
		{
			// Double division: 1 over 4 gives 0.25, and a zero denominator gives infinity or NaN.
			return (double)Numerator / (double)Denominator;
		}
	}
}
