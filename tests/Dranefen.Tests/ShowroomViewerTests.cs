using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using Dranefen.Showroom;
using Xunit;

namespace Dranefen.Tests
{
	/// <summary>
	/// The showroom's image viewer (ImageViewer) and slideshow window (SlideshowForm), 017.
	/// </summary>
	public class ShowroomViewerTests
	{
		internal static string[] NewImages(int count)
		{
			string folder = Path.Combine(Path.GetTempPath(), "viewer-" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(folder);
			Color[] colors = { Color.Red, Color.Lime, Color.Blue };
			string[] files = new string[count];
			for (int i = 0; i < count; i++)
			{
				files[i] = Path.Combine(folder, i + ".png");
				using (Bitmap bitmap = new Bitmap(400, 300))
				{
					using (Graphics g = Graphics.FromImage(bitmap))
						g.Clear(colors[i % colors.Length]);
					bitmap.Save(files[i], ImageFormat.Png);
				}
			}
			return files;
		}

		internal static T Field<T>(object target, string name)
		{
			return (T)target.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(target);
		}

		internal static void Pump(int milliseconds)
		{
			DateTime end = DateTime.Now.AddMilliseconds(milliseconds);
			while (DateTime.Now < end)
			{
				Application.DoEvents();
				System.Threading.Thread.Sleep(5);
			}
		}

		/// <summary>
		/// The viewer opens an image, zooms by its track bar and fits by its button, and goes to the next and
		/// previous images by its buttons (round the list).
		/// </summary>
		[Fact]
		public void ViewerOpensZoomsAndGoesNextAndPrevious()
		{
			string[] files = NewImages(3);
			List<string> loaded = new List<string>();
			using (ImageViewer viewer = new ImageViewer(files, files[0], false))
			{
				viewer.ImageLoaded += (s, e) => loaded.Add(e.FileInfo.FullName);
				viewer.Show();
				Pump(100);
				Assert.Equal(new Size(400, 300), viewer.CurrentImage.Size);

				ZalbeTia.AdvancedPictureBox picture = Field<ZalbeTia.AdvancedPictureBox>(viewer, "pictureBoxImage");
				Field<ZalbeTia.HorizontalTrackBar>(viewer, "zoomTrackbar").Value = 25;
				Assert.Equal(2.5f, picture.Zoom);
				Field<ZalbeTia.IconButton>(viewer, "btnAuto").PerformClick();
				Assert.Equal(Math.Min(picture.ClientSize.Width / 400f, picture.ClientSize.Height / 300f), picture.Zoom, 3);

				Field<ZalbeTia.IconButton>(viewer, "btnNextImage").PerformClick();
				Field<ZalbeTia.IconButton>(viewer, "btnPrevImage").PerformClick();
				Field<ZalbeTia.IconButton>(viewer, "btnPrevImage").PerformClick();
				Assert.Equal(new[] { files[1], files[0], files[2] }, loaded.ToArray());
				viewer.Close();
			}
		}

		/// <summary>
		/// The view settings a viewer leaves (window size, image tracker, next/previous previews, actual size)
		/// are those of the next viewer.
		/// </summary>
		[Fact]
		public void ViewerSettingsComeBack()
		{
			ShowroomConfiguration configuration = ShowroomPanel.Configuration;
			int width = configuration.ViewWindowWidth, height = configuration.ViewWindowHeight;
			bool tracker = configuration.ViewShowImageTracker, previews = configuration.ViewDisplayNextPrevious, actual = configuration.ViewShowActualSize;
			try
			{
				string[] files = NewImages(2);
				using (ImageViewer viewer = new ImageViewer(files, files[0], false))
				{
					viewer.Show();
					viewer.Size = new Size(640, 480);
					Field<ToolStripMenuItem>(viewer, "imageTrackerToolStripMenuItem").PerformClick();
					Field<ToolStripMenuItem>(viewer, "viewerPreviewToolStripMenuItem").PerformClick();
					viewer.ShowActualSize = !actual;
					Pump(50);
					viewer.Close();
				}
				using (ImageViewer viewer = new ImageViewer())
				{
					Assert.Equal(new Size(640, 480), viewer.Size);
					Assert.Equal(!tracker, viewer.ShowImageTracker);
					Assert.Equal(!tracker, Field<ToolStripMenuItem>(viewer, "imageTrackerToolStripMenuItem").Checked);
					Assert.Equal(!previews, Field<ToolStripMenuItem>(viewer, "viewerPreviewToolStripMenuItem").Checked);
					Assert.Equal(!actual, viewer.ShowActualSize);
				}
			}
			finally
			{
				configuration.ViewWindowWidth = width;
				configuration.ViewWindowHeight = height;
				configuration.ViewShowImageTracker = tracker;
				configuration.ViewDisplayNextPrevious = previews;
				configuration.ViewShowActualSize = actual;
			}
		}

		internal static T OpenForm<T>() where T : Form
		{
			foreach (Form form in Application.OpenForms)
				if (form is T && form.Visible)
					return (T)form;
			return null;
		}

		/// <summary>
		/// Deleting in the viewer that the showroom opens asks first, then the file leaves the disk and the
		/// viewer goes on to the image after it in the list.
		/// </summary>
		[Fact]
		public void ViewerDeletesTheImageFromDisk()
		{
			string[] files = NewImages(3);
			List<string> loaded = new List<string>();
			using (Timer act = new Timer { Interval = 100 }, answer = new Timer { Interval = 100 })
			using (ShowroomEnviroment showroom = new ShowroomEnviroment())
			{
				act.Tick += (s, e) =>
				{
					ImageViewer viewer = OpenForm<ImageViewer>();
					if (viewer == null)
						return;
					act.Stop();
					viewer.ImageLoaded += (o, a) => loaded.Add(a.FileInfo.FullName);
					Field<ZalbeTia.IconButton>(viewer, "btnDelete").PerformClick();
					viewer.Close();
				};
				answer.Tick += (s, e) =>
				{
					foreach (Form form in new System.Collections.ArrayList(Application.OpenForms))
						if (form.GetType().Name == "MessageBoxForm" && form.Visible && ControlsTests.FindButton(form, "Yes") != null)
							ControlsTests.FindButton(form, "Yes").PerformClick();
				};
				act.Start();
				answer.Start();
				showroom.ViewImage(files[1], new List<string>(files));
			}
			Assert.False(File.Exists(files[1]));
			Assert.True(File.Exists(files[2]));
			Assert.Equal(new[] { files[2] }, loaded.ToArray());
		}

		/// <summary>A small program beside this assembly that runs the scenario named by its argument.</summary>
		static readonly Lazy<string> Runner = new Lazy<string>(() => SlideshowTests.BuildRunner(typeof(ShowroomViewerScenarios)));

		/// <summary>
		/// A slideshow started from a list of images plays them from the one asked for, and Esc closes it.
		/// It runs in a process of its own from this folder: the stage loads its engine from the program's
		/// folder; the settings the window saves on closing go to a folder of the run's own.
		/// </summary>
		[Fact]
		public void SlideshowRunsFromImageListAndClosesWithEsc()
		{
			var start = new ProcessStartInfo("mono", "--debug \"" + Runner.Value + "\" " + nameof(ShowroomViewerScenarios.SlideshowFromImageList)) { UseShellExecute = false, RedirectStandardError = true };
			start.EnvironmentVariables["XDG_CONFIG_HOME"] = Path.Combine(Path.GetTempPath(), "viewer-" + Guid.NewGuid().ToString("N"));
			using (Process run = Process.Start(start))
			{
				string error = run.StandardError.ReadToEnd();
				run.WaitForExit();
				Assert.True(run.ExitCode == 0, error);
			}
		}
	}

	/// <summary>The slideshow's job, run by ShowroomViewerTests in a process of its own.</summary>
	public static class ShowroomViewerScenarios
	{
		public static void SlideshowFromImageList()
		{
			string[] files = ShowroomViewerTests.NewImages(3);
			ShowroomConfiguration configuration = ShowroomPanel.Configuration;
			configuration.SlideshowFullScreen = false;
			configuration.SlideshowEngineType = Dranefen.Slideshow.EngineType.GDI;
			configuration.SlideshowSlideTime = 600;
			configuration.SlideshowSlideTransitionTime = 100;
			SlideshowForm shown = null;
			List<int> slides = new List<int>();
			int countAtEsc = 0;
			bool closedByEsc = true;
			Stopwatch sinceShown = new Stopwatch(), sinceEsc = new Stopwatch();
			using (Timer timer = new Timer { Interval = 20 })
			using (Form window = new Form())
			using (ShowroomEnviroment showroom = new ShowroomEnviroment { Dock = DockStyle.Fill })
			{
				timer.Tick += (s, e) =>
				{
					if (shown == null && (shown = ShowroomViewerTests.OpenForm<SlideshowForm>()) != null)
						sinceShown.Start();
					if (shown == null || shown.IsDisposed)
						return;
					if (sinceShown.Elapsed.TotalSeconds > 20 || sinceEsc.Elapsed.TotalSeconds > 5)
					{
						closedByEsc = false;
						shown.Close();
						return;
					}
					if (sinceEsc.IsRunning)
						return;
					if (slides.Count == 0 || slides[slides.Count - 1] != shown.Stage.CurrentSlideIndex)
						slides.Add(shown.Stage.CurrentSlideIndex);
					if (slides.Count < 4)
						return;
					countAtEsc = shown.Stage.Slides.Count;
					sinceEsc.Start();
					// A click into the window (as a user brings it to the keyboard), then Esc, through the X server.
					Point point = shown.Stage.PointToScreen(new Point(shown.Stage.Width / 2, shown.Stage.Height / 3));
					string keys = string.Format("mousemove {0} {1} click 1 sleep 0.2 key Escape", point.X, point.Y);
					using (Process key = Process.Start(new ProcessStartInfo("xdotool", keys) { UseShellExecute = false }))
						key.WaitForExit();
				};
				window.Controls.Add(showroom);
				window.Show();
				// As the panel starts it (ShowroomPanel.LoadPanelState).
				InputShowroom host = ShowroomViewerTests.Field<InputShowroom>(showroom, "Host");
				host.Initialize();
				showroom.LoadShowroomEnviroment();
				host.Start();
				timer.Start();
				showroom.StartSlideshow(files, files[1]);
			}
			Assert.Equal(3, countAtEsc);
			Assert.Equal(new[] { 1, 2, 0, 1 }, slides.ToArray());
			Assert.True(closedByEsc);
		}
	}
}
