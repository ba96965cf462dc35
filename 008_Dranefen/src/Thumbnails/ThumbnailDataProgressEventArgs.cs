/*
 * Extends the thumbnail record event data with an integer progress value set at construction.
 */
namespace Dranefen.Thumbnails
{
	public class ThumbnailDataProgressEventArgs : ThumbnailDataEventArgs
	{
		private int progress;

		public int Progress
		{
			get { return progress; }
		}

		public ThumbnailDataProgressEventArgs(ThumbnailData thumbnailData, int progress) : base(thumbnailData)
		{
			this.progress = progress;
		}
	}
}
