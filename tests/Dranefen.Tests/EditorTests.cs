/*
 * Tests for parts of the editor assembly: the filter dialog, the undo stack, the rotation, resize
 * and Exif tag editors. Most of these types are not public, so they are created with Activator and
 * their members reached by reflection through Call and the Editor assembly handle. Gradient and
 * Filter are internal so EditorPanelTests can build the same images and load the same plugins. The
 * cancel test borrows the Dialogs helper from EditorPanelTests to click a button once the dialog
 * is visible.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using Dranefen.Editor;
using Dranefen.PluginServices.Filtering;
using Dranefen.PluginsInterface.Filtering;
using Xunit;

namespace Dranefen.Tests
{
	/// <summary>
	/// The editor (001): the filter dialog, the undo history, the rotation and resize dialogs.
	/// </summary>
	[Collection("Controls")]
	public class EditorTests
	{
		/// <summary>
		/// Types are looked up in this assembly by their full names, such as
		/// ImageUndoHistory.UndoStack.
		/// </summary>
		static readonly Assembly Editor = typeof(ApplyFilterDialog).Assembly;

		/// <summary>
		/// Every pixel differs: red is 40 + 2x, green 60 + y, blue 100, so 40 × 30 spans red 40 to
		/// 118 and green 60 to 89, leaving room for a levels filter to stretch. Red reaches 255 at
		/// x ≈ 107 and green at y = 195; a wider or taller image would make Color.FromArgb throw.
		/// </summary>
		internal static Bitmap Gradient(int width, int height)
		{
			var bitmap = new Bitmap(width, height, PixelFormat.Format32bppArgb);
			for (int y = 0; y < height; y++)
				for (int x = 0; x < width; x++)
					bitmap.SetPixel(x, y, Color.FromArgb(255, 40 + x * 2, 60 + y, 100));
			return bitmap;
		}

		internal static FilteringPluginBase Filter(string typeName)
		{
			DirectoryInfo dir = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory);
			// Walks up from the test's base directory to the first ancestor that holds
			// bin/Plugins, so the built plugins are found wherever the tests run from.
			while (!Directory.Exists(Path.Combine(dir.FullName, "bin", "Plugins")))
				dir = dir.Parent;
			var filters = new FilteringPluginControllers();
			filters.LoadPluginsFromPath(Path.Combine(dir.FullName, "bin", "Plugins"));
			// Returns the plugin instance of the first loaded controller whose type has this short
			// name.
			foreach (FilteringPluginController controller in filters)
				if (controller.PluginType.Name == typeName)
					return controller.Instance;
			throw new InvalidOperationException(typeName + " not loaded");
		}

		static object Call(object target, string method, params object[] args)
		{
			// Finds the method by name only, among public and non-public instance methods. Invoke
			// copies ref and out results back into the args array, which is how the Undo and Redo
			// calls below hand back a replaced bitmap.
			return target.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).Invoke(target, args);
		}

		[Fact]
		public void FilterDialogRunsThePluginOnACopyAndClosesWithTheResult()
		{
			using (Bitmap source = Gradient(40, 30))
			{
				Color before = source.GetPixel(3, 3);
				FilteringPluginBase plugin = Filter("AutoLevelsFilter");
				using (var dialog = new ApplyFilterDialog(plugin, plugin.PreviewParameters, source, null))
				{
					// No button is pressed, so an OK result means the dialog closed itself once
					// the plugin had run. The checks that follow show the plugin worked on a copy
					// and left the source pixel as it was.
					Assert.Equal(DialogResult.OK, dialog.ShowDialog());
					Assert.NotNull(dialog.Result);
					Assert.NotSame(source, dialog.Result);
					Assert.NotEqual(before.ToArgb(), dialog.Result.GetPixel(3, 3).ToArgb());
				}
				Assert.Equal(before.ToArgb(), source.GetPixel(3, 3).ToArgb());
			}
		}

		[Fact]
		public void CancelStopsTheFilterAndTheDialogClosesWhenItHasStopped()
		{
			// A 2000 × 2000 image keeps the sharpen filter busy long enough for the first 50 ms
			// tick to find the dialog still running.
			using (Bitmap source = new Bitmap(2000, 2000))
			{
				FilteringPluginBase sharpen = Filter("SharpenFilter");
				DialogResult onClick = DialogResult.OK;
				using (var dialog = new ApplyFilterDialog(sharpen, sharpen.PreviewParameters, source, null))
				{
					// The Dialogs step waits for the visible ApplyFilterDialog and posts this
					// click to it; its Dispose asserts that the step ran.
					using (new EditorPanelTests.Dialogs().On("ApplyFilterDialog", form =>
						{
							form.CancelButton.PerformClick();
							onClick = form.DialogResult;
						}))
						Assert.Equal(DialogResult.Cancel, dialog.ShowDialog());
					// the click only stops the filter; the dialog closes when the processor reports it stopped
					Assert.Equal(DialogResult.None, onClick);
					Assert.Null(dialog.Result);
				}
			}
		}

		[Fact]
		public void UndoAndRedoSwapPixelsAndWholeBitmapsAndTrackTheSavedVersion()
		{
			// The constructor argument is the number of steps the stack keeps; 5 is more than this
			// test records.
			object stack = Activator.CreateInstance(Editor.GetType("ImageUndoHistory.UndoStack"), 5);
			Bitmap bitmap = Gradient(20, 10);
			int original = bitmap.GetPixel(2, 2).ToArgb();
			// Marks the starting state as saved, so it counts as the saved version once both steps
			// are undone.
			Call(stack, "MarkSaved");

			// a change in place (same size): the regions are pasted back
			Call(stack, "RecordTransform", bitmap, null, "fill");
			using (Graphics g = Graphics.FromImage(bitmap))
				g.Clear(Color.Black);
			// a change of size: the whole bitmap is swapped
			Call(stack, "RecordTransform", bitmap, null, "rotate");
			bitmap.RotateFlip(RotateFlipType.Rotate90FlipNone);
			Assert.False((bool)Call(stack, "IsAtSavedVersion"));

			// Undo and Redo receive the bitmap through this array and may put a different bitmap
			// into args[0], so later calls pass args[0] rather than the local.
			object[] args = { bitmap };
			Call(stack, "Undo", args);
			// Undoing the rotation gives back the 20 × 10 bitmap; undoing the fill restores the
			// original pixel.
			Assert.Equal(new Size(20, 10), ((Bitmap)args[0]).Size);
			Call(stack, "Undo", args);
			Assert.Equal(original, ((Bitmap)args[0]).GetPixel(2, 2).ToArgb());
			Assert.True((bool)Call(stack, "IsAtSavedVersion"));
			Assert.False((bool)Call(stack, "CanUndo"));

			Call(stack, "Redo", args);
			Assert.Equal(Color.Black.ToArgb(), ((Bitmap)args[0]).GetPixel(2, 2).ToArgb());
			Call(stack, "Redo", args);
			Assert.Equal(new Size(10, 20), ((Bitmap)args[0]).Size);
			Assert.False((bool)Call(stack, "CanRedo"));

			// saved, undone, then changed otherwise: not the saved version
			Call(stack, "MarkSaved");
			// Saved at the redone state, then one step undone and a new step recorded. That
			// discards the redo step, so the saved version can no longer be reached.
			Call(stack, "Undo", args);
			Call(stack, "RecordTransform", args[0], null, "fill");
			Assert.False((bool)Call(stack, "IsAtSavedVersion"));
		}

		[Fact]
		public void FullHistoryDropsTheOldestStep()
		{
			// Room for two steps but three are recorded, so only two undos are possible and the
			// first step is gone.
			object stack = Activator.CreateInstance(Editor.GetType("ImageUndoHistory.UndoStack"), 2);
			Bitmap bitmap = Gradient(4, 4);
			for (int i = 0; i < 3; i++)
				Call(stack, "RecordTransform", bitmap, null, "step" + i);
			object[] args = { bitmap };
			Call(stack, "Undo", args);
			Call(stack, "Undo", args);
			Assert.False((bool)Call(stack, "CanUndo"));
		}

		[Fact]
		public void RotationDialogFoldsAngleAndFlipsIntoOneRotateFlip()
		{
			// The true argument lets Activator use a non-public parameterless constructor.
			using (Form dialog = (Form)Activator.CreateInstance(Editor.GetType("RotationDialogs.RotationDialog"), true))
			{
				Type type = dialog.GetType();
				type.GetField("angle", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(dialog, 90);
				foreach (string box in new[] { "flipHorizontalCheckBox", "flipVerticalCheckBox" })
					((ZalbeTia.CheckBox)type.GetField(box, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(dialog)).Checked = true;
				Call(dialog, "OnApplyClicked", dialog, EventArgs.Empty);
				// Flipping both horizontally and vertically is a half turn, so 90 + 180 folds into
				// a single 270-degree rotation.
				Assert.Equal(RotateFlipType.Rotate270FlipNone, (RotateFlipType)Call(dialog, "RotateFlip"));
			}
		}

		[Fact]
		public void ResizeFormKeepsTheAspectInPixelsAndReportsTheChange()
		{
			using (Form form = (Form)Activator.CreateInstance(Editor.GetType("ImageResize.ImageResizeForm"), new Size(300, 200)))
			{
				Type type = form.GetType();
				// Unit index 1 is pixels and index 0 is percent, as the third case shows.
				Func<string, object> field = name => type.GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(form);
				((ComboBox)field("comboWidthUnits")).SelectedIndex = 1;
				((ZalbeTia.CheckBox)field("cbKeepAspect")).Checked = true;
				((NumericUpDown)field("numericOutWidth")).Value = 150;
				// 150 of 300 pixels is half the width; the kept aspect halves 200 to a height of
				// 100.
				Assert.Equal(new Size(150, 100), (Size)type.GetProperty("ResultSize").GetValue(form));
				Assert.Equal(100m, ((NumericUpDown)field("numericOutHeight")).Value);
				Assert.True((bool)type.GetProperty("IsModified").GetValue(form));
			}
			// a side past the 10000-pixel limit
			using (Form form = (Form)Activator.CreateInstance(Editor.GetType("ImageResize.ImageResizeForm"), new Size(12000, 1000)))
			{
				((ZalbeTia.CheckBox)form.GetType().GetField("cbKeepAspect", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(form)).Checked = true;
				// Checking the aspect box alone leaves the oversized result size at the input
				// size.
				Assert.Equal(new Size(12000, 1000), (Size)form.GetType().GetProperty("ResultSize").GetValue(form));
			}
			// 9000 of 4000 pixels is 225%, within the 250% that the pixel limit allows
			using (Form form = (Form)Activator.CreateInstance(Editor.GetType("ImageResize.ImageResizeForm"), new Size(4000, 3000)))
			{
				Func<string, object> field = name => form.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(form);
				((ComboBox)field("comboWidthUnits")).SelectedIndex = 1;
				((NumericUpDown)field("numericOutWidth")).Value = 9000;
				((ComboBox)field("comboWidthUnits")).SelectedIndex = 0;
				// Switching back to percent shows 9000 / 4000 × 100 = 225.
				Assert.Equal(225m, ((NumericUpDown)field("numericOutWidth")).Value);
			}
		}

		/// <summary>
		/// Static so that KeepExifArgs, a public static method, can be bound with
		/// Delegate.CreateDelegate to an event whose handler type is only known by reflection.
		/// </summary>
		static EventArgs lastExifArgs;

		public static void KeepExifArgs(object sender, EventArgs e)
		{
			lastExifArgs = e;
		}

		static string Description(Bitmap bitmap)
		{
			// The value is stored as ASCII bytes with a terminating NUL, which TrimEnd removes.
			return System.Text.Encoding.ASCII.GetString(bitmap.GetPropertyItem(0x010E).Value).TrimEnd('\0');
		}

		[Fact]
		public void TagEditorSetsATagAndHandsTheHistoryItsFormerValue()
		{
			string file = Path.GetTempFileName();
			Gradient(8, 8).Save(file, ImageFormat.Jpeg);
			// The bitmap reads from a copy of the file's bytes in memory, so the temporary file
			// can be deleted while the bitmap stays in use.
			Bitmap bitmap = new Bitmap(new MemoryStream(File.ReadAllBytes(file)));
			File.Delete(file);
			new Dranefen.ImageIO.Exif.ExifEditor(bitmap).SetProperty(0x010E, "first", Dranefen.ImageIO.Exif.EncodingType.ASCII);
			using (UserControl control = (UserControl)Activator.CreateInstance(Editor.GetType("ExifEditing.ExifTagEditorControl"), true))
			{
				Call(control, "SetImage", bitmap);
				EventInfo tagsSet = control.GetType().GetEvent("TagsSet");
				tagsSet.AddEventHandler(control, Delegate.CreateDelegate(tagsSet.EventHandlerType, typeof(EditorTests).GetMethod("KeepExifArgs")));
				ListView list = (ListView)control.GetType().GetField("tagsListView", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(control);
				control.CreateControl(); // the list selects once it has a handle
				foreach (ListViewItem item in list.Items)
					item.Selected = item.SubItems[2].Text == 0x010E.ToString();
				// Writes "second" into the selected tag and raises TagsSet, whose arguments are
				// caught in lastExifArgs.
				Call(control, "SetSelectedTag", "second");

				Assert.Equal("second", Description(bitmap));
				// ExifEditorDialog records these for undo: the tag and its value before the change
				var former = (PropertyItem[])Call(lastExifArgs, "Properties");
				Assert.Equal("first", System.Text.Encoding.ASCII.GetString(former[0].Value).TrimEnd('\0'));
				Assert.Equal(0x010E, ((Dranefen.ImageIO.Exif.ExifTag[])Call(lastExifArgs, "ExifTags"))[0].ID);
			}
		}
	}
}
