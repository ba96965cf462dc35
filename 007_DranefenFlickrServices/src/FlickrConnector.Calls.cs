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
		private const eiNJI4eV0NBPVyn2Fh.c PhotoCacheKey1 = (eiNJI4eV0NBPVyn2Fh.c)1;
		private const eiNJI4eV0NBPVyn2Fh.c PhotoCacheKey3 = (eiNJI4eV0NBPVyn2Fh.c)3;
		private const eiNJI4eV0NBPVyn2Fh.c PhotoCacheKey5 = (eiNJI4eV0NBPVyn2Fh.c)5;
		private const eiNJI4eV0NBPVyn2Fh.c PhotoCacheKey9 = (eiNJI4eV0NBPVyn2Fh.c)9;
		private const eiNJI4eV0NBPVyn2Fh.c CallerCacheKey10 = (eiNJI4eV0NBPVyn2Fh.c)10;
		private const eiNJI4eV0NBPVyn2Fh.c CallerCacheKey11 = (eiNJI4eV0NBPVyn2Fh.c)11;
		private const eiNJI4eV0NBPVyn2Fh.c CallerCacheKey12 = (eiNJI4eV0NBPVyn2Fh.c)12;
		private const eiNJI4eV0NBPVyn2Fh.c CallerCacheKey15 = (eiNJI4eV0NBPVyn2Fh.c)15;
		private const eiNJI4eV0NBPVyn2Fh.c NoCacheKey = (eiNJI4eV0NBPVyn2Fh.c)19;

		/// <summary>
		/// Get/Set a proxy to be used with WebRequests to talk with the Flickr API.
		/// Useful if your server sits behind a firewall.
		/// </summary>
		public System.Net.WebProxy Proxy
		{
			get { return aw; }
			set { aw = value; }
		}

		/// <summary>
		/// When making WebRequests to call the Flickr Api, we must declare a timeout.
		/// </summary>
		public int HttpTimeout
		{
			get { return ax; }
			set { ax = value; }
		}

		/// <summary>
		/// Get and Set the API Key To be used.
		/// </summary>
		public string ApiKey
		{
			get { return EHLVxL8dM; }
			set { EHLVxL8dM = value; }
		}

		/// <summary>
		/// Get/Set the shared secret.
		/// Used to sign requests.
		/// </summary>
		public string SharedSecret
		{
			get { return MMGut8b9B; }
			set { MMGut8b9B = value; }
		}

		/// <summary>
		/// Get/Set the private application API token.
		/// </summary>
		public string ApiToken
		{
			get { return Y0wghlA5y; }
			set 
			{
				bool changed = Y0wghlA5y != value;

				Y0wghlA5y = value;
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
				lock (this.Pa0bsdIaP)
				{
					if (this.g68YO6qjx)
						return this.az;

					if (this.lMSU4ROZJ < at)
					{
						try
						{
							Auth response = this.Auth_CheckToken(ApiToken);
							if (response != null)
							{
								this.az = response.Perms;
							}
							else
							{
								this.az = PermissionLevels.None;
							}
							this.g68YO6qjx = true;
							return this.az;
						}
						catch
						{
							throw new Exception(b.l("VQBuAGEAYgBsAGUAIAB0AG8AIAByAGUAdAByAGkAZQB2AGUAIABhAHAAcABsAGkAYwBhAHQAaQBvAG4AIABwAGUAcgBtAGkAcwBzAGkAbwBuAHMA"));
						}
						finally
						{
							this.lMSU4ROZJ++;
						}
					}
					else
					{
						throw new Exception(b.l("VQBuAGEAYgBsAGUAIAB0AG8AIABnAGUAdAAgAGkAbgBmAG8AcgBtAGEAdABpAG8AbgAuACAAVABvAG8AIABtAGEAbgB5ACAAcgBlAHQAcgBpAGUAcwAhAA=="));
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
				lock (this.hKZONYlKF)
				{
					if (this.uZyhSaSWd)
						return this.ay;

					if (this.mvCwbAISZ < at)
					{
						try
						{
							this.ay = this.People_GetInfo(this.Caller.ID);
							this.uZyhSaSWd = true;
							return this.ay;
						}
						catch
						{
							throw new Exception(b.l("VQBuAGEAYgBsAGUAIAB0AG8AIAByAGUAdAByAGkAZQB2AGUAIABhAGMAYwBvAHUAbgB0ACAAZABlAHQAYQBpAGwAcwA="));
						}
						finally
						{
							this.mvCwbAISZ++;
						}
					}
					else
					{
						throw new Exception(b.l("VQBuAGEAYgBsAGUAIAB0AG8AIABnAGUAdAAgAGkAbgBmAG8AcgBtAGEAdABpAG8AbgAuACAAVABvAG8AIABtAGEAbgB5ACAAcgBlAHQAcgBpAGUAcwAhAA=="));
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
			get { return this.au; }
			set { this.au = value; }
		}

		/// <summary>
		/// Retreives my set useragent.
		/// </summary>
		public string UserAgent
		{
			get { return XsFcHSb5d; }
		}

		/// <summary>
		/// Retreives my set useragent.
		/// </summary>
		public string UserAgents
		{
			get { return XsFcHSb5d; }
		}

		/// <summary>
		/// Gets my cache folder.
		/// </summary>
		public string CachingFolder
		{
			get { return I4VM0NBPV; }
		}

		//
		// HELPER ATTEMPTS
		//

		private void ResetAccountDetailsCache()
		{
			this.ay = null;
			this.uZyhSaSWd = false;
			this.mvCwbAISZ = 0;
		}

		private void ResetPermissionsCache()
		{
			this.az = PermissionLevels.None;
			this.lMSU4ROZJ = 0;
			this.g68YO6qjx = false;
		}

		private void ResetLoginTestCache()
		{
			this.BGO3MnfrU = null;
			this.E4bZ6lcA2 = 0;
			this.sNXrLRVM0 = false;
		}

		/// <summary>
		/// Verifies that the given photo id actually exists on flickr server
		/// </summary>
		/// <param name="photo_id">ID of photo to verify</param>
		public void InsurePhotoValidty(string photo_id, string secret)
		{
			if (photo_id == null || photo_id == string.Empty)
				throw new ArgumentException(b.l("cABoAG8AdABvAF8AaQBkACAAbQB1AHMAdAAgAGIAZQAgAHMAcABlAGMAaQBmAGkAZQBkAC4A"), string.Empty);

			Hashtable arguments = new Hashtable();
			arguments.Add("method", b.l("ZgBsAGkAYwBrAHIALgBwAGgAbwB0AG8AcwAuAGcAZQB0AEkAbgBmAG8A"));
			arguments.Add("photo_id", photo_id);
			if (secret != null && secret != String.Empty)
				arguments.Add("secret", secret);

			PhotosFullDetailsResponse response = (PhotosFullDetailsResponse)this.GetResponse(arguments, typeof(PhotosFullDetailsResponse), eiNJI4eV0NBPVyn2Fh.c.xLNl8ZfkP, photo_id);

			if (response.Status == ResponseStatus.OK)
			{
				CallDetails callDetails = yn2NFht8P.tQS0fpPIq(eiNJI4eV0NBPVyn2Fh.c.xLNl8ZfkP, photo_id);
				if (callDetails != null)
				{
					if (response.PhotoDetails.Dates.LastUpdate > callDetails.DateCalled)
					{
						yn2NFht8P.oAqxekYTg(eiNJI4eV0NBPVyn2Fh.c.xLNl8ZfkP, photo_id);
						yn2NFht8P.oAqxekYTg(PhotoCacheKey3, photo_id);
						yn2NFht8P.oAqxekYTg(PhotoCacheKey1, photo_id);
						yn2NFht8P.oAqxekYTg(eiNJI4eV0NBPVyn2Fh.c.EY5oQLjdS, photo_id);
						yn2NFht8P.oAqxekYTg(eiNJI4eV0NBPVyn2Fh.c.qHaEuR6ag, photo_id);
						yn2NFht8P.oAqxekYTg(PhotoCacheKey5, photo_id);
						yn2NFht8P.oAqxekYTg(eiNJI4eV0NBPVyn2Fh.c.u6UJJALSQ, photo_id);
						yn2NFht8P.oAqxekYTg(eiNJI4eV0NBPVyn2Fh.c.oAqxekYTg, photo_id);
						yn2NFht8P.oAqxekYTg(PhotoCacheKey9, photo_id);
						yn2NFht8P.oAqxekYTg(eiNJI4eV0NBPVyn2Fh.c.tQS0fpPIq, photo_id);
						yn2NFht8P.oAqxekYTg(CallerCacheKey10, this.Caller.ID);
						yn2NFht8P.oAqxekYTg(CallerCacheKey11, this.Caller.ID);
						yn2NFht8P.oAqxekYTg(CallerCacheKey12, this.Caller.ID);
						yn2NFht8P.oAqxekYTg(CallerCacheKey15, this.Caller.ID);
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

		internal object GetResponse(Hashtable arguments, Type type, eiNJI4eV0NBPVyn2Fh.c cacheKey, string appendToKey)
		{
			return this.GetResponse(arguments, type, CachingModes.Custom, cacheKey, appendToKey);
		}

		internal object GetResponse(Hashtable arguments, Type type, CachingModes caching, eiNJI4eV0NBPVyn2Fh.c cacheKey, string appendToKey)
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

		internal string GetRawResponse(Hashtable arguments, CachingModes caching, eiNJI4eV0NBPVyn2Fh.c cacheKey, string appendToKey)
		{
			return this.DoCall(arguments, this.EHLVxL8dM, caching, cacheKey, appendToKey);
		}

		internal string DoCall(Hashtable arguments, string apiKey, CachingModes caching, eiNJI4eV0NBPVyn2Fh.c cacheKey, string appendToKey)
		{
			if (this.EHLVxL8dM == null || EHLVxL8dM == string.Empty)
				throw new ArgumentException(b.l("QQBQAEkAIABrAGUAeQAgAGMAYQBuAG4AbwB0ACAAYgBlACAAZQBtAHAAdAB5AC4A"), string.Empty);

			String keySuffix = (cacheKey == NoCacheKey) ? null : yn2NFht8P.EY5oQLjdS(cacheKey, appendToKey);

			string callerSpecificUrl = this.BuildUrl(arguments, Y0wghlA5y);

			// Caching
			if (!this.emL7Ejgoj && HlfWaZPCr && caching != CachingModes.None && yn2NFht8P.jxf9HZqiE(callerSpecificUrl, keySuffix))
			{
				// It is enabled, we are getting from cache
				SfpPIqEtVjxKTODEY5.HauR6a9g0PIeH2rXtQ p;
				if ((p = yn2NFht8P.tVj5xKTOD(callerSpecificUrl)) != null)
				{
					if (p.ai() == ELNuYdo7ME2XwL1900.sWP1155muqHSFMFLVy.qHaEuR6ag) // if text encoding
						return Encoding.UTF8.GetString(p.XwLA1900l()); // return it

					// Weird, not text so forget
				}
				// else, no cache data, so load from webserver
				if (p != null)
					yn2NFht8P.s(p);
			}

			// Do web call
			String result = this.DoWebCall(callerSpecificUrl);
			if (HlfWaZPCr && caching != CachingModes.None)
			{
				yn2NFht8P.qHaEuR6ag(this.CreateCacheItem(callerSpecificUrl, result, caching), this.emL7Ejgoj, keySuffix);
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
			yn2NFht8P.Flush();
		}

		internal SfpPIqEtVjxKTODEY5.HauR6a9g0PIeH2rXtQ CreateCacheItem(string key, String response, CachingModes caching)
		{
			// Determine proper caching length
			TimeSpan expires;

			switch (caching)
			{
				case CachingModes.Custom:
					expires = DHlT9u86p;
					break;
				case CachingModes.Infinite:
					expires = TimeSpan.MaxValue;
					break;
				default:
					expires = TimeSpan.FromTicks((long)caching);
					break;
			}

			return new SfpPIqEtVjxKTODEY5.HauR6a9g0PIeH2rXtQ(I4VM0NBPV, key, expires, System.Text.Encoding.UTF8.GetBytes(response), ELNuYdo7ME2XwL1900.sWP1155muqHSFMFLVy.qHaEuR6ag);
		}

		private string BuildUrl(Hashtable arguments, string authToken)
		{
			StringBuilder w_Url = new StringBuilder(au, 2048);
			StringBuilder w_ArgsSorted = new StringBuilder(MMGut8b9B, 2048);
			w_Url.Append('?');

			// Always add these parameters
			if (!arguments.ContainsKey(b.l("YQBwAGkAXwBrAGUAeQA=")))
				arguments[b.l("YQBwAGkAXwBrAGUAeQA=")] = EHLVxL8dM;

			// API Token is optional
			if (authToken != null && authToken != String.Empty)
			{
				//
				// Only added if it has not been passed as a parameter already.
				//
				if (!arguments.ContainsKey(b.l("YQB1AHQAaABfAHQAbwBrAGUAbgA=")))
					arguments.Add(b.l("YQB1AHQAaABfAHQAbwBrAGUAbgA="), authToken);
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
				if (w_Url.Length > (au.Length+1))
					w_Url.Append('&');

				w_Url.Append(w_Key);

				w_Url.Append('=');

				w_Url.Append(LxL8dMFMMGt8b9BY0w.p73a5NmvsfVruJw0EH.xLNl8ZfkP((String)arguments[w_Key]));

				w_ArgsSorted.Append(w_Key);
				w_ArgsSorted.Append(arguments[w_Key]);
			}
			//
			// API SIG
			//
			if (MMGut8b9B != null && String.Empty != MMGut8b9B) 
			{
				if (w_Url.Length > (au.Length+1))
					w_Url.Append('&');
				w_Url.Append(b.l("YQBwAGkAXwBzAGkAZwA9AA=="));
				w_Url.Append(LxL8dMFMMGt8b9BY0w.p73a5NmvsfVruJw0EH.jxf9HZqiE(w_ArgsSorted.ToString()));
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
				throw new FlickrException(9998, b.l("SQBuAHYAYQBsAGkAZAAgAHIAZQBzAHAAbwBuAHMAZQAgAHIAZQBjAGkAZQB2AGUAZAAgACgA") + e.Message + b.l("KQA="));
			}
		}

		private string DoWebCall(string url)
		{
			// Time to do Call:
			WebRequest reqo = WebRequest.Create(url);

			HttpWebRequest req = (HttpWebRequest)reqo;
			HttpWebResponse webResponse = null;
			StreamReader ro;
			string view;

			try
			{
				req.Method = b.l("UABPAFMAVAA=");
				req.ContentLength = 0;
				req.UserAgent = XsFcHSb5d;
				if (aw != null) 
					req.Proxy = aw;

				req.Timeout = ax;
				req.KeepAlive = false;
				webResponse = (HttpWebResponse)req.GetResponse();

				ro = new StreamReader(webResponse.GetResponseStream());
				view = ro.ReadToEnd();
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
				else if (ex.Status == WebExceptionStatus.ConnectionClosed)
				{
					// Try again
					return this.DoWebCall(url);
				}

				throw ex;
			}
			finally
			{
				if (webResponse != null)
					webResponse.Close();
			}

			return view;
		}
	}
}
