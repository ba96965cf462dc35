/*
 * Event data wrapping one ThumbnailData record, set at construction and exposed read-only.
 */
using System;

namespace Dranefen.Thumbnails
{
	public class ThumbnailDataEventArgs : EventArgs
	{
		private ThumbnailData thumbnailData;

		public ThumbnailData ThumbnailData 
		{
			get { return thumbnailData; }
		}

		public ThumbnailDataEventArgs(ThumbnailData thumbnailData)
		{
			this.thumbnailData = thumbnailData;
		}
	}
}
