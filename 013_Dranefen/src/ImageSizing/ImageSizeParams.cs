// Parameters for the searching

namespace ImageSizing
{
	/// <summary>
	/// Keeps width and height as separate ints, each with its own CompareModes value, so the two
	/// sides are judged independently. For example, width 800 can use one mode while height 600
	/// uses another.
	/// </summary>
	class ImageSizeParams
	{
		private Dranefen.PluginsInterface.Searching.CompareModes widthCompareMode;
		private int width;
		private Dranefen.PluginsInterface.Searching.CompareModes heightCompareMode;
		private int height;

		/// <summary>
		/// Arguments run as mode then value for width, then mode then value for height. Neither int
		/// is range-checked.
		/// </summary>
		public ImageSizeParams(Dranefen.PluginsInterface.Searching.CompareModes widthCompareMode, int width, Dranefen.PluginsInterface.Searching.CompareModes heightCompareMode, int height)
		{
			this.widthCompareMode = widthCompareMode;
			this.width = width;
			this.heightCompareMode = heightCompareMode;
			this.height = height;
		}

		public int Width()
		{
			return this.width;
		}

		public Dranefen.PluginsInterface.Searching.CompareModes WidthCompareMode()
		{
			return this.widthCompareMode;
		}

		public int Height()
		{
			return this.height;
		}

		public Dranefen.PluginsInterface.Searching.CompareModes HeightCompareMode()
		{
			return this.heightCompareMode;
		}
	}
}
