/*
 * Loads the filtering and searching plugins from the program's Plugins folder and tests them on
 * small generated bitmaps whose pixel values make the expected results easy to work out. Filter
 * reloads the whole folder on each call and returns the instance whose type name matches.
 * Parameters builds a parameters object from the plugin assembly by reflection, since that
 * assembly is only known at run time. Apply runs a three-thread FilterProcessor and checks that
 * Finished was raised by the time Apply returns. Other tests cover a background run and an abort,
 * the image search launcher, the Exif editor, image signatures and the histogram.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Reflection;
using System.Threading;
using Dranefen.ImageIO.Exif;
using Dranefen.ImageIO.Filtering;
using Dranefen.ImageIO.ImageAnalysis;
using Dranefen.ImageIO.ImageSearch;
using Dranefen.PluginServices.Filtering;
using Dranefen.PluginServices.Searching;
using Dranefen.PluginsInterface.Filtering;
using Dranefen.PluginsInterface.Searching;
using Xunit;

namespace Dranefen.Tests
{
	public class PluginsTests
	{
		/// <summary>
		/// The program's Plugins folder (bin/Plugins at the root of the worktree).
		/// </summary>
		static string PluginsFolder
		{
			get
			{
				// Walks up from the test's base directory to the first ancestor holding
				// bin/Plugins. If none has it, Parent becomes null at the root and the next
				// FullName throws a NullReferenceException.
				DirectoryInfo dir = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory);
				while (!Directory.Exists(Path.Combine(dir.FullName, "bin", "Plugins")))
					dir = dir.Parent;
				return Path.Combine(dir.FullName, "bin", "Plugins");
			}
		}

		static FilteringPluginControllers LoadFilters()
		{
			var filters = new FilteringPluginControllers();
			filters.LoadPluginsFromPath(PluginsFolder);
			filters.SortByName();
			return filters;
		}

		static FilteringPluginBase Filter(string typeName)
		{
			// Returns the Instance of the first controller, in name order, whose plugin type name
			// matches; a missing plugin throws.
			foreach (FilteringPluginController controller in LoadFilters())
				if (controller.PluginType.Name == typeName)
					return controller.Instance;
			throw new InvalidOperationException(typeName + " not loaded");
		}

		static Bitmap Image(int width, int height, Func<int, int, Color> color)
		{
			// 24 bits per pixel, so there is no alpha channel; each pixel is set from the colour
			// function.
			var bitmap = new Bitmap(width, height, PixelFormat.Format24bppRgb);
			for (int y = 0; y < height; y++)
				for (int x = 0; x < width; x++)
					bitmap.SetPixel(x, y, color(x, y));
			return bitmap;
		}

		/// <summary>
		/// A parameters object of the filtering plugin assembly (loaded at run time).
		/// </summary>
		static FilterParameters Parameters(string typeName, params object[] args)
		{
			// AutoLevelsFilter is loaded only to reach the plugin assembly; the type is looked up
			// in its Dranefen.Plugins.Filtering namespace.
			Type type = Filter("AutoLevelsFilter").GetType().Assembly.GetType("Dranefen.Plugins.Filtering." + typeName);
			return (FilterParameters)Activator.CreateInstance(type, args);
		}

		static void Apply(string filter, FilterParameters parameters, Bitmap bitmap)
		{
			var processor = new FilterProcessor(bitmap) { TotalThreads = 3, EnableMultiThreadingOnWait = true };
			bool finished = false;
			processor.Finished += (s, e) => finished = true;
			processor.Apply(Filter(filter), parameters, true);
			Assert.True(finished);
		}

		[Fact]
		public void LoaderFindsThePluginsInThePluginsFolder()
		{
			var filters = LoadFilters();
			var names = new List<string>();
			foreach (FilteringPluginController controller in filters)
				names.Add(controller.PluginType.Name);
			Assert.Contains("AutoLevelsFilter", names);
			Assert.Contains("SwirlFilter", names);
			// Auto levels must be grouped with the fixes, and swirl with the effects but not the
			// adjustments.
			Assert.Contains(Filter("AutoLevelsFilter").Category, filters.FixCategories);
			Assert.Contains(Filter("SwirlFilter").Category, filters.EffectCategories);
			Assert.DoesNotContain(Filter("SwirlFilter").Category, filters.AdjustmentCategories);

			var searching = new SearchingPluginControllers();
			searching.LoadPluginsFromPath(PluginsFolder);
			// Exactly one searching plugin is expected; the image search test takes the last one
			// it loads, which relies on this.
			Assert.Equal(1, searching.Count);
		}

		[Fact]
		public void FilterProcessorFiltersTheSelectionInTheBackground()
		{
			using (Bitmap bitmap = Image(40, 20, (x, y) => Color.FromArgb(100 + x, 50 + y, 90)))
			{
				var processor = new FilterProcessor(bitmap) { TotalThreads = 2 };
				var finished = new ManualResetEvent(false);
				float progress = 0;
				processor.Progress += (s, e) => progress = e.ProgressPercents;
				processor.Finished += (s, e) => finished.Set();
				// Only the left 20x20 square, x 0 to 19, is filtered, and it runs in the
				// background, so the test waits on the Finished signal.
				processor.Apply(Filter("AutoColorFilter"), null, new[] { new Rectangle(0, 0, 20, 20) }, false);
				Assert.True(finished.WaitOne(10000));
				Assert.Equal(100f, progress);
				// red and green are stretched over the image's range inside the selection only
				Assert.Equal(Color.FromArgb(0, 0, 90).ToArgb(), bitmap.GetPixel(0, 0).ToArgb());
				// Pixel (20, 0) lies just outside the selection, so it keeps its original 100 +
				// 20, 50 + 0, 90.
				Assert.Equal(Color.FromArgb(120, 50, 90).ToArgb(), bitmap.GetPixel(20, 0).ToArgb());
			}
		}

		[Fact]
		public void AbortedFilterEndsCanceledNotFinished()
		{
			// A 300x300 image keeps the noise filter busy, so the Abort called right after the
			// background Apply lands while it is still running.
			using (Bitmap bitmap = Image(300, 300, (x, y) => Color.FromArgb(x % 256, y % 256, 7)))
			{
				var processor = new FilterProcessor(bitmap);
				var canceled = new ManualResetEvent(false);
				bool finished = false;
				processor.Finished += (s, e) => finished = true;
				processor.Canceled += (s, e) => canceled.Set();
				processor.Apply(Filter("RemoveNoiseFilter"), null, false);
				processor.Abort();
				Assert.True(canceled.WaitOne(10000));
				Assert.False(finished);
			}
		}

		[Fact]
		public void AutoLevelsStretchesTheLevelsAndBringsTheMedianToTheMidtones()
		{
			// Grey levels run 60, 63, up to 150; pixel 15, the median, is 105. The top must reach
			// 255, the median must land at 101 to 103, and the bottom must fall below 60.
			using (Bitmap bitmap = Image(31, 1, (x, y) => Color.FromArgb(60 + x * 3, 60 + x * 3, 60 + x * 3)))
			{
				Apply("AutoLevelsFilter", Parameters("AutoLevelsParameters", 102, 32), bitmap);
				Assert.Equal(255, bitmap.GetPixel(30, 0).G);
				Assert.InRange(bitmap.GetPixel(15, 0).G, 101, 103);
				Assert.True(bitmap.GetPixel(0, 0).G < 60);
			}
		}

		[Fact]
		public void AutoBrightnessStretchesTheIntensityRange()
		{
			// Levels run from 80 to 170, with a median of 125 at pixel 15; the ends map to black
			// and 255, and the median maps to 127.
			using (Bitmap bitmap = Image(31, 1, (x, y) => Color.FromArgb(80 + x * 3, 80 + x * 3, 80 + x * 3)))
			{
				Apply("AutoBrightnessFilter", Parameters("AutoBrightnessParameters", 0.025f), bitmap);
				Assert.Equal(Color.Black.ToArgb(), bitmap.GetPixel(0, 0).ToArgb());
				Assert.Equal(255, bitmap.GetPixel(30, 0).G);
				Assert.Equal(127, bitmap.GetPixel(15, 0).G);
			}
		}

		[Fact]
		public void SettingsEditorStateIsKeptInThePluginConfiguration()
		{
			FilterSettingsEditor editor = Filter("AutoBrightnessFilter").CreateSettingsDialog();
			Func<float> sensitivity = () => (float)editor.Parameters.GetType().GetProperty("Sensitivity").GetValue(editor.Parameters);
			object trackBar = editor.GetType().GetField("sensitivityTrackBar", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(editor);
			// Resetting gives a sensitivity of 0.2575; setting the track bar to 100 then gives 1.
			editor.ResetSettings();
			Assert.Equal(0.2575f, sensitivity(), 4);

			var configuration = new FilterConfiguration("PluginsTests");
			configuration.DialogState = editor.SaveState();
			// The state saved before the track bar moves is written to a PluginsTests
			// configuration file. Reading it back through a new configuration object must restore
			// 0.2575.
			configuration.SaveConfiguration();
			trackBar.GetType().GetProperty("Value").SetValue(trackBar, 100);
			Assert.Equal(1f, sensitivity(), 4);

			editor.LoadState(new FilterConfiguration("PluginsTests").DialogState);
			Assert.Equal(0.2575f, sensitivity(), 4);
			File.Delete(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "Dranefen", "Plugins", "Filtering", "PluginsTests.xml"));
		}

		[Fact]
		public void SharpenRaisesTheContrastOfEdges()
		{
			using (Bitmap bitmap = Image(10, 5, (x, y) => x < 5 ? Color.FromArgb(100, 100, 100) : Color.FromArgb(160, 160, 160)))
			{
				// The step from 100 to 160 lies between x 4 and 5. Sharpening pushes the dark side
				// down to 80 and the light side up to 180, 20 each way, while pixels away from the
				// edge keep 100.
				Apply("SharpenFilter", Parameters("SharpenParameters", 1, 5), bitmap);
				Assert.Equal(80, bitmap.GetPixel(4, 2).G);
				Assert.Equal(180, bitmap.GetPixel(5, 2).G);
				Assert.Equal(100, bitmap.GetPixel(1, 2).G);
			}
		}

		[Fact]
		public void RemoveNoiseReplacesALonePixelByItsSurroundings()
		{
			// A single white pixel at the centre of a 9x9 field of one colour.
			using (Bitmap bitmap = Image(9, 9, (x, y) => x == 4 && y == 4 ? Color.White : Color.FromArgb(90, 100, 110)))
			{
				Apply("RemoveNoiseFilter", null, bitmap);
				Assert.Equal(Color.FromArgb(90, 100, 110).ToArgb(), bitmap.GetPixel(4, 4).ToArgb());
				Assert.Equal(Color.FromArgb(90, 100, 110).ToArgb(), bitmap.GetPixel(0, 0).ToArgb());
			}
		}

		[Fact]
		public void SwirlTurnsThePixelsAroundTheCenter()
		{
			// left half red, right half blue; half a turn near the center brings red to the right
			using (Bitmap bitmap = Image(41, 41, (x, y) => x < 20 ? Color.Red : Color.Blue))
			{
				var center = new Point(20, 20);
				Apply("SwirlFilter", Parameters("SwirlParameters", (float)Math.PI, false, Color.Black, center), bitmap);
				Assert.Equal(Color.Red.ToArgb(), bitmap.GetPixel(23, 20).ToArgb());
				// the corner is taken from outside the image
				Assert.Equal(Color.Black.ToArgb(), bitmap.GetPixel(0, 0).ToArgb());
				// The center pixel, x = 20, belongs to the blue half and does not move.
				Assert.Equal(Color.Blue.ToArgb(), bitmap.GetPixel(20, 20).ToArgb());
			}
		}

		[Fact]
		public void ImageSearchFindsTheImagesOfTheChosenSizeAndOrientation()
		{
			// A fixed temp folder, emptied first so files from earlier runs do not add to the
			// count.
			string folder = Path.Combine(Path.GetTempPath(), "dranefen-search");
			Directory.CreateDirectory(folder);
			foreach (string file in Directory.GetFiles(folder))
				File.Delete(file);
			// Only wide.bmp, at 120x60, is landscape with a width of at least 110. wide.jpg is
			// only 100 wide, tall.png is portrait, and square.gif is neither.
			new Bitmap(100, 50).Save(Path.Combine(folder, "wide.jpg"), ImageFormat.Jpeg);
			new Bitmap(50, 120).Save(Path.Combine(folder, "tall.png"), ImageFormat.Png);
			new Bitmap(120, 60).Save(Path.Combine(folder, "wide.bmp"), ImageFormat.Bmp);
			new Bitmap(130, 130).Save(Path.Combine(folder, "square.gif"), ImageFormat.Gif);

			var searching = new SearchingPluginControllers();
			searching.LoadPluginsFromPath(PluginsFolder);
			SearchingPluginBase plugin = null;
			foreach (SearchingPluginController controller in searching)
				plugin = controller.Instance;
			BaseSearchDialog dialog = plugin.CreateSearchDialog();
			// the user picks: landscape, width at least 110
			Action<string, string, object> set = (field, property, value) =>
			{
				// set writes a property of one of the dialog's private controls, found by field
				// name.
				object control = dialog.GetType().GetField(field, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(dialog);
				control.GetType().GetProperty(property).SetValue(control, value);
			};
			set("rBtnOrientation", "Checked", true);
			set("rBtnLandscape", "Checked", true);
			set("rBtnSize", "Checked", true);
			set("cmboxWidthCompareMode", "SelectedIndex", (int)CompareModes.AtLeast);
			set("nudWidth", "Value", 110m);

			var launcher = new SearchLauncher();
			launcher.LoadFiles(folder, "*.*", false);
			var found = new List<string>();
			int analyzed = 0;
			var completed = new ManualResetEvent(false);
			// The launcher's events are guarded for concurrent calls: a lock around the list and
			// an atomic increment for the count.
			launcher.FoundMatch += (s, e) => { lock (found) found.Add(Path.GetFileName(e.CurrentFile.Filename.FullName)); };
			launcher.FileAnalyzed += (s, e) => Interlocked.Increment(ref analyzed);
			launcher.SearchCompleted += (s, e) => completed.Set();
			launcher.BeginSearch(new List<ProviderInstance> { new ProviderInstance(plugin, dialog.Settings) },
				new SearchParameters(StringComparison.Ordinal, 0, true));
			Assert.True(completed.WaitOne(10000));
			// All four files are analysed, and only wide.bmp matches.
			Assert.Equal(4, analyzed);
			Assert.Equal(new[] { "wide.bmp" }, found);

			// a match handler that throws is reported against the analyzer that decided the match
			var failed = new List<SearchingPluginBase>();
			launcher.FoundMatch += (s, e) => { throw new InvalidOperationException(); };
			launcher.FailedToAnalyze += (s, e) => { lock (failed) failed.Add(e.SourcePlugin); };
			// Reset so the second search's completion is awaited on its own; LoadFiles reloads the
			// same four files.
			completed.Reset();
			launcher.LoadFiles(folder, "*.*", false);
			launcher.BeginSearch(new List<ProviderInstance> { new ProviderInstance(plugin, dialog.Settings) },
				new SearchParameters(StringComparison.Ordinal, 0, true));
			Assert.True(completed.WaitOne(10000));
			// Only wide.bmp matches, so exactly one failure is recorded, against the size plugin.
			Assert.Equal(new[] { plugin }, failed);
		}

		[Fact]
		public void ExifEditorReadsAndWritesTagsOfAJpeg()
		{
			// a JPEG with an Exif segment holding one tag: Software (0x131, ASCII) = "Dranefen"
			byte[] exif = { 0xFF, 0xE1, 0, 43, (byte)'E', (byte)'x', (byte)'i', (byte)'f', 0, 0,
				(byte)'I', (byte)'I', 42, 0, 8, 0, 0, 0, 1, 0, 0x31, 0x01, 2, 0, 9, 0, 0, 0, 26, 0, 0, 0, 0, 0, 0, 0,
				(byte)'D', (byte)'r', (byte)'a', (byte)'n', (byte)'e', (byte)'f', (byte)'e', (byte)'n', 0 };
			var jpeg = new MemoryStream();
			using (Bitmap bitmap = Image(16, 16, (x, y) => Color.Gray))
				bitmap.Save(jpeg, ImageFormat.Jpeg);
			byte[] data = jpeg.ToArray();
			string file = Path.Combine(Path.GetTempPath(), "dranefen-exif.jpg");
			using (FileStream stream = File.Create(file))
			{
				// The Exif segment is written right after the JPEG's two-byte start-of-image
				// marker, ahead of the encoder's own segments.
				stream.Write(data, 0, 2);
				stream.Write(exif, 0, exif.Length);
				stream.Write(data, 2, data.Length - 2);
			}
			using (var editor = new ExifEditor(file))
			{
				Assert.Equal("Dranefen", editor.GetPropertyString(EXIFIDCodes.Software));
				Assert.Null(editor.GetPropertyByID(EXIFIDCodes.ImageDescription));
				editor.SetProperty((int)EXIFIDCodes.ImageDescription, "A lake", EncodingType.ASCII);
				editor.SetProperty((int)EXIFIDCodes.XResolution, 300, 1, false);
				Assert.Equal("A lake", editor.GetPropertyString(EXIFIDCodes.ImageDescription));
				// XResolution is written as 300 over 1 and reads back as "300"; the float and
				// double values read back as 3 and -2.
				Assert.Equal("300", editor.GetPropertyString(EXIFIDCodes.XResolution, null, "0", true));
				editor.SetProperty((int)EXIFIDCodes.BrightnessValue, 3f);
				editor.SetProperty((int)EXIFIDCodes.ExposureBiasValue, -2.0);
				Assert.Equal("3", editor.GetPropertyString(EXIFIDCodes.BrightnessValue));
				Assert.Equal("-2", editor.GetPropertyString(EXIFIDCodes.ExposureBiasValue));
				editor.SetProperty(new ExifTag { ID = (int)EXIFIDCodes.Artist, Type = EXIFPropertyTypes.ExifTypeString, EncodeAs = EncodingType.ASCII, Default = "Ann" });
				// The tag written from an ExifTag must read back its Default value.
				Assert.Equal("Ann", editor.GetPropertyString(EXIFIDCodes.Artist));
			}
			File.Delete(file);
		}

		[Fact]
		public void SimilarImagesCompareCloserBySignatureThanDifferentOnes()
		{
			using (Bitmap sky = Image(64, 64, (x, y) => Color.FromArgb(40, 90 + y, 200)))
			using (Bitmap sky2 = Image(64, 64, (x, y) => Color.FromArgb(45, 95 + y, 205)))
			using (Bitmap field = Image(64, 64, (x, y) => Color.FromArgb(60 + y, 180, 40)))
			{
				var settings = new SignatureSettings(30, 0.01f, 0.8f);
				// sky2 differs from sky by 5 in each channel, while field has another hue, so the
				// sky pair must score higher.
				float similar = Signature.CompareSignatures(new Signature(sky), new Signature(sky2), settings);
				float different = Signature.CompareSignatures(new Signature(sky), new Signature(field), settings);
				Assert.True(similar > different, similar + " <= " + different);

				// an image matches itself fully by its hues
				var skySignature = new Signature(sky);
				Assert.Equal(1f, Signature.CompareSignatures(skySignature, skySignature, settings));
				// one-row grids of plain cells, each grid of its own size
				Func<Color[], Signature> row = colors =>
				{
					// A signature of one row with one cell per colour; each colour fills a
					// 10-pixel-wide column of the bitmap.
					var signature = new Signature { SingnatureRows = 1, SingnatureColumns = (byte)colors.Length };
					using (Bitmap bitmap = Image(10 * colors.Length, 10, (x, y) => colors[x / 10]))
						signature.CreateSignature(bitmap);
					return signature;
				};
				// each run of like cells meets its own: hues 0, 100, 200 and 300
				Signature hues = row(new[] { Color.Red, Color.FromArgb(85, 255, 0), Color.FromArgb(0, 170, 255), Color.Magenta });
				Assert.Equal(1f, Signature.CompareSignatures1(hues, hues, settings));
				// the halves of hue 320 match, though the other halves' hues differ
				Color rose = Color.FromArgb(255, 0, 170);
				// The second cells share the rose hue while the first cells differ, so half of the
				// cells match: 0.5.
				Assert.Equal(0.5f, Signature.CompareSignatures2(row(new[] { Color.FromArgb(85, 255, 0), rose }), row(new[] { Color.FromArgb(0, 170, 255), rose }), settings));
				// A signature created with the default constructor has 32 rows.
				Assert.Equal(32, skySignature.SingnatureRows);
			}
			// one cell of 40000 pixels of one colour, more than a short counts
			var whole = new Signature { SingnatureRows = 1, SingnatureColumns = 1 };
			using (Bitmap plain = Image(200, 200, (x, y) => Color.FromArgb(40, 90, 200)))
				whole.CreateSignature(plain);
			Assert.Equal(90, whole.Cells[0].Dominators.RGB.Green);
		}

		[Fact]
		public void HistogramCountsThePixelsPerLevel()
		{
			// 30 pixels of (10, 20, 200) and 10 of (250, 20, 0)
			using (Bitmap bitmap = Image(10, 4, (x, y) => y < 3 ? Color.FromArgb(10, 20, 200) : Color.FromArgb(250, 20, 0)))
			using (var histogram = new ImageHistogram(bitmap))
			{
				// Index 1 counts red values, 30 at 10 and 10 at 250; index 2 counts green, all 40
				// at 20; index 0 counts blue, 30 at 200.
				Assert.Equal(30, histogram.CountHistogram[1, 10]);
				Assert.Equal(10, histogram.CountHistogram[1, 250]);
				Assert.Equal(40, histogram.CountHistogram[2, 20]);
				Assert.Equal(30, histogram.CountHistogram[0, 200]);
				Assert.Equal(40, histogram.MaxCount[2]);
				// 30 of the 40 pixels gives 0.75.
				Assert.Equal(0.75, histogram.ProbabilityHistogram[3, 200], 3);
			}
		}
	}
}
