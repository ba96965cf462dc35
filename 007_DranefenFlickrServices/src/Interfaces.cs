namespace Dranefen.FlickrServices
{
	/// <summary>
	/// Anything that names a photo by its id.
	/// </summary>
	public interface IPhotoID
	{
		string ID { get; }
	}

	/// <summary>
	/// Paging of a list reply.
	/// </summary>
	public interface IPageDetails
	{
		long Page { get; }
		long Pages { get; }
	}

	/// <summary>
	/// One page of photos of any list reply.
	/// </summary>
	public interface IPhotosPage
	{
		IPhotoID[] PhotoIDCollection { get; }
	}
}
