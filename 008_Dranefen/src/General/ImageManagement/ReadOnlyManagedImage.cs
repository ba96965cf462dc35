/*
 * Managed image that opens its file read-only while still letting other handles read and write it.
 */
using System;
using System.IO;

namespace Dranefen.General.ImageManagement
{
	public sealed class ReadOnlyManagedImage : ManagedImage
	{
		public ReadOnlyManagedImage(String imagePath, IImageConsumer consumer) : base(consumer, imagePath, FileAccess.Read, FileShare.ReadWrite)
		{
		}

		static ReadOnlyManagedImage()
		{
		}
	}
}
