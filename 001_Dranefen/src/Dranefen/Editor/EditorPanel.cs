using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Windows.Forms;

using Dranefen.Editor.Dialogs;
using Dranefen.Editor.Events;
using Dranefen.General;
using Dranefen.General.Threading;
using Dranefen.ImageIO;
using Dranefen.PluginsInterface.Filtering;
using Dranefen.Thumbnails;
using ImageLoading;
using ImageResize;
using ImageUndoHistory;
using RotationDialogs;
using ZalbeTia;

namespace Dranefen.Editor
{
	/// <summary>
	/// The Editor application panel: opens an image (from an edit request or a file), shows it and runs the
	/// editor's dialogs on it (filters, rotation, resizing, selection settings, Exif), with undo/redo and save.
	/// </summary>
	public sealed partial class EditorPanel : BaseApplicationPanel
	{
		public static EditorConfiguration Configuration = new EditorConfiguration();

		private Bitmap image;
		private string fileName;
		private UndoStack undoStack;
		private FilterTypes filterType = FilterTypes.Fix;

		public EditorPanel()
		{
			InitializeComponent();
			undoStack = new UndoStack(Configuration.MaximumHistoryItems);
			pictureBox.ShowImageTracker = Configuration.ShowImageTracker;
			AttachExifEditor();
			UpdateButtons();
		}

		/// <summary>
		/// Shows the Exif button and hooks it to the Exif editor dialog (EditorPanel.Exif.cs).
		/// </summary>
		partial void AttachExifEditor();

		/// <summary>
		/// The edited image (null when none is open).
		/// </summary>
		public Bitmap Image
		{
			get { return image; }
		}

		/// <summary>
		/// The file the image was opened from and is saved to.
		/// </summary>
		public string FileName
		{
			get { return fileName; }
		}

		/// <summary>
		/// Opens the image an edit request names (its bitmap, or else its source path).
		/// </summary>
		public void EditImage(BitmapEventArgs e)
		{
			if (e.Image != null)
				SetImage(e.Image, e.SourcePath);
			else
				OpenImage(e.SourcePath);
		}

		/// <summary>
		/// Loads the file while the loading form is shown.
		/// </summary>
		public void OpenImage(string path)
		{
			using (LoadingForm form = new LoadingForm(new QueuedThreadStart(LoadImage), path))
				form.ShowDialog(this);
		}

		private void LoadImage(QueuedThreadState state)
		{
			string path = (string)state.Parameters[0];
			try
			{
				// read through a copy so the file is not kept open and can be saved over
				ImageEditor editor = new ImageEditor(new MemoryStream(File.ReadAllBytes(path)));
				Bitmap bitmap = editor.Bitmap;
				// an indexed image (one-channel JPEG, 4/8-bit BMP) is opened as 32 bpp, which the filters can lock
				if ((bitmap.PixelFormat & PixelFormat.Indexed) != 0)
					bitmap = Dranefen.General.Imaging.FastImageCopy(bitmap);
				SetImage(bitmap, path);
			}
			catch (Exception ex)
			{
				MsgBox.Show(string.Format(TextHelpers.DecodeBase64Text("VQBuAGEAYgBsAGUAIAB0AG8AIABvAHAAZQBuACAAdABoAGUAIABpAG0AYQBnAGUALgAKAAoARQByAHIAbwByADoAIAB7ADAAfQA="), ex.Message),
					TextHelpers.DecodeBase64Text("RQBkAGkAdABvAHIA"), MessageBoxButtons.OK, MessageBoxIcon.Error, this);
			}
		}

		private void SetImage(Bitmap bitmap, string path)
		{
			undoStack.Clear();
			undoStack = new UndoStack(Configuration.MaximumHistoryItems);
			if (image != null && image != bitmap)
				image.Dispose();
			image = bitmap;
			fileName = path;
			ShowImage(true);
		}

		/// <summary>
		/// Shows the current image and brings the filter previews up to date.
		/// </summary>
		private void ShowImage(bool opened)
		{
			pictureBox.Image = image;
			pictureBox.Fit(AdvancedPictureBox.FitTypes.ShrinkToFit);
			pictureBox.Invalidate();
			if (image != null && opened)
				filterPanel.ApplyFilter(filterType, image);
			else if (image != null)
				filterPanel.ApplyFilterToAll(image);
			UpdateButtons();
		}

		private void UpdateButtons()
		{
			bool loaded = image != null;
			saveButton.Enabled = loaded && fileName != null;
			rotateButton.Enabled = resizeButton.Enabled = exifButton.Enabled = loaded;
			undoButton.Enabled = loaded && undoStack.CanUndo();
			redoButton.Enabled = loaded && undoStack.CanRedo();
		}

		/// <summary>
		/// Runs a filtering plugin on the image through the filter dialog; the state before is kept for undo.
		/// </summary>
		public bool ApplyFilter(FilteringPluginBase plugin, FilterParameters parameters)
		{
			using (ApplyFilterDialog dialog = new ApplyFilterDialog(plugin, parameters, image, null))
			{
				if (dialog.ShowDialog(this) != DialogResult.OK || dialog.Result == null)
					return false;
				undoStack.RecordTransform(image, null, plugin.Name);
				ReplaceImage(dialog.Result);
			}
			return true;
		}

		/// <summary>
		/// Rotates and flips the image as the rotation dialog asks.
		/// </summary>
		public void Rotate()
		{
			using (RotationDialog dialog = new RotationDialog())
			{
				if (dialog.ShowDialog(this) != DialogResult.OK || dialog.RotateFlip() == RotateFlipType.RotateNoneFlipNone)
					return;
				Rotate(dialog.RotateFlip());
			}
		}

		public void Rotate(RotateFlipType rotateFlip)
		{
			undoStack.RecordTransform(image, null, rotateFlip.ToString());
			// a copy is turned: libgdiplus aborts turning a bitmap the picture box has drawn from
			Bitmap turned = (Bitmap)image.Clone();
			turned.RotateFlip(rotateFlip);
			ReplaceImage(turned);
		}

		/// <summary>
		/// Resizes the image to the size chosen in the resize form.
		/// </summary>
		public void ResizeImage()
		{
			using (ImageResizeForm form = new ImageResizeForm(image.Size))
			{
				if (form.ShowDialog(this) != DialogResult.OK || !form.IsModified)
					return;
				ResizeImage(form.ResultSize);
			}
		}

		public void ResizeImage(Size size)
		{
			undoStack.RecordTransform(image, null, size.ToString());
			Bitmap resized = ThumbnailCreator.FromImage(image, new ThumbnailAttributes(size, ThumbnailFitTypes.StretchToFit));
			// the image's metadata goes with it (items the bitmap cannot hold are left out)
			foreach (PropertyItem item in image.PropertyItems)
			{
				try
				{
					resized.SetPropertyItem(item);
				}
				catch (NotSupportedException)
				{
				}
			}
			ReplaceImage(resized);
		}

		private void ReplaceImage(Bitmap bitmap)
		{
			if (image != bitmap)
				image.Dispose();
			image = bitmap;
			ShowImage(false);
		}

		public void Undo()
		{
			undoStack.Undo(ref image);
			ShowImage(false);
		}

		public void Redo()
		{
			undoStack.Redo(ref image);
			ShowImage(false);
		}

		/// <summary>
		/// True when the image holds changes that are not saved.
		/// </summary>
		public bool IsModified
		{
			get { return !undoStack.IsAtSavedVersion(); }
		}

		/// <summary>
		/// Saves the image to its file, in the file's format (raw format, else extension, else JPEG).
		/// </summary>
		public void SaveImage()
		{
			SaveImage(fileName);
		}

		public void SaveImage(string path)
		{
			ImageCodecInfo codec = Dranefen.General.Imaging.GetCodecFromFormat(image.RawFormat);
			if (codec == null)
				codec = Dranefen.General.Imaging.GetCodecFromFilename(path);
			if (codec == null)
				codec = Dranefen.General.Imaging.GetCodecFromFormat(ImageFormat.Jpeg);

			// written to a temporary file first, so a failed save leaves the original
			string tmpName = path + ".tmp";
			new ImageEditor(image).SaveImage(tmpName, codec, false, Dranefen.General.Imaging.GetBestQualityParams(codec));
			if (File.Exists(path))
				File.Delete(path);
			File.Move(tmpName, path);
			fileName = path;
			undoStack.MarkSaved();
			OnFileEventOccured(this, new FileEventArgs(path, FileEventType.Changed));
			// the basket's thumbnail and details of the file are read again
			if (Host != null)
				Host.UpdateBasketFile(path);
			UpdateButtons();
		}

		/// <summary>
		/// Selection settings: selection type, aspect and fixed size (kept in the configuration).
		/// </summary>
		public void EditSelectionSettings()
		{
			using (GridSettingsForm form = new GridSettingsForm())
			{
				form.SetSelectionType(Configuration.SelectionType);
				form.SetAspectSize(new Size(Configuration.SelectionAspectWidth, Configuration.SelectionAspectHeight));
				form.SetFixedSize(new Size(Configuration.SelectionFixedWidth, Configuration.SelectionFixedHeight));
				if (form.ShowDialog(this) != DialogResult.OK)
					return;
				Configuration.SelectionType = form.GetSelectionType();
				Configuration.SelectionAspectWidth = form.GetAspectSize().Width;
				Configuration.SelectionAspectHeight = form.GetAspectSize().Height;
				Configuration.SelectionFixedWidth = form.GetFixedSize().Width;
				Configuration.SelectionFixedHeight = form.GetFixedSize().Height;
			}
		}

		/// <summary>
		/// Parameters for a plugin from its settings editor (shown in a dialog), or its preview parameters
		/// when it has none; false when the dialog is cancelled.
		/// </summary>
		private bool GetFilterParameters(FilteringPluginBase plugin, out FilterParameters parameters)
		{
			FilterSettingsEditor editor = plugin.CreateSettingsDialog();
			parameters = plugin.PreviewParameters;
			if (editor == null)
			{
				// the preview's parameters are made for the galleries' 64x64 previews: resized to the image
				IParameterResizable resizable = parameters as IParameterResizable;
				if (resizable != null)
					parameters = resizable.Resize(Math.Max(image.Width, image.Height) / 64.0);
				return true;
			}
			using (SkinnedForm form = new SkinnedForm())
			{
				ZalbeTia.Button okButton = new ZalbeTia.Button();
				okButton.DialogResult = DialogResult.OK;
				okButton.Text = TextHelpers.DecodeBase64Text("JgBPAEsA");
				okButton.Height = 23;
				okButton.Dock = DockStyle.Bottom;
				// sized from the editor's own size, before docking fits the editor to the form
				form.ClientSize = new Size(editor.Width + 10, editor.Height + 60);
				editor.Dock = DockStyle.Fill;
				form.ContainerPanel.Controls.Add(editor);
				form.ContainerPanel.Controls.Add(okButton);
				form.AcceptButton = okButton;
				form.Text = plugin.Name;
				form.StartPosition = FormStartPosition.CenterParent;
				if (form.ShowDialog(this) != DialogResult.OK)
					return false;
				parameters = editor.Parameters;
				return true;
			}
		}

		private void filterPanel_FilterProgress(object sender, FilteringPluginEventArgs e)
		{
			FilteringPluginBase plugin = e.GetPlugin();
			FilterParameters parameters;
			if (image != null && GetFilterParameters(plugin, out parameters))
				ApplyFilter(plugin, parameters);
		}

		private void filterTypeButton_Click(object sender, EventArgs e)
		{
			filterType = (FilterTypes)((ToolStripItem)sender).Tag;
			if (image != null)
				filterPanel.ApplyFilter(filterType, image);
		}

		private void openButton_Click(object sender, EventArgs e)
		{
			using (OpenFileDialog dialog = new OpenFileDialog())
			{
				dialog.Filter = TextHelpers.DecodeBase64Text("SQBtAGEAZwBlACAAZgBpAGwAZQBzAHwAKgAuAGoAcABnADsAKgAuAGoAcABlAGcAOwAqAC4AcABuAGcAOwAqAC4AYgBtAHAAOwAqAC4AZwBpAGYAOwAqAC4AdABpAGYAOwAqAC4AdABpAGYAZgB8AEEAbABsACAAZgBpAGwAZQBzAHwAKgAuACoA");
				if (dialog.ShowDialog(this) == DialogResult.OK)
					OpenImage(dialog.FileName);
			}
		}

		private void saveButton_Click(object sender, EventArgs e) { SaveImage(); }
		private void undoButton_Click(object sender, EventArgs e) { Undo(); }
		private void redoButton_Click(object sender, EventArgs e) { Redo(); }
		private void rotateButton_Click(object sender, EventArgs e) { Rotate(); }
		private void resizeButton_Click(object sender, EventArgs e) { ResizeImage(); }
		private void selectionButton_Click(object sender, EventArgs e) { EditSelectionSettings(); }

		public override void OnBasketImageDoubleClicked(string imagePath, MouseEventArgs e)
		{
			OpenImage(imagePath);
		}

		public override void OnDispose(bool disposing)
		{
			if (disposing)
			{
				undoStack.Clear();
				if (image != null)
					image.Dispose();
				image = null;
			}
		}
	}
}
