using System;

namespace Dranefen.General
{
	/// <summary>
	/// Provides help with memory manipulation.
	/// </summary>
	public static class Memory
	{
		#region Swapping method

		/// <summary>
		/// Swaps two generic objects.
		/// </summary>
		/// <typeparam name="T">The type of object.</typeparam>
		/// <param name="x">The first object.</param>
		/// <param name="y">The second object.</param>
		public static void Swap<T>( ref T x, ref T y )
		{
			// The generic version covers any type; for reference types it swaps the references and
			// not the objects.
			T temp = x;
			x = y;
			y = temp;
		}

		/// <summary>
		/// Swaps two integers.
		/// </summary>
		/// <param name="x">The first integer.</param>
		/// <param name="y">The second integer.</param>
		public static void Swap( ref int x, ref int y )
		{
			int temp = x;
			x = y;
			y = temp;
		}

		/// <summary>
		/// Swaps two bytes.
		/// </summary>
		/// <param name="x">The first byte.</param>
		/// <param name="y">The second byte.</param>
		public static void Swap( ref byte x, ref byte y )
		{
			byte temp = x;
			x = y;
			y = temp;
		}

		/// <summary>
		/// Swaps two floats.
		/// </summary>
		/// <param name="x">The first float.</param>
		/// <param name="y">The second float.</param>
		public static void Swap( ref float x, ref float y )
		{
			float temp = x;
			x = y;
			y = temp;
		}

		/// <summary>
		/// Swaps two ComplexFs.
		/// </summary>
		/// <param name="x">The first ComplexF.</param>
		/// <param name="y">The second ComplexF.</param>
		public static void Swap( ref ComplexF x, ref ComplexF y )
		{
			// ComplexF is copied through the temporary in the same way as the other overloads.
			ComplexF temp = x;
			x = y;
			y = temp;
		}
		#endregion

		#region NormalizeValue method

		/// <summary>
		/// Makes sure the value stays within the specified bounds.
		/// </summary>
		/// <param name="value">The value.</param>
		/// <param name="lowerBound">The lower bound.</param>
		/// <param name="upperBound">The upper bound.</param>
		public static void NormalizeValue( ref float value, float lowerBound, float upperBound )
		{
			// The lower bound is applied first, so if lowerBound is greater than upperBound the
			// result is upperBound.
			float temp = value;
			temp = Math.Max( temp, lowerBound );
			value = Math.Min( temp, upperBound );
		}

		/// <summary>
		/// Makes sure the value stays within the specified bounds.
		/// </summary>
		/// <param name="value">The value.</param>
		/// <param name="lowerBound">The lower bound.</param>
		/// <param name="upperBound">The upper bound.</param>
		public static void NormalizeValue( ref double value, double lowerBound, double upperBound )
		{
			// Same order as the float version: when the bounds are inverted, upperBound wins.
			double temp = value;
			temp = Math.Max( temp, lowerBound );
			value = Math.Min( temp, upperBound );
		}
		#endregion		

		#region CropToBytemethod

		/// <summary>
		/// Makes sure the value stays within the specified bounds of a byte (0 - 255).
		/// </summary>
		/// <param name="value">The value.</param>
		/// <returns>The byte representation of the cropped value.</returns>
		public static byte CropToByte( int value )
		{
			int temp = value;
			// Clamping before the cast keeps the byte conversion from wrapping; for example, 300
			// becomes 255 instead of 44.
			temp = Math.Max( temp, 0 );
			return (byte)Math.Min( temp, 255 );
		}

		/// <summary>
		/// Makes sure the value stays within the specified bounds of a byte (0 - 255).
		/// </summary>
		/// <param name="value">The value.</param>
		/// <returns>The byte representation of the cropped value.</returns>
		public static byte CropToByte( long value )
		{
			long temp = value;
			temp = Math.Max( temp, 0 );
			return (byte)Math.Min( temp, 255 );
		}

		/// <summary>
		/// Makes sure the value stays within the specified bounds of a byte (0 - 255).
		/// </summary>
		/// <param name="value">The value.</param>
		/// <returns>The byte representation of the cropped value.</returns>
		public static byte CropToByte( double value )
		{
			// NaN passes through both Math.Max and Math.Min, so the final cast decides the
			// resulting byte.
			double temp = value;
			temp = Math.Max( temp, 0 );
			// Fractions are truncated by the cast, so 12.9 becomes 12.
			return (byte)Math.Min( temp, 255 );
		}
		#endregion

		#region DisposeObject method

		/// <summary>
		/// Disposes the object and returns a value specifying if the object had to be disposed
		/// or if it was already null (non-existing).
		/// </summary>
		/// <param name="objectToDispose">The object to dispose of.</param>
		/// <returns>Boolean true if the object had to be disposed, false otherwise.</returns>
		public static bool DisposeObject( IDisposable objectToDispose )
		{
			if ( objectToDispose != null )
			{
				objectToDispose.Dispose();
				// Setting the parameter to null affects only the local copy, so the caller's
				// variable still refers to the disposed object.
				objectToDispose = null;
				return true;
			}

			return false;
		}
		#endregion
	}	
}
