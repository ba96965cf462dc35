using System;
using System.Collections;
using System.IO;
using System.Net;
using Dranefen.FlickrServices.Caching;

namespace Dranefen.FlickrServices
{
	/// <summary>
	/// FlickrConnector's state, constructor, the service addresses and the short names under which
	/// FlickrConnector.cs calls the members of FlickrConnector.Calls.cs.
	/// </summary>
	public sealed partial class FlickrConnector
	{
		// Tries of a cached account call (permissions, account details, caller) before giving up.
		private const int at = 3;

		private string au = "https://api.flickr.com/services/rest/";	// REST address
		private string EHLVxL8dM;		// API key
		private string MMGut8b9B;		// shared secret
		private string Y0wghlA5y;		// auth token
		private WebProxy aw;
		private int ax = 100000;		// HTTP timeout, ms
		private string XsFcHSb5d = "Dranefen.FlickrServices";	// user agent
		private string I4VM0NBPV;		// cache folder
		private ICachingManager yn2NFht8P;
		private bool HlfWaZPCr;			// caching on
		private bool emL7Ejgoj;			// bypass the cache: read nothing from it, replace what is written
		private bool WfLitrWVo = true;	// a photo's info is always fetched, then its cached calls are refreshed
		private TimeSpan DHlT9u86p = TimeSpan.FromMinutes(10);	// lifetime of CachingModes.Custom
		private readonly object Pa0bsdIaP = new object();
		private readonly object hKZONYlKF = new object();
		private PermissionLevels az;
		private bool g68YO6qjx;
		private int lMSU4ROZJ;
		private Person ay;
		private bool uZyhSaSWd;
		private int mvCwbAISZ;
		private LoginTest BGO3MnfrU;
		private bool sNXrLRVM0;
		private int E4bZ6lcA2;

		private static string baseWebUrl = "https://www.flickr.com/";
		private static string staticPhotoUrl = "https://farm{0}.staticflickr.com/";

		/// <summary>
		/// A connector for one account. Replies are cached in the given folder (a folder under the
		/// temporary folder when none is given).
		/// </summary>
		public FlickrConnector(string apiKey, string sharedSecret, string apiToken, string cachingFolder)
		{
			this.EHLVxL8dM = apiKey;
			this.MMGut8b9B = sharedSecret;
			this.Y0wghlA5y = apiToken;
			this.I4VM0NBPV = string.IsNullOrEmpty(cachingFolder)
				? Path.Combine(Path.GetTempPath(), "Dranefen.FlickrServices") : cachingFolder;
			this.yn2NFht8P = new CachingManager(this.I4VM0NBPV);
			this.HlfWaZPCr = true;
		}

		/// <summary>
		/// Address of the service's web site (pages of members and groups).
		/// </summary>
		public static string BaseWebUrl
		{
			get { return baseWebUrl; }
			set { baseWebUrl = value; }
		}

		/// <summary>
		/// Address of the photo images; {0} stands for the photo's farm.
		/// </summary>
		public static string StaticPhotoUrl
		{
			get { return staticPhotoUrl; }
			set { staticPhotoUrl = value; }
		}

		/// <summary>
		/// Address of a photo's image: {server}/{id}_{secret}[_{size}].{format, jpg by default}.
		/// </summary>
		public static string GetPhotoSourceUrl(int farm, int server, string id, string secret, string format, string size)
		{
			return string.Format(staticPhotoUrl, farm) + server + "/" + id + "_" + secret
				+ (string.IsNullOrEmpty(size) ? string.Empty : "_" + size)
				+ "." + (string.IsNullOrEmpty(format) ? "jpg" : format);
		}

		public static string GetPhotoSourceUrl(FullPhotoDetails photo, string size)
		{
			return GetPhotoSourceUrl(photo.Farm, photo.Server, photo.ID, photo.Secret, null, size);
		}

		// The upload, replace and authorization addresses stand beside the REST address.
		internal string UploadUrl
		{
			get { return new Uri(new Uri(au), "../upload/").ToString(); }
		}

		internal string ReplaceUrl
		{
			get { return new Uri(new Uri(au), "../replace/").ToString(); }
		}

		internal string AuthUrl
		{
			get { return new Uri(new Uri(au), "../auth/").ToString(); }
		}

		// Short names of FlickrConnector.Calls.cs members.
		private object tQS0fpPIq(Hashtable arguments, Type type, ServiceCall cacheKey, string appendToKey)
		{
			return this.GetResponse(arguments, type, cacheKey, appendToKey);
		}

		private string hHoLGLsWP(Hashtable arguments, CachingModes caching, ServiceCall cacheKey, string appendToKey)
		{
			return this.GetRawResponse(arguments, caching, cacheKey, appendToKey);
		}

		private object gFZFaAp2k(string response, Type type)
		{
			return Deserialize(response, type);
		}

		private CacheItem bd(string key, string response, CachingModes caching)
		{
			return this.CreateCacheItem(key, response, caching);
		}

		private string k1F1xG74T(Hashtable arguments, string authToken)
		{
			return this.BuildUrl(arguments, authToken);
		}
	}
}
