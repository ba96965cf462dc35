/*
 * Wraps one ImageFormats.ImageFormatFlags value, set at construction and returned unchanged by
 * ImageTypes, for ImageSearchParams to carry.
 */
using Dranefen.PluginsInterface.Searching;

// Parameters for the searching

namespace FileFormats
{
	class ImageTypesParams
	{
		private ImageFormats.ImageFormatFlags imageTypes;

		public ImageTypesParams(ImageFormats.ImageFormatFlags imageTypes)
		{
			this.imageTypes = imageTypes;
		}

		public ImageFormats.ImageFormatFlags ImageTypes()
		{
			return this.imageTypes;
		}
	}
}
