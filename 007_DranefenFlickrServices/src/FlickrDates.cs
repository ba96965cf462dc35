using System;
using System.Globalization;
using System.Security.Cryptography;
using System.Text;
using System.Web;

namespace Dranefen.FlickrServices
{
	/// <summary>
	/// Reads the service's dates: Unix times (seconds, UTC) and "yyyy-MM-dd HH:mm:ss" taken dates.
	/// A missing value gives DateTime.MinValue.
	/// </summary>
	internal static class Flickr
	{
		private static readonly DateTime UnixEpoch = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);

		public static DateTime FromUnixTime(string timestamp)
		{
			if (string.IsNullOrEmpty(timestamp))
				return DateTime.MinValue;
			return UnixEpoch.AddSeconds(double.Parse(timestamp, CultureInfo.InvariantCulture)).ToLocalTime();
		}

		public static string ToUnixTime(DateTime date)
		{
			return ((long)(date.ToUniversalTime() - UnixEpoch).TotalSeconds).ToString(CultureInfo.InvariantCulture);
		}

		public static DateTime ParseDateTaken(string date)
		{
			if (string.IsNullOrEmpty(date))
				return DateTime.MinValue;
			return DateTime.ParseExact(date, "yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture);
		}

		public static string ToDateTaken(DateTime date)
		{
			return date.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture);
		}
	}

	/// <summary>
	/// FullPhotoDetails reads its upload date (a Unix time) through this name.
	/// </summary>
	internal static class FlickrNetToolkit
	{
		public static DateTime ParseDateTimeLocal(string timestamp)
		{
			return Flickr.FromUnixTime(timestamp);
		}
	}
}

namespace Dranefen.FlickrServices
{
	/// <summary>
	/// Request helpers of FlickrConnector: a date as Unix time, a date as "yyyy-MM-dd HH:mm:ss",
	/// URL encoding, lower-case hex MD5 of the UTF-8 text (the request signature).
	/// </summary>
	internal static class RequestHelpers
	{
		public static string ToUnixTime(DateTime date)
		{
			return Flickr.ToUnixTime(date);
		}

		public static string ToDateTaken(DateTime date)
		{
			return Flickr.ToDateTaken(date);
		}

		public static string UrlEncode(string value)
		{
			return HttpUtility.UrlEncode(value);
		}

		public static string Md5Hash(string value)
		{
			using (MD5 md5 = MD5.Create())
			{
				byte[] hash = md5.ComputeHash(Encoding.UTF8.GetBytes(value));
				StringBuilder hex = new StringBuilder(hash.Length * 2);
				foreach (byte part in hash)
					hex.Append(part.ToString("x2"));
				return hex.ToString();
			}
		}
	}
}
