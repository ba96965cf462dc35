// Parameters for the searching

namespace AspectRatios
{
	class AspectRatio
	{
		public static AspectRatio Square;
		public static AspectRatio Standard;
		public static AspectRatio Widescreen;

		private float ratio;
		private float width;
		private float height;

		/// <summary>
		/// Runs once before the type is first used, so Square, Standard and Widescreen are already
		/// set when any caller reads them.
		/// </summary>
		static AspectRatio()
		{
			Square = new AspectRatio(1f, 1f);
			Standard = new AspectRatio(4f, 3f);
			Widescreen = new AspectRatio(16f, 9f);
		}

		public AspectRatio(float widthRatio, float heightRatio)
		{
			this.width = widthRatio;
			this.height = heightRatio;
			// The ratio is computed once here, so 16 by 9 stores about 1.778. A zero height gives
			// a float Infinity or NaN, not an exception.
			this.ratio = this.width / this.height;
		}

		public float Ratio()
		{
			return this.ratio;
		}

		public float Width()
		{
			return this.width;
		}

		public float Height()
		{
			return this.height;
		}
	}
}
