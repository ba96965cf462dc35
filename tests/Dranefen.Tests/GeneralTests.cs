/*
 * Tests three general helpers on their own: ThumbnailCreator under proportional and stretch
 * fitting, FilenameBuilder's path round trip and equality, and Parameters' values, defaults and
 * change event.
 */
using System.Drawing;
using Dranefen.General;
using Dranefen.Thumbnails;
using Xunit;

namespace Dranefen.Tests
{
	public class GeneralTests
	{
		[Fact]
		public void ThumbnailCreatorFitsAnImageUnderEachFitType()
		{
			using (var source = new Bitmap(400, 200))
			{
				source.SetResolution(96, 96);
				using (var g = Graphics.FromImage(source))
				{
					g.Clear(Color.Red);
					// The source's left half, x 0 to 199, is blue and its right half is red.
					g.FillRectangle(Brushes.Blue, 0, 0, 200, 200);
				}
				var attributes = new ThumbnailAttributes(new Size(100, 100), ThumbnailFitTypes.ProportionalFit);
				using (Bitmap thumb = ThumbnailCreator.FromImage(source, attributes))
				{
					Assert.Equal(new Size(100, 100), thumb.Size);
					// 400x200 scaled to 100x50, centred vertically: white above, blue left, red right.
					Assert.Equal(Color.White.ToArgb(), thumb.GetPixel(50, 10).ToArgb());
					Assert.Equal(Color.Blue.ToArgb(), thumb.GetPixel(20, 50).ToArgb());
					Assert.Equal(Color.Red.ToArgb(), thumb.GetPixel(80, 50).ToArgb());
				}
				// Without empty regions the thumbnail is only the scaled image, 400x200 down to
				// 100x50.
				attributes.LeaveEmptyRegions = false;
				using (Bitmap thumb = ThumbnailCreator.FromImage(source, attributes))
					Assert.Equal(new Size(100, 50), thumb.Size);

				// Stretching maps 400x200 onto 100x100, so blue fills x 0 to 49 at every height
				// and red fills the rest.
				attributes = new ThumbnailAttributes(new Size(100, 100), ThumbnailFitTypes.StretchToFit);
				using (Bitmap thumb = ThumbnailCreator.FromImage(source, attributes))
				{
					Assert.Equal(Color.Blue.ToArgb(), thumb.GetPixel(20, 90).ToArgb());
					Assert.Equal(Color.Red.ToArgb(), thumb.GetPixel(80, 10).ToArgb());
				}
			}
		}

		[Fact]
		public void FilenameBuilderGivesBackItsPathAndIsFoundByIt()
		{
			string path = System.IO.Path.Combine("pictures", "scan"); // a file without extension
			var name = new FilenameBuilder(path);
			Assert.Equal(path, name.FullName);
			// Two builders made from the same path must be equal and hash alike for the HashSet to
			// find the second one.
			Assert.True(new System.Collections.Generic.HashSet<FilenameBuilder> { name }.Contains(new FilenameBuilder(path)));
		}

		[Fact]
		public void ParametersKeepValuesAndFallBackToDefaults()
		{
			var parameters = new Parameters();
			string changed = null;
			parameters.ParameterChanged += (s, e) => changed = e.Name;
			parameters.SetDefaultParameter("Size", "128");
			Assert.Equal("128", parameters.GetParameter("Size"));
			changed = null;
			Assert.True(parameters.SetParameter("Size", "256"));
			Assert.Equal("Size", changed);
			Assert.Equal("256", parameters.GetParameter("Size"));
			Assert.Equal("128", parameters.GetDefaultParameter("Size"));
			changed = null;
			// Setting the value it already has returns false and raises no ParameterChanged event.
			Assert.False(parameters.SetParameter("Size", "256"));
			Assert.Null(changed);
		}
	}
}
