namespace Dranefen.FlickrServices
{
	/// <summary>
	/// The reply cache as FlickrConnector calls it; CachingManager implements it.
	/// FindBufferedItem gives the buffered item of a request.
	/// </summary>
	internal interface ICachingManager
	{
		CallDetails GetCallDetails(ServiceCall call, string argument);
		void RemoveCallDetails(ServiceCall call, string argument);
		string CreateCallKey(ServiceCall call, string argument);
		void Add(CacheItem cacheItem, bool replace, string callKey);
		bool Contains(string request, string callKey);
		CacheItem FindBufferedItem(string request);
		void Remove(CacheItem cacheItem);
		void Flush();
	}
}
