/*
 * Bundles the image criteria into one ProviderParameters object: size limits, an aspect ratio, an
 * orientation and the image types. The constructor stores the four references as passed, and each
 * accessor hands back its own one. A caller must build the sub-objects first, and since nothing is
 * checked any of them may be null.
 */
using Dranefen.PluginsInterface.Searching;

// Parameters for the searching

namespace ImageParameters
{
	class ImageSearchParams : ProviderParameters
	{
		private ImageSizing.ImageSizeParams imageSize;
		private AspectRatios.AspectRatio aspectRatio;
		private OrientationInfo.OrientationParams orientation;
		private FileFormats.ImageTypesParams imageTypes;

		public ImageSearchParams(ImageSizing.ImageSizeParams imageSizeParams, AspectRatios.AspectRatio aspectRatioParams, OrientationInfo.OrientationParams orientationParams, FileFormats.ImageTypesParams imageTypesParams)
		{
			this.imageSize = imageSizeParams;
			this.aspectRatio = aspectRatioParams;
			this.orientation = orientationParams;
			this.imageTypes = imageTypesParams;
		}

		public ImageSizing.ImageSizeParams ImageSize()
		{
			return this.imageSize;
		}

		public AspectRatios.AspectRatio AspectRatio()
		{
			return this.aspectRatio;
		}

		public OrientationInfo.OrientationParams Orientation()
		{
			return this.orientation;
		}

		public FileFormats.ImageTypesParams ImageTypes()
		{
			return this.imageTypes;
		}
	}
}
