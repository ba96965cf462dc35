/*
 * Describes one thumbnail by source path, last write time, size and frame, and derives its cache
 * file name from a hash of path, size and frame.
 */
using System;
using System.Drawing;
using System.IO;

namespace Dranefen.Thumbnails
{
	[Serializable]
	public class ThumbnailData
	{
		public string Path;
		public DateTime LastWrite;
		public int Frame;
		public Size Size;
		public bool ProcessedNow;

		public ThumbnailData()
		{
		}

		public ThumbnailData(FileInfo fileInfo, Size size, int frame) : this()
		{
			this.Path = fileInfo.FullName;
			this.LastWrite = fileInfo.LastWriteTime;
			this.Size = size;
			this.Frame = frame;
		}

		public ThumbnailData(FileInfo fileInfo, Size size, bool processedNow) : this(fileInfo, size, 0)
		{
			this.ProcessedNow = processedNow;
		}

		public string ThumbnailPath
		{
			get
			{
				string thumbnailsFolder = ThumbnailsManager.ThumbnailsFolder;
				return System.IO.Path.Combine(thumbnailsFolder, GetHashCode().ToString() + ThumbnailsManager.ThumbnailExtension);
			}
		}

		/// <summary>
		/// LastWrite is left out, so a rewritten file keeps the same hash and thumbnail path;
		/// ToString includes it.
		/// </summary>
		public override int GetHashCode()
		{
			return string.Format("{0} {1} {2}", Path, Size, Frame).GetHashCode();
		}

		public override string ToString()
		{
			return string.Format("{0} {1} {2} {3}", Path, LastWrite, Size, Frame);
		}
	}
}
