using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Dranefen.General;
using Dranefen.PluginServices;
using Dranefen.Showroom;
using Xunit;

namespace Dranefen.Tests
{
	/// <summary>
	/// The Showroom's Search tab (017 ImageSource with 013's searching plugin) in the main window, from the
	/// program's start.
	/// </summary>
	[Collection("Showroom window")]
	public class ShowroomSearchTests : ShowroomWindowFixture
	{
		private readonly Control source;

		static ShowroomSearchTests()
		{
			// the program loads its plugins from bin/Plugins beside it; this test host runs elsewhere
			if (PluginsManager.SearchingPlugins.Count == 0)
				PluginsManager.SearchingPlugins.LoadPluginsFromPath(PluginsFolder);
		}

		public ShowroomSearchTests()
		{
			source = (Control)Field(panel, "imageSource");
		}

		private static string PluginsFolder
		{
			get
			{
				DirectoryInfo dir = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory);
				while (!Directory.Exists(Path.Combine(dir.FullName, "bin", "Plugins")))
					dir = dir.Parent;
				return Path.Combine(dir.FullName, "bin", "Plugins");
			}
		}

		private static void Set(object target, string field, string property, object value)
		{
			object control = Field(target, field);
			control.GetType().GetProperty(property).SetValue(control, value);
		}

		private static void Click(object target, string button)
		{
			((IButtonControl)Field(target, button)).PerformClick();
		}

		private string Image(string name, int width, int height, ImageFormat format)
		{
			string file = Path.Combine(root, name);
			using (Bitmap bitmap = new Bitmap(width, height))
				bitmap.Save(file, format);
			return file;
		}

		private ListViewItem Plugin
		{
			get { return ((ListView)Field(source, "lvwAvailablePlugins")).Items[0]; }
		}

		/// <summary>
		/// Opens the search plugin's settings (the item activated in the list), changes them and leaves the
		/// settings window with one of its buttons.
		/// </summary>
		private void EditSettings(Action<object> change, string button)
		{
			Set(panel, "tabbedHost", "SelectedPanel", Field(panel, "batchProcessorPanel"));
			Plugin.Selected = true;
			using (new EditorPanelTests.Dialogs().On("SearchSettingsForm", form =>
			{
				change(((Control)Field(form, "pnlShowroom")).Controls[0]);
				Click(form, button);
			}))
				typeof(ListView).GetMethod("OnItemActivate", Any).Invoke(Plugin.ListView, new object[] { EventArgs.Empty });
		}

		private static void Landscape(object dialog)
		{
			Set(dialog, "rBtnOrientation", "Checked", true);
			Set(dialog, "rBtnLandscape", "Checked", true);
		}

		/// <summary>
		/// A folder's files loaded into the search, the plugin's settings set to landscape JPEGs, a results
		/// board, the search: exactly the landscape JPEGs reach the board, with progress shown on the way.
		/// </summary>
		[Fact]
		public void SearchForLandscapeJpegsFillsAResultsBoard()
		{
			string wide1 = Image("wide1.jpg", 80, 40, ImageFormat.Jpeg), wide2 = Image("wide2.jpg", 60, 50, ImageFormat.Jpeg);
			Image("tall.jpg", 40, 80, ImageFormat.Jpeg);
			Image("wide.png", 80, 40, ImageFormat.Png);

			EditSettings(dialog =>
			{
				Landscape(dialog);
				Set(dialog, "rBtnFormats", "Checked", true);
				Set(dialog, "cbPrimaryFormat", "Checked", true);
			}, "btnSearch");
			Plugin.Checked = true;
			Set(source, "chkLastOption", "Checked", true);
			Set(panel, "txtLocalBrowserDirectoryPath", "Text", root);
			Click(panel, "btnAddFiles");

			Click(panel, "btnStartBatch");
			Board board = showroom.Boards[showroom.Boards.Count - 1];
			// the progress the host draws on the results board, seen after each step of the search
			List<float> progress = new List<float>();
			source.GetType().GetEvent("SearchProgressed").AddEventHandler(source,
				new EventHandler<Dranefen.PluginsInterface.Searching.SearchProgressEventArgs>((s, e) => { lock (progress) progress.Add((float)Field(showroom, "searchProgress")); }));
			Click(source, "btnResetSettings");
			WaitFor(() => (string)((Control)Field(source, "btnResetSettings")).Tag == "" && progress.Count == 4);
			Assert.Equal(new[] { wide1, wide2 }, board.Thumbnails.GetPaths().OrderBy(p => p));
			Assert.Equal(new[] { 0.25f, 0.5f, 0.75f, 1f }, progress.OrderBy(p => p));
			Assert.EndsWith(Plugin.Text, board.Subtitle);
		}

		/// <summary>
		/// The same search run twice: the results board is emptied when a search starts, so it shows the results once;
		/// its title is never left empty.
		/// </summary>
		[Fact]
		public void SecondSearchEmptiesTheResultsBoardFirst()
		{
			string wide = Image("wide.jpg", 80, 40, ImageFormat.Jpeg);
			EditSettings(Landscape, "btnSearch");
			Plugin.Checked = true;
			Set(panel, "txtLocalBrowserDirectoryPath", "Text", root);
			Click(panel, "btnAddFiles");
			Click(panel, "btnStartBatch");
			Board board = showroom.Boards[showroom.Boards.Count - 1];
			Control search = (Control)Field(source, "btnResetSettings");
			for (int i = 0; i < 2; i++)
			{
				Click(source, "btnResetSettings");
				// the board's title tells of the search's progress, then of its end
				WaitFor(() => (string)search.Tag == "" && board.Title.Length > 0);
			}
			Assert.Equal(new[] { wide }, board.Thumbnails.GetPaths());
		}

		/// <summary>
		/// The plugin's settings window keeps the changes made in it, or restores the settings it opened with;
		/// Reset puts the plugin's settings back to their defaults.
		/// </summary>
		[Fact]
		public void SettingsWindowKeepsOrRestoresThePluginSettings()
		{
			// a change is told to the window's listeners on the window's thread, once the changes pause
			int told = 0;
			EditSettings(dialog =>
			{
				((Dranefen.PluginsInterface.SynchronizedSettingsControl)dialog).SettingChanged += (s, e) => told = System.Threading.Thread.CurrentThread.ManagedThreadId;
				Landscape(dialog);
				WaitFor(() => told != 0);
			}, "btnCancel");
			Assert.Equal(System.Threading.Thread.CurrentThread.ManagedThreadId, told);
			Assert.False(Plugin.Font.Bold);
			EditSettings(Landscape, "btnSearch");
			Assert.True(Plugin.Font.Bold);
			EditSettings(dialog => Set(dialog, "rBtnAnyAspect", "Checked", true), "btnCancel");
			Assert.True(Plugin.Font.Bold);
			Click(source, "btnResetPluginSettings");
			Assert.False(Plugin.Font.Bold);
		}

		/// <summary>
		/// A folder board opened (as a click on its folder in the tree does) after the results board was added:
		/// the search's results still go to the results board, not to the opened one.
		/// </summary>
		[Fact]
		public void ResultsGoToTheResultsBoardWhenAnotherBoardIsOpened()
		{
			string folder = Path.Combine(root, "folder");
			Directory.CreateDirectory(folder);
			using (Bitmap bitmap = new Bitmap(40, 30))
				bitmap.Save(Path.Combine(folder, "a.jpg"), ImageFormat.Jpeg);
			Image("b.jpg", 80, 40, ImageFormat.Jpeg);
			environment.GetType().GetMethod("HandleDragDrop", Any).Invoke(environment, new object[] { showroom,
				new DragEventArgs(new DataObject(DataFormats.FileDrop, new[] { folder }), 0, 0, 0, DragDropEffects.Link, DragDropEffects.Link) });
			WaitFor(() => showroom.Boards.Count == 1 && showroom.Boards[0].Thumbnails.Count == 1);

			Plugin.Checked = true;
			Set(source, "chkLastOption", "Checked", true);
			Set(panel, "txtLocalBrowserDirectoryPath", "Text", root);
			Click(panel, "btnAddFiles");
			Click(panel, "btnStartBatch");
			showroom.GetType().GetMethod("OpenFolder").Invoke(showroom, new object[] { folder });
			Click(source, "btnResetSettings");
			WaitFor(() => showroom.Boards[1].Thumbnails.Count == 1);
			Assert.Equal(1, showroom.Boards[0].Thumbnails.Count);
		}
	}
}
