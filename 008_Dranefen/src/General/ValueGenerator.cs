using System;
using System.Text;

namespace Dranefen.General
{
	/// <summary>
	/// Random values (identifiers, choices); one generator shared by all threads.
	/// </summary>
	public static class ValueGenerator
	{
		private const string Characters = "abcdefghijklmnopqrstuvwxyzABCDEFGHIJKLMNOPQRSTUVWXYZ0123456789";
		private static readonly Random random = new Random();

		/// <summary>
		/// Gets a random number from 0 (inclusive) to 1 (exclusive).
		/// </summary>
		public static double GenerateRandomDouble()
		{
			lock (random)
				return random.NextDouble();
		}

		/// <summary>
		/// Gets a random string of letters and digits.
		/// </summary>
		public static string GenerateRandomString(int length)
		{
			StringBuilder builder = new StringBuilder(length);
			lock (random)
			{
				for (int i = 0; i < length; i++)
					builder.Append(Characters[random.Next(Characters.Length)]);
			}
			return builder.ToString();
		}
	}
}
