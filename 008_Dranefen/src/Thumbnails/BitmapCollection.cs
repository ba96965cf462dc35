/*
 * Stores bitmaps in a list behind a casting indexer, and disposes every non-null bitmap it holds
 * together.
 */
using System;
using System.Collections;
using System.Drawing;

namespace Dranefen.Thumbnails
{
	public sealed class BitmapCollection : CollectionBase, IDisposable
	{
		public Bitmap this[int index] 
		{
			get { return (Bitmap)List[index]; }
			set { List[index] = value; }
		}

		public void Add(Bitmap bitmap)
		{			
			List.Add(bitmap);
		}

		public void Remove(Bitmap bitmap)
		{
			List.Remove(bitmap);
		}

		/// <summary>
		/// Disposed bitmaps stay in the list.
		/// </summary>
		public void Dispose()
		{
			foreach(Bitmap bitmap in this)
			{
				if(bitmap != null)
					bitmap.Dispose();
			}
		}
	}
}
