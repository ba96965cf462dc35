using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Dranefen.Showroom;
using SlimDX;
using Xunit;

namespace Dranefen.Tests
{
	/// <summary>
	/// Runs on its own, after the parallel tests: a program under test that ends with Application.Exit
	/// would close this collection's forms too.
	/// </summary>
	[CollectionDefinition("Showroom engine", DisableParallelization = true)]
	public class ShowroomEngineCollection
	{
	}

	/// <summary>
	/// The showroom engine (016) in a form under Xvfb, on the SlimDX stand-in: boards of thumbnails
	/// from two folders of images, formations, focus, selection by click, shift, ctrl and lasso, and
	/// dragging a thumbnail to another board.
	/// </summary>
	[Collection("Showroom engine")]
	public class ShowroomEngineTests
	{
		/// <summary>
		/// The input showroom with its mouse handlers reachable, as the form's message loop calls them.
		/// </summary>
		private sealed class TestShowroom : InputShowroom
		{
			// The pointer is put where the event says it is: the showroom reads the real pointer
			// (a drag leaving the control turns into a system drag), whatever earlier tests left it.
			public void Down(MouseButtons button, Point p) { Cursor.Position = PointToScreen(p); OnMouseDown(new MouseEventArgs(button, 1, p.X, p.Y, 0)); }
			public void Move(MouseButtons button, Point p) { Cursor.Position = PointToScreen(p); OnMouseMove(new MouseEventArgs(button, 0, p.X, p.Y, 0)); }
			public void Up(MouseButtons button, Point p) { Cursor.Position = PointToScreen(p); OnMouseUp(new MouseEventArgs(button, 1, p.X, p.Y, 0)); }

			public void Click(MouseButtons button, Point p)
			{
				Down(button, p);
				Up(button, p);
				OnMouseClick(new MouseEventArgs(button, 1, p.X, p.Y, 0));
			}

			/// <summary>
			/// Where a point of an item's space shows on the control.
			/// </summary>
			public Point ScreenOf(Vector3 local, Matrix world)
			{
				Camera camera = CurrentCamera;
				Vector3 v = Vector3.Project(local, Device.Viewport, camera.ProjectionMatrix, camera.ViewMatrix, world);
				return new Point((int)v.X, (int)v.Y);
			}

			public Point ScreenOf(Thumbnail thumbnail) { return ScreenOf(thumbnail.Position, thumbnail.Board.WorldMatrix); }

			/// <summary>
			/// A point on the board below its thumbnails.
			/// </summary>
			public Point ScreenOf(Board board) { return ScreenOf(new Vector3(0, -Boards.BoardHeight * 0.4f, 0), board.WorldMatrix); }
		}

		private sealed class Scene : IDisposable
		{
			public readonly Form Form = new Form { ClientSize = new Size(800, 600) };
			public readonly TestShowroom Showroom = new TestShowroom { Dock = DockStyle.Fill };
			public readonly List<string> Log = new List<string>();
			public readonly string FolderA = MakeFolder("a", Color.Red, 6);
			public readonly string FolderB = MakeFolder("b", Color.Blue, 4);

			public Scene()
			{
				Form.Controls.Add(Showroom);
				Form.Show();
				Pump(100);
				Showroom.Initialize();
				Showroom.Start();
				Showroom.BoardAdded += (s, e) => Log.Add("added " + e.Board.Index);
				Showroom.StartingLoadingTextures += (s, e) => Log.Add("loading");
				Showroom.CompletingLoadingTextures += (s, e) => Log.Add("loaded");
				Showroom.FormationChanged += (s, e) => Log.Add("formation " + Showroom.BoardsFormation);
				Showroom.FocusChanged += (s, e) => Log.Add("focus " + (e.Board == null ? "none" : e.Board.Index.ToString()));
				Showroom.ThumbnailsSelectionChanged += (s, e) => Log.Add("selection");
				Showroom.ThumbnailClick += (s, e) => Log.Add("click " + e.Thumbnail.Index);
			}

			public Board A { get { return Showroom.Boards[0]; } }
			public Board B { get { return Showroom.Boards[1]; } }

			public Board AddBoard(string folder)
			{
				Board board = new Board(Showroom);
				board.Identifier = folder;
				Showroom.Boards.Add(board);
				board.Thumbnails.LoadFromFileList(folder, "*.jpg");
				board.Thumbnails.Reposition();
				return board;
			}

			/// <summary>
			/// The two folders' boards, once laid out and still.
			/// </summary>
			public void AddTwoBoards()
			{
				AddBoard(FolderA);
				AddBoard(FolderB);
				Settle();
			}

			/// <summary>
			/// Lets the render loop run until the animation it was given has played.
			/// </summary>
			public void Settle()
			{
				Pump(150);
				WaitFor(() => !Showroom.IsAnimating);
			}

			public string Selection()
			{
				List<string> names = new List<string>();
				foreach (Thumbnail t in Showroom.SelectedThumbnails)
					names.Add((t.Board == A ? "A" : "B") + t.Index);
				names.Sort();
				return string.Join(",", names);
			}

			public void Dispose()
			{
				Showroom.Stop();
				Form.Dispose();
				Hold(Keys.None);
			}
		}

		private static void Pump(int milliseconds)
		{
			DateTime end = DateTime.Now.AddMilliseconds(milliseconds);
			while (DateTime.Now < end)
			{
				Application.DoEvents();
				Thread.Sleep(5);
			}
		}

		private static void WaitFor(Func<bool> condition)
		{
			DateTime end = DateTime.Now.AddSeconds(15);
			while (!condition() && DateTime.Now < end)
			{
				Application.DoEvents();
				Thread.Sleep(5);
			}
			Assert.True(condition());
		}

		/// <summary>
		/// Holds modifier keys down as Mono's X11 keyboard sees them (Control.ModifierKeys reads it).
		/// </summary>
		private static void Hold(Keys keys)
		{
			const BindingFlags flags = BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.Instance;
			object keyboard = typeof(Control).Assembly.GetType("System.Windows.Forms.XplatUIX11").GetField("Keyboard", flags).GetValue(null);
			if (keyboard == null)
				return;
			byte[] state = (byte[])keyboard.GetType().GetField("key_state_table", flags).GetValue(keyboard);
			state[0x10] = (byte)((keys & Keys.Shift) != 0 ? 0x80 : 0);
			state[0x11] = (byte)((keys & Keys.Control) != 0 ? 0x80 : 0);
			state[0x12] = (byte)((keys & Keys.Alt) != 0 ? 0x80 : 0);
		}

		private static string MakeFolder(string name, Color color, int count)
		{
			string folder = Path.Combine(Path.GetTempPath(), "ShowroomEngineTests", name);
			Directory.CreateDirectory(folder);
			for (int i = 0; i < count; i++)
			{
				using (Bitmap bitmap = new Bitmap(64 + i * 8, 48))
				{
					using (Graphics g = Graphics.FromImage(bitmap))
						g.Clear(color);
					bitmap.Save(Path.Combine(folder, "image" + i + ".jpg"), ImageFormat.Jpeg);
				}
			}
			return folder;
		}

		[Fact]
		public void BoardsFromTwoFoldersAreAddedAndLaidOut()
		{
			using (Scene scene = new Scene())
			{
				scene.AddTwoBoards();

				Assert.Equal(new[] { "added 0", "added 1" }, scene.Log.FindAll(l => l.StartsWith("added")));
				Assert.Equal(6, scene.A.Thumbnails.Count);
				Assert.Equal(4, scene.B.Thumbnails.Count);
				Assert.Equal(10, scene.Showroom.FileList.Count);
				// The cylinder puts the two boards side by side, mirrored, both facing the camera.
				Assert.Equal(scene.A.Position.X, -scene.B.Position.X, 3);
				Assert.True(scene.A.Position.X != 0 && scene.Showroom.CurrentCamera.Position.Z > 0);
				Assert.Same(scene.A.Thumbnails[0], scene.Showroom.Pick(scene.Showroom.ScreenOf(scene.A.Thumbnails[0])).Item);
				Assert.Same(scene.B, scene.Showroom.Pick(scene.Showroom.ScreenOf(scene.B)).Item);

				// cleared, a board's thumbnails leave the scene and the file list
				Thumbnail first = scene.A.Thumbnails[0];
				scene.A.Thumbnails.Clear();
				Assert.Equal(4, scene.Showroom.FileList.Count);
				Assert.Same(scene.A, scene.Showroom.Pick(scene.Showroom.ScreenOf(first)).Item);
			}
		}

		[Fact]
		public void ThumbnailTexturesLoadThroughTheQueue()
		{
			using (Scene scene = new Scene())
			{
				scene.AddTwoBoards();
				Func<bool> allLoaded = () =>
				{
					foreach (Board board in scene.Showroom.Boards)
						foreach (Thumbnail thumbnail in board.Thumbnails)
							if (thumbnail.TextureLoadingState != Thumbnail.TextureLoadingStates.Loaded || thumbnail.Texture == null)
								return false;
					return true;
				};
				WaitFor(() => allLoaded() && scene.Log.LastIndexOf("loaded") > scene.Log.LastIndexOf("loading"));

				Assert.True(scene.Log.IndexOf("loading") < scene.Log.IndexOf("loaded"));
				Assert.Equal(0, scene.Showroom.UntexturedThumbnails.Count);
				// The widest picture (104x48) keeps its proportions.
				Thumbnail wide = scene.A.Thumbnails[scene.A.Thumbnails.GetPaths().FindIndex(p => p.EndsWith("image5.jpg"))];
				Assert.Equal(48f / 104f, wide.AspectRatio.Height, 2);
			}
		}

		[Fact]
		public void SwitchesAllSevenFormations()
		{
			using (Scene scene = new Scene())
			{
				for (int i = 0; i < 5; i++)
					scene.AddBoard(i % 2 == 0 ? scene.FolderA : scene.FolderB);
				scene.Settle();

				IBoardsLayoutEngine previous = null;
				foreach (BoardCollection.FormationTypes formation in Enum.GetValues(typeof(BoardCollection.FormationTypes)))
				{
					scene.Log.Clear();
					scene.Showroom.BoardsFormation = formation;
					scene.Settle();

					IBoardsLayoutEngine engine = scene.Showroom.Boards.CurrentLayoutEngine;
					if (formation == BoardCollection.FormationTypes.VistaStyle)
						Assert.Same(previous, engine);
					if (formation != BoardCollection.FormationTypes.Cylinder)
						Assert.Equal(new[] { "formation " + formation }, scene.Log.FindAll(l => l.StartsWith("formation")));

					// Every board stands where the engine places it (walked in order, as the
					// colosseum's rows need).
					engine.UpdateEngineParams();
					for (int i = 0; i < scene.Showroom.Boards.Count; i++)
					{
						engine.BeforeCurrentBoard();
						Vector3 expected = engine.GetBoardPosition(i);
						engine.AfterCurrentBoard();
						Vector3 actual = scene.Showroom.Boards[i].Position;
						Assert.True(Math.Abs(expected.X - actual.X) < 0.01f && Math.Abs(expected.Y - actual.Y) < 0.01f && Math.Abs(expected.Z - actual.Z) < 0.01f,
							formation + " board " + i);
					}
					previous = engine;
				}
				Assert.IsType<HorizontalWheelLayoutEngine>(scene.Showroom.Boards.HorizontalWheelLayoutEngine);
			}
		}

		[Fact]
		public void MiddleClickFocusesABoardAndTheCameraFacesIt()
		{
			using (Scene scene = new Scene())
			{
				scene.AddTwoBoards();
				scene.Log.Clear();

				scene.Showroom.Click(MouseButtons.Middle, scene.Showroom.ScreenOf(scene.B));
				scene.Settle();

				Assert.True(scene.B.Focused);
				Assert.Contains("focus 1", scene.Log);
				// The camera now stands on the board's face normal, looking at its centre.
				Camera camera = scene.Showroom.CurrentCamera;
				Vector4 normal = Vector3.Transform(new Vector3(0, 0, 1), scene.B.WorldMatrix);
				Vector3 toCamera = camera.Position - scene.B.Position;
				Vector3 face = new Vector3(normal.X, normal.Y, normal.Z) - scene.B.Position;
				float cross = toCamera.X * face.Z - toCamera.Z * face.X;
				Assert.True(Math.Abs(cross) < 0.01f && toCamera.X * face.X + toCamera.Z * face.Z > 0);
				Assert.True(Math.Abs(camera.Target.X - scene.B.Position.X) < 0.01f && Math.Abs(camera.Target.Z - scene.B.Position.Z) < 0.01f);
			}
		}

		[Fact]
		public void BoardToCameraFocusBringsTheBoardBeforeTheStillCamera()
		{
			using (Scene scene = new Scene())
			{
				scene.AddTwoBoards();
				Camera camera = scene.Showroom.CurrentCamera;
				Vector3 eye = camera.Position;

				scene.Showroom.Boards.FocusType = BoardCollection.FocusTypes.BoardToCamera;
				scene.B.Focus();
				scene.Settle();

				// The camera looks down -Z at the origin; the board stands on that line, facing it,
				// where a board fills the view.
				float distance = (5f + scene.Showroom.Boards.HorizontalSpacing) / (float)Math.Tan(camera.Fov / 2);
				Assert.Equal(eye, camera.Position);
				Assert.Equal(0f, scene.B.Position.X, 3);
				Assert.Equal(eye.Z - distance, scene.B.Position.Z, 3);
				Assert.Equal(0f, scene.B.Rotation.X, 3);
			}
		}

		[Fact]
		public void SelectsThumbnailsByClickShiftAndCtrl()
		{
			using (Scene scene = new Scene())
			{
				scene.AddTwoBoards();
				scene.Log.Clear();
				TestShowroom showroom = scene.Showroom;

				showroom.Click(MouseButtons.Left, showroom.ScreenOf(scene.A.Thumbnails[0]));
				Assert.Equal("A0", scene.Selection());
				Assert.Contains("click 0", scene.Log);
				Assert.Contains("selection", scene.Log);

				Hold(Keys.Shift);
				showroom.Click(MouseButtons.Left, showroom.ScreenOf(scene.A.Thumbnails[3]));
				Assert.Equal("A0,A1,A2,A3", scene.Selection());

				Hold(Keys.Control);
				showroom.Click(MouseButtons.Left, showroom.ScreenOf(scene.A.Thumbnails[5]));
				Assert.Equal("A0,A1,A2,A3,A5", scene.Selection());
				showroom.Click(MouseButtons.Left, showroom.ScreenOf(scene.A.Thumbnails[1]));
				Assert.Equal("A0,A2,A3,A5", scene.Selection());
				Hold(Keys.None);

				// A plain click leaves only the clicked thumbnail selected on its board.
				showroom.Click(MouseButtons.Left, showroom.ScreenOf(scene.A.Thumbnails[4]));
				Assert.Equal("A4", scene.Selection());
			}
		}

		[Fact]
		public void LassoSelectsTheThumbnailsInItsRectangle()
		{
			using (Scene scene = new Scene())
			{
				scene.AddTwoBoards();
				TestShowroom showroom = scene.Showroom;
				showroom.Click(MouseButtons.Left, showroom.ScreenOf(scene.A.Thumbnails[0]));

				// From empty space above board B down across its first row of thumbnails.
				Point first = showroom.ScreenOf(scene.B.Thumbnails[0]), last = showroom.ScreenOf(scene.B.Thumbnails[3]);
				Point start = new Point(Math.Max(first.X, last.X) + 40, 60);
				Point end = new Point(Math.Min(first.X, last.X) - 20, Math.Max(first.Y, last.Y) + 15);
				Assert.Null(showroom.Pick(start).Item);
				showroom.Down(MouseButtons.Left, start);
				showroom.Move(MouseButtons.Left, end);
				Assert.True(showroom.IsLassoing);
				showroom.Up(MouseButtons.Left, end);

				Assert.False(showroom.IsLassoing);
				Assert.Equal("B0,B1,B2,B3", scene.Selection());
			}
		}

		[Fact]
		public void BoardStatesSurviveALoadAndSaveRoundTrip()
		{
			using (ShowroomBase showroom = new ShowroomBase())
			{
				// Two boards as GetState writes them: identifier, eight values, end marker.
				Board board = new Board(showroom);
				List<string> state = board.GetState();
				List<string> saved = new List<string> { "first" };
				saved.AddRange(state);
				saved.Add("second");
				saved.AddRange(state);

				showroom.Boards.LoadBoardsState(saved.ToArray());
				string[] again = showroom.Boards.SaveBoardsState();
				showroom.Boards.LoadBoardsState(again);

				Assert.Equal(saved.ToArray(), again);
				Assert.Equal(saved.ToArray(), showroom.Boards.SaveBoardsState());
			}
		}

		[Fact]
		public void DragsAThumbnailToAnotherBoard()
		{
			using (Scene scene = new Scene())
			{
				scene.AddTwoBoards();
				TestShowroom showroom = scene.Showroom;
				ThumbnailsDropEventArgs dropped = null;
				// The drop is handed on like the panel does: the dragged thumbnails move to the board.
				showroom.ThumbnailsDropped += (s, e) =>
				{
					dropped = e;
					foreach (Thumbnail t in new ReferencedThumbnailCollection(e.DraggedItems))
						t.MoveToBoard(e.DestinationBoard);
				};
				Thumbnail moved = scene.A.Thumbnails[1];
				Point from = showroom.ScreenOf(moved), to = showroom.ScreenOf(scene.B);

				showroom.Click(MouseButtons.Left, from);
				showroom.Down(MouseButtons.Left, from);
				showroom.Move(MouseButtons.Left, new Point(from.X + 30, from.Y));
				Assert.True(showroom.IsDragging && moved.Dragged);
				showroom.Move(MouseButtons.Left, to);
				showroom.Up(MouseButtons.Left, to);
				scene.Settle();

				Assert.Same(scene.B, dropped.DestinationBoard);
				Assert.False(showroom.IsDragging);
				Assert.Equal(5, scene.A.Thumbnails.Count);
				Assert.Equal(5, scene.B.Thumbnails.Count);
				Assert.Same(scene.B, moved.Board);
				Assert.Same(moved, showroom.Pick(showroom.ScreenOf(moved)).Item);
				// it stands where the layout of its new board puts it
				Vector3 placed = moved.Position;
				moved.Reposition(false);
				Assert.Equal(placed, moved.Position);
			}
		}
	}
}
