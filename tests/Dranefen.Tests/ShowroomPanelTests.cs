using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Dranefen.General;
using Dranefen.Showroom;
using Dranefen.Showroom.Albums;
using SlimDX;
using Xunit;
using ZalbeTia;

namespace Dranefen.Tests
{
	/// <summary>
	/// The Showroom panel (017): its albums, settings and boards.
	/// </summary>
	public class ShowroomPanelTests
	{
		private static string NewFolder()
		{
			string folder = Path.Combine(Path.GetTempPath(), "showroom-" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(folder);
			return folder;
		}

		private static string NewImage(string folder, string name, Color color)
		{
			string path = Path.Combine(folder, name);
			using (Bitmap bitmap = new Bitmap(40, 30))
			{
				using (Graphics g = Graphics.FromImage(bitmap))
					g.Clear(color);
				bitmap.Save(path, ImageFormat.Jpeg);
			}
			return path;
		}

		private static void Call(object target, string method, params object[] arguments)
		{
			target.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(target, arguments);
		}

		private static void WaitFor(Func<bool> condition)
		{
			for (int i = 0; i < 3000 && !condition(); i++)
			{
				Application.DoEvents();
				Thread.Sleep(10);
			}
			Assert.True(condition());
		}

		/// <summary>
		/// Runs the job with the pictures folder as the only one, showing folders with images only and
		/// keeping the albums in a new folder beside it; the settings are set back afterwards.
		/// </summary>
		private static void WithPictures(string pictures, Action job)
		{
			Dranefen.General.GlobalConfiguration global = MainApplication.Configuration;
			List<string> folders = global.PicturesFolders;
			bool imagesOnly = global.ShowFoldersWithImagesOnly;
			string albums = ShowroomPanel.Configuration.AlbumsDataFilePath;
			string[] boards = ShowroomPanel.Configuration.LoadedBoards;
			try
			{
				// no boards of an earlier run are opened again
				ShowroomPanel.Configuration.LoadedBoards = new string[0];
				global.PicturesFolders = new List<string> { pictures };
				global.ShowFoldersWithImagesOnly = true;
				// in a settings folder not made yet, as on a first run
				ShowroomPanel.Configuration.AlbumsDataFilePath = Path.Combine(pictures + "-settings", "Albums.xml");
				job();
			}
			finally
			{
				ShowroomPanel.Configuration.AlbumsDataFilePath = albums;
				ShowroomPanel.Configuration.LoadedBoards = boards;
				global.ShowFoldersWithImagesOnly = imagesOnly;
				global.PicturesFolders = folders;
				global.SaveConfiguration();
			}
		}

		/// <summary>
		/// Runs the job in the Showroom panel of a main window on a new pictures folder (given to the job, and
		/// returned) that holds the folder "Sea" with an image, once "Sea" is selected in the tree.
		/// </summary>
		private static string WithSeaSelected(Action<ShowroomPanel, string> job)
		{
			string pictures = NewFolder();
			NewImage(Directory.CreateDirectory(Path.Combine(pictures, "Sea")).FullName, "a.jpg", Color.Red);
			WithPictures(pictures, delegate
			{
				using (Dranefen.Visions.MainForm window = new Dranefen.Visions.MainForm())
				{
					ShowroomPanel panel = Showroom(window);
					WaitFor(() => Folders(panel).Length == 1);
					Select(panel, "Sea");
					job(panel, pictures);
					window.Close();
				}
			});
			return pictures;
		}

		/// <summary>
		/// The Showroom panel of a shown main window (the panel shown at start), once its folder tree is loaded.
		/// </summary>
		private static ShowroomPanel Showroom(Dranefen.Visions.MainForm window)
		{
			window.Show();
			ShowroomPanel panel = (ShowroomPanel)((IDictionary)Field(window, "panels"))[Dranefen.Visions.ApplicationPanels.Showroom];
			Assert.True(panel.Visible);
			WaitFor(() => Tree(panel).Nodes.Count == 1 && ((FolderTreeNode)Tree(panel).Nodes[0]).LogicalNode.LoadingState == NodeLoadingState.Full);
			return panel;
		}

		/// <summary>
		/// Shows the main window's application panel named in its Panels menu, as a user does.
		/// </summary>
		internal static void ShowPanel(Dranefen.Visions.MainForm window, string name)
		{
			ToolStripMenuItem panels = (ToolStripMenuItem)Field(window, "panelsMenuItem");
			panels.DropDownItems.Cast<ToolStripItem>().Single(i => i.Text == name).PerformClick();
		}

		private static FolderTreeView Tree(ShowroomPanel panel)
		{
			return (FolderTreeView)Field(panel, "tvLocalBrowser");
		}

		private static string[] Folders(ShowroomPanel panel)
		{
			return Tree(panel).Nodes[0].Nodes.Cast<GraphicTreeNode>().Select(n => n.Text).ToArray();
		}

		/// <summary>
		/// Selects the folder of the tree's root alone.
		/// </summary>
		private static void Select(ShowroomPanel panel, string name)
		{
			Tree(panel).Nodes[0].Nodes.Cast<GraphicTreeNode>().Single(n => n.Text == name).Select();
		}

		/// <summary>
		/// Answers each dialog the answer finds (true when it answered one) while the action runs; gives the number answered.
		/// </summary>
		private static int Answering(Func<Form, bool> answer, Action action)
		{
			int answered = 0;
			using (System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 100 })
			{
				timer.Tick += delegate
				{
					foreach (Form form in new ArrayList(Application.OpenForms))
						if (form.Visible && answer(form))
						{
							answered++;
							return;
						}
				};
				timer.Start();
				action();
			}
			return answered;
		}

		/// <summary>
		/// Presses the button of a message box.
		/// </summary>
		private static bool Press(Form form, string text)
		{
			if (form.GetType().Name != "MessageBoxForm")
				return false;
			IButtonControl button = Controls(form).OfType<IButtonControl>().FirstOrDefault(b => ((Control)b).Visible && ((Control)b).Text.Replace("&", "") == text);
			if (button == null)
				return false;
			button.PerformClick();
			return true;
		}

		private static IEnumerable<Control> Controls(Control parent)
		{
			foreach (Control child in parent.Controls)
			{
				yield return child;
				foreach (Control grandChild in Controls(child))
					yield return grandChild;
			}
		}

		/// <summary>
		/// The main window shows the pictures folder as a tree of the folders with images; the "all folders"
		/// box shows the others too, and back.
		/// </summary>
		[Fact]
		public void FolderTreeShowsPicturesFoldersAndAllFoldersOnDemand()
		{
			string pictures = NewFolder();
			NewImage(Directory.CreateDirectory(Path.Combine(pictures, "Sea")).FullName, "a.jpg", Color.Red);
			Directory.CreateDirectory(Path.Combine(pictures, "Empty"));
			WithPictures(pictures, delegate
			{
				using (Dranefen.Visions.MainForm window = new Dranefen.Visions.MainForm())
				{
					ShowroomPanel panel = Showroom(window);
					WaitFor(() => Folders(panel).Length == 1);
					Assert.Equal(new[] { "Sea" }, Folders(panel));
					// the files panel's hider stays docked beside it, as high as the panel
					Assert.Equal(panel.ClientSize.Height, ((Control)Field(panel, "ctrlHider")).Height);

					ZalbeTia.CheckBox allFolders = (ZalbeTia.CheckBox)Field(panel, "chkFolderShowOnlyFolderWithImages");
					Assert.False(allFolders.Checked);
					allFolders.Checked = true;
					Assert.False(MainApplication.Configuration.ShowFoldersWithImagesOnly);
					WaitFor(() => Folders(panel).Length == 2);
					Assert.Equal(new[] { "Empty", "Sea" }, Folders(panel).OrderBy(n => n).ToArray());
					allFolders.Checked = false;
					WaitFor(() => Tree(panel).Nodes.Count == 1 && Folders(panel).Length == 1);
					window.Close();
				}
			});
		}

		/// <summary>
		/// A folder renamed from the tree (F2 and its dialog) is renamed on disk.
		/// </summary>
		[Fact]
		public void FolderIsRenamedOnDisk()
		{
			string pictures = WithSeaSelected((panel, folder) =>
			{
				bool buttonShown = false;
				int answered = Answering(form =>
				{
					if (form.GetType().Name != "FolderRenameForm")
						return false;
					((TextBox)Field(form, "nameTextBox")).Text = "Ocean";
					Control rename = (Control)Field(form, "renameButton");
					buttonShown = rename.Parent.ClientRectangle.Contains(rename.Bounds);
					((IButtonControl)rename).PerformClick();
					return true;
				}, () => panel.OnKeyDownPreview(new KeyEventArgs(Keys.F2)));
				Assert.Equal(1, answered);
				Assert.True(buttonShown);
			});
			Assert.True(File.Exists(Path.Combine(pictures, "Ocean", "a.jpg")));
			Assert.False(Directory.Exists(Path.Combine(pictures, "Sea")));
		}

		/// <summary>
		/// "New folder" on a folder of the tree makes a new folder in it on disk, once all the folders are shown.
		/// </summary>
		[Fact]
		public void NewFolderIsMadeOnDisk()
		{
			string pictures = WithSeaSelected((panel, folder) =>
			{
				// Shown only with images, the folder would not be seen: the user is asked to show all the folders.
				Assert.Equal(1, Answering(form => Press(form, "OK"), () => Call(panel, "OnNewFolderClick", null, EventArgs.Empty)));
				Assert.False(MainApplication.Configuration.ShowFoldersWithImagesOnly);
				Assert.Empty(Directory.GetDirectories(Path.Combine(folder, "Sea")));

				WaitFor(() => Tree(panel).Nodes.Count == 1 && Folders(panel).Length == 1);
				Select(panel, "Sea");
				Assert.Equal(1, Answering(form => Press(form, "Yes"), () => Call(panel, "OnNewFolderClick", null, EventArgs.Empty)));
			});
			Assert.Single(Directory.GetDirectories(Path.Combine(pictures, "Sea")));
		}

		/// <summary>
		/// A folder deleted from the tree, once confirmed, is gone from disk with its content.
		/// </summary>
		[Fact]
		public void FolderIsDeletedFromDisk()
		{
			string pictures = WithSeaSelected((panel, folder) =>
			{
				Assert.Equal(1, Answering(form => Press(form, "Yes"), () => Call(panel, "OnDeleteFoldersClick", null, EventArgs.Empty)));
			});
			Assert.False(Directory.Exists(Path.Combine(pictures, "Sea")));
		}

		/// <summary>
		/// A folder double clicked in the tree opens as a board of its images, loaded in the background.
		/// </summary>
		[Fact]
		public void FolderOpensAsABoard()
		{
			string pictures = NewFolder();
			string sea = Directory.CreateDirectory(Path.Combine(pictures, "Sea")).FullName;
			NewImage(sea, "a.jpg", Color.Red);
			NewImage(sea, "b.jpg", Color.Blue);
			WithPictures(pictures, delegate
			{
				using (Dranefen.Visions.MainForm window = new Dranefen.Visions.MainForm())
				{
					ShowroomPanel panel = Showroom(window);
					WaitFor(() => Folders(panel).Length == 1);
					GraphicTreeNode node = Tree(panel).Nodes[0].Nodes[0];
					Call(Tree(panel), "OnNodeMouseDoubleClick", new GraphicTreeNodeMouseClickEventArgs(node, MouseButtons.Left, 2, 0, 0, 0));
					ShowroomBase host = (ShowroomBase)Field(Field(panel, "showroomEnviroment"), "Host");
					WaitFor(() => host.Boards.Count == 1);
					Board board = host.Boards[0];
					Assert.Equal(new[] { "a.jpg", "b.jpg" }, board.Thumbnails.GetPaths().Select(Path.GetFileName).OrderBy(n => n).ToArray());
					window.Close();
				}
			});
		}

		/// <summary>
		/// A folder board and an album board open, the Showroom shown again after the Editor (Panels menu) has the
		/// same boards.
		/// </summary>
		[Fact]
		public void ShowroomShownAgainKeepsItsBoards()
		{
			string pictures = NewFolder();
			NewImage(Directory.CreateDirectory(Path.Combine(pictures, "Sea")).FullName, "a.jpg", Color.Red);
			WithPictures(pictures, delegate
			{
				using (Dranefen.Visions.MainForm window = new Dranefen.Visions.MainForm())
				{
					ShowroomPanel panel = Showroom(window);
					ShowroomBase host = (ShowroomBase)Field(Field(panel, "showroomEnviroment"), "Host");
					WaitFor(() => Folders(panel).Length == 1);
					Call(Tree(panel), "OnNodeMouseDoubleClick", new GraphicTreeNodeMouseClickEventArgs(Tree(panel).Nodes[0].Nodes[0], MouseButtons.Left, 2, 0, 0, 0));
					object albums = Field(panel, "lstAlbums");
					Call(albums, "NewAlbumButton_Click", null, EventArgs.Empty);
					ImagesFlowPanel images = (ImagesFlowPanel)Field(albums, "imagesPanel");
					Call(albums, "ImagesPanel_ImageContextMenu", images, new ImageContextEventArgs(images.Images[0], Point.Empty));
					Call(panel, "OnOpenAlbumClick", null, EventArgs.Empty);
					WaitFor(() => host.Boards.Count == 2);

					ShowPanel(window, "Editor");
					ShowPanel(window, "Showroom");
					Control loading = (Control)Field(Field(panel, "showroomEnviroment"), "overlayButton");
					WaitFor(() => panel.Visible && !loading.Visible);
					Assert.Equal(2, host.Boards.Count);
					window.Close();
				}
			});
		}

		/// <summary>
		/// An album made in the albums tab, given images and a title and description in its editor, is back
		/// in a new main window.
		/// </summary>
		[Fact]
		public void AlbumMadeInThePanelIsBackInANewWindow()
		{
			string pictures = NewFolder();
			string image1 = NewImage(pictures, "a.jpg", Color.Red), image2 = NewImage(pictures, "b.jpg", Color.Blue);
			WithPictures(pictures, delegate
			{
				using (Dranefen.Visions.MainForm window = new Dranefen.Visions.MainForm())
				{
					object albums = Field(Showroom(window), "lstAlbums");
					Call(albums, "NewAlbumButton_Click", null, EventArgs.Empty);
					object editor = Field(albums, "albumEditor");
					// as the editor's Add images does with the files chosen (Mono's file dialog, driven by a test, has
					// hung on its own message box)
					Album made = (Album)Field(editor, "currentAlbum");
					made.Images.Add(image1);
					made.Images.Add(image2);
					// the album's picture in the tab shows its first images
					WaitFor(() => made.Snapshot != null && made.Snapshot.GetPixel(made.Snapshot.Width / 4, made.Snapshot.Height / 2).A != 0);
					((TextBox)Field(editor, "titleTextBox")).Text = "Beach";
					((TextBox)Field(editor, "descriptionTextBox")).Text = "Summer";
					Call(editor, "SaveButton_Click", null, EventArgs.Empty);
					window.Close();
				}
				using (Dranefen.Visions.MainForm window = new Dranefen.Visions.MainForm())
				{
					object albums = Field(Showroom(window), "lstAlbums");
					AlbumsList list = ((AlbumsManager)albums.GetType().GetProperty("Manager").GetValue(albums)).Albums;
					Assert.Equal(1, list.Count);
					Assert.Equal("Beach", list[0].Title);
					Assert.Equal("Summer", list[0].Description);
					Assert.Equal(new[] { image1, image2 }, list[0].Images.ToArray());
					window.Close();
				}
			});
		}

		/// <summary>
		/// An album removed from the albums tab, once confirmed, is gone from the albums.
		/// </summary>
		[Fact]
		public void AlbumIsRemovedFromTheAlbumsTab()
		{
			WithPictures(NewFolder(), delegate
			{
				using (Dranefen.Visions.MainForm window = new Dranefen.Visions.MainForm())
				{
					ShowroomPanel panel = Showroom(window);
					object albums = Field(panel, "lstAlbums");
					Call(albums, "NewAlbumButton_Click", null, EventArgs.Empty);
					ImagesFlowPanel images = (ImagesFlowPanel)Field(albums, "imagesPanel");
					Assert.Equal(1, images.Images.Count);
					Call(albums, "ImagesPanel_ImageContextMenu", images, new ImageContextEventArgs(images.Images[0], Point.Empty));
					Assert.Equal(1, Answering(form => Press(form, "OK"), () => Call(panel, "OnRemoveAlbumClick", null, EventArgs.Empty)));
					Assert.Equal(0, images.Images.Count);
					Assert.Equal(0, ((AlbumsManager)albums.GetType().GetProperty("Manager").GetValue(albums)).Albums.Count);
					window.Close();
				}
			});
		}

		/// <summary>
		/// Albums are saved to their data file and are back, with their texts, dates and images, in a new manager.
		/// </summary>
		[Fact]
		public void AlbumsAreBackAfterRestart()
		{
			string folder = NewFolder();
			string image1 = NewImage(folder, "a.jpg", Color.Red), image2 = NewImage(folder, "b.jpg", Color.Blue);
			string dataFile = Path.Combine(folder, "albums.xml");

			AlbumsManager manager = new AlbumsManager { DataFilePath = dataFile };
			Album album = new Album(manager.Albums) { Title = "Holidays", Description = "Sea & sun" };
			album.Images.Add(image1);
			album.Images.Add(image2);
			new Album(manager.Albums) { Title = "Empty" };
			Call(manager, "Save");

			AlbumsManager loaded = new AlbumsManager { DataFilePath = dataFile };
			Call(loaded, "Load");

			Assert.Equal(2, loaded.Albums.Count);
			Album back = loaded.Albums[0];
			Assert.Equal("Holidays", back.Title);
			Assert.Equal("Sea & sun", back.Description);
			Assert.Equal(DateTime.Parse(album.DateModified.ToString()), back.DateModified);
			Assert.Equal(new[] { image1, image2 }, new[] { back.Images[0], back.Images[1] });
			Assert.Same(loaded, back.AlbumsManager);
			Assert.Equal("Empty", loaded.Albums[1].Title);
			Assert.Equal(0, loaded.Albums[1].Images.Count);
		}
	
		/// <summary>
		/// Runs the job with no showroom configuration saved yet, as on a first run; the saved one is back after.
		/// </summary>
		private static void WithoutSavedShowroomConfiguration(Action job)
		{
			string file = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "Dranefen", "ShowroomConfiguration.xml");
			byte[] kept = File.Exists(file) ? File.ReadAllBytes(file) : null;
			try
			{
				if (kept != null)
					File.Delete(file);
				job();
			}
			finally
			{
				File.Delete(file);
				if (kept != null)
					File.WriteAllBytes(file, kept);
			}
		}

		/// <summary>
		/// Changed showroom settings are saved and read back by a new configuration (a restart); lists left at
		/// their empty defaults come back empty.
		/// </summary>
		[Fact]
		public void ShowroomSettingsAreBackAfterRestart()
		{
			WithoutSavedShowroomConfiguration(delegate
			{
				ShowroomConfiguration configuration = new ShowroomConfiguration();
				configuration.SlideshowBackgroundColor = Color.FromArgb(10, 20, 30);
				configuration.CylinderCameraPositionOffest = new Vector3(1.5f, -2f, 0.25f);
				configuration.BoardsState = new[] { "board 1", "board 2" };
				configuration.ImagePreviewSize = ShowroomBase.ImagePreviewSizes.Large;
				configuration.MaximalBoardRatio = 16f / 9f;
				configuration.SaveConfiguration();

				ShowroomConfiguration loaded = new ShowroomConfiguration();
				Assert.Equal(Color.FromArgb(10, 20, 30).ToArgb(), loaded.SlideshowBackgroundColor.ToArgb());
				Assert.Equal(new Vector3(1.5f, -2f, 0.25f), loaded.CylinderCameraPositionOffest);
				Assert.Equal(new[] { "board 1", "board 2" }, loaded.BoardsState);
				Assert.Equal(ShowroomBase.ImagePreviewSizes.Large, loaded.ImagePreviewSize);
				Assert.Equal(16f / 9f, loaded.MaximalBoardRatio);
				Assert.Empty(loaded.LoadedBoards);
			});
		}
	
		private static object Field(object target, string name)
		{
			return target.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(target);
		}

		/// <summary>
		/// The album editor saves the title and description typed in it to its album, and shows the album's
		/// changes made elsewhere.
		/// </summary>
		[Fact]
		public void AlbumEditorSavesTitleAndDescription()
		{
			AlbumsManager manager = new AlbumsManager();
			Album album = new Album(manager.Albums) { Title = "Album 1" };
			Type editorType = typeof(Album).Assembly.GetType("AlbumEditor.AlbumEditorControl");
			using (Control editor = (Control)Activator.CreateInstance(editorType, true))
			{
				editorType.GetProperty("CurrentAlbum").SetValue(editor, album);
				TextBox title = (TextBox)Field(editor, "titleTextBox");
				TextBox description = (TextBox)Field(editor, "descriptionTextBox");
				Assert.Equal("Album 1", title.Text);

				bool saved = false;
				editorType.GetEvent("Saved").AddEventHandler(editor, new EventHandler((s, e) => saved = true));
				title.Text = "Beach";
				description.Text = "Summer";
				editorType.GetMethod("SaveButton_Click", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(editor, new object[] { null, EventArgs.Empty });
				Assert.True(saved);
				Assert.Equal("Beach", album.Title);
				Assert.Equal("Summer", album.Description);

				album.Title = "Mountains";
				Assert.Equal("Mountains", title.Text);
			}
		}
	
		/// <summary>
		/// A setting changed on the showroom's settings page is written when the configuration saves, and is
		/// back after a restart.
		/// </summary>
		[Fact]
		public void SettingsPageChangeIsSavedAndBack()
		{
			WithoutSavedShowroomConfiguration(delegate
			{
				ShowroomConfiguration configuration = new ShowroomConfiguration();
				Assert.True(configuration.ShowSkyBox);
				using (Dranefen.General.ConfigurationPanel page = configuration.ConfigurationPanel)
				{
					page.UpdateConfigurationPanel();
					((ZalbeTia.CheckBox)Field(page, "skyBoxCheckBox")).Checked = false;
					configuration.SaveConfiguration();
				}
				Assert.False(new ShowroomConfiguration().ShowSkyBox);
			});
		}
	}
}
