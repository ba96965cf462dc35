/*
 * Starts the main window on a fresh temporary pictures folder with no saved boards, then reaches
 * its Showroom panel, the panel's environment and that environment's host through private fields.
 * Tests built on it drive the showroom through reflection: they call private handlers, set a
 * menu's clicked item and click menu entries, and send keys straight to key handlers instead of
 * using real input. The constructor swaps the configured pictures folders, and Dispose restores
 * them and deletes the folder. WaitFor pumps the message loop so loading and UI updates can finish
 * on the test thread before the asserts run.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.Drawing.Printing;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using Dranefen.General;
using Dranefen.Showroom;
using Dranefen.Showroom.Albums;
using Xunit;

namespace Dranefen.Tests
{
	/// <summary>
	/// The main window, from the program's start, on a pictures folder of its own with no boards loaded; its
	/// Showroom panel is the active one.
	/// </summary>
	public abstract class ShowroomWindowFixture : IDisposable
	{
		/// <summary>
		/// Public and non-public instance members together, so Field and Call reach private
		/// controls and handlers alike.
		/// </summary>
		protected const BindingFlags Any = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
		/// <summary>
		/// Each test instance gets its own GUID-named folder, so its images and boards start empty.
		/// </summary>
		protected readonly string root = Path.Combine(Path.GetTempPath(), "showroom-window-" + Guid.NewGuid().ToString("N"));
		private readonly List<string> kept;
		protected readonly Dranefen.Visions.MainForm window;
		protected readonly ShowroomPanel panel;
		protected readonly ShowroomEnviroment environment;
		protected readonly InputShowroom showroom;

		protected ShowroomWindowFixture()
		{
			Directory.CreateDirectory(root);
			// The list is replaced below rather than changed, so this reference still holds the
			// folders in use before the test.
			kept = MainApplication.Configuration.PicturesFolders;
			MainApplication.Configuration.PicturesFolders = new List<string> { root };
			// Cleared before the window is built so startup opens no boards, and the tests' Boards
			// counts start at zero.
			ShowroomPanel.Configuration.LoadedBoards = new string[0];
			window = new Dranefen.Visions.MainForm();
			window.Show();
			// One pump lets the window's load handlers run before ActivePanel is read.
			Application.DoEvents();
			// The cast expects the Showroom panel to be active at start; any other panel throws
			// InvalidCastException here.
			panel = (ShowroomPanel)((IApplicationHost)window).ActivePanel;
			environment = (ShowroomEnviroment)Field(panel, "showroomEnviroment");
			showroom = (InputShowroom)Field(environment, "Host");
		}

		public void Dispose()
		{
			// Some tests close the window themselves to make it save its settings, so Close runs
			// only if that hasn't happened yet.
			if (!window.IsDisposed)
				window.Close();
			window.Dispose();
			MainApplication.Configuration.PicturesFolders = kept;
			// The recursive delete also removes the subfolders the tests create and the files left
			// in them.
			Directory.Delete(root, true);
		}

		/// <summary>
		/// GetField searches only fields on the runtime type and the public ones of base types, so
		/// a private field must be declared on that type itself.
		/// </summary>
		protected static object Field(object target, string name)
		{
			return target.GetType().GetField(name, Any).GetValue(target);
		}

		protected void WaitFor(Func<bool> condition)
		{
			// The wait is capped at 20 seconds. On timeout the assert below fails the test instead
			// of letting it hang.
			DateTime end = DateTime.Now.AddSeconds(20);
			while (!condition() && DateTime.Now < end)
			{
				Application.DoEvents();
				System.Threading.Thread.Sleep(20);
			}
			// The condition is checked once more, so one that turns true right at the deadline
			// still passes.
			Assert.True(condition());
		}
	}

	/// <summary>
	/// The 3-D showroom (017 ShowroomEnviroment and its host) in the main window, from the program's start.
	/// </summary>
	[Collection("Showroom window")]
	public class ShowroomWindowTests : ShowroomWindowFixture
	{
		/// <summary>
		/// GetMethod finds the method by name alone, so an overloaded name throws
		/// AmbiguousMatchException.
		/// </summary>
		private static object Call(object target, string name, params object[] args)
		{
			return target.GetType().GetMethod(name, Any).Invoke(target, args);
		}

		/// <summary>
		/// Every image is 30 pixels high. For example, Folder("a", 40, 50) writes a0.jpg at 40×30
		/// and a1.jpg at 50×30 into root/a.
		/// </summary>
		private string Folder(string name, params int[] widths)
		{
			string folder = Path.Combine(root, name);
			Directory.CreateDirectory(folder);
			for (int i = 0; i < widths.Length; i++)
				using (Bitmap bitmap = new Bitmap(widths[i], 30))
					bitmap.Save(Path.Combine(folder, name + i + ".jpg"), ImageFormat.Jpeg);
			return folder;
		}

		/// <summary>
		/// Folders dropped on the showroom become boards, one per folder, each with its images.
		/// </summary>
		private void DropFolders(params string[] folders)
		{
			DataObject data = new DataObject(DataFormats.FileDrop, folders);
			// The drop carries the folder paths as FileDrop data with the Link effect and goes
			// straight to the private handler, with the host as sender.
			Call(environment, "HandleDragDrop", showroom, new DragEventArgs(data, 0, 0, 0, DragDropEffects.Link, DragDropEffects.Link));
			Control loading = (Control)Field(environment, "overlayButton");
			// The hidden overlay button is taken as the sign that loading is over. A board count
			// alone could pass while the thumbnails are still arriving.
			WaitFor(() => showroom.Boards.Count == folders.Length && !loading.Visible);
		}

		/// <summary>
		/// A board is matched on a subtitle equal to the full folder path. If no board matches, the
		/// result is null.
		/// </summary>
		private Board BoardOf(string folder)
		{
			foreach (Board board in showroom.Boards)
				if (board.Subtitle == folder)
					return board;
			return null;
		}

		/// <summary>
		/// Runs an item of one of the showroom's menus as if it was clicked on the item.
		/// </summary>
		private void Click(string menu, Item clicked, string text)
		{
			ShowroomMenuStrip strip = (ShowroomMenuStrip)Field(environment, menu);
			// Set first so that the item's handler acts on this board or thumbnail, as it would
			// after a right-click on it.
			strip.ClickedItem = clicked;
			Find(strip.Items, text).PerformClick();
		}

		/// <summary>
		/// Searches depth-first through submenus and returns the first item with that text, or
		/// null.
		/// </summary>
		private static ToolStripMenuItem Find(ToolStripItemCollection items, string text)
		{
			foreach (ToolStripItem item in items)
			{
				ToolStripMenuItem menuItem = item as ToolStripMenuItem;
				if (menuItem == null)
					continue;
				if (menuItem.Text == text)
					return menuItem;
				ToolStripMenuItem found = Find(menuItem.DropDownItems, text);
				if (found != null)
					return found;
			}
			return null;
		}

		private void Key(Keys keys)
		{
			Call(environment, "PreviewKeyDownHandler", showroom, new KeyEventArgs(keys));
		}

		[Fact]
		public void FoldersBecomeBoardsThatFormFocusZoomAndTour()
		{
			// a holds two images and b one, so each count below is told apart.
			string a = Folder("a", 40, 50), b = Folder("b", 60);
			DropFolders(a, b);
			Assert.Equal(2, BoardOf(a).Thumbnails.Count);
			Assert.Equal(1, BoardOf(b).Thumbnails.Count);
			using (Bitmap bitmap = new Bitmap(70, 30))
				bitmap.Save(Path.Combine(b, "added.jpg"), ImageFormat.Jpeg);
			// Refresh reads the folder again and picks up added.jpg.
			Click("boardMenu", BoardOf(b), "Refresh");
			Assert.Equal(2, BoardOf(b).Thumbnails.Count);

			Find(((ContextMenuStrip)Field(environment, "formationMenu")).Items, "Colosseum").PerformClick();
			Assert.Equal(BoardCollection.FormationTypes.Colosseum, showroom.Boards.Formation);

			Click("boardMenu", BoardOf(a), "Zoom In");
			Assert.Same(BoardOf(a), showroom.Boards.FocusedBoard);
			float width = BoardOf(a).ThumbnailWidth;
			// Ctrl+Plus enlarges the thumbnails of the focused board that Zoom In has just set.
			Key(Keys.Control | Keys.Add);
			Assert.True(BoardOf(a).ThumbnailWidth > width);

			environment.PerformKeyDown(new KeyEventArgs(Keys.Control | Keys.T));
			Assert.True(environment.IsTouring);
			environment.PerformKeyDown(new KeyEventArgs(Keys.Escape));
			Assert.False(environment.IsTouring);
		}

		/// <summary>
		/// The showroom's state is saved with its settings when the main window closes.
		/// </summary>
		[Fact]
		public void ThumbnailSizeIsBackAfterTheWindowCloses()
		{
			// Picks a value that differs from the saved one (61 if it is 60, else 60), so the
			// assert passes only if closing saved the change.
			int size = new ShowroomConfiguration().ThumbnailSizeTrackbarValue == 60 ? 61 : 60;
			((ZalbeTia.HorizontalTrackBar)Field(environment, "ThumbnailSizeTrackBar")).Value = size;
			window.Close();
			Assert.Equal(size, new ShowroomConfiguration().ThumbnailSizeTrackbarValue);
		}

		/// <summary>
		/// A setting changed in the Preferences (the showroom's page, then OK) is still saved when the window closes.
		/// </summary>
		[Fact]
		public void PreferenceIsBackAfterTheWindowCloses()
		{
			// Same approach: 76 if the saved duration is 75, else 75.
			int duration = new ShowroomConfiguration().AnimationDuration == 75 ? 76 : 75;
			using (ConfigurationPanel page = ShowroomPanel.Configuration.ConfigurationPanel)
			{
				// Fills the page from the current settings before one of its fields is changed.
				page.UpdateConfigurationPanel();
				((NumericUpDown)Field(page, "animationDurationUpDown")).Value = duration;
				ShowroomPanel.Configuration.SaveConfiguration();
			}
			window.Close();
			Assert.Equal(duration, new ShowroomConfiguration().AnimationDuration);
		}

		[Fact]
		public void BoardAndSelectionGoToTheBasket()
		{
			string a = Folder("a", 40, 50, 60);
			DropFolders(a);
			Board board = BoardOf(a);
			Click("boardMenu", board, "Select all images");
			Assert.Equal(3, showroom.SelectedThumbnails.Count);
			Click("boardMenu", board, "Add the selected images to the basket");
			Assert.Equal(3, ((IApplicationHost)window).BasketImagesCount);
		}

		/// <summary>
		/// The board's three images selected (board menu), Print (thumbnail menu) goes through 009's
		/// ShowPrintDialog: the preview makes them one a page (the wide one reaches across the page, the narrow
		/// ones not), shows one page at a time and its page choice reaches the third, and Print sends them to the
		/// printer, CUPS' PDF printer set up by .ci/run (a PDF in ~/PDF).
		/// </summary>
		[Fact]
		public void SelectedImagesArePreviewedOneAPageAndPrintedToAPdf()
		{
			string a = Folder("a", 60, 10, 10);
			DropFolders(a);
			Click("boardMenu", BoardOf(a), "Select all images");
			string pdfs = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), "PDF");
			// PDFs already in the folder are counted, so the wait at the end looks for a new one.
			int printed = Directory.Exists(pdfs) ? Directory.GetFiles(pdfs).Length : 0;
			int pages = 0, inked = 0, wide = 0, shownPage = 0;
			// Samples the pixel at fraction x across the page, at half its height. It counts as
			// ink when the pixel is mostly opaque and dark.
			Func<PreviewPageInfo, float, bool> inkAcross = (page, x) =>
			{
				Color pixel = ((Bitmap)page.Image).GetPixel((int)(page.Image.Width * x), page.Image.Height / 2);
				return pixel.A > 127 && pixel.GetBrightness() < 0.5;
			};
			using (new EditorPanelTests.Dialogs().On("PrintPreviewDialog", dialog =>
			{
				PrintPreviewControl preview = (PrintPreviewControl)Field(dialog, "preview");
				PreviewPageInfo[] shown = null;
				// Pumps events for up to 20 seconds until the preview has painted and filled its
				// page list.
				for (DateTime end = DateTime.Now.AddSeconds(20); shown == null && DateTime.Now < end; Application.DoEvents())
					shown = (PreviewPageInfo[])Field(preview, "page_infos");   // Mono's preview pages, drawn when it paints
				foreach (PreviewPageInfo page in shown ?? new PreviewPageInfo[0])
				{
					pages++;
					inked += inkAcross(page, 0.5f) ? 1 : 0;
					wide += inkAcross(page, 0.2f) ? 1 : 0;
				}
				((NumericUpDown)Field(dialog, "pageUpDown")).Value = 3;
				// StartPage counts from zero, so choosing page 3 should give 2 here, and 3 after
				// adding one.
				shownPage = preview.StartPage + 1;
				((IButtonControl)Field(dialog, "printButton")).PerformClick();
			}))
				Click("thumbnailMenu", BoardOf(a).Thumbnails[0], "Print");
			// Expected: three pages, all inked at the centre, only the 60-wide image reaching 20%
			// across, and page 3 shown.
			Assert.Equal(new[] { 3, 3, 1, 3 }, new[] { pages, inked, wide, shownPage });
			// The printer writes the PDF in the background, so the test waits for a new file.
			WaitFor(() => Directory.Exists(pdfs) && Directory.GetFiles(pdfs).Length > printed);
		}

		[Fact]
		public void QuickEditRotatesTheFileAndEditSendsItToTheEditor()
		{
			string a = Folder("a", 40);
			DropFolders(a);
			Thumbnail thumbnail = BoardOf(a).Thumbnails[0];
			string file = thumbnail.Info.FullName;
			Click("thumbnailMenu", thumbnail, "Rotate clockwise");
			// The 40×30 image rotated a quarter turn is read back as 30×40.
			using (Image image = Image.FromFile(file))
				Assert.Equal(new Size(30, 40), image.Size);

			Click("thumbnailMenu", thumbnail, "Edit");
			Assert.IsType<Dranefen.Editor.EditorPanel>(((IApplicationHost)window).ActivePanel);
			Assert.Equal(file, ((Dranefen.Editor.EditorPanel)((IApplicationHost)window).ActivePanel).FileName);
		}

		[Fact]
		public void ThumbnailMenuOpensItsExifAndDeletesItsFile()
		{
			string a = Folder("a", 40, 50), b = Folder("b", 60);
			DropFolders(a, b);
			Thumbnail thumbnail = BoardOf(a).Thumbnails[0];
			string file = thumbnail.Info.FullName, opened = null;
			using (new EditorPanelTests.Dialogs().On("ExifEditorDialog", dialog => { opened = (string)Field(dialog, "fileName"); dialog.Close(); }))
				Click("thumbnailMenu", thumbnail, "EXIF");
			Assert.Equal(file, opened);

			// The confirmation box is answered Yes when it appears.
			using (new EditorPanelTests.Dialogs().Press("Yes"))
				Click("thumbnailMenu", thumbnail, "Remove");
			Assert.False(File.Exists(file));
			Assert.Equal(1, BoardOf(a).Thumbnails.Count);

			// Ctrl+Shift+Delete removes the selected images and keeps the focused board
			Click("boardMenu", BoardOf(a), "Select all images");
			Click("boardMenu", BoardOf(a), "Zoom In");
			using (new EditorPanelTests.Dialogs().Press("Yes"))
				Key(Keys.Control | Keys.Shift | Keys.Delete);
			// The delete finishes in the background. The board must remain afterwards even though
			// its folder is empty.
			WaitFor(() => Directory.GetFiles(a).Length == 0);
			Assert.NotNull(BoardOf(a));
		}

		[Fact]
		public void CutThumbnailsPastedOnAFolderBoardMoveTheirFiles()
		{
			string a = Folder("a", 40, 50), b = Folder("b", 60);
			DropFolders(a, b);
			Click("boardMenu", BoardOf(a), "Select all images");
			// Turned off so the paste moves the files without showing a question.
			ShowroomPanel.Configuration.AskTransferFiles = false;
			Key(Keys.Control | Keys.X);
			Click("boardMenu", BoardOf(b), "Paste");
			// b's one image plus the two moved from a makes 3.
			WaitFor(() => Directory.GetFiles(b).Length == 3);
			Assert.Empty(Directory.GetFiles(a));
		}

		[Fact]
		public void CutThumbnailsPastedOnAnAlbumBoardJoinTheAlbum()
		{
			string a = Folder("a", 40, 50);
			DropFolders(a);
			Album album = new Album(new AlbumsManager().Albums) { Title = "Trip" };
			Call(showroom, "AddAlbum", album);
			// Adding the album creates a second board, which is the one pasted to below.
			WaitFor(() => showroom.Boards.Count == 2);
			Click("boardMenu", BoardOf(a), "Select all images");
			ShowroomPanel.Configuration.AskTransferFiles = false;
			Key(Keys.Control | Keys.X);
			Click("boardMenu", showroom.Boards[1], "Paste");
			WaitFor(() => album.Images.Count == 2 && showroom.Boards[1].Thumbnails.Count == 2);
			// Pasting onto an album board adds the images to the album and leaves the files in a.
			Assert.Equal(2, Directory.GetFiles(a).Length);

			// thumbnails let go over no board: the album board still follows its album after
			Call(showroom, "OnThumbnailsDropped", showroom, new ThumbnailsDropEventArgs(null, null, showroom.DraggedItems));
			album.Images.Add(Directory.GetFiles(a)[0]);
			// The board shows the image added straight to the album, so it still follows the
			// album.
			WaitFor(() => showroom.Boards[1].Thumbnails.Count == 3);
		}
	}
}
