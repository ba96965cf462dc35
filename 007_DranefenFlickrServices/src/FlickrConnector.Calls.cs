using System;
using System.Collections;
using System.IO;
using System.Net;
using System.Text;
using System.Xml;
using System.Xml.Serialization;

namespace Dranefen.FlickrServices
{
	/// <summary>
	/// This is the main class of the FlickrServices library.
	/// </summary>
	public sealed partial class FlickrConnector
	{
		private const ServiceCall PhotoCacheKey1 = ServiceCall.yn2NFht8P;
		private const ServiceCall PhotoCacheKey3 = ServiceCall.Lk1FxG74T;
		private const ServiceCall PhotoCacheKey5 = ServiceCall.bLQ0PIeH2;
		private const ServiceCall PhotoCacheKey9 = ServiceCall.PhotoContext;
		private const ServiceCall CallerCacheKey10 = ServiceCall.u5wIqb7gr;
		private const ServiceCall CallerCacheKey11 = ServiceCall.WUB29D7Gt;
		private const ServiceCall CallerCacheKey12 = ServiceCall.SPa1SoEDp;
		private const ServiceCall CallerCacheKey15 = ServiceCall.ContactsPhotos;
		private const ServiceCall NoCacheKey = (ServiceCall)19;

		/// <summary>
		/// Get/Set a proxy to be used with WebRequests to talk with the Flickr API.
		/// Useful if your server sits behind a firewall.
		/// </summary>
		public System.Net.WebProxy Proxy
		{
			get { return proxy; }
			set { proxy = value; }
		}

		/// <summary>
		/// When making WebRequests to call the Flickr Api, we must declare a timeout.
		/// </summary>
		public int HttpTimeout
		{
			get { return httpTimeout; }
			set { httpTimeout = value; }
		}

		/// <summary>
		/// Get and Set the API Key To be used.
		/// </summary>
		public string ApiKey
		{
			get { return apiKey; }
			set { apiKey = value; }
		}

		/// <summary>
		/// Get/Set the shared secret.
		/// Used to sign requests.
		/// </summary>
		public string SharedSecret
		{
			get { return sharedSecret; }
			set { sharedSecret = value; }
		}

		/// <summary>
		/// Get/Set the private application API token.
		/// </summary>
		public string ApiToken
		{
			get { return apiToken; }
			set 
			{
				bool changed = apiToken != value;

				apiToken = value;
				if (changed)
				{
					ResetAccountDetailsCache();
					ResetLoginTestCache();
					ResetPermissionsCache();
				}
			}
		}

		/// <summary>
		/// The permisison level for the current token.
		/// </summary>
		public PermissionLevels ApplicationPermissoions
		{
			get
			{
				lock (this.permissionsLock)
				{
					if (this.permissionsLoaded)
						return this.permissionLevel;

					if (this.permissionsTries < MaxTries)
					{
						try
						{
							Auth response = this.Auth_CheckToken(ApiToken);
							if (response != null)
							{
								this.permissionLevel = response.Perms;
							}
							else
							{
								this.permissionLevel = PermissionLevels.None;
							}
							this.permissionsLoaded = true;
							return this.permissionLevel;
						}
						catch
						{
							throw new Exception(EncodedLiterals.Decode("VQBuAGEAYgBsAGUAIAB0AG8AIAByAGUAdAByAGkAZQB2AGUAIABhAHAAcABsAGkAYwBhAHQAaQBvAG4AIABwAGUAcgBtAGkAcwBzAGkAbwBuAHMA"));
						}
						finally
						{
							this.permissionsTries++;
						}
					}
					else
					{
						throw new Exception(EncodedLiterals.Decode("VQBuAGEAYgBsAGUAIAB0AG8AIABnAGUAdAAgAGkAbgBmAG8AcgBtAGEAdABpAG8AbgAuACAAVABvAG8AIABtAGEAbgB5ACAAcgBlAHQAcgBpAGUAcwAhAA=="));
					}
				}
			}
		}

		/// <summary>
		/// Retreives the details of the person associated with the
		/// current apptoken.
		/// </summary>
		public Person AccountDetails
		{
			get 
			{
				lock (this.accountLock)
				{
					if (this.accountDetailsLoaded)
						return this.accountDetails;

					if (this.accountDetailsTries < MaxTries)
					{
						try
						{
							this.accountDetails = this.People_GetInfo(this.Caller.ID);
							this.accountDetailsLoaded = true;
							return this.accountDetails;
						}
						catch
						{
							throw new Exception(EncodedLiterals.Decode("VQBuAGEAYgBsAGUAIAB0AG8AIAByAGUAdAByAGkAZQB2AGUAIABhAGMAYwBvAHUAbgB0ACAAZABlAHQAYQBpAGwAcwA="));
						}
						finally
						{
							this.accountDetailsTries++;
						}
					}
					else
					{
						throw new Exception(EncodedLiterals.Decode("VQBuAGEAYgBsAGUAIAB0AG8AIABnAGUAdAAgAGkAbgBmAG8AcgBtAGEAdABpAG8AbgAuACAAVABvAG8AIABtAGEAbgB5ACAAcgBlAHQAcgBpAGUAcwAhAA=="));
					}
				}
			}
		}

		/// <summary>
		/// Indicates whether or not the current token is connected
		/// to a valid user.
		/// </summary>
		public bool IsConnected
		{
			get 
			{
				LoginTest test = null;
				bool connected;
				
				try
				{
					test = this.Test_Login();
					connected = ((test != null) && (!String.IsNullOrEmpty(test.ID)));
				}
				catch
				{
					connected = false;
				}

				return connected;
			}
		}

		/// <summary>
		/// Set alternate base url.
		/// </summary>
		public string BaseUrl
		{
			get { return this.baseUrl; }
			set { this.baseUrl = value; }
		}

		/// <summary>
		/// Retreives my set useragent.
		/// </summary>
		public string UserAgent
		{
			get { return userAgent; }
		}

		/// <summary>
		/// Retreives my set useragent.
		/// </summary>
		public string UserAgents
		{
			get { return userAgent; }
		}

		/// <summary>
		/// Gets my cache folder.
		/// </summary>
		public string CachingFolder
		{
			get { return cachingFolder; }
		}

		//
		// HELPER ATTEMPTS
		//

		private void ResetAccountDetailsCache()
		{
			this.accountDetails = null;
			this.accountDetailsLoaded = false;
			this.accountDetailsTries = 0;
		}

		private void ResetPermissionsCache()
		{
			this.permissionLevel = PermissionLevels.None;
			this.permissionsTries = 0;
			this.permissionsLoaded = false;
		}

		private void ResetLoginTestCache()
		{
			this.caller = null;
			this.callerTries = 0;
			this.callerLoaded = false;
		}

		/// <summary>
		/// Verifies that the given photo id actually exists on flickr server
		/// </summary>
		/// <param name="photo_id">ID of photo to verify</param>
		public void InsurePhotoValidty(string photo_id, string secret)
		{
			if (photo_id == null || photo_id == string.Empty)
				throw new ArgumentException(EncodedLiterals.Decode("cABoAG8AdABvAF8AaQBkACAAbQB1AHMAdAAgAGIAZQAgAHMAcABlAGMAaQBmAGkAZQBkAC4A"), string.Empty);

			Hashtable arguments = new Hashtable();
			arguments.Add("method", EncodedLiterals.Decode("ZgBsAGkAYwBrAHIALgBwAGgAbwB0AG8AcwAuAGcAZQB0AEkAbgBmAG8A"));
			arguments.Add("photo_id", photo_id);
			if (secret != null && secret != String.Empty)
				arguments.Add("secret", secret);

			PhotosFullDetailsResponse response = (PhotosFullDetailsResponse)this.GetResponse(arguments, typeof(PhotosFullDetailsResponse), CachingModes.None, ServiceCall.xLNl8ZfkP, photo_id);

			if (response.Status == ResponseStatus.OK)
			{
				CallDetails callDetails = cachingManager.GetCallDetails(ServiceCall.xLNl8ZfkP, photo_id);
				if (callDetails != null)
				{
					if (response.PhotoDetails.Dates.LastUpdate > callDetails.DateCalled)
					{
						cachingManager.RemoveCallDetails(ServiceCall.xLNl8ZfkP, photo_id);
						cachingManager.RemoveCallDetails(PhotoCacheKey3, photo_id);
						cachingManager.RemoveCallDetails(PhotoCacheKey1, photo_id);
						cachingManager.RemoveCallDetails(ServiceCall.EY5oQLjdS, photo_id);
						cachingManager.RemoveCallDetails(ServiceCall.qHaEuR6ag, photo_id);
						cachingManager.RemoveCallDetails(PhotoCacheKey5, photo_id);
						cachingManager.RemoveCallDetails(ServiceCall.u6UJJALSQ, photo_id);
						cachingManager.RemoveCallDetails(ServiceCall.oAqxekYTg, photo_id);
						cachingManager.RemoveCallDetails(PhotoCacheKey9, photo_id);
						cachingManager.RemoveCallDetails(ServiceCall.tQS0fpPIq, photo_id);
						cachingManager.RemoveCallDetails(CallerCacheKey10, this.Caller.ID);
						cachingManager.RemoveCallDetails(CallerCacheKey11, this.Caller.ID);
						cachingManager.RemoveCallDetails(CallerCacheKey12, this.Caller.ID);
						cachingManager.RemoveCallDetails(CallerCacheKey15, this.Caller.ID);
					}
					// else, ignore information
				}
				// else, odd, ignore
			}
			else
			{
				// Always throw exception if unable to get details of this photo,
				// it might not matter as no longer on server!
				throw new FlickrException(response.Error);
			}
		}

		//
		// CALLING METHODS
		//

		internal object GetResponse(Hashtable arguments)
		{
			return this.GetResponse(arguments, typeof(ResponseBase), CachingModes.Custom);
		}

		internal object GetResponse(Hashtable arguments, Type type)
		{
			return this.GetResponse(arguments, type, CachingModes.Custom);
		}

		internal object GetResponse(Hashtable arguments, CachingModes caching)
		{
			return this.GetResponse(arguments, typeof(ResponseBase), caching);
		}

		internal object GetResponse(Hashtable arguments, Type type, CachingModes caching)
		{
			return this.GetResponse(arguments, type, caching, NoCacheKey, null);
		}

		internal object GetResponse(Hashtable arguments, Type type, ServiceCall cacheKey, string appendToKey)
		{
			return this.GetResponse(arguments, type, CachingModes.Custom, cacheKey, appendToKey);
		}

		internal object GetResponse(Hashtable arguments, Type type, CachingModes caching, ServiceCall cacheKey, string appendToKey)
		{
			return Deserialize(this.GetRawResponse(arguments, caching, cacheKey, appendToKey), type);
		}

		internal XmlDocument GetXmlResponse(Hashtable arguments)
		{
			return this.GetXmlResponse(arguments, CachingModes.Custom);
		}

		internal XmlDocument GetXmlResponse(Hashtable arguments, CachingModes caching)
		{
			XmlDocument w_XmlDoc = new XmlDocument();
			w_XmlDoc.XmlResolver = null;
			w_XmlDoc.LoadXml(this.GetRawResponse(arguments, caching, NoCacheKey, null));
			return w_XmlDoc;
		}

		internal string GetRawResponse(Hashtable arguments)
		{
			return this.GetRawResponse(arguments, CachingModes.Custom);
		}

		internal string GetRawResponse(Hashtable arguments, CachingModes caching)
		{
			return this.GetRawResponse(arguments, caching, NoCacheKey, null);
		}

		internal string GetRawResponse(Hashtable arguments, CachingModes caching, ServiceCall cacheKey, string appendToKey)
		{
			return this.DoCall(arguments, this.apiKey, caching, cacheKey, appendToKey);
		}

		internal string DoCall(Hashtable arguments, string apiKey, CachingModes caching, ServiceCall cacheKey, string appendToKey)
		{
			if (this.apiKey == null || this.apiKey == string.Empty)
				throw new ArgumentException(EncodedLiterals.Decode("QQBQAEkAIABrAGUAeQAgAGMAYQBuAG4AbwB0ACAAYgBlACAAZQBtAHAAdAB5AC4A"), string.Empty);

			String keySuffix = (cacheKey == NoCacheKey) ? null : cachingManager.CreateCallKey(cacheKey, appendToKey);

			string callerSpecificUrl = this.BuildUrl(arguments, apiToken);

			// Caching
			if (!this.bypassCache && cachingEnabled && caching != CachingModes.None && cachingManager.Contains(callerSpecificUrl, keySuffix))
			{
				// It is enabled, we are getting from cache
				CacheItem cachedItem;
				if ((cachedItem = cachingManager.FindBufferedItem(callerSpecificUrl)) != null)
				{
					if (cachedItem.GetContentType() == Dranefen.FlickrServices.Caching.CacheContentType.Text) // if text encoding
						return Encoding.UTF8.GetString(cachedItem.GetData()); // return it

					// Weird, not text so forget
				}
				// else, no cache data, so load from webserver
				if (cachedItem != null)
					cachingManager.Remove(cachedItem);
			}

			// Do web call
			String result = this.DoWebCall(callerSpecificUrl);
			if (cachingEnabled && caching != CachingModes.None)
			{
				cachingManager.Add(this.CreateCacheItem(callerSpecificUrl, result, caching), this.bypassCache, keySuffix);
			}
			return result;
		}

		public bool CanEditMeta(string photoOwner, string metaOwner)
		{
			if (this.Caller != null && this.ApplicationPermissoions >= PermissionLevels.Write)
			{
				if (this.Caller.ID == photoOwner)
					return true;

				if (this.Caller.ID == metaOwner)
					return true;
			}

			return false;
		}

		/// <summary>
		/// Flushes the cache for this instance
		/// </summary>
		public void FlushCache()
		{
			cachingManager.Flush();
		}

		internal CacheItem CreateCacheItem(string key, String response, CachingModes caching)
		{
			// Determine proper caching length
			TimeSpan expires;

			switch (caching)
			{
				case CachingModes.Custom:
					expires = customCachingLifetime;
					break;
				case CachingModes.Infinite:
					expires = TimeSpan.MaxValue;
					break;
				default:
					expires = TimeSpan.FromTicks((long)caching);
					break;
			}

			return new CacheItem(cachingFolder, key, expires, System.Text.Encoding.UTF8.GetBytes(response), Dranefen.FlickrServices.Caching.CacheContentType.Text);
		}

		private string BuildUrl(Hashtable arguments, string authToken)
		{
			StringBuilder w_Url = new StringBuilder(baseUrl, 2048);
			StringBuilder w_ArgsSorted = new StringBuilder(sharedSecret, 2048);
			w_Url.Append('?');

			// Always add these parameters
			if (!arguments.ContainsKey(EncodedLiterals.Decode("YQBwAGkAXwBrAGUAeQA=")))
				arguments[EncodedLiterals.Decode("YQBwAGkAXwBrAGUAeQA=")] = apiKey;

			// API Token is optional
			if (authToken != null && authToken != String.Empty)
			{
				//
				// Only added if it has not been passed as a parameter already.
				//
				if (!arguments.ContainsKey(EncodedLiterals.Decode("YQB1AHQAaABfAHQAbwBrAGUAbgA=")))
					arguments.Add(EncodedLiterals.Decode("YQB1AHQAaABfAHQAbwBrAGUAbgA="), authToken);
			}
			string[] w_Keys = new String[arguments.Keys.Count];
			arguments.Keys.CopyTo(w_Keys, 0);

			//
			// Sorting to sign:
			// Alphabetical order sorting should be applied to these.
			//
			Array.Sort(w_Keys);

			// Alphabetical Order (required to sign! and easy to QA)
			foreach (String w_Key in w_Keys) 
			{
				if (w_Url.Length > (baseUrl.Length+1))
					w_Url.Append('&');

				w_Url.Append(w_Key);

				w_Url.Append('=');

				w_Url.Append(RequestHelpers.UrlEncode((String)arguments[w_Key]));

				w_ArgsSorted.Append(w_Key);
				w_ArgsSorted.Append(arguments[w_Key]);
			}
			//
			// API SIG
			//
			if (sharedSecret != null && String.Empty != sharedSecret) 
			{
				if (w_Url.Length > (baseUrl.Length+1))
					w_Url.Append('&');
				w_Url.Append(EncodedLiterals.Decode("YQBwAGkAXwBzAGkAZwA9AA=="));
				w_Url.Append(RequestHelpers.Md5Hash(w_ArgsSorted.ToString()));
			}

			return w_Url.ToString();
		}

		//
		// CACHING UTILS
		//

		internal static object Deserialize(String response, Type type)
		{
			XmlSerializer w_XmlSerializer = new XmlSerializer(type);
			StringReader w_StringReader;

			try
			{
				w_StringReader = new StringReader(response);
				Object result = w_XmlSerializer.Deserialize(w_StringReader);
				w_StringReader.Close();

				return result;
			}
			catch (InvalidOperationException e)
			{
				throw new FlickrException(9998, EncodedLiterals.Decode("SQBuAHYAYQBsAGkAZAAgAHIAZQBzAHAAbwBuAHMAZQAgAHIAZQBjAGkAZQB2AGUAZAAgACgA") + e.Message + EncodedLiterals.Decode("KQA="));
			}
		}

		private string DoWebCall(string url, bool retried = false)
		{
			// Time to do Call:
			HttpWebRequest req = (HttpWebRequest)WebRequest.Create(url);
			HttpWebResponse webResponse = null;
			StreamReader reader;
			string responseText;

			try
			{
				req.Method = EncodedLiterals.Decode("UABPAFMAVAA=");
				req.ContentLength = 0;
				req.UserAgent = userAgent;
				if (proxy != null) 
					req.Proxy = proxy;

				req.Timeout = httpTimeout;
				req.KeepAlive = false;
				webResponse = (HttpWebResponse)req.GetResponse();

				reader = new StreamReader(webResponse.GetResponseStream());
				responseText = reader.ReadToEnd();
			}
			catch (WebException ex)
			{
				if (ex.Status == WebExceptionStatus.ProtocolError)
				{
					HttpWebResponse httpResponse = (HttpWebResponse)ex.Response;

					if (httpResponse != null)
						throw new FlickrException((int)httpResponse.StatusCode, httpResponse.StatusDescription);
					else
						throw new FlickrException(9999, ex.Message);
				}
				else if (ex.Status == WebExceptionStatus.ConnectionClosed && !retried)
				{
					// Try once again; a second close is thrown as any other failure.
					return this.DoWebCall(url, true);
				}

				throw ex;
			}
			finally
			{
				if (webResponse != null)
					webResponse.Close();
			}

			return responseText;
		}
	}
}
