/*
 * Runs the batch actions end to end on real files: each test draws an image with GDI+ into its own
 * temp folder, passes it through BatchProcessDialog or through the program's entry point with
 * command-line arguments, and checks the file left on disk. Answer starts a 50 ms Windows Forms
 * timer before the blocking call. The modal loop that call runs fires the timer, which clicks the
 * named button on any visible message box, and the number of clicks becomes part of what the tests
 * assert. Images are read from a byte copy so that no open Bitmap holds the file.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Windows.Forms;
using Dranefen.BatchProcessor;
using Dranefen.General;
using Xunit;

namespace Dranefen.Tests
{
	// The batch dialog runs a message loop; it shares the Controls collection (no parallel runs).
	[Collection("Controls")]
	public class BatchTests
	{
		static string Folder()
		{
			// A unique folder per call, so files from different tests never collide.
			string folder = Path.Combine(Path.GetTempPath(), "batch-" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(folder);
			return folder;
		}

		// An image file whose pixel (x, y) has the given colour.
		static string MakeImage(string folder, string name, int width, int height, ImageFormat format, Func<int, int, Color> color)
		{
			string file = Path.Combine(folder, name);
			using (var bitmap = new Bitmap(width, height, PixelFormat.Format24bppRgb))
			{
				for (int y = 0; y < height; y++)
					for (int x = 0; x < width; x++)
						bitmap.SetPixel(x, y, color(x, y));
				bitmap.Save(file, format);
			}
			return file;
		}

		// A dim 8-bit indexed BMP with a grey palette: levels 60..110, one level per two columns.
		internal static string DimIndexedBmp(string folder)
		{
			string file = Path.Combine(folder, "indexed.bmp");
			// Palette entry i is grey level i, so each pixel byte is its own grey level.
			using (var bitmap = new Bitmap(102, 50, PixelFormat.Format8bppIndexed))
			{
				ColorPalette palette = bitmap.Palette;
				for (int i = 0; i < 256; i++)
					palette.Entries[i] = Color.FromArgb(i, i, i);
				bitmap.Palette = palette;
				BitmapData data = bitmap.LockBits(new Rectangle(0, 0, 102, 50), ImageLockMode.WriteOnly, PixelFormat.Format8bppIndexed);
				// The stride can be wider than 102 bytes (rows are padded), so the buffer uses it.
				// Column x gets 60 + x / 2: x = 0 gives 60 and x = 101 gives 110.
				byte[] row = new byte[data.Stride];
				for (int x = 0; x < 102; x++)
					row[x] = (byte)(60 + x / 2);
				for (int y = 0; y < 50; y++)
					System.Runtime.InteropServices.Marshal.Copy(row, 0, data.Scan0 + y * data.Stride, row.Length);
				bitmap.UnlockBits(data);
				bitmap.Save(file, ImageFormat.Bmp);
			}
			return file;
		}

		static Bitmap Load(string file)
		{
			// Reading the bytes first keeps the file itself unopened, so later writes to it are
			// not blocked.
			return new Bitmap(new MemoryStream(File.ReadAllBytes(file)));
		}

		static void Process(string file, IBatchAction action)
		{
			using (var dialog = new BatchProcessDialog(new[] { file }, new[] { action }))
				dialog.ShowDialog();
		}

		// Runs the program's entry point; each message box it shows is answered with the button named.
		static int RunProgram(string answer, params string[] args)
		{
			// The args array is passed as the one argument of Main.
			return Answer(answer, () => typeof(BatchProcessDialog).Assembly.EntryPoint.Invoke(null, new object[] { args }));
		}

		static int Answer(string answer, Action run)
		{
			int answered = 0;
			// A Windows Forms timer ticks through the thread's message loop, so it fires only
			// while run() pumps messages inside a dialog or message box.
			using (var timer = new Timer { Interval = 50 })
			{
				timer.Tick += (s, e) =>
				{
					// The "&" is stripped because it marks a mnemonic in button text. Each tick
					// clicks at most one button and then returns.
					foreach (Form form in Application.OpenForms)
						if (form.GetType().Name == "MessageBoxForm" && form.Visible)
							foreach (IButtonControl button in Buttons(form))
								if (((Control)button).Visible && ((Control)button).Text.Replace("&", "") == answer)
								{
									answered++;
									button.PerformClick();
									return;
								}
				};
				timer.Start();
				run();
			}
			return answered;
		}

		static IEnumerable<IButtonControl> Buttons(Control parent)
		{
			// Depth-first, so a button nested inside panels is still found.
			foreach (Control child in parent.Controls)
			{
				if (child is IButtonControl)
					yield return (IButtonControl)child;
				foreach (IButtonControl button in Buttons(child))
					yield return button;
			}
		}

		[Fact]
		public void RotateClockwiseTurnsThePngOnDiskAndKeepsItsPropertyItems()
		{
			// A 40×20 image with a red left half: turned 90° clockwise it becomes 20×40, with red
			// at (10, 5) near the top and blue at (10, 35).
			string file = MakeImage(Folder(), "a.png", 40, 20, ImageFormat.Png, (x, y) => x < 20 ? Color.Red : Color.Blue);
			int[] items;
			using (Bitmap source = Load(file))
				items = source.PropertyIdList;
			// The PNG as GDI+ saved it carries property items; the result must keep the same IDs.
			Assert.NotEmpty(items);
			Process(file, new RotateFlipBatchAction(RotateFlipType.Rotate90FlipNone));
			using (Bitmap result = Load(file))
			{
				Assert.Equal(new Size(20, 40), result.Size);
				Assert.Equal(ImageFormat.Png, result.RawFormat);
				Assert.Equal(items, result.PropertyIdList);
				// the left half comes to the top
				Assert.Equal(Color.Red.ToArgb(), result.GetPixel(10, 5).ToArgb());
				Assert.Equal(Color.Blue.ToArgb(), result.GetPixel(10, 35).ToArgb());
			}
		}

		[Fact]
		public void FixedResizeGivesTheJpegExactlyThatSize()
		{
			// From 400×200 to 800×600: the aspect ratio is not kept.
			string file = MakeImage(Folder(), "a.jpg", 400, 200, ImageFormat.Jpeg, (x, y) => Color.FromArgb(x / 2, y, 90));
			Process(file, new ResizeBatchAction(800, 600));
			using (Bitmap result = Load(file))
			{
				Assert.Equal(new Size(800, 600), result.Size);
				Assert.Equal(ImageFormat.Jpeg, result.RawFormat);
			}
		}

		[Fact]
		public void FixBrightnessStretchesADimIndexedImage()
		{
			string file = DimIndexedBmp(Folder());
			// Levels 60 to 110 go in; after the fix, the left column must fall below 10 and the
			// right rise above 170.
			Process(file, new AutoFixBatchAction(AutoFixType.Brightness));
			using (Bitmap result = Load(file))
			{
				Assert.True(result.GetPixel(0, 25).R < 10);
				Assert.True(result.GetPixel(101, 25).R > 170);
			}
		}

		[Fact]
		public void ReducingAPngSavesItWithTheItemsTheNewBitmapHolds()
		{
			string file = MakeImage(Folder(), "a.png", 40, 20, ImageFormat.Png, (x, y) => Color.Teal);
			// reduce_50 halves 40×20 to 20×10; zero clicks means no box with an "Abort" button was
			// shown.
			Assert.Equal(0, RunProgram("Abort", "/action", "reduce_50", "/image", file));
			using (Bitmap result = Load(file))
			{
				Assert.Equal(new Size(20, 10), result.Size);
				Assert.Equal(ImageFormat.Png, result.RawFormat);
			}
		}

		// An action that fails the first time it runs.
		sealed class FailsOnce : IBatchAction
		{
			bool failed;
			public string Title { get { return "fails once"; } }
			public void ProcessImage(ref Bitmap sourceImage)
			{
				// Only the first call throws; every later call leaves the image alone.
				if (!failed) { failed = true; throw new IOException("busy"); }
			}
		}

		[Fact]
		public void RetryRunsOnlyTheFailedActionAgain()
		{
			string file = MakeImage(Folder(), "a.png", 40, 20, ImageFormat.Png, (x, y) => Color.Teal);
			var actions = new IBatchAction[] { new RotateFlipBatchAction(RotateFlipType.Rotate90FlipNone), new FailsOnce() };
			// One Retry click. The final 20×40 shows the rotation ran once; a second rotation
			// would have made it 40×20 again.
			Assert.Equal(1, Answer("Retry", () => { using (var dialog = new BatchProcessDialog(new[] { file }, actions)) dialog.ShowDialog(); }));
			using (Bitmap result = Load(file))
				Assert.Equal(new Size(20, 40), result.Size);
		}

		[Fact]
		public void FromListProcessesEveryImageAfterTheUserAgrees()
		{
			string folder = Folder();
			string first = MakeImage(folder, "a.jpg", 64, 48, ImageFormat.Jpeg, (x, y) => Color.Olive);
			string second = MakeImage(folder, "b.bmp", 30, 10, ImageFormat.Bmp, (x, y) => Color.Teal);
			string list = Files.SaveListToTemp(new[] { first, second });

			// One "Yes" click is the agreement; each listed image is halved (64×48 to 32×24, 30×10
			// to 15×5) and the list file is gone afterwards.
			Assert.Equal(1, RunProgram("Yes", "/action", "reduce_50", "/fromlist", list));
			using (Bitmap a = Load(first))
			using (Bitmap b = Load(second))
			{
				Assert.Equal(new Size(32, 24), a.Size);
				Assert.Equal(new Size(15, 5), b.Size);
			}
			Assert.False(File.Exists(list));
		}

		[Fact]
		public void EmptyListShowsTheCodesMessage()
		{
			// Exactly one box, closed with OK, is shown for an empty list.
			Assert.Equal(1, RunProgram("OK", "/action", "rotate_clockwise", "/fromlist", Files.SaveListToTemp(new string[0])));
		}

		[Fact]
		public void UnknownActionClosesTheDialogAndLeavesTheImage()
		{
			string file = MakeImage(Folder(), "a.bmp", 30, 10, ImageFormat.Bmp, (x, y) => Color.Teal);
			// The unchanged write time proves the unknown action "spin" never rewrote the image;
			// no "OK" box was clicked.
			DateTime written = File.GetLastWriteTimeUtc(file);
			Assert.Equal(0, RunProgram("OK", "/action", "spin", "/image", file));
			Assert.Equal(written, File.GetLastWriteTimeUtc(file));
		}
	}
}
