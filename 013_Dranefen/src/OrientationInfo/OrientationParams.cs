/*
 * Wraps one AspectOrientation.Orientation value, fixed at construction, which ImageSearchParams
 * holds as its orientation criterion.
 */
using Dranefen.PluginsInterface.Searching;

namespace OrientationInfo
{
	class OrientationParams
	{
		private AspectOrientation.Orientation orientation;

		public OrientationParams(AspectOrientation.Orientation orientation)
		{
			this.orientation = orientation;
		}

		public AspectOrientation.Orientation Orientation()
		{
			return this.orientation;
		}
	}
}
