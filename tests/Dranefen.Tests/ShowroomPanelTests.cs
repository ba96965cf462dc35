using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Reflection;
using Dranefen.Showroom;
using Dranefen.Showroom.Albums;
using SlimDX;
using Xunit;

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

		private static void Call(object target, string method)
		{
			target.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(target, null);
		}

		/// <summary>
		/// Albums are saved to their data file and are back, with their texts and images, in a new manager.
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
			Assert.Equal(new[] { image1, image2 }, new[] { back.Images[0], back.Images[1] });
			Assert.Same(loaded, back.AlbumsManager);
			Assert.Equal("Empty", loaded.Albums[1].Title);
			Assert.Equal(0, loaded.Albums[1].Images.Count);
		}
	
		/// <summary>
		/// Changed showroom settings are saved and read back by a new configuration (a restart); lists left at
		/// their empty defaults come back empty.
		/// </summary>
		[Fact]
		public void ShowroomSettingsAreBackAfterRestart()
		{
			string file = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "Dranefen", "ShowroomConfiguration.xml");
			byte[] kept = File.Exists(file) ? File.ReadAllBytes(file) : null;
			try
			{
				if (kept != null)
					File.Delete(file);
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
			}
			finally
			{
				File.Delete(file);
				if (kept != null)
					File.WriteAllBytes(file, kept);
			}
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
			using (System.Windows.Forms.Control editor = (System.Windows.Forms.Control)Activator.CreateInstance(editorType, true))
			{
				editorType.GetProperty("CurrentAlbum").SetValue(editor, album);
				System.Windows.Forms.TextBox title = (System.Windows.Forms.TextBox)Field(editor, "titleTextBox");
				System.Windows.Forms.TextBox description = (System.Windows.Forms.TextBox)Field(editor, "descriptionTextBox");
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
			string file = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "Dranefen", "ShowroomConfiguration.xml");
			byte[] kept = File.Exists(file) ? File.ReadAllBytes(file) : null;
			try
			{
				if (kept != null)
					File.Delete(file);
				ShowroomConfiguration configuration = new ShowroomConfiguration();
				Assert.True(configuration.ShowSkyBox);
				using (Dranefen.General.ConfigurationPanel page = configuration.ConfigurationPanel)
				{
					page.UpdateConfigurationPanel();
					((ZalbeTia.CheckBox)Field(page, "skyBoxCheckBox")).Checked = false;
					configuration.SaveConfiguration();
				}
				Assert.False(new ShowroomConfiguration().ShowSkyBox);
			}
			finally
			{
				File.Delete(file);
				if (kept != null)
					File.WriteAllBytes(file, kept);
			}
		}
	}
}
