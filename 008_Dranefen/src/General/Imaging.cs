using System;
using System.Drawing.Imaging;

namespace Dranefen.General
{
	/// <summary>
	/// Image helpers shared by the parts.
	/// </summary>
	public static class Imaging
	{
		public static ImageCodecInfo GetCodecFromFormat(ImageFormat format)
		{
			foreach (ImageCodecInfo codec in ImageCodecInfo.GetImageEncoders())
			{
				if (codec.FormatID == format.Guid)
					return codec;
			}
			return null;
		}
	}
}
