/*
 * Hands out one shared managed image per file path, keeping separate caches for read-only and
 * read-write access so the same path can have one of each. A repeated request attaches the new
 * consumer to the cached image instead of opening the file again.
 */
using System;
using System.Collections.Generic;

namespace Dranefen.General.ImageManagement
{
	public static class ImageSupplier
	{
		private static Dictionary<String, ReadOnlyManagedImage> readOnlyImages = new Dictionary<String, ReadOnlyManagedImage>();
		private static Dictionary<String, ReadWriteManagedImage> readWriteImages;

		public static ReadOnlyManagedImage RequestImageForRead(IImageConsumer requestingConsumer, String imagePath)
		{
			ReadOnlyManagedImage managedImage = null;
			if (readOnlyImages.ContainsKey(imagePath))
			{
				managedImage = readOnlyImages[imagePath];
				managedImage.Attach(requestingConsumer);
				return managedImage;
			}
			// The constructor attaches the consumer and loads the file; if that throws, nothing is
			// cached.
			managedImage = new ReadOnlyManagedImage(imagePath, requestingConsumer);
			readOnlyImages.Add(imagePath, managedImage);
			return managedImage;
		}

		public static ReadWriteManagedImage RequestImageForWrite(IImageConsumer requestingConsumer, String imagePath)
		{
			ReadWriteManagedImage managedImage = null;
			if (readWriteImages.ContainsKey(imagePath))
			{
				managedImage = readWriteImages[imagePath];
				managedImage.Attach(requestingConsumer);
				return managedImage;
			}
			managedImage = new ReadWriteManagedImage(imagePath, requestingConsumer);
			readWriteImages.Add(imagePath, managedImage);
			return managedImage;
		}

		static ImageSupplier()
		{
			readWriteImages = new Dictionary<String, ReadWriteManagedImage>();
		}
	}
}
