using System.Drawing;
using System.IO;

namespace Dranefen.GlobalConfiguration.Properties
{
	/// <summary>
	/// Previews of the four icon sizes offered by the file associations page (embedded PNG files).
	/// </summary>
	internal static class Resources
	{
		private static Image GetImage(string name)
		{
			Stream stream = typeof(Resources).Assembly.GetManifestResourceStream("Dranefen.GlobalConfiguration.Properties." + name + ".png");
			return stream == null ? null : Image.FromStream(stream);
		}

		internal static Image QuinaryIcon()
		{
			return GetImage("QuinaryIcon");
		}

		internal static Image SenaryIcon()
		{
			return GetImage("SenaryIcon");
		}

		internal static Image SeptenaryIcon()
		{
			return GetImage("SeptenaryIcon");
		}

		internal static Image OctonaryIcon()
		{
			return GetImage("OctonaryIcon");
		}
	}
}
