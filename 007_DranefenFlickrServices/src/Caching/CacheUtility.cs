using System;
using System.Security.Cryptography;
using System.Text;

namespace Dranefen.FlickrServices.Caching
{
	/// <summary>
	/// Names of the cache files and the keys and ids of cached calls.
	/// </summary>
	internal static class CacheUtility
	{
		public static readonly string FilePrefix = EncodedStrings.Decode("ZgBsAGkAYwBrAHIAYwBhAGMAaABlAA==");
		public static readonly string FileExtension = EncodedStrings.Decode("LgBkAGEAdAA=");

		private static readonly Random random = new Random();

		/// <summary>
		/// Key of a request: the hex MD5 of its text, usable in a file name.
		/// </summary>
		public static string CreateKey(string request)
		{
			using (MD5 md5 = MD5.Create())
			{
				byte[] hash = md5.ComputeHash(Encoding.UTF8.GetBytes(request));
				StringBuilder key = new StringBuilder(hash.Length * 2);
				foreach (byte value in hash)
					key.Append(value.ToString("x2"));
				return key.ToString();
			}
		}

		public static string CreateRandomString(int length)
		{
			const string chars = "abcdefghijklmnopqrstuvwxyz0123456789";
			char[] result = new char[length];
			lock (random)
			{
				for (int i = 0; i < length; i++)
					result[i] = chars[random.Next(chars.Length)];
			}
			return new string(result);
		}
	}

}
