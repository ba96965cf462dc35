using Dranefen.General;
using Xunit;

namespace Dranefen.Tests
{
	public class BaseTests
	{
		[Fact]
		public void ImagingRgbHsvRoundTrip()
		{
			float h, s, v;
			Imaging.RGBtoHSV(255, 0, 0, out h, out s, out v);
			Assert.Equal(0f, h);
			Assert.Equal(1f, s);
			Assert.Equal(1f, v);
			foreach (var rgb in new[] { new byte[] { 30, 144, 255 }, new byte[] { 200, 10, 120 }, new byte[] { 90, 90, 90 } })
			{
				Imaging.RGBtoHSV(rgb[0], rgb[1], rgb[2], out h, out s, out v);
				byte r, g, b;
				Imaging.HSVtoRGB(h, s, v, out r, out g, out b);
				Assert.Equal(rgb, new[] { r, g, b });
			}
		}
	}
}
