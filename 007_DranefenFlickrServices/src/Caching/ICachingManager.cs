namespace Dranefen.FlickrServices
{
	/// <summary>
	/// The reply cache as FlickrConnector calls it, under the names it uses; CachingManager
	/// implements it. tQS0fpPIq = GetCallDetails, oAqxekYTg = RemoveCallDetails,
	/// EY5oQLjdS = CreateCallKey, qHaEuR6ag = Add, jxf9HZqiE = Contains,
	/// tVj5xKTOD = the buffered item of a request, s = Remove.
	/// </summary>
	internal interface ICachingManager
	{
		CallDetails tQS0fpPIq(ServiceCall call, string argument);
		void oAqxekYTg(ServiceCall call, string argument);
		string EY5oQLjdS(ServiceCall call, string argument);
		void qHaEuR6ag(CacheItem cacheItem, bool replace, string callKey);
		bool jxf9HZqiE(string request, string callKey);
		CacheItem tVj5xKTOD(string request);
		void s(CacheItem cacheItem);
		void Flush();
	}
}
