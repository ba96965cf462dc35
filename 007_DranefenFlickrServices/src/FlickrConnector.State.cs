using System;
using System.Collections;
using System.IO;
using System.Net;
using Dranefen.FlickrServices.Caching;

namespace Dranefen.FlickrServices
{
	/// <summary>
	/// FlickrConnector's state, constructor and the service addresses.
	/// </summary>
	public sealed partial class FlickrConnector
	{
		// Tries of a cached account call (permissions, account details, caller) before giving up.
		private const int MaxTries = 3;

		private string baseUrl = "https://api.flickr.com/services/rest/";	// REST address
		private string apiKey;		// API key
		private string sharedSecret;		// shared secret
		private string apiToken;		// auth token
		private WebProxy proxy;
		private int httpTimeout = 100000;		// HTTP timeout, ms
		private string userAgent = "Dranefen.FlickrServices";	// user agent
		private string cachingFolder;		// cache folder
		private ICachingManager cachingManager;
		private bool cachingEnabled;			// caching on
		private bool bypassCache;			// bypass the cache: read nothing from it, replace what is written
		private bool alwaysFetchPhotoInfo = true;	// a photo's info is always fetched, then its cached calls are refreshed
		private TimeSpan customCachingLifetime = TimeSpan.FromMinutes(10);	// lifetime of CachingModes.Custom
		private readonly object permissionsLock = new object();
		private readonly object accountLock = new object();
		private PermissionLevels permissionLevel;
		private bool permissionsLoaded;
		private int permissionsTries;
		private Person accountDetails;
		private bool accountDetailsLoaded;
		private int accountDetailsTries;
		private LoginTest caller;
		private bool callerLoaded;
		private int callerTries;

		private static string baseWebUrl = "https://www.flickr.com/";
		private static string staticPhotoUrl = "https://farm{0}.staticflickr.com/";

		/// <summary>
		/// A connector for one account. Replies are cached in the given folder (a folder under the
		/// temporary folder when none is given).
		/// </summary>
		public FlickrConnector(string apiKey, string sharedSecret, string apiToken, string cachingFolder)
		{
			this.apiKey = apiKey;
			this.sharedSecret = sharedSecret;
			this.apiToken = apiToken;
			this.cachingFolder = string.IsNullOrEmpty(cachingFolder)
				? Path.Combine(Path.GetTempPath(), "Dranefen.FlickrServices") : cachingFolder;
			this.cachingManager = new CachingManager(this.cachingFolder);
			this.cachingEnabled = true;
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
			get { return new Uri(new Uri(baseUrl), "../upload/").ToString(); }
		}

		internal string ReplaceUrl
		{
			get { return new Uri(new Uri(baseUrl), "../replace/").ToString(); }
		}

		internal string AuthUrl
		{
			get { return new Uri(new Uri(baseUrl), "../auth/").ToString(); }
		}
	}
}
