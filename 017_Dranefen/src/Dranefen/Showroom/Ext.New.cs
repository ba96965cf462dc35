/*
 * Shows one image file at a time from a list of paths. It offers zoom, frame stepping for
 * multi-frame images, thumbnails of the neighbouring files and navigation that wraps around the
 * list. LoadImage is the central path: it releases the previous bitmap, opens the file, sets up
 * frames, fits the view and raises ImageLoaded, then refreshes the previous/next previews. Edit,
 * delete, quick-edit and slideshow commands touch no files here; they release the bitmap, raise an
 * event whose Handled flag the host may set, then reload or move on. Two guard flags keep the zoom
 * and frame controls from re-entering each other's change handlers.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Runtime.CompilerServices;
using System.Windows.Forms;

namespace Dranefen.Showroom
{
	public sealed partial class ImageViewer : ZalbeTia.SkinnedForm
	{
		
		/// <summary>
		/// Child controls and menu items of the form; only components is disposed explicitly, in
		/// Dispose.
		/// </summary>
		private System.ComponentModel.IContainer components;
		private ZalbeTia.AdvancedPictureBox pictureBoxImage;
		private System.Windows.Forms.Panel statusPanel;
		private ZalbeTia.HorizontalTrackBar zoomTrackbar;
		private ZalbeTia.IconButton btnAuto;
		private System.Windows.Forms.Label zoomLabel;
		private ZalbeTia.Components.ToolTip toolTip;
		private ZalbeTia.IconButton btnZoom100;
		private ZalbeTia.IconButton btnNextImage;
		private ZalbeTia.IconButton btnPrevImage;
		private ZalbeTia.IconButton btnEdit;
		private ZalbeTia.IconButton btnDelete;
		private ZalbeTia.IconButton btnZoom300;
		private ZalbeTia.IconButton btnZoom200;
		private ZalbeTia.IconButton btnFit;
		private ZalbeTia.IconButton btnActualSize;
		private ZalbeTia.IconButton btnPrint;
		private System.Windows.Forms.ContextMenuStrip previewContextMenu;
		private System.Windows.Forms.ToolStripMenuItem reducedBy50ToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem increasedBy100ToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemFixBrightness;
		private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemFixLevels;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator8;
		private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemRemoveNoise;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
		private ZalbeTia.Separator separator;
		private ZalbeTia.Separator separator3;
		private System.Windows.Forms.Panel panelPrev;
		private ZalbeTia.Separator separator9;
		private System.Windows.Forms.Panel panelNext;
		private System.Windows.Forms.Panel panelPreview;
		private ZalbeTia.PictureBox pbxPrevImage;
		private System.Windows.Forms.Panel panelNextPreview;
		private ZalbeTia.PictureBox pbxNextImage;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator10;
		private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemFlipHoriz;
		private System.Windows.Forms.ToolStripMenuItem imageTrackerToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem viewerPreviewToolStripMenuItem;
		private System.Windows.Forms.Panel panelSlideshow;
		private ZalbeTia.IconButton btnPreviousFrame;
		private ZalbeTia.IconButton btnNextFrame;
		private System.Windows.Forms.NumericUpDown numActiveFrameSelect;
		private System.Windows.Forms.Label lblFramesSelected;
		private ZalbeTia.IconButton btnOpenVisions;
		private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemEqualize;
		private ZalbeTia.IconButton btnScaleToSize;
		private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemFlipRotate270;
		private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemResize1024x768;
		private ZalbeTia.IconButton btnOptions;
		private System.Windows.Forms.ContextMenuStrip contextMenuForTool;
		private System.Windows.Forms.ToolStripMenuItem nextImageToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem previousImageToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem editToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem deleteToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem slideshowToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem printToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem toolRotateClockwiseToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem toolRotateCounterclockwiseToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem toolFlipHorizontallyToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem toolFlipVerticallyToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem imageResizeTo800x600ToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem imageResizeTo1920x1440ToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem rotateClockwiseToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem imageFlipVerticalToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem releaseImageToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem reloadToolStripMenuItem;
		/// <summary>
		/// The decoded bitmap currently shown; owned by this form and disposed in ReleaseResources
		/// before any new file is opened.
		/// </summary>
		private System.Drawing.Bitmap _bmp;
		/// <summary>
		/// Closed and cleared by ReleaseResources along with the bitmap.
		/// </summary>
		private System.IO.FileStream _fileStream;
		/// <summary>
		/// Set while either zoom handler or ResetControls writes to the trackbar or picture box, so
		/// the other handler returns early instead of writing back.
		/// </summary>
		private bool _updatingZoom;
		/// <summary>
		/// Chooses between the Bicubic fit and EvaluateActualSize when LoadImage resets the view;
		/// persisted in OnClosing.
		/// </summary>
		private bool _showActualSize;
		/// <summary>
		/// Last size seen while the window was in Normal state, so a maximized or minimized size is
		/// never saved as the restore size.
		/// </summary>
		private System.Drawing.Size _windowSize;
		/// <summary>
		/// True while the view should refit on every resize; set by EvaluateActualSize and auto-fit
		/// commands, cleared by fixed-zoom commands.
		/// </summary>
		private bool _autoFit;
		/// <summary>
		/// Ordered list of paths navigated by index; entries are matched against FileInfo.FullName
		/// with exact string equality.
		/// </summary>
		private List<string> _imageFIles;
		/// <summary>
		/// The file currently loaded; its FullName locates the current position in _imageFIles.
		/// </summary>
		private FileInfo _fileInfo;
		/// <summary>
		/// Zero-based index of the active frame; the frame spinner shows it plus one.
		/// </summary>
		private int _currentFrame;
		/// <summary>
		/// Number of frames along _dimension; ShowFrame only accepts indexes below this count.
		/// </summary>
		private int _frameCount;
		/// <summary>
		/// First frame dimension reported by the bitmap, used for every SelectActiveFrame call.
		/// </summary>
		private FrameDimension _dimension;
		/// <summary>
		/// Set while a frame change is being applied, so updating numActiveFrameSelect does not
		/// re-enter numActiveFrameSelect_ValueChanged.
		/// </summary>
		private bool _syncingFrameChanges;
		/// <summary>
		/// Fonts and brushes for the placeholder text in the paint handlers, created in SetupPens
		/// and disposed in ImageViewerControl_Disposed.
		/// </summary>
		private Font _7pt;
		private SolidBrush _darkGray;
		private Font _9pt;
		private SolidBrush _dimGray;
		
		/// <summary>
		/// Opens at the first entry of filenames.
		/// </summary>
		public ImageViewer(string[] filenames, bool showVisionsIcon)
			: this(filenames, filenames[0], showVisionsIcon) {
		}
		/// <summary>
		/// Chains to the parameterless constructor first, then copies all paths and loads
		/// firstFilename. With null filenames nothing is loaded, _fileInfo stays null and OnShown
		/// then throws.
		/// </summary>
		public ImageViewer(string[] filenames, string firstFilename, bool showVisionsIcon)
			: this() {
			btnOpenVisions.Visible = showVisionsIcon;

			if (filenames != null) {
				_imageFIles.AddRange(filenames);
				LoadImage(firstFilename);
			}
		}


		/// <summary>
		///    Releases the resources used by the <see cref="T:System.Windows.Forms.Form"/>.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose(bool disposing) {
			// Managed components are disposed only on an explicit Dispose, not from the finalizer
			// path.
			if (disposing && components != null)
				components.Dispose();
			base.Dispose(disposing);
		}
		/// <summary>
		/// Puts the view back to its default state before a fresh load. _updatingZoom is raised so
		/// that setting the trackbar to 10 does not push a zoom into the picture box through
		/// zoomTrackbar_ValueChanged. Clearing Image first keeps the box from painting a bitmap
		/// that is about to be disposed.
		/// </summary>
		private void ResetControls() {
			_updatingZoom = true;

			pictureBoxImage.Image = null;
			pictureBoxImage.ScrollOffset = new Point();
			zoomTrackbar.Value = 10;
			_updatingZoom = false;
		}
		/// <summary>
		/// Fills the two side previews with 128x128 thumbnails of the files just before and after
		/// the current one, wrapping at the ends. With two files both previews show the same other
		/// file. Each side has its own try block, so a failed thumbnail on one side only blanks
		/// that side. previewPictureBox_Paint then draws placeholder text in it.
		/// </summary>
		private void LoadImmediateSiblings() {
			string next = _imageFIles[GetNextImageIndex()];
			string prev = _imageFIles[GetPreviousImageIndex()];
			try {
				pbxPrevImage.Text = Path.GetFileName(prev);
				toolTip.SetToolTipText(pbxPrevImage, prev);
				// The old preview bitmap is disposed before it is replaced.
				Dranefen.General.Memory.DisposeObject(pbxPrevImage.Image);
				int desiredWidth = 128;
				int desiredHeight = 128;
				string path = Dranefen.Thumbnails.ThumbnailsManager.GetThumbnail(prev, new Size(desiredWidth, desiredHeight)).ThumbnailPath;
				// The thumbnail is loaded from its cached path, cloned into the preview and the
				// loaded instance disposed at once.
				Bitmap thumbnail = new Bitmap(path);
				pbxPrevImage.Image = thumbnail.Clone() as Bitmap;
				thumbnail.Dispose();
			}
			catch {
				pbxPrevImage.Image = null;
			}
			try {
				pbxNextImage.Text = Path.GetFileName(next);
				toolTip.SetToolTipText(pbxNextImage, next);
				Dranefen.General.Memory.DisposeObject(pbxNextImage.Image);
				int desiredWidth = 128;
				int desiredHeight = 128;
				string path = Dranefen.Thumbnails.ThumbnailsManager.GetThumbnail(next, new Size(desiredWidth, desiredHeight)).ThumbnailPath;
				Bitmap thumbnail = new Bitmap(path);
				pbxNextImage.Image = thumbnail.Clone() as Bitmap;
				thumbnail.Dispose();
			}
			catch {
				pbxNextImage.Image = null;
			}
		}
		/// <summary>
		/// Exposes the live list, not a copy; replacing it changes what navigation and sibling
		/// previews index into.
		/// </summary>
		public List<string> FilesList {
			get {
				return _imageFIles;
			}
			set {
				_imageFIles = value;
			}
		}
		public Bitmap CurrentImage {
			get {
				return _bmp;
			}
		}

		/// <summary>
		/// Size remembered by OnSizeChanged in Normal state, saved to the configuration on close.
		/// </summary>
		public System.Drawing.Size WindowSize {
			get {
				return _windowSize;
			}
		}

		/// <summary>
		/// Passes straight through to the picture box, so the value holds no state of its own on
		/// this form.
		/// </summary>
		public bool ShowImageTracker {
			get {
				return pictureBoxImage.ShowImageTracker;
			}
			set {
				pictureBoxImage.ShowImageTracker = value;
			}
		}
		public bool ShowActualSize {
			get {
				return _showActualSize;
			}
			set {
				_showActualSize = value;
			}
		}
		/// <summary>
		/// Loads with a full reset of zoom, scroll and fit.
		/// </summary>
		public void LoadImage(string path) {
			LoadImage(path, true);
		}

		/// <summary>
		/// Opens path as the current image. resetControls false keeps the current zoom and scroll,
		/// which the edit and delete paths use to reload the same file in place. Any failure while
		/// opening or decoding leaves the view empty with resources released. ImageLoaded is not
		/// raised in that case. Either way the sibling previews and navigation controls are
		/// refreshed.
		/// </summary>
		public void LoadImage(string path, bool resetControls) {
			if (resetControls) ResetControls();
			// The previous bitmap is released before the new one is opened. A GDI+ bitmap built
			// from a path keeps that file open.
			ReleaseResources();

			_fileInfo = new FileInfo(path);
			try {
				// The window title is built from a decoded format string with the file name as its
				// argument.
				Text = String.Format(TextHelpers.DecodeBase64Text("SQBtAGEAZwBlACAAVgBpAGUAdwBlAHIAIAAtACAAewAwAH0A"), _fileInfo.Name);
				Dranefen.General.Memory.DisposeObject(_bmp);
				_bmp = new Bitmap(_fileInfo.FullName);
				// Frame setup must come before ShowFrame, which uses _frameCount and _dimension;
				// frame 0 is selected before the bitmap is handed to the picture box.
				SetupAnimation();
				ShowFrame();
				pictureBoxImage.Image = _bmp;
				// The fit is applied only on a full reset; in-place reloads keep the user's zoom.
				if (resetControls) {
					if (this._showActualSize) pictureBoxImage.Fit(ZalbeTia.AdvancedPictureBox.FitTypes.Bicubic);
					else EvaluateActualSize();
				}
				OnImageLoaded(new FileEventArgs(_fileInfo));
			}
			catch {
				pictureBoxImage.Image = null;
				ReleaseResources();
			}

			// Previews appear only with more than one file and the preview option checked. The
			// same test enables navigation and the preview option, so they stay disabled for a
			// one-file list.
			if (_imageFIles.Count > 1 && viewerPreviewToolStripMenuItem.Checked) {
				LoadImmediateSiblings();
				ShowPreviewImages();
			}
			else HidePreviewImages();
			viewerPreviewToolStripMenuItem.Enabled = btnPrevImage.Enabled = btnNextImage.Enabled = _imageFIles.Count > 1;

		}

		#region Editing support functions

		/// <summary>
		/// Resets to frame 0 and counts frames along the bitmap's first frame dimension. An
		/// ordinary still image gives a count of 1, which keeps the frame panel hidden. The spinner
		/// is 1-based, so a 5-frame image gets Maximum 5.
		/// </summary>
		private void SetupAnimation() {
			_frameCount = 0;
			_currentFrame = 0;
			if (_bmp != null && _bmp.FrameDimensionsList != null) {
				_dimension = new FrameDimension(_bmp.FrameDimensionsList[0]);
				_frameCount = (_dimension == null) ? 0 : _bmp.GetFrameCount(_dimension);
			}
			else {
				_dimension = null;
			}

			panelSlideshow.Visible = _frameCount > 1;
			if (_frameCount > 1) {
				numActiveFrameSelect.Maximum = _frameCount;
			}
		}
		/// <summary>
		/// Selects _currentFrame in the bitmap and refreshes the tracker, resampled image and fit.
		/// Out-of-range indexes are ignored, which includes every index when _frameCount is 0. The
		/// spinner is updated only when the change did not come from the spinner; for example frame
		/// index 4 shows as 5.
		/// </summary>
		private void ShowFrame() {
			if (_currentFrame >= 0 && _currentFrame < _frameCount) {
				_bmp.SelectActiveFrame(_dimension, _currentFrame);

				pictureBoxImage.UpdateImageTracker();
				pictureBoxImage.SetResampledImage();
				EvaluateActualSize();

				if (!_syncingFrameChanges) {
					_syncingFrameChanges = true;
					numActiveFrameSelect.Value = _currentFrame + 1;
					_syncingFrameChanges = false;
				}
			}
		}
		
		/// <summary>
		/// Clears the picture box before disposing, so it never paints a disposed bitmap. This also
		/// closes the file, so handlers and edits can change it. Calling it twice is harmless
		/// because both fields are null-checked and cleared.
		/// </summary>
		private void ReleaseResources() {
			pictureBoxImage.Image = null;

			if (_fileStream != null) {
				_fileStream.Close();
			}
			_fileStream = null;

			if (_bmp != null) {
				_bmp.Dispose();
			}
			_bmp = null;
		}
		/// <summary>
		/// Fits the image to the window but never enlarges it. A 400-pixel-wide image in an
		/// 800-pixel view would auto-fit to zoom 2.0 and is clamped back to 1.0, while a larger
		/// image keeps its reduced zoom. Setting _autoFit makes later resizes repeat this.
		/// </summary>
		private void EvaluateActualSize() {
			if (pictureBoxImage != null) {
				pictureBoxImage.Fit(ZalbeTia.AdvancedPictureBox.FitTypes.Autofit);
				if (pictureBoxImage.Zoom > 1.0f) {
					pictureBoxImage.Zoom = 1.0f;  // Clamp the zoom at actual size
				}
			}
			_autoFit = true;
		}


		#endregion

		#region Misc. Overrides

		/// <summary>
		/// Refuses to show the form when no file was ever loaded.
		/// </summary>
		protected override void OnShown(EventArgs e) {
			if (_fileInfo == null) throw new Exception("");

			base.OnShown(e);
		}
		/// <summary>
		/// Saves window state, remembered normal size and view options to the shared configuration,
		/// then releases the bitmap before closing.
		/// </summary>
		protected override void OnClosing(CancelEventArgs e) {
			ShowroomPanel.Configuration.ViewWindowState = WindowState;
			ShowroomPanel.Configuration.ViewWindowWidth = WindowSize.Width;
			ShowroomPanel.Configuration.ViewWindowHeight = WindowSize.Height;
			ShowroomPanel.Configuration.ViewShowImageTracker = this.ShowImageTracker;
			ShowroomPanel.Configuration.ViewShowActualSize = this.ShowActualSize;
			ShowroomPanel.Configuration.ViewDisplayNextPrevious = this.viewerPreviewToolStripMenuItem.Checked;

			ReleaseResources();

			base.OnClosing(e);
		}

		/// <summary>
		/// Refits on resize only in auto-fit mode; fixed zoom levels are left as they are.
		/// </summary>
		protected override void OnResize(EventArgs e) {
			if (_autoFit) {
				EvaluateActualSize();
			}
			base.OnResize(e);
		}

		#endregion

		public void ShowPreviewImages() {
			panelPreview.Visible = panelNextPreview.Visible = true;
		}
		public void HidePreviewImages() {
			panelPreview.Visible = panelNextPreview.Visible = false;
		}		
		/// <summary>
		/// Moves forward one file, wrapping from the last to the first, with a full control reset.
		/// </summary>
		public void LoadNextImage() {
			string nextImage = _imageFIles[GetNextImageIndex()];
			LoadImage(nextImage);
		}
		/// <summary>
		/// Moves back one file, wrapping from the first to the last, with a full control reset.
		/// </summary>
		public void LoadPreviousImage() {
			string prevImage = _imageFIles[GetPreviousImageIndex()];
			LoadImage(prevImage);
		}

		/// <summary>
		/// Finds the current file by exact FullName and returns the next index, wrapping to 0 after
		/// the last. Example: with 3 files the index after 2 is 0. A current file not found in the
		/// list gives -1, which also steps to 0.
		/// </summary>
		public int GetNextImageIndex() {
			if (_fileInfo == null) return 0;

			int z = _imageFIles.IndexOf(_fileInfo.FullName);
			int numFiles = _imageFIles.Count;
			if (z == numFiles - 1) z = 0; else z++;
			return z;
		}
		/// <summary>
		/// Returns the index before the current file, wrapping from 0 to the last index; with 3
		/// files the index before 0 is 2.
		/// </summary>
		public int GetPreviousImageIndex() {
			if (_fileInfo == null) return 0;

			int i = _imageFIles.IndexOf(_fileInfo.FullName);
			int numFiles = _imageFIles.Count;
			i = ((i == 0) ? numFiles - 1 : i - 1);
			return i;
		}

		/// <summary>
		/// Asks for confirmation with No as the default button. The bitmap is then released and
		/// ImageDeleteRequest raised for the host to remove the file. Handled starts true, so with
		/// no subscriber the file is still dropped from the list. When handled, the viewer shows
		/// the file after it, or closes once the list is empty. When not handled it reloads the
		/// same file in place.
		/// </summary>
		private void DeleteImage() {
			string message = String.Format(TextHelpers.DecodeBase64Text("QQByAGUAIAB5AG8AdQAgAHMAdQByAGUAIAB5AG8AdQAgAHcAYQBuAHQAIAB0AG8AIABkAGUAbABlAHQAZQAgAHsAMAB9AD8A"), this._fileInfo.Name);
			if (ZalbeTia.MsgBox.Show(message, "", MessageBoxButtons.YesNo, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button2, this) != ZalbeTia.DialogResultType.Yes) {
				return;
			}

			ReleaseResources();
			FileEventArgs fileEventArgs = new FileEventArgs(this._fileInfo);
			OnImageDeleteRequest(fileEventArgs);

			if (fileEventArgs.Handled) {
				// Remove this file from the image files and show a new image
				string nextImage = _imageFIles[this.GetNextImageIndex()];
				_imageFIles.Remove(_fileInfo.FullName);
				ResetControls();

				if (_imageFIles.Count == 0) {
					// All images are deleted, so just close
					this.Close();
				}
				else {
					LoadImage(nextImage);
				}
			}
			else {
				LoadImage(_fileInfo.FullName, false);
			}
		}
		/// <summary>
		/// Releases the bitmap so an external editor can open the file, then raises
		/// ImageEditRequest. A handled request (the default when nobody subscribes) closes the
		/// viewer; otherwise the same file is reloaded in place without resetting zoom.
		/// </summary>
		private void EditSelectedImage() {
			this.Cursor = Cursors.WaitCursor;
			FileEventArgs args = new FileEventArgs(this._fileInfo);
			ReleaseResources();
			OnImageEditRequest(args);
			if (args.Handled) {
				this.Close();

				this.Cursor = Cursors.Default;
				return;
			}
			LoadImage(_fileInfo.FullName, false);
		}
		/// <summary>
		/// Builds a confirmation message from decoded text fragments chosen per action, with an
		/// empty second fragment for most actions. Unlisted actions fall to the default fragment.
		/// On Yes the file is released, the host performs the edit through ImageQuickEditRequest
		/// and the result is reloaded in place. Any exception from the handler or the reload is
		/// shown in an error box instead of propagating.
		/// </summary>
		private void PerformEditAction(QuickEditActions action) {
			string first = string.Empty;
			string second = string.Empty;
			switch (action) {
				case QuickEditActions.RotateClockwise: first = TextHelpers.DecodeBase64Text("UgBvAHQAYQB0AGUAIABjAGwAbwBjAGsAdwBpAHMAZQA="); break;
				case QuickEditActions.RotateCounterclockwise: first = TextHelpers.DecodeBase64Text("UgBvAHQAYQB0AGUAIABjAG8AdQBuAHQAZQByAGMAbABvAGMAawB3AGkAcwBlAA=="); break;
				case QuickEditActions.FlipHorizontally: first = TextHelpers.DecodeBase64Text("RgBsAGkAcAAgAGgAbwByAGkAegBvAG4AdABhAGwAbAB5AA=="); break;
				case QuickEditActions.FlipVertically: first = TextHelpers.DecodeBase64Text("RgBsAGkAcAAgAHYAZQByAHQAaQBjAGEAbABsAHkA"); break;
				case QuickEditActions.ResizeTo800x600: first = TextHelpers.DecodeBase64Text("UgBlAHMAaQB6AGUA"); second = TextHelpers.DecodeBase64Text("dABvACAAOAAwADAAeAA2ADAAMAA="); break;
				case QuickEditActions.ResizeTo1024x768: first = TextHelpers.DecodeBase64Text("UgBlAHMAaQB6AGUA"); second = TextHelpers.DecodeBase64Text("dABvACAAMQAwADIANAB4ADcANgA4AA=="); break;
				case QuickEditActions.ResizeTo1920x1440: first = TextHelpers.DecodeBase64Text("RgBpAHQAIABzAGkAegBlACAAbwBmAA=="); second = TextHelpers.DecodeBase64Text("dABvACAAMQA5ADIAMAB4ADEANAA0ADAA"); break;
				case QuickEditActions.ReduceBy50: first = TextHelpers.DecodeBase64Text("UgBlAGQAdQBjAGUAIABzAGkAegBlACAAbwBmAA=="); second = TextHelpers.DecodeBase64Text("YgB5ACAANQAwACUA"); break;
				case QuickEditActions.IncreaseBy100: first = TextHelpers.DecodeBase64Text("SQBuAGMAcgBlAGEAcwBlACAAcwBpAHoAZQAgAG8AZgA="); second = TextHelpers.DecodeBase64Text("YgB5ACAAMQAwADAAJQA="); break;
				case QuickEditActions.FixBrightness: first = TextHelpers.DecodeBase64Text("RgBpAHgAIABiAHIAaQBnAGgAdABuAGUAcwBzACAAbwBmAA=="); break;
				case QuickEditActions.FixLevels: first = TextHelpers.DecodeBase64Text("RgBpAHgAIABsAGUAdgBlAGwAcwAgAG8AZgA="); break;
				case QuickEditActions.RemoveNoise: first = TextHelpers.DecodeBase64Text("UgBlAG0AbwB2AGUAIABuAG8AaQBzAGUAIABmAHIAbwBtAA=="); break;
				default:
					first = TextHelpers.DecodeBase64Text("VQBuAGsAbgBvAHcAbgA="); break;
			}
			
			// The decoded format takes the action text, the file name and the second fragment as
			// arguments 0, 1 and 2.
			string message = String.Format(TextHelpers.DecodeBase64Text("ewAwAH0AIAAiAHsAMQB9ACIAIAB7ADIAfQA/AA=="), first, this._fileInfo.Name, second);
			if (ZalbeTia.MsgBox.Show(message, Dranefen.General.Text.ProperCase(first), MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2, this) == ZalbeTia.DialogResultType.Yes) {
				try {
					ReleaseResources();	// Releases the source image in case the editing action modifies the source image
					pictureBoxImage.Image = null;
					OnImageQuickEditRequest(new QuickEditEventArgs(_fileInfo, action));

					LoadImage(_fileInfo.FullName, false);
				}
				catch (Exception ex) {
					// The error text is formatted with the file name, the exception message and
					// the lower-cased action text, in that argument order.
					ZalbeTia.MsgBox.Show(String.Format(TextHelpers.DecodeBase64Text("VQBuAGEAYgBsAGUAIAB0AG8AIAB7ADIAfQAgACIAewAwAH0AIgAuAA0ACgANAAoAKAB7ADEAfQApAA=="), _fileInfo.Name, ex.Message, first.ToLower()), TextHelpers.DecodeBase64Text("RQByAHIAbwByAA=="), MessageBoxIcon.Error, this);
				}
			}
		}
		/// <summary>
		/// Only raises StartSlideshowRequest for the current file; the viewer itself does nothing
		/// more.
		/// </summary>
		private void StartSlideshow() {
			FileEventArgs fileEventArgs = new FileEventArgs(this._fileInfo);
			OnStartSlideshowRequest(fileEventArgs);
		}

		#region Event Handlers
		private void nextImageToolStripMenuItem_Click(object sender, EventArgs e) {
			LoadNextImage();
		}

		private void previousImageToolStripMenuItem_Click(object sender, EventArgs e) {
			LoadPreviousImage();
		}
		private void editToolStripMenuItem_Click(object sender, EventArgs e) {
			EditSelectedImage();
		}
		private void deleteToolStripMenuItem_Click(object sender, EventArgs e) {
			DeleteImage();
		}
		private void slideshowToolStripMenuItem_Click(object sender, EventArgs e) {
			StartSlideshow();
		}

		private void rotateClockwiseToolStripMenuItem_Click(object sender, EventArgs e) {
			PerformEditAction(QuickEditActions.RotateClockwise);
		}

		private void rotateCounterclockwiseToolStripMenuItem_Click(object sender, EventArgs e) {
			PerformEditAction(QuickEditActions.RotateCounterclockwise);
		}

		private void imageFlipHorizontalToolStripMenuItem_Click(object sender, EventArgs e) {
			PerformEditAction(QuickEditActions.FlipHorizontally);
		}

		private void imageFlipVerticalToolStripMenuItem_Click(object sender, EventArgs e) {
			PerformEditAction(QuickEditActions.FlipVertically);
		}

		/// <summary>
		/// Auto-fit here does not clamp at actual size, unlike EvaluateActualSize.
		/// </summary>
		private void btnAuto_Click(object sender, EventArgs e) {
			pictureBoxImage.Fit(ZalbeTia.AdvancedPictureBox.FitTypes.Autofit);
			_autoFit = true;
		}
		private void btnActualSize_Click(object sender, EventArgs e) {
			pictureBoxImage.Fit(ZalbeTia.AdvancedPictureBox.FitTypes.Bicubic);
			_autoFit = false;
		}

		/// <summary>
		/// Maps trackbar units to zoom at one tenth each: value 10 gives zoom 1.0 and a label value
		/// of 100, value 25 gives zoom 2.5. The guard flag stops pictureBoxImage_ZoomChanged from
		/// writing the trackbar back while this runs.
		/// </summary>
		private void zoomTrackbar_ValueChanged(object sender, EventArgs e) {
			if (_updatingZoom) return;

			_updatingZoom = true;

			pictureBoxImage.Zoom = zoomTrackbar.Value / 10.0f;
			zoomLabel.Text = String.Format(TextHelpers.DecodeBase64Text("ewAwAH0AJQA="), zoomTrackbar.Value * 10);
			
			_updatingZoom = false;
		}
		/// <summary>
		/// The reverse mapping truncates: zoom 1.57 becomes trackbar 15 and label value 150. It is
		/// skipped while the trackbar handler or ResetControls is applying a zoom.
		/// </summary>
		private void pictureBoxImage_ZoomChanged(object sender, EventArgs e) {
			if (_updatingZoom) return;

			_updatingZoom = true;

			zoomTrackbar.Value = (int)(pictureBoxImage.Zoom * 10.0f);
			zoomLabel.Text = String.Format(TextHelpers.DecodeBase64Text("ewAwAH0AJQA="), zoomTrackbar.Value * 10);

			_updatingZoom = false;
		}

		#endregion

		/// <summary>
		/// Page Up, Left and Up go back; Page Down, Right and Down go forward; other keys are
		/// ignored.
		/// </summary>
		private void ImageViewerControl_KeyDown(object sender, KeyEventArgs e) {
			switch (e.KeyCode) {
				case System.Windows.Forms.Keys.PageUp:
				case System.Windows.Forms.Keys.Left:
				case System.Windows.Forms.Keys.Up:
					LoadPreviousImage();
					break;
				case System.Windows.Forms.Keys.PageDown:
				case System.Windows.Forms.Keys.Right:
				case System.Windows.Forms.Keys.Down:
					LoadNextImage();
					break;
			}
		}

		/// <summary>
		/// Releases the bitmap and the fonts and brushes created by SetupPens.
		/// </summary>
		private void ImageViewerControl_Disposed(object sender, EventArgs e) {
			pictureBoxImage.Image = null;
			ReleaseResources();

			Dranefen.General.Memory.DisposeObject(_7pt);
			Dranefen.General.Memory.DisposeObject(_darkGray);
			Dranefen.General.Memory.DisposeObject(_9pt);			
			Dranefen.General.Memory.DisposeObject(_dimGray);
		}

		#region Image Preview

		/// <summary>
		/// Creates the placeholder fonts and brushes used by both paint handlers; they must exist
		/// before those handlers paint.
		/// </summary>
		private void SetupPens() {
			_7pt = new Font(this.Font.FontFamily, 7.0f);
			_darkGray = new SolidBrush(Color.DimGray);
			_9pt = new Font(this.Font.FontFamily, 9.0f);
			_dimGray = new SolidBrush(Color.DimGray);
		}

		#endregion

		/// <summary>
		/// Sends the current bitmap and file name to the shared print dialog.
		/// </summary>
		private void PrintCurrentImage() {
			Dranefen.General.MainApplication.ShowPrintDialog(CurrentImage, _fileInfo.Name, this);
		}
		/// <summary>
		/// True for any drag carrying a file list, whatever the file types.
		/// </summary>
		private bool IsInsideFileControl(DragEventArgs e) {
			return e.Data.GetDataPresent(DataFormats.FileDrop);
		}

		private void OnNextImageButtonClick(object sender, EventArgs e) {
			LoadNextImage();
		}

		private void OnPrevImageBtnButtonClick(object sender, EventArgs e) {
			LoadPreviousImage();
		}

		private void OnEditButtonClick(object sender, EventArgs e) {
			EditSelectedImage();
		}

		/// <summary>
		/// Reloads the current file with a full reset of zoom and fit.
		/// </summary>
		private void reloadToolStripMenuItem_Click(object sender, EventArgs e) {
			this.LoadImage(this._fileInfo.FullName);
		}

		/// <summary>
		/// Reloads the current path with a full reset.
		/// </summary>
		private void renameFileToolStripMenuItem_Click(object sender, EventArgs e) {
			string path = this._fileInfo.FullName;
			this.LoadImage(path);
		}		

		/// <summary>
		/// Drops the bitmap and its open file while keeping _fileInfo, so navigation and reload
		/// still work.
		/// </summary>
		private void releaseImageToolStripMenuItem_Click(object sender, EventArgs e) {
			ReleaseResources();
		}

		private void OnDeleteButtonClick(object sender, EventArgs e) {
			DeleteImage();
		}

		private void OnSlideshowButtonClick(object sender, EventArgs e) {
			StartSlideshow();
		}

		private void imageResizeTo800x600ToolStripMenuItem_Click(object sender, EventArgs e) {
			PerformEditAction(QuickEditActions.ResizeTo800x600);
		}

		private void imageResizeTo1024x768ToolStripMenuItem_Click(object sender, EventArgs e) {
			PerformEditAction(QuickEditActions.ResizeTo1024x768);
		}

		private void imageResizeTo1920x1440ToolStripMenuItem_Click(object sender, EventArgs e) {
			PerformEditAction(QuickEditActions.ResizeTo1920x1440);
		}

		private void reducedBy50ToolStripMenuItem_Click(object sender, EventArgs e) {
			PerformEditAction(QuickEditActions.ReduceBy50);
		}

		private void increasedBy100ToolStripMenuItem_Click(object sender, EventArgs e) {
			PerformEditAction(QuickEditActions.IncreaseBy100);
		}

		private void toolStripMenuItemFixBrightness_Click(object sender, EventArgs e) {
			PerformEditAction(QuickEditActions.FixBrightness);
		}

		private void toolStripMenuItemFixLevels_Click(object sender, EventArgs e) {
			PerformEditAction(QuickEditActions.FixLevels);
		}

		private void toolStripMenuItemRemoveNoise_Click(object sender, EventArgs e) {
			PerformEditAction(QuickEditActions.RemoveNoise);
		}

		private void toolRotateClockwise_Click(object sender, EventArgs e) {
			PerformEditAction(QuickEditActions.RotateClockwise);
		}

		private void toolRotateCounterclockwise_Click(object sender, EventArgs e) {
			PerformEditAction(QuickEditActions.RotateCounterclockwise);
		}

		private void toolFlipHorizontally_Click(object sender, EventArgs e) {
			PerformEditAction(QuickEditActions.FlipHorizontally);
		}

		private void toolFlipVertically_Click(object sender, EventArgs e) {
			PerformEditAction(QuickEditActions.FlipVertically);
		}
		/// <summary>
		/// Mirrors the menu item's checked state into the picture box.
		/// </summary>
		private void imageTrackerToolStripMenuItem_Click(object sender, EventArgs e) {
			pictureBoxImage.ShowImageTracker = imageTrackerToolStripMenuItem.Checked;
		}

		/// <summary>
		/// LoadImage enables this item only for lists with more than one file, so the sibling
		/// lookup always has neighbours.
		/// </summary>
		private void viewerPreviewToolStripMenuItem_Click(object sender, EventArgs e) {
			if (viewerPreviewToolStripMenuItem.Checked) {
				LoadImmediateSiblings();
				ShowPreviewImages();
			}
			else HidePreviewImages();
		}

		private void printToolStripMenuItem_Click(object sender, EventArgs e) {
			PrintCurrentImage();
		}
		/// <summary>
		/// Appends dropped paths that are not already listed, keeping their drop order, then shows
		/// the first dropped file even if it was already in the list. An empty drop changes
		/// nothing.
		/// </summary>
		private void ImageViewer_DragDrop(object sender, DragEventArgs e) {
			if (IsInsideFileControl(e)) {
				string[] files = (string[])e.Data.GetData(DataFormats.FileDrop);
				if (files.Length == 0) return;

				for (int i = 0; i < files.Length; i++) {
					if (!_imageFIles.Contains(files[i])) {
						_imageFIles.Add(files[i]);
					}
				}
				LoadImage(files[0]);
			}
		}
		/// <summary>
		/// Shows the copy cursor for file drops and refuses all other data.
		/// </summary>
		private void ImageViewer_DragEnter(object sender, DragEventArgs e) {
			e.Effect = IsInsideFileControl(e) ? DragDropEffects.Copy : DragDropEffects.None;
		}
		private void btnOptions_Click(object sender, EventArgs e) {
			ZalbeTia.General.OpenControlContextMenu(this.btnOptions, this.contextMenuForTool, 0, -1, 0, -1);
		}
		/// <summary>
		/// Draws centered placeholder text when no bitmap is loaded, including after a failed load
		/// or a release.
		/// </summary>
		private void pictureBoxImage_Paint(object sender, PaintEventArgs e) {
			if (pictureBoxImage.Image == null) {
				StringFormat centered = new StringFormat();
				centered.Alignment = StringAlignment.Center;
				centered.LineAlignment = StringAlignment.Center;

				Graphics g = e.Graphics;
				string message = TextHelpers.DecodeBase64Text("TgBvACAAcAByAGUAdgBpAGUAdwAgAGEAdgBhAGkAbABhAGIAbABlAC4A");

				g.DrawString(message, _9pt, _dimGray, pictureBoxImage.ClientRectangle, centered);
			}
		}
		/// <summary>
		/// Steps forward and wraps: with 3 frames, index 2 goes to 0.
		/// </summary>
		private void btnNextFrame_Click(object sender, EventArgs e) {
			_currentFrame = (_currentFrame + 1) % _frameCount;
			ShowFrame();
		}
		/// <summary>
		/// Steps back and wraps: with 3 frames, index 0 goes to 2.
		/// </summary>
		private void btnPreviousFrame_Click(object sender, EventArgs e) {
			_currentFrame = _currentFrame - 1;
			if (_currentFrame < 0) _currentFrame = _frameCount - 1;
			ShowFrame();
		}
		/// <summary>
		/// Converts the 1-based spinner value to a frame index; value 3 selects index 2. The flag
		/// keeps ShowFrame from writing the spinner back while this runs.
		/// </summary>
		private void numActiveFrameSelect_ValueChanged(object sender, EventArgs e) {
			if (_syncingFrameChanges) {
				return;
			}

			_syncingFrameChanges = true;

			_currentFrame = (int)numActiveFrameSelect.Value - 1;
			ShowFrame();

			_syncingFrameChanges = false;
		}
		private void btnOpenVisions_Click(object sender, EventArgs e) {
			string message = TextHelpers.DecodeBase64Text("QwBsAG8AcwBlACAAaQBtAGEAZwBlACAAdgBpAGUAdwBlAHIAIABhAG4AZAAgAHMAdABhAHIAdAAgAFYAaQBzAGkAbwBuAHMAPwA=");
			// On Yes the viewer closes first, then a process is started from a path under the
			// application location.
			if (ZalbeTia.MsgBox.Show(message, "Open Video editor", MessageBoxButtons.YesNo, MessageBoxIcon.Question, this) == ZalbeTia.DialogResultType.Yes) {
				this.Close();
				string appDir = Dranefen.General.MainApplication.ApplicationLocation;
				string newest = TextHelpers.DecodeBase64Text("");
				string photoProgram = Path.Combine(appDir, newest);

				System.Diagnostics.Process.Start(photoProgram);
			}
		}		
		private void btnPrint_Click(object sender, EventArgs e) {
			PrintCurrentImage();
		}
		#region Preview pictures
		/// <summary>
		/// Placeholder for a side preview whose thumbnail could not be loaded; sender is expected
		/// to be one of the two preview boxes.
		/// </summary>
		private void previewPictureBox_Paint(object sender, PaintEventArgs e) {
			ZalbeTia.PictureBox pic = sender as ZalbeTia.PictureBox;
			if (pic.Image != null) return;

			StringFormat centered = new StringFormat();
			centered.Alignment = StringAlignment.Center;
			centered.LineAlignment = StringAlignment.Center;

			Graphics g = e.Graphics;
			string message = TextHelpers.DecodeBase64Text("TgBvACAAcAByAGUAdgBpAGUAdwA=");
			g.DrawString(message, _7pt, _darkGray, pic.ClientRectangle, centered);
		}
		#endregion
		
		#region Events
		/// <summary>
		/// Each event keeps a private delegate field, with add and remove marked Synchronized.
		/// Those accessors lock on this form instance, so concurrent subscriptions do not lose one
		/// another.
		/// </summary>
		private event FileInfoEventHandler ImageLoadedEvent;
		public event FileInfoEventHandler ImageLoaded {
			[MethodImpl(MethodImplOptions.Synchronized)]
			add { this.ImageLoadedEvent = (FileInfoEventHandler)Delegate.Combine(this.ImageLoadedEvent, value); }
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove { this.ImageLoadedEvent = (FileInfoEventHandler)Delegate.Remove(this.ImageLoadedEvent, value); }
		}

		private event FileInfoEventHandler ImageEditRequestEvent;
		public event FileInfoEventHandler ImageEditRequest {
			[MethodImpl(MethodImplOptions.Synchronized)]
			add { this.ImageEditRequestEvent = (FileInfoEventHandler)Delegate.Combine(this.ImageEditRequestEvent, value); }
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove { this.ImageEditRequestEvent = (FileInfoEventHandler)Delegate.Remove(this.ImageEditRequestEvent, value); }
		}
		
		private event FileInfoEventHandler ImageDeleteRequestEvent;
		public event FileInfoEventHandler ImageDeleteRequest {
			[MethodImpl(MethodImplOptions.Synchronized)]
			add { this.ImageDeleteRequestEvent = (FileInfoEventHandler)Delegate.Combine(this.ImageDeleteRequestEvent, value); }
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove { this.ImageDeleteRequestEvent = (FileInfoEventHandler)Delegate.Remove(this.ImageDeleteRequestEvent, value); }
		}

		private event FileInfoEventHandler StartSlideshowRequestEvent;
		public event FileInfoEventHandler StartSlideshowRequest {
			[MethodImpl(MethodImplOptions.Synchronized)]
			add { this.StartSlideshowRequestEvent = (FileInfoEventHandler)Delegate.Combine(this.StartSlideshowRequestEvent, value); }
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove { this.StartSlideshowRequestEvent = (FileInfoEventHandler)Delegate.Remove(this.StartSlideshowRequestEvent, value); }
		}

		private event QuickEditEventHandler ImageQuickEditRequestEvent;
		public event QuickEditEventHandler ImageQuickEditRequest {
			[MethodImpl(MethodImplOptions.Synchronized)]
			add { this.ImageQuickEditRequestEvent = (QuickEditEventHandler)Delegate.Combine(this.ImageQuickEditRequestEvent, value); }
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove { this.ImageQuickEditRequestEvent = (QuickEditEventHandler)Delegate.Remove(this.ImageQuickEditRequestEvent, value); }
		}

		/// <summary>
		/// Each raiser invokes its delegate only when there is at least one subscriber. Handlers
		/// run synchronously, so any Handled value they set is visible to the caller right after.
		/// </summary>
		private void OnImageLoaded(FileEventArgs args) {
			if (this.ImageLoadedEvent != null) {
				this.ImageLoadedEvent(this, args);
			}
		}

		private void OnImageDeleteRequest(FileEventArgs args) {
			if (this.ImageDeleteRequestEvent != null) {
				this.ImageDeleteRequestEvent(this, args);
			}
		}
		private void OnStartSlideshowRequest(FileEventArgs args) {
			if (this.StartSlideshowRequestEvent != null) {
				this.StartSlideshowRequestEvent(this, args);
			}
		}
		private void OnImageEditRequest(FileEventArgs args) {
			if (this.ImageEditRequestEvent != null) {
				this.ImageEditRequestEvent(this, args);
			}
		}
		private void OnImageQuickEditRequest(QuickEditEventArgs args) {
			if (this.ImageQuickEditRequestEvent != null) {
				this.ImageQuickEditRequestEvent(this, args);
			}
		}

		/// <summary>
		/// Carries the file a request is about. Handled starts true, so a request counts as handled
		/// unless some subscriber sets it to false.
		/// </summary>
		public class FileEventArgs : EventArgs {
			private FileInfo _fileInfo;
			public bool Handled = true;

			public FileEventArgs(FileInfo fileInfo) {
				this._fileInfo = fileInfo;
			}

			public FileInfo FileInfo {
				get { return _fileInfo; }
			}
		}

		public delegate void FileInfoEventHandler(object sender, FileEventArgs e);

		public delegate void QuickEditEventHandler(object sender, QuickEditEventArgs e);

		/// <summary>
		/// Adds the chosen quick-edit action to the file arguments for ImageQuickEditRequest.
		/// </summary>
		public class QuickEditEventArgs : FileEventArgs {
			private QuickEditActions _action;

			public QuickEditEventArgs(FileInfo fileInfo, QuickEditActions action)
				: base(fileInfo) { _action = action; }

			public QuickEditActions Action {
				get { return _action; }
			}
		}
		#endregion

		/// <summary>
		/// Records the size only in Normal state, so reopening after a maximized session restores
		/// the last normal size.
		/// </summary>
		protected override void OnSizeChanged(EventArgs e) {
			if (this.WindowState == FormWindowState.Normal) {
				this._windowSize = Size;
			}
			base.OnSizeChanged(e);
		}

		/// <summary>
		/// Delete asks to delete the current file. Ctrl+A auto-fits without the actual-size clamp.
		/// Ctrl+0 and Ctrl+1 both set zoom 1.0, and Ctrl+2 to Ctrl+4 set zoom 2.0 to 4.0; fixed
		/// zooms turn auto-fit off, so resizing no longer refits. Ctrl+E edits, Ctrl+F applies the
		/// Bicubic fit and Ctrl+P prints.
		/// </summary>
		protected override void OnKeyDown(KeyEventArgs e) {			
			switch (e.KeyCode) {
				case System.Windows.Forms.Keys.Delete:
					DeleteImage();
					break;
			}
			if (e.Control) {
				switch (e.KeyCode) {
					case Keys.A:
						pictureBoxImage.Fit(ZalbeTia.AdvancedPictureBox.FitTypes.Autofit);
						_autoFit = true;
						break;
					case Keys.D0:
					case Keys.D1:
						pictureBoxImage.Zoom = 1.0f;
						_autoFit = false;
						break;
					case Keys.D2:
						pictureBoxImage.Zoom = 2.0f;
						_autoFit = false;
						break;
					case Keys.D3:
						pictureBoxImage.Zoom = 3.0f;
						_autoFit = false;
						break;
					case Keys.D4:
						pictureBoxImage.Zoom = 4.0f;
						_autoFit = false;
						break;
					case Keys.E:
						EditSelectedImage();
						break;
					case Keys.F:
						pictureBoxImage.Fit(ZalbeTia.AdvancedPictureBox.FitTypes.Bicubic);
						_autoFit = false;
						break;
					case Keys.P:
						PrintCurrentImage();
						break;
				}
			}
			base.OnKeyDown(e);
		}
	}
}
