/*
 * Managed image that opens its file for reading and writing, lets others only read it, and can
 * have its bitmap replaced in memory through Update.
 */
using System;
using System.Drawing;
using System.IO;

namespace Dranefen.General.ImageManagement
{
	public sealed class ReadWriteManagedImage : ManagedImage
	{
		public ReadWriteManagedImage(String imagePath, IImageConsumer consumer) : base(consumer, imagePath, FileAccess.ReadWrite, FileShare.Read)
		{
		}
		
		public override void Attach(IImageConsumer consumer)
		{
			// If there are already several consumers, release the first one and then attach
			if (Consumers.Count > 1) {
				IImageConsumer consumerToNotify = Consumers[0];
				consumerToNotify.TryReleaseImage(false);
				IImageConsumer consumerToRelease = Consumers[0];
				// Unloading is skipped so the image stays loaded for the consumer about to attach.
				Release(consumerToRelease, true, false);
			}
			base.Attach(consumer);
		}

		public void Update(System.Drawing.Bitmap newImage)
		{
			LoadFromBitmap(newImage);
		}

		static ReadWriteManagedImage()
		{
		}
	}
}
