using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Windows.Forms;
using Dranefen.Editor;
using Dranefen.General;
using Dranefen.PluginServices.Filtering;
using Dranefen.PluginsInterface.Filtering;
using Xunit;

namespace Dranefen.Tests
{
	/// <summary>
	/// The Editor panel (001) as the main window uses it: an edit request opens a file, a filter, a
	/// rotation and a resize change it, undo and redo walk the history and save writes the file.
	/// </summary>
	[Collection("Controls")]
	public class EditorPanelTests
	{
		[Fact]
		public void EditRequestOpensTheImageThatIsFilteredRotatedResizedUndoneRedoneAndSaved()
		{
			string file = Path.Combine(Path.GetTempPath(), "editor-panel-test.png");
			using (Bitmap bitmap = new Bitmap(40, 30, PixelFormat.Format32bppArgb))
			{
				for (int y = 0; y < 30; y++)
					for (int x = 0; x < 40; x++)
						bitmap.SetPixel(x, y, Color.FromArgb(255, 40 + x * 2, 60 + y, 100));
				bitmap.Save(file, ImageFormat.Png);
			}
			DirectoryInfo dir = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory);
			while (!Directory.Exists(Path.Combine(dir.FullName, "bin", "Plugins")))
				dir = dir.Parent;
			var filters = new FilteringPluginControllers();
			filters.LoadPluginsFromPath(Path.Combine(dir.FullName, "bin", "Plugins"));
			FilteringPluginBase levels = null;
			foreach (FilteringPluginController controller in filters)
				if (controller.PluginType.Name == "AutoLevelsFilter")
					levels = controller.Instance;

			using (Form form = new Form())
			using (EditorPanel panel = new EditorPanel())
			{
				form.Controls.Add(panel);
				form.Show();
				panel.EditImage(new BitmapEventArgs(file));
				int opened = panel.Image.GetPixel(3, 3).ToArgb();

				Assert.True(panel.ApplyFilter(levels, levels.PreviewParameters));
				int filtered = panel.Image.GetPixel(3, 3).ToArgb();
				Assert.NotEqual(opened, filtered);
				panel.Rotate(RotateFlipType.Rotate90FlipNone);
				panel.ResizeImage(new Size(15, 20));
				Assert.True(panel.IsModified);

				panel.Undo();
				Assert.Equal(new Size(30, 40), panel.Image.Size);
				panel.Undo();
				panel.Undo();
				Assert.Equal(opened, panel.Image.GetPixel(3, 3).ToArgb());
				Assert.False(panel.IsModified);
				panel.Redo();
				Assert.Equal(filtered, panel.Image.GetPixel(3, 3).ToArgb());
				panel.Redo();
				panel.Redo();

				panel.SaveImage();
				Assert.False(panel.IsModified);
			}
			using (Bitmap saved = new Bitmap(new MemoryStream(File.ReadAllBytes(file))))
				Assert.Equal(new Size(15, 20), saved.Size);
			File.Delete(file);
		}

		[Fact]
		public void PreferencesPageShowsAndSavesTheEditorSettings()
		{
			EditorConfiguration configuration = EditorPanel.Configuration;
			int history = configuration.MaximumHistoryItems;
			using (ConfigurationPanel page = configuration.ConfigurationPanel)
			{
				page.UpdateConfigurationPanel();
				NumericUpDown historyBox = (NumericUpDown)page.GetType().GetField("nudMaxHistoryItems", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).GetValue(page);
				Assert.Equal(history, (int)historyBox.Value);
				historyBox.Value = 40;
				configuration.SaveConfiguration();
				Assert.Equal(40, configuration.MaximumHistoryItems);
			}
			configuration.MaximumHistoryItems = history;
			configuration.SaveConfiguration();
		}
	}
}
