using System.Windows.Forms;
using Dranefen.General;

namespace Dranefen.Flickr
{
	/// <summary>
	/// Panel that provides an interface for browsing Flickr photos
	/// </summary>
	public sealed partial class FlickrPanel : BaseApplicationPanel
	{
		
	}
}
