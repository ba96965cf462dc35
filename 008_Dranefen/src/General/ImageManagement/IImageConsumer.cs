 
/*
 * Names an image holder and asks it to release its image, optionally forced.
 */
namespace Dranefen.General.ImageManagement
{
	public interface IImageConsumer
	{
		string FriendlyName
		{
			get;
		}
		bool TryReleaseImage(bool forced);
	}
}
