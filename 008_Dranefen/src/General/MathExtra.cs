using System;

namespace Dranefen.General
{
	/// <summary>
	/// The MathExtra class defines several mathematical constants and functions in addition
	/// to those that are available as part of the System.Math class.
	/// </summary>
	public static class MathExtra
	{
		#region Factorial, choose & other financial uses

		/// <summary>
		/// Factorial is a function that takes into account that the whole nonnegative number and displays the result of '1' x '2' x '3'..x'n'
		/// </summary>
		/// <param name="n"> n is the number or value intended to be factornialized</param>
		/// <returns> the product of all whole numbers from 1 to n</returns>
		public static long Factorial( int n )
		{
			// Any n below 2 skips the loop and returns 1, including negative n.
			long result = 1;
			// The long overflows silently once n passes 20, because the code runs unchecked.
			for ( int x = 2; x <= n; x++ )
			{
				result = result * x;
			}
			return result;
		}

		/// <summary>
		/// Choose is a function that calculates the number of ways to pick k items out of n. <p />
		/// (n k) = n!/k!(n-k)!
		/// </summary>
		/// <param name="n">Identifies n</param>
		/// <param name="k">Identifies k</param>
		/// <returns>the binomial coefficient of n and k</returns>
		public static long Choose( long n, long k )
		{
			// The product is kept unsigned, which allows one more bit before overflow than a long.
			ulong numerator = 1;
			long s = k;
			long t = n - k;
			// Only the factors above the larger of k and n-k are multiplied; for n=5 and k=2 that
			// is 4*5=20.
			for ( long x = Math.Max( s, t ) + 1; x <= n; x++ )
			{
				numerator *= (ulong)x;
			}

			// Dividing by 2..min(k,n-k) in increasing order keeps every step exact; for n=5 and
			// k=2, 20/2=10.
			for ( long x = 2; x <= Math.Min( k, n - k ); x++ )
			{
				numerator /= (ulong)x;
			}

			return (long)numerator;
		}
		#endregion

		#region Convert Polar to Cartesian and the opposite

		/// <summary>
		/// PolarToCartesian converts every polar coordinate in the polar plane to an specific (x, y) point in the Cartesian plane. 
		/// Every (x, y) coordinate in the Cartesian plane can be written in a polar coordinate.
		/// </summary>
		/// <param name="r">r is the radial axis that can be converted from polar to Cartesian</param>
		/// <param name="a">theta that is the angle needed to display the relative coordinates when converted from polar to Cartesian</param>
		/// <param name="x">x variable used for X axis on the Cartesian plane when converted from polar coordinates</param>
		/// <param name="y">y variable used for Y axis on the Cartesian plane when converted from polar coordinates</param>
		public static void PolarToCartesian( double r, double a, ref double x, ref double y )
		{
			// a is in radians, as Math.Cos and Math.Sin require.
			double cos = Math.Cos( a );
			x = r * cos;
			y = r * Math.Sin( a );
		}

		/// <summary>
		/// CartesianToPolar converts every (x, y) point in the Cartesian plane to an specific polar coordinate in the polar plane. 
		/// Every polar coordinates from the polar plane is can be written in an (x, y) coordinate of the Cartesian plane.
		/// </summary>
		/// <param name="x">x variable used for X axis on the Cartesian plane from polar coordinates</param>
		/// <param name="y">y variable used for Y axis on the Cartesian plane from polar coordinates</param>
		/// <param name="r">r is the radial axis on the plane. The angle can be converted from polar to Cartesian</param>
		/// <param name="a">theta that is the angle needed to display the relative coordinates when converted to Cartesian from polar</param>
		public static void CartesianToPolar( double x, double y, ref double r, ref double a )
		{
			// Atan2 takes y before x; the result lies in the range -pi to pi.
			a = Math.Atan2( y, x );
			r = Math.Sqrt( x * x + y * y );
		}
		#endregion

		#region Convert Radians to degrees and vice versa
		/// <summary>
		///  Converts a measurment unit that is represented in radians on the plane into degrees and displays it
		/// </summary>
		/// <param name="radians"> radians is the variable measuring the magnitude of the angle in radians </param>
		/// <returns> the  degrees which are converted by function from radians </returns>
		public static float RadiansToDegrees( float radians )
		{
			// This is the number of degrees per radian (180/pi); the product is computed in double
			// and then narrowed to float.
			return ( float )( radians * 57.295779513082320 );
		}

		/// <summary>
		///  Converts a measurment unit that is represented in degrees on the plane into radians and displays it
		/// </summary>
		/// <param name="degrees"> degrees is the variable measuring the magnitude of the angle in degrees </param>
		/// <returns> the radians which are converted by function from degrees </returns>
		public static float DegreesToRadians( float degrees )
		{
			// This is the number of radians per degree (pi/180); for 180 degrees the result is
			// about 3.14159.
			return ( float )( degrees * 0.017453292519943295 );
		}

		#endregion

		#region Distance calculations between (x,y) coordinates

		/// <summary>
		/// Calculates the distance between two points (x1,y1) and (x2,y2) on the plane
		/// </summary>
		/// <param name="x1">x coordinate 1</param>
		/// <param name="y1">y coordinate 1</param>
		/// <param name="x2">x coordinate 2</param>
		/// <param name="y2">y coordinate 2</param>
		/// <returns> the value of the distance between the two points</returns>
		public static float Distance( float x1, float y1, float x2, float y2 )
		{
			// The float differences are squared in float before being widened, so large
			// coordinates lose precision before the square root.
			double distance = ( x2 - x1 ) * ( x2 - x1 ) + ( y2 - y1 ) * ( y2 - y1 );
			return ( float )Math.Sqrt( distance );
		}

		/// <summary>
		/// Calculates the distance between two points
		/// </summary>
		/// <param name="x1">x coordinate 1 of the first point</param>
		/// <param name="y1">y coordinate 1 of the first point</param>
		/// <param name="x2">x coordinate 2 of the second point</param>
		/// <param name="y2">y coordinate 2 of the second point</param>
		/// <returns> the value of the distance between the two points</returns>
		public static double Distance( double x1, double y1, double x2, double y2 )
		{
			double distance = ( x2 - x1 ) * ( x2 - x1 ) + ( y2 - y1 ) * ( y2 - y1 );
			return Math.Sqrt( distance );
		}
		#endregion
	}
}
