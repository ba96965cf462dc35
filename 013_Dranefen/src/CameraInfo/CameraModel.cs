// Parameters for the searching

namespace CameraInfo
{
	/// <summary>
	/// Holds a manufacturer and model string as given. There are no setters, so both stay fixed
	/// after construction.
	/// </summary>
	sealed class CameraModel
	{
		private string manufacturer;
		private string model;

		public CameraModel(string manufacturer, string model)
		{
			this.manufacturer = manufacturer;
			this.model = model;
		}

		public string Model()
		{
			return this.model;
		}

		public string Manufacturer()
		{
			return this.manufacturer;
		}
	}
}
