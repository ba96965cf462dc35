using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Windows.Forms;
using Dranefen.Slideshow;
using Xunit;

namespace Dranefen.Tests
{
	public class SlideshowTests
	{
		/// <summary>A small program beside this assembly that runs the scenario named by its argument.</summary>
		static readonly Lazy<string> Runner = new Lazy<string>(() => BuildRunner(typeof(SlideshowScenarios)));

		/// <summary>
		/// Builds the program that runs the scenario (a static method of the given class) named by its argument.
		/// </summary>
		internal static string BuildRunner(Type scenarios)
		{
			string name = scenarios.Name.Replace("Scenarios", "Run");
			// CodeBase, not Location: the test runner may run a shadow copy of this assembly.
			string tests = new Uri(typeof(SlideshowTests).Assembly.CodeBase).LocalPath;
			string exe = Path.Combine(Path.GetDirectoryName(tests), name + ".exe");
			var options = new CompilerParameters(new[] { "System.dll", tests }, exe) { GenerateExecutable = true };
			CompilerResults built = CodeDomProvider.CreateProvider("CSharp").CompileAssemblyFromSource(options,
				"class " + name + " { [System.STAThread] static void Main(string[] a) { typeof(" + scenarios.FullName + ").GetMethod(a[0]).Invoke(null, null); } }");
			Assert.False(built.Errors.HasErrors);
			return exe;
		}

		/// <summary>
		/// Runs one of the scenarios of SlideshowScenarios in a process of its own, started from this test's
		/// output folder. The stage loads its engine from the program's folder (Application.StartupPath),
		/// which inside the test host is the host's folder, not the one that holds SlideshowGDIEngine.dll.
		/// </summary>
		static void RunFromProgramFolder(string scenario)
		{
			var start = new ProcessStartInfo("mono", "--debug \"" + Runner.Value + "\" " + scenario) { UseShellExecute = false, RedirectStandardError = true };
			using (Process run = Process.Start(start))
			{
				string error = run.StandardError.ReadToEnd();
				run.WaitForExit();
				Assert.True(run.ExitCode == 0, error);
			}
		}

		[Fact]
		public void GdiStagePlaysSlidesOnItsTimerAndShowsTheImage() { RunFromProgramFolder(nameof(SlideshowScenarios.Plays)); }

		[Fact]
		public void NavigationAndPauseMoveBetweenSlides() { RunFromProgramFolder(nameof(SlideshowScenarios.Navigates)); }

		[Fact]
		public void FullScreenEntersAndLeaves() { RunFromProgramFolder(nameof(SlideshowScenarios.GoesFullScreen)); }

		[Fact]
		public void DirectXStageLoadsItsEngineAndPlaysSlides() { RunFromProgramFolder(nameof(SlideshowScenarios.PlaysThroughDirectX)); }
	}

	/// <summary>The jobs of the slideshow, each run by a test in a process of its own.</summary>
	public static class SlideshowScenarios
	{
		static readonly Color[] Colors = { Color.Red, Color.Lime, Color.Blue };
		static readonly TransitionType[] Transitions = { TransitionType.Fade, TransitionType.LeftEntrance, TransitionType.RightDoor };

		/// <summary>A shown form holding a stage with the given engine and three one-colour slides.</summary>
		static SlideshowStage CreateStage(Form form, EngineType engineType)
		{
			string dir = Path.Combine(Path.GetTempPath(), "slideshow-tests");
			Directory.CreateDirectory(dir);
			form.StartPosition = FormStartPosition.Manual;
			form.ClientSize = new Size(320, 240);
			// Bottom right of the screen, apart from windows that other tests show at the default place.
			Rectangle screen = Screen.PrimaryScreen.Bounds;
			form.Location = new Point(screen.Right - form.Width - 10, screen.Bottom - form.Height - 10);
			var stage = new SlideshowStage { Dock = DockStyle.Fill };
			form.Controls.Add(stage);
			stage.EngineType = engineType;
			stage.BackgroundBrush = new SolidBrush(Color.Black);
			stage.StageSize = stage.ClientSize;
			stage.InitializeEngine();
			for (int i = 0; i < 3; i++)
			{
				string path = Path.Combine(dir, i + ".png");
				using (var image = new Bitmap(320, 240))
				{
					using (Graphics g = Graphics.FromImage(image))
						g.Clear(Colors[i]);
					image.Save(path, ImageFormat.Png);
				}
				var slide = new Slide { ImagePath = path, Time = 150, TransitionTime = 100 };
				slide.SetImageTransitionType(Transitions[i]);
				stage.Slides.Add(slide);
			}
			form.Show();
			return stage;
		}

		static bool PumpUntil(Func<bool> done, int milliseconds)
		{
			DateTime end = DateTime.Now.AddMilliseconds(milliseconds);
			while (!done() && DateTime.Now < end)
			{
				Application.DoEvents();
				System.Threading.Thread.Sleep(5);
			}
			return done();
		}

		static Color ScreenColorAtCentre(Control control)
		{
			control.Refresh();
			Application.DoEvents();
			Point p = control.PointToScreen(new Point(control.Width / 2, control.Height / 2));
			using (var shot = new Bitmap(1, 1))
			{
				using (Graphics g = Graphics.FromImage(shot))
					g.CopyFromScreen(p, Point.Empty, new Size(1, 1));
				return shot.GetPixel(0, 0);
			}
		}

		public static void Plays()
		{
			using (var form = new Form())
			{
				SlideshowStage stage = CreateStage(form, EngineType.GDI);
				// First paint, before any transition: the first slide at rest.
				Assert.Equal(Colors[0].ToArgb(), ScreenColorAtCentre(stage).ToArgb());

				var shown = new List<int>();
				stage.CurrentSlideChanged += (s, e) => shown.Add(stage.CurrentSlideIndex);
				stage.Play();
				Assert.True(stage.IsPlaying);
				Assert.True(PumpUntil(() => shown.Count >= 3, 5000));
				Assert.Equal(new[] { 1, 2, 0 }, shown.GetRange(0, 3).ToArray());

				stage.Stop();
				stage.SkipTo(1);
				Assert.Equal(Colors[1].ToArgb(), ScreenColorAtCentre(stage).ToArgb());
			}
		}

		public static void Navigates()
		{
			using (var form = new Form())
			{
				SlideshowStage stage = CreateStage(form, EngineType.GDI);
				stage.NextSlide();
				Assert.Equal(1, stage.CurrentSlideIndex);
				stage.PreviousSlide();
				stage.PreviousSlide();
				Assert.Equal(2, stage.CurrentSlideIndex);
				stage.FirstSlide();
				Assert.Equal(0, stage.CurrentSlideIndex);
				stage.LastSlide();
				Assert.Equal(2, stage.CurrentSlideIndex);
				Assert.Equal(Colors[2].ToArgb(), ScreenColorAtCentre(stage).ToArgb());

				stage.Play();
				stage.Stop();
				Assert.False(stage.IsPlaying);
				Assert.False(PumpUntil(() => stage.CurrentSlideIndex != 2, 400));
				stage.Play();
				Assert.True(PumpUntil(() => stage.CurrentSlideIndex == 0, 5000));

				// a text-only slide: no image of it is cached, and a skip by path passes over it
				stage.Stop();
				stage.Slides.Add(new Slide { Text = "The end" });
				stage.SkipTo(stage.Slides[2].ImagePath);
				stage.SkipTo("missing.png");
				Assert.Equal(2, stage.CurrentSlideIndex);
			}
		}

		public static void GoesFullScreen()
		{
			using (var form = new Form())
			{
				SlideshowStage stage = CreateStage(form, EngineType.GDI);
				bool wasFullScreen = false;
				Size fullSize = Size.Empty;
				var timer = new Timer { Interval = 200 };
				timer.Tick += (s, e) =>
				{
					timer.Stop();
					wasFullScreen = stage.FullScreen && stage.Parent != form;
					fullSize = stage.Size;
					stage.ExitFullScreen();
				};
				timer.Start();
				stage.EnterFullScreen();
				timer.Dispose();

				Assert.True(wasFullScreen);
				Assert.Equal(Screen.PrimaryScreen.Bounds.Size, fullSize);
				Assert.False(stage.FullScreen);
				Assert.Same(form, stage.Parent);
				Assert.Equal(DockStyle.Fill, stage.Dock);
			}
		}

		public static void PlaysThroughDirectX()
		{
			using (var form = new Form())
			{
				SlideshowStage stage = CreateStage(form, EngineType.DirectX);
				Assert.Contains(AppDomain.CurrentDomain.GetAssemblies(), a => a.GetName().Name == "Dranefen.Slideshow.Engines.DirectX");
				var shown = new List<int>();
				stage.CurrentSlideChanged += (s, e) => shown.Add(stage.CurrentSlideIndex);
				stage.Play();
				Assert.True(PumpUntil(() => shown.Count >= 3, 5000));
				Assert.Equal(new[] { 1, 2, 0 }, shown.GetRange(0, 3).ToArray());
				stage.ReprocessEngineResources();
				stage.Refresh();
			}
		}
	}
}
