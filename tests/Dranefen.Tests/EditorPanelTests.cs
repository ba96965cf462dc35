using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using Dranefen.Editor;
using Dranefen.General;
using Dranefen.PluginsInterface.Filtering;
using Xunit;

namespace Dranefen.Tests
{
	/// <summary>
	/// The Editor panel (001) as the main window uses it, and its preferences page.
	/// </summary>
	[Collection("Controls")]
	public class EditorPanelTests
	{
		static T Field<T>(object target, string name)
		{
			return (T)target.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(target);
		}

		/// <summary>
		/// Acts, in order, on the dialogs the flow opens: each step waits for a visible form of its type
		/// (a message box: for a visible button with the step's text) and runs once, posted to the form.
		/// </summary>
		internal sealed class Dialogs : IDisposable
		{
			readonly Queue<Func<Form, bool>> steps = new Queue<Func<Form, bool>>();
			readonly Timer timer = new Timer { Interval = 50 };

			public Dialogs()
			{
				timer.Tick += delegate
				{
					foreach (Form form in Application.OpenForms)
						if (steps.Count > 0 && form.Visible && steps.Peek()(form))
						{
							steps.Dequeue();
							return;
						}
				};
				timer.Start();
			}

			public Dialogs On(string formType, Action<Form> act)
			{
				steps.Enqueue(form => form.GetType().Name == formType && form.BeginInvoke(act, form) != null);
				return this;
			}

			public Dialogs Press(string text)
			{
				steps.Enqueue(form => form.GetType().Name == "MessageBoxForm" && Press(form, text));
				return this;
			}

			static bool Press(Control parent, string text)
			{
				foreach (Control child in parent.Controls)
					if (child is IButtonControl && child.Visible && child.Text.Replace("&", "") == text
						? child.BeginInvoke(new Action(((IButtonControl)child).PerformClick)) != null
						: Press(child, text))
						return true;
				return false;
			}

			public void Dispose()
			{
				timer.Dispose();
				Assert.Empty(steps);
			}
		}

		/// <summary>
		/// From the program's start: the file goes into the basket and the main window sends it to the Editor.
		/// </summary>
		static EditorPanel SendToEditor(Dranefen.Visions.MainForm window, string file)
		{
			window.Show();
			IApplicationHost host = window;
			host.AddImageToBasket(file);
			Field<ListView>(window, "basketListView").Items[0].Selected = true;
			window.ActivePanel.OnEditRequest(window.ActivePanel, new BitmapEventArgs(host.CurrentBasketFile));
			return (EditorPanel)window.ActivePanel;
		}

		static string Description(string file)
		{
			using (Bitmap saved = new Bitmap(new MemoryStream(File.ReadAllBytes(file))))
				return System.Text.Encoding.ASCII.GetString(saved.GetPropertyItem(0x010E).Value).TrimEnd('\0');
		}

		/// <summary>
		/// From the program's start: the main window sends a basket image to the Editor (edit request), its
		/// Exif tag is edited and saved, then it is filtered, rotated and resized through the dialogs, undone,
		/// redone and saved. TIFF: the one format libgdiplus writes an edited tag into.
		/// </summary>
		[Fact]
		public void BasketImageSentToTheEditorIsTaggedFilteredRotatedResizedUndoneRedoneAndSaved()
		{
			string file = Path.Combine(Path.GetTempPath(), "editor-flow-test.tif");
			using (MemoryStream tiff = new MemoryStream())
			{
				EditorTests.Gradient(40, 30).Save(tiff, ImageFormat.Tiff);
				using (Bitmap tagged = new Bitmap(tiff))
				{
					new Dranefen.ImageIO.Exif.ExifEditor(tagged).SetProperty(0x010E, "first", Dranefen.ImageIO.Exif.EncodingType.ASCII);
					tagged.Save(file, ImageFormat.Tiff);
				}
			}
			FilteringPluginBase levels = EditorTests.Filter("AutoLevelsFilter");

			using (var window = new Dranefen.Visions.MainForm())
			{
				EditorPanel editor = SendToEditor(window, file);
				Assert.Equal(new Size(40, 30), editor.Image.Size);

				using (new Dialogs().On("ExifEditorDialog", dialog =>
					{
						UserControl tags = Field<UserControl>(dialog, "tagEditor");
						foreach (ListViewItem item in Field<ListView>(tags, "tagsListView").Items)
							item.Selected = item.SubItems[2].Text == 0x010E.ToString();
						Field<TextBox>(tags, "valueTextBox").Text = "second";
						Field<ZalbeTia.Button>(tags, "setButton").PerformClick();
						Field<ZalbeTia.Button>(dialog, "closeButton").PerformClick();
					}).Press("Yes").Press("OK"))
					editor.EditExif();
				Assert.Equal("second", Description(file));
				int opened = editor.Image.GetPixel(3, 3).ToArgb();

				Assert.True(editor.ApplyFilter(levels, levels.PreviewParameters));
				int filtered = editor.Image.GetPixel(3, 3).ToArgb();
				Assert.NotEqual(opened, filtered);
				using (new Dialogs().On("RotationDialog", dialog =>
					{
						Field<ZalbeTia.AngleSelector>(dialog, "angleSelector").Angle = 90;
						Field<ZalbeTia.Button>(dialog, "applyButton").PerformClick();
					}))
					editor.Rotate();
				Assert.Equal(new Size(30, 40), editor.Image.Size);
				using (new Dialogs().On("ImageResizeForm", dialog =>
					{
						Field<ComboBox>(dialog, "comboWidthUnits").SelectedIndex = 1;
						Field<ZalbeTia.CheckBox>(dialog, "cbKeepAspect").Checked = true;
						Field<NumericUpDown>(dialog, "numericOutWidth").Value = 15;
						Field<ZalbeTia.Button>(dialog, "buttonOk").PerformClick();
					}))
					editor.ResizeImage();
				Assert.Equal(new Size(15, 20), editor.Image.Size);

				editor.Undo();
				Assert.Equal(new Size(30, 40), editor.Image.Size);
				editor.Undo();
				editor.Undo();
				Assert.Equal(opened, editor.Image.GetPixel(3, 3).ToArgb());
				Assert.False(editor.IsModified);
				editor.Redo();
				Assert.Equal(filtered, editor.Image.GetPixel(3, 3).ToArgb());
				editor.Redo();
				editor.Redo();

				editor.SaveImage();
				Assert.False(editor.IsModified);
			}
			using (Bitmap saved = new Bitmap(new MemoryStream(File.ReadAllBytes(file))))
				Assert.Equal(new Size(15, 20), saved.Size);
			File.Delete(file);
		}

		/// <summary>
		/// A colour JPEG (24 bpp) the Editor has drawn is turned (libgdiplus aborted the program turning it in place).
		/// </summary>
		[Fact]
		public void DrawnJpegIsTurnedBy90180And270Degrees()
		{
			string file = Path.Combine(Path.GetTempPath(), "editor-rotate-test.jpg");
			using (Bitmap photo = EditorTests.Gradient(40, 30))
				photo.Save(file, ImageFormat.Jpeg);
			using (var window = new Dranefen.Visions.MainForm())
			{
				EditorPanel editor = SendToEditor(window, file);
				foreach (RotateFlipType turn in new[] { RotateFlipType.Rotate90FlipNone, RotateFlipType.Rotate180FlipNone, RotateFlipType.Rotate270FlipNone })
				{
					window.Refresh();
					editor.Rotate(turn);
				}
				Assert.Equal(new Size(40, 30), editor.Image.Size);
			}
			File.Delete(file);
		}

		/// <summary>
		/// An indexed image (8-bit BMP) is opened in a form the filters can lock.
		/// </summary>
		[Fact]
		public void IndexedBmpSentToTheEditorIsFiltered()
		{
			string file = BatchTests.DimIndexedBmp(Path.GetTempPath());
			FilteringPluginBase levels = EditorTests.Filter("AutoLevelsFilter");
			using (var window = new Dranefen.Visions.MainForm())
			{
				EditorPanel editor = SendToEditor(window, file);
				int opened = editor.Image.GetPixel(0, 25).ToArgb();
				Assert.True(editor.ApplyFilter(levels, levels.PreviewParameters));
				Assert.NotEqual(opened, editor.Image.GetPixel(0, 25).ToArgb());
			}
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
