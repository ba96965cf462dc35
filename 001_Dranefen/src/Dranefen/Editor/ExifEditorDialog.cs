using System;
using System.IO;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Forms;

using Dranefen.General;
using Dranefen.ImageIO.Exif;
using ZalbeTia;
using Dranefen.Editor.ViewModes;
using ExifEvents;
using ExifEditing;
using ImageUndoHistory;

namespace Dranefen.Editor
{
	/// <summary>
	/// A SkinnedForm with Exif Editor built-in.
	/// </summary>
	/// <remarks>
	/// If no source bitmap is used for the creation of the dialog,
	/// give the filename of an image already stored on disc.
	/// </remarks>
	public sealed partial class ExifEditorDialog : SkinnedForm
	{
		private IconButton redoButton;
		private IconButton undoButton;
		private System.Windows.Forms.Panel buttonPanel;
		private ZalbeTia.Button closeButton;
		private System.ComponentModel.IContainer components;
		

		#region Action Event handling
		public event EventHandler BeforeImageSaved;
		public event EventHandler AfterImageSaved;
		public event EventHandler AfterImageSaveFailed;
		
		/// <summary>
		/// Calls all delegates before image is saved
		/// </summary>
		private void OnBeforeImageSaved( object sender, EventArgs e ) {
			if( BeforeImageSaved != null )
				BeforeImageSaved( sender, e );
		}
		/// <summary>
		/// Calls all delegates after image is saved
		/// </summary>
		private void OnAfterImageSaved( object sender, EventArgs e ) {
			if( AfterImageSaved != null )
				AfterImageSaved( sender, e );
		}
		/// <summary>
		/// Calls all delegates after image saving failed
		/// </summary>
		private void OnAfterImageSaveFailed( object sender, EventArgs e ) {
			if( AfterImageSaveFailed != null )
				AfterImageSaveFailed( sender, e );
		}
		#endregion
		
		#region Fields
		private string fileName;
		private Dranefen.ImageIO.Exif.ExifEditor exifEditor;
		
		private Bitmap sourceBitmap = null;
		
		private bool isLoaded = false;
		
		private ExifTagEditorControl tagEditor;
		private UndoStack undoStack;
		#endregion
		
		#region Construction
		/// <summary>
		/// Initializes</summary>
		/// <param name="filename">image filename to load</param>
		/// <remarks>
		/// Calls Initializes</remarks>
		public ExifEditorDialog( string filename )
		{
			this.InitializeComponent();
			fileName = filename;
		}
		/// <summary>
		/// Initializes a new instance of the <see cref="Dranefen.Editor.ExifEditorDialog"/> class with the specified
		/// name and bitmap as base image.
		/// </summary>
		/// <param name="name">
		/// A <see cref="System.String"/>
		/// </param>
		/// <param name="sourceBitmap">
		/// A <see cref="System.Drawing.Bitmap"/>
		/// </param>
		public ExifEditorDialog(string name, Bitmap sourceBitmap)
		{
			this.InitializeComponent();
			this.sourceBitmap = sourceBitmap;
			this.fileName = name;
		}
		#endregion
		#region Form Functions
		/// <summary>
		/// Initializes the editor panel and loads the image file
		/// </summary>
		protected override void OnLoad(EventArgs e)
		{
			// The image is loaded before base.OnLoad, so Load handlers already see the editor and
			// the undo stack. On failure both stay null.
			LoadImage();
			// call base.OnLoad (raises Load event)
			base.OnLoad(e);
		}
		/// <summary>
		/// Closes the editor and ask for saving changes when image has changed
		/// </summary>
		protected override void OnClosing(System.ComponentModel.CancelEventArgs e)
		{
			// A null stack means nothing was loaded or the resources were already released, so
			// there is nothing to save and no prompt is shown.
			if ( undoStack != null && !undoStack.IsAtSavedVersion() ) {
				string msg = "UwBhAHYAZQAgAG0AZQB0AGEAIABkAGEAdABhACAAYwBoAGEAbgBnAGUAcwA/AA==";
				// ask for overwrite
				DialogResultType dlgRes = MsgBox.Show(TextHelpers.DecodeBase64Text(msg), TextHelpers.DecodeBase64Text("QQBjAGMAZQBwAHQAIABDAGgAYQBuAGcAZQBzAA=="), MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question, this);
				
				switch ( dlgRes )
				{
					// Yes, save changes prior closing the form
					case DialogResultType.Yes:
						SaveImage();
						break;
					// No, do not touch this image
					case DialogResultType.No:
						this.DialogResult = DialogResult.No;
						break;
					// cancel closing
					case DialogResultType.Cancel:
						e.Cancel = true;
						break;
					default:
						break;
				}
			}
			// call base.OnClosing (raises Closing event)
			base.OnClosing( e );
		}

		protected override void OnFormClosed(FormClosedEventArgs e)
		{
			ReleaseResources();
			base.OnFormClosed(e);
		}
		
		/// <summary>
		/// Disposes editor and all open resources.
		/// </summary>
		private void ReleaseResources()
		{
			// This can run more than once, from a load failure, a save failure and FormClosed.
			// Each step checks for null, so repeated calls do nothing extra.
			if (this.undoStack != null)
			{
				undoStack.Clear();
				undoStack = null;
			}
			if (this.tagEditor != null)
			{
				tagEditor.Reset();
			}
			if ( exifEditor != null )
			{
				exifEditor.Dispose();
				exifEditor = null;
			}
			// reset changes flag
			isLoaded = false;
		}
		#endregion
		#region Action Functions
		/// <summary>
		/// Saves the edited image to file.
		/// </summary>
		private void SaveImage() {
			
			if (exifEditor != null)
			{
				// save image to a temp file, preserving the original 
				// in case an exception is thrown.
				string tmpName = MainApplication.GetTempFileName();
				try
				{
					// change the mouse cursor icon to indicate the save progress
					this.Cursor = Cursors.WaitCursor;

					// The tag editor is reloaded with the current bitmap before the bitmap is
					// encoded.
					tagEditor.LoadImage(exifEditor.Bitmap);
					
					// find a way to save the image.
					System.Drawing.Imaging.ImageFormat imgFormat = exifEditor.Bitmap.RawFormat;
					// The codec is resolved from the bitmap's raw format first, then from the file
					// name's extension, and finally falls back to JPEG.
					ImageCodecInfo codec = Dranefen.General.Imaging.GetCodecFromFormat(imgFormat);
					if ( codec == null )
						codec = Dranefen.General.Imaging.GetCodecFromFilename( fileName );
					if ( codec == null ) {
						imgFormat = System.Drawing.Imaging.ImageFormat.Jpeg;
						codec = Dranefen.General.Imaging.GetCodecFromFormat(imgFormat);
					}
					EncoderParameters eParams = Dranefen.General.Imaging.GetBestQualityParams( codec );

					// call save image method
					exifEditor.SaveImage( tmpName, codec, false, eParams );
					OnBeforeImageSaved(this, EventArgs.Empty);

					// dispose bitmap first
					exifEditor.Bitmap.Dispose();
					// dispose the image before renaming the file
					exifEditor.Dispose();
					exifEditor = null;
					
					if ( File.Exists( fileName ) )
						File.Delete( fileName );
					// If anything before this point throws, the original file is never touched.
					// The temp copy is removed in the finally block.
					File.Move( tmpName, fileName );
					
					// The stack is marked as saved before Close runs in the finally block. That
					// way the nested OnClosing finds the stack at its saved version and does not
					// ask again.
					undoStack.MarkSaved();
					
					OnAfterImageSaved(this, EventArgs.Empty);
					
					// The success message and DialogResult.OK are reached only when the file has
					// been fully replaced.
					MsgBox.Show( TextHelpers.DecodeBase64Text("TQBlAHQAYQAgAGQAYQB0AGEAIABoAGEAcwAgAGIAZQBlAG4AIABzAHUAYwBjAGUAcwBzAGYAdQBsAGwAeQAgAHMAYQB2AGUAZAAuAA=="),
					             TextHelpers.DecodeBase64Text("TQBlAHQAYQAgAEQAYQB0AGEAIABTAGEAdgBlAGQA"), MessageBoxButtons.OK,
					             MessageBoxIcon.Asterisk, this );
					this.DialogResult = DialogResult.OK;
				}
				catch( Exception ex )
				{
					OnAfterImageSaveFailed(this, EventArgs.Empty);
					
					// show error message
					MsgBox.Show( string.Format( TextHelpers.DecodeBase64Text("TQBlAHQAYQAgAGQAYQB0AGEAIABuAG8AdAAgAHMAYQB2AGUAZAAuAAoACgBFAHIAcgBvAHIAOgAgAHsAMAB9AA=="), ex.Message),
					             TextHelpers.DecodeBase64Text("RQByAHIAbwByACAAUwBhAHYAaQBuAGcAIABNAGUAdABhAA=="),
					             MessageBoxButtons.OK, MessageBoxIcon.Error, this );
					// This nulls undoStack, so the Close in the finally block skips the
					// unsaved-changes prompt.
					ReleaseResources();
					
					// cancel the dialog due to fail.
					this.DialogResult = DialogResult.No;
				}
				finally
				{
					// restore the cursor
					this.Cursor = Cursors.Default;
					
					// The dialog is closed whether the save succeeded or failed. After a
					// successful Move the temp file no longer exists, so the cleanup below only
					// acts on a failed save, and keeps the copy when the original is gone.
					this.Close();
					
					// clean up temp file
					if ( File.Exists( tmpName ) && File.Exists( fileName ) )
						File.Delete( tmpName );
				}

			}
		}
		#endregion
		#region aux Functions
		/// <summary>
		/// Method to load a file
		/// </summary>
		private void LoadImage()
		{
			try{
				this.Text = string.Format( TextHelpers.DecodeBase64Text("TQBlAHQAYQAgAEUAZABpAHQAbwByADoAIAB7ADAAfQA="), Path.GetFileName(fileName) );
				
				if ( sourceBitmap == null )
				{
					exifEditor = new ExifEditor(fileName, false);
				}
				else
				{
					exifEditor = new ExifEditor( sourceBitmap );
				}
				tagEditor.SetImage( exifEditor.Bitmap );
				// The history depth is capped by the configured maximum number of history items.
				undoStack = new UndoStack(EditorPanel.Configuration.MaximumHistoryItems);
				isLoaded = true;
			} catch (Exception e)
			{
				MsgBox.Show(
					string.Format( TextHelpers.DecodeBase64Text("VQBuAGEAYgBsAGUAIAB0AG8AIABsAG8AYQBkACAAaQBtAGEAZwBlACAAbQBlAHQAYQAgAGQAYQB0AGEALgAKAAoARQByAHIAbwByADoAIAB7ADAAfQA="), e.Message),
					TextHelpers.DecodeBase64Text("RQByAHIAbwByACAATABvAGEAZABpAG4AZwAgAE0AZQB0AGEA"), MessageBoxButtons.OK, MessageBoxIcon.Error, this);
				ReleaseResources();
				// A modal dialog closes once DialogResult is set. A modeless form must be closed
				// explicitly.
				if (this.Modal)
				{
					this.DialogResult = DialogResult.No;
				}
				else
				{
					this.DialogResult = DialogResult.No;
					this.Close();
				}
			}
		}
		/// <summary>
		/// Cancels changes.
		/// </summary>
		private void closeButton_Click(object sender, EventArgs e)
		{
			this.Close();
		}
		/// <summary>
		/// Enable/disable undo and redo buttons.
		/// </summary>
		private void UpdateUndoRedoButtons()
		{
			// A missing stack disables both buttons.
			if (undoStack != null && undoStack.CanRedo())
			{
				redoButton.Enabled = true;
			}
			else
				redoButton.Enabled = false;
			
			if (undoStack != null && undoStack.CanUndo())
			{
				undoButton.Enabled = true;
			}
			else
				undoButton.Enabled = false;
		}
		
		/// <summary>
		/// Undo events and page changes for jumping back to previous
		/// point.
		/// </summary>
		private void Undo()
		{
			if (undoStack.CanUndo())
			{
				this.Cursor = Cursors.WaitCursor;
				// The bitmap is passed by ref, so the stack may hand back a different bitmap
				// instance. After that the view is refreshed.
				System.Drawing.Bitmap bitmap = tagEditor.GetBitmap();
				undoStack.Undo(ref bitmap);
				tagEditor.RefreshView();
				UpdateUndoRedoButtons();
				this.Cursor = Cursors.Default;
			}
		}
		/// <summary>
		/// Redo events and page changes for jumping ahead to next
		/// point.
		/// </summary>
		private void Redo()
		{
			if (undoStack.CanRedo())
			{
				this.Cursor = Cursors.WaitCursor;
				System.Drawing.Bitmap bitmap = tagEditor.GetBitmap();
				undoStack.Redo(ref bitmap);
				tagEditor.RefreshView();
				UpdateUndoRedoButtons();
				this.Cursor = Cursors.Default;
			}
		}
		
		/// <summary>
		/// Clears the undo history and disables the undo and redo buttons.
		/// </summary>
		private void ClearHistory()
		{
			if ( undoStack != null )
			{
				undoStack.Clear();
				undoStack = null;
			}
			// Both buttons are disabled even when there was no stack to clear.
			undoButton.Enabled = redoButton.Enabled = false;
		}
		#endregion
		#region Event handlers
		
		
		/// <summary>
		/// A failed set rolls the bitmap back by one history step. This undoes the state left
		/// behind by the attempt.
		/// </summary>
		private void tagEditor_TagsSetFailed(object sender, ExifMetadataEventArgs e) {
			System.Drawing.Bitmap bitmap = tagEditor.GetBitmap();
			undoStack.Undo(ref bitmap);
		}
		private void tagEditor_TagsSetting(object sender, ExifMetadataEventArgs e) {}
		private void tagEditor_TagsSet(object sender, ExifMetadataEventArgs e) {
			Dranefen.ImageIO.Exif.ExifTag[] tags = e.ExifTags();
			PropertyItem[] properties = e.Properties();
			string format = TextHelpers.DecodeBase64Text("UwBlAHQAIAB7ADAAfQAgAFQAYQBnACgAcwApAA==");
			// The description is built from the number of affected tags. With three tags, {0}
			// becomes 3.
			string description = string.Format(format, e.ExifTags().Length);
			// Each successful set is recorded as one undoable step in Compact view mode.
			undoStack.RecordExifEdit(tags,
			               properties,
			               ViewMode.Compact, description);
			UpdateUndoRedoButtons();
		}
		
		/// <summary>
		/// A failed remove rolls the bitmap back by one history step, in the same way as a failed
		/// set.
		/// </summary>
		private void tagEditor_TagsRemoveFailed(object sender, ExifMetadataEventArgs e) {
			System.Drawing.Bitmap bitmap = tagEditor.GetBitmap();
			undoStack.Undo(ref bitmap);
		}
		private void tagEditor_TagsRemoving(object sender, ExifMetadataEventArgs e) {}
		private void tagEditor_TagsRemoved(object sender, ExifMetadataEventArgs e) {
			Dranefen.ImageIO.Exif.ExifTag[] tags = e.ExifTags();
			PropertyItem[] properties = e.Properties();
			string format = TextHelpers.DecodeBase64Text("UgBlAG0AbwB2AGUAIAB7ADAAfQAgAFQAYQBnACgAcwApAA==");
			string description = string.Format(format, e.ExifTags().Length);
			// Removals are recorded in Detailed view mode.
			undoStack.RecordExifEdit(tags,
			               properties,
			               ViewMode.Detailed, description);
			UpdateUndoRedoButtons();
		}
		
		private void tagEditor_TagsAdding(object sender, ExifMetadataEventArgs e) {}
		private void tagEditor_TagsAdded(object sender, ExifMetadataEventArgs e) {
			Dranefen.ImageIO.Exif.ExifTag[] tags = e.ExifTags();
			PropertyItem[] properties = e.Properties();
			string format = TextHelpers.DecodeBase64Text("QQBkAGQAIAB7ADAAfQAgAFQAYQBnACgAcwApAA==");
			string description = string.Format(format, e.ExifTags().Length);
			// Additions are recorded in Expanded view mode.
			undoStack.RecordExifEdit(tags,
			               properties,
			               ViewMode.Expanded, description);
			UpdateUndoRedoButtons();
		}
		
		/// <summary>
		/// A failed add rolls the bitmap back by one history step, in the same way as a failed set.
		/// </summary>
		private void tagEditor_TagsAddFailed(object sender, ExifMetadataEventArgs e) {
			System.Drawing.Bitmap bitmap = tagEditor.GetBitmap();
			undoStack.Undo(ref bitmap);
		}
		private void undoButton_Click(object sender, EventArgs e) {Undo();}
		private void redoButton_Click(object sender, EventArgs e) {Redo();}
		#endregion
		
		#region object members
		/// <summary>
		/// Frees all resources associated with an object.
		/// </summary>
		protected override void Dispose ( bool disposing )
		{
			// if disposing
			if ( disposing )
			{
				// dispose components set 
				if ( components != null )
					components.Dispose();
					
			}
			// call base class's Dispose method
			base.Dispose ( disposing );
		}
		#endregion
	}
}
