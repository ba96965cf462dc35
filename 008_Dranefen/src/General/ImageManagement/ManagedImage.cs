/*
 * Shares one loaded bitmap among a list of consumers: the first Attach opens the file, and the
 * last consumer that agrees to let go unloads it. Release asks the consumer through
 * TryReleaseImage and drops it only when that returns true. Derived classes choose the file access
 * and sharing modes, and may swap in a bitmap supplied from memory.
 */
using System;
using System.Drawing;
using System.IO;
using System.Collections.Generic;

namespace Dranefen.General.ImageManagement
{
	public abstract class ManagedImage
	{
		/// <summary>
		/// Kept open while the image is loaded, because a GDI+ bitmap read with Image.FromStream
		/// needs its stream for its whole lifetime.
		/// </summary>
		private FileStream imageStream;
		private Bitmap image;
		private String imagePath;
		private FileAccess accessMode;
		private FileShare shareMode;
		private Boolean isLoaded;
		private ImageSource imageSource;
		private object syncRoot = new object();

		protected List<IImageConsumer> Consumers = new List<IImageConsumer>();

		public ManagedImage(IImageConsumer consumer, String imagePath, FileAccess accessMode, FileShare shareMode)
		{
			this.imagePath = imagePath;
			this.accessMode = accessMode;
			this.shareMode = shareMode;
			imageSource = ImageSource.File;
			Attach(consumer);
		}

		static ManagedImage()
		{
		}

		public virtual Boolean Release(IImageConsumer consumer)
		{
			return Release(consumer, false, false);
		}

		protected Boolean Release(IImageConsumer consumer, Boolean skipImageUnload, Boolean tryForce)
		{
			lock (syncRoot)
			{
				Boolean released = false;
				if (Consumers.Contains(consumer))
				{
					released = consumer.TryReleaseImage(tryForce);
					if (released) // If consumer reports success in releasing the image
					{
						// Remove consumer from consumer list
						Consumers.Remove(consumer);

						// If no consumers left, unload image
						if (Consumers.Count == 0 && !skipImageUnload)
							UnloadImage();
					}
				}
				return released;
			}
		}

		public virtual void Attach(IImageConsumer consumer)
		{
			lock (syncRoot)
			{
				// The constructor calls this with an empty list, so a new image loads at once and
				// a failing load makes construction throw.
				if (Consumers.Count == 0 && !isLoaded)
				{
					// If image was not yet loaded, load it now
					if (imageSource == ImageSource.File)
						LoadFromFile(imagePath);
				}
				// Add consumer to consumer list
				Consumers.Add(consumer);
			}
		}

		protected void LoadFromBitmap(Bitmap image)
		{
			UnloadImage();
			try
			{
				this.image = image;
				imageSource = ImageSource.Bitmap;
				isLoaded = true;
			}
			catch
			{
				UnloadImage();
				throw;
			}
		}

		protected void LoadFromFile(String filename)
		{
			UnloadImage();
			try
			{
				imageStream = new FileStream(imagePath, FileMode.Open, accessMode, shareMode);
				// The as cast gives null when the file decodes to something other than a Bitmap.
				image = System.Drawing.Image.FromStream(imageStream, false, false) as Bitmap;
				imageSource = ImageSource.File;
				isLoaded = true;
			}
			catch
			{
				UnloadImage();
				throw;
			}
		}

		protected void UnloadImage()
		{
			if (image != null)
			{
				// A bitmap from LoadFromBitmap is left undisposed, since the caller supplied it.
				if (imageSource == ImageSource.File)
					image.Dispose();
				image = null;
			}
			if (imageSource == ImageSource.File && imageStream != null)
			{
				imageStream.Close();
				imageStream = null;
			}
			isLoaded = false;
			// Resetting the source to File lets the next first Attach reload the image from disk.
			imageSource = ImageSource.File;
		}

		public Bitmap Image
		{
			get { return image; }
		}

		public String ImagePath
		{
			get { return imagePath; }
		}

		private enum ImageSource
		{
			None,
			File,
			Bitmap
		}
	}
}
