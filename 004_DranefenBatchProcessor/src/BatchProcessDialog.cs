using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.ComponentModel;
using System.IO;
using System.Windows.Forms;
using System.Threading;

using Dranefen.General;
using ZalbeTia;
using Dranefen.ImageIO;
using Dranefen.Plugins.Filtering;
using Dranefen.Thumbnails;

namespace Dranefen.BatchProcessor
{
	/// <summary>
	/// This is the main dialog of batch processing
	/// </summary>
	public sealed class BatchProcessDialog : SkinnedForm
	{
		/// <summary>
		/// Standard chunk of designer code
		/// </summary>
		private System.ComponentModel.IContainer components;
		private ZalbeTia.ProgressBar pbrBatchProgress;
		private System.Windows.Forms.Label lblCurrentFile;
		private ZalbeTia.Button btnAbortProcess;
		private System.Windows.Forms.Label lblCurrentFileCaption;
		private System.Windows.Forms.Label lblCurrentActionCaption;
		private System.Windows.Forms.Label lblCurrentAction;

		/// <summary>
		/// Our filenames to process
		/// </summary>
		private string[] m_Filenames;

		/// <summary>
		/// Our actions to perform
		/// </summary>
		private IBatchAction[] m_Actions;

		/// <summary>
		/// Our background thread doing the dirty work
		/// </summary>
		private Thread m_ProcessThread;

		/// <summary>
		/// Flag to indicate aborted process
		/// </summary>
		private bool m_Abort;

		/// <summary>
		/// Standard chunk of designer code
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		/// <summary>
		/// Standard chunk of designer code
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(BatchProcessDialog));
			this.pbrBatchProgress = new ZalbeTia.ProgressBar();
			this.btnAbortProcess = new ZalbeTia.Button();
			this.lblCurrentFile = new System.Windows.Forms.Label();
			this.lblCurrentFileCaption = new System.Windows.Forms.Label();
			this.lblCurrentAction = new System.Windows.Forms.Label();
			this.lblCurrentActionCaption = new System.Windows.Forms.Label();
			this.ContainerPanel.SuspendLayout();
			this.SuspendLayout();
			// 
			// ContainerPanel
			// 
			this.ContainerPanel.Controls.Add(this.lblCurrentActionCaption);
			this.ContainerPanel.Controls.Add(this.lblCurrentAction);
			this.ContainerPanel.Controls.Add(this.lblCurrentFileCaption);
			this.ContainerPanel.Controls.Add(this.lblCurrentFile);
			this.ContainerPanel.Controls.Add(this.btnAbortProcess);
			this.ContainerPanel.Controls.Add(this.pbrBatchProgress);
			this.ContainerPanel.Size = new System.Drawing.Size(390, 88);
			// 
			// pbrBatchProgress
			// 
			this.pbrBatchProgress.Location = new System.Drawing.Point(7, 40);
			this.pbrBatchProgress.Name = "pbrBatchProgress";
			this.pbrBatchProgress.ProgressWrap = ZalbeTia.TextureWrapMode.Tile;
			this.pbrBatchProgress.Pushed = false;
			this.pbrBatchProgress.Size = new System.Drawing.Size(376, 14);
			this.pbrBatchProgress.TabIndex = 0;
			this.pbrBatchProgress.TabStop = false;
			this.pbrBatchProgress.Text = "0%";
			this.pbrBatchProgress.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.pbrBatchProgress.TweenType = Dranefen.General.Tween.TweenType.Quadratic;
			this.pbrBatchProgress.Value = 0;
			this.pbrBatchProgress.ValueFormat = "{0}%";
			// 
			// btnAbortProcess
			// 
			this.btnAbortProcess.Image = null;
			this.btnAbortProcess.Location = new System.Drawing.Point(303, 60);
			this.btnAbortProcess.Name = "btnAbortProcess";
			this.btnAbortProcess.Size = new System.Drawing.Size(80, 21);
			this.btnAbortProcess.SkinPath = "Skin_Data_Button";
			this.btnAbortProcess.TabIndex = 1;
			this.btnAbortProcess.Text = "&Abort";
			this.btnAbortProcess.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.btnAbortProcess.Click += new System.EventHandler(this.btnAbortProcess_Click);
			// 
			// lblCurrentFile
			// 
			this.lblCurrentFile.AutoEllipsis = true;
			this.lblCurrentFile.Location = new System.Drawing.Point(94, 4);
			this.lblCurrentFile.Name = "lblCurrentFile";
			this.lblCurrentFile.Size = new System.Drawing.Size(290, 13);
			this.lblCurrentFile.TabIndex = 2;
			this.lblCurrentFile.Text = "No file";
			// 
			// lblCurrentFileCaption
			// 
			this.lblCurrentFileCaption.AutoSize = true;
			this.lblCurrentFileCaption.Location = new System.Drawing.Point(7, 4);
			this.lblCurrentFileCaption.Name = "lblCurrentFileCaption";
			this.lblCurrentFileCaption.Size = new System.Drawing.Size(67, 13);
			this.lblCurrentFileCaption.TabIndex = 3;
			this.lblCurrentFileCaption.Text = "Current File:";
			// 
			// lblCurrentAction
			// 
			this.lblCurrentAction.AutoEllipsis = true;
			this.lblCurrentAction.Location = new System.Drawing.Point(94, 21);
			this.lblCurrentAction.Name = "lblCurrentAction";
			this.lblCurrentAction.Size = new System.Drawing.Size(293, 13);
			this.lblCurrentAction.TabIndex = 2;
			this.lblCurrentAction.Text = "No action";
			// 
			// lblCurrentActionCaption
			// 
			this.lblCurrentActionCaption.AutoSize = true;
			this.lblCurrentActionCaption.Location = new System.Drawing.Point(7, 21);
			this.lblCurrentActionCaption.Name = "lblCurrentActionCaption";
			this.lblCurrentActionCaption.Size = new System.Drawing.Size(81, 13);
			this.lblCurrentActionCaption.TabIndex = 3;
			this.lblCurrentActionCaption.Text = "Current Action:";
			// 
			// BatchProcessDialog
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CanClose = false;
			this.CanSize = false;
			this.CaptionFont = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.ClientSize = new System.Drawing.Size(400, 120);
			this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(177)));
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "BatchProcessDialog";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Batch Processor";
			this.ContainerPanel.ResumeLayout(false);
			this.ContainerPanel.PerformLayout();
			this.ResumeLayout(false);

		}

        #region Private objects

        /// <summary>
        /// Synchronization object used to ensure an image isn't
        /// being saved when we're trying to abort and vice-versa
        /// </summary>
        private object processLock = new object();

        /// <summary>
        /// Used to close the dialog on other threads
        /// </summary>
        private delegate void CloseDialogHandler();

        /// <summary>
        /// Used to update the dialog on other threads
        /// </summary>
        /// <param name="currentFilename"></param>
        /// <param name="currentAction"></param>
        /// <param name="progress"></param>
        private delegate void UpdateProgressHandler(string currentFilename, string currentAction, int progress);
        #endregion

        /// <summary>
        /// Create a new batch processing dialog
        /// </summary>
        /// <param name="filenames"></param>
        /// <param name="actions"></param>
        public BatchProcessDialog(string[] filenames, IBatchAction[] actions)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			// The arrays are kept as given; OnLoad checks them for null or empty before any work
			// starts.
			m_Filenames = filenames;
			m_Actions = actions;
			m_Abort = false;
		}

        /// <summary>
        /// Check for minimum requirements and start processing
        /// </summary>
        /// <param name="e"></param>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            // Missing or empty files or actions close the dialog at once without touching any
            // file.
            if (m_Filenames != null &&
                m_Filenames.Length > 0 &&
                m_Actions != null &&
                m_Actions.Length > 0)
            {
                // Warn the user they're performing an irreversable operation
                // on more than one file
                if (m_Filenames.Length > 1)
                {
                    // The default button is No, so pressing Enter by accident leaves the files
                    // alone. A single file is processed without asking.
                    DialogResultType result = MsgBox.Show(
                        string.Format("Process {0} files? (changes cannot be undone)", m_Filenames.Length),
                        "Process Selected Files", System.Windows.Forms.MessageBoxButtons.YesNo,
                        System.Windows.Forms.MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button2, this);

                    // Answering No sets the abort flag, which routes to the close branch below.
                    m_Abort = result == DialogResultType.No;
                }

                if (!m_Abort)
                {
                    // The work runs on a separate thread so the dialog can repaint and the Abort
                    // button stays usable.
                    BeginProcessing();
                }
                else
                {
                    SafeCloseDialog();
                }
            }
            else
            {
                SafeCloseDialog();
            }
        }

        /// <summary>
        /// Start processing on a background thread
        /// </summary>
        private void BeginProcessing()
        {
            // The worker closes the dialog itself through SafeCloseDialog when the loops end.
            m_ProcessThread = new Thread(new ThreadStart(AsyncProcessing));
            m_ProcessThread.Start();
        }

        /// <summary>
        /// Perform processing asynchronously
        /// </summary>
        private void AsyncProcessing()
        {
            m_Abort = false;

            UpdateProgress("Initializing...", "No Action", 0);

            // The abort flag is checked only between steps, so a file already being processed is
            // finished or failed before the loop stops.
            for (int file = 0; file < m_Filenames.Length && !m_Abort; file++)
            {
                for (int action = 0; action < m_Actions.Length && !m_Abort; action++)
                {
                    // Prevent image abortion while saving it
                    lock (processLock)
                    {
                        // Progress counts files started, not finished. For example, the third of
                        // four files (index 2) shows 2 / 4 * 100 = 50%. This runs while
                        // processLock is held, which is why UpdateProgress must not wait on the UI
                        // thread.
                        UpdateProgress(m_Filenames[file], m_Actions[action].Title,
                            (int)(((float)file / m_Filenames.Length) * 100.0f));

                        FileStream fs = null;           // source image file stream
                        Bitmap sourceImage = null;      // source image
                        Bitmap[] sourceFrames = null;   // source frames for multi-frame
                        Bitmap destImage = null;        // processed image
                        bool processed = false;         // indicates processing was complete
                        string tempFile = null;         // temporary file for saving while processing

                        try
                        {
                            // Get source frames
                            fs = File.Open(m_Filenames[file], FileMode.Open);
                            // GDI+ needs the stream open for as long as the bitmap is used, so fs
                            // is only closed after the image is saved or in the finally block.
                            sourceImage = Image.FromStream(fs, true, false) as Bitmap;

                            // Determine the number of frames
                            if (sourceImage.FrameDimensionsList.Length > 0)
                            {
                                // Only the first frame dimension is used to count frames.
                                FrameDimension frameDim = new FrameDimension(
                                    sourceImage.FrameDimensionsList[0]);
                                int frames = sourceImage.GetFrameCount(frameDim);

                                // If the image has more than one frame
                                if (frames > 1)
                                {
                                    // Frame 0 goes to destImage, so this holds the rest. For
                                    // example, a 4-frame image gives destImage = frame 0 and
                                    // sourceFrames = frames 1 to 3.
                                    sourceFrames = new Bitmap[frames - 1];

                                    // Get all source frames except for the first one
                                    for (int i = 1; i < frames; i++)
                                    {
                                        sourceImage.SelectActiveFrame(frameDim, i);
                                        // Each frame is copied because selecting another active
                                        // frame changes what sourceImage shows.
                                        sourceFrames[i - 1] = Imaging.FastImageCopy(sourceImage);
                                    }

                                    // Process first frame
                                    sourceImage.SelectActiveFrame(frameDim, 0);
                                    destImage = Imaging.FastImageCopy(sourceImage);
                                    // ProcessImage takes a reference because an action may replace
                                    // the bitmap with a new one, as resizing does.
                                    m_Actions[action].ProcessImage(ref destImage);

                                    // Process subsequent frames
                                    for (int i = 0; i < frames - 1; i++)
                                    {
                                        m_Actions[action].ProcessImage(ref sourceFrames[i]);
                                    }

                                    processed = true;
                                }
                            }

                            // If the image has less than two frames
                            if (!processed)
                            {
                                // This path also covers images that report no frame dimensions at
                                // all.
                                destImage = Imaging.FastImageCopy(sourceImage);
                                m_Actions[action].ProcessImage(ref destImage);
                                processed = true;
                            }

                            // If we did any processing, save the image out
                            if (processed)
                            {
                                // Indicates the new image was saved to the temporary file
                                bool saved = false;

                                // Copy EXIF data
                                if (sourceImage.PropertyItems != null &&
                                    sourceImage.PropertyItems.Length > 0)
                                {
                                    // Metadata from the source is copied onto the processed image
                                    // so it survives the re-save. Items the new image cannot hold
                                    // are left out (libgdiplus takes none on a bitmap made in memory).
                                    foreach (PropertyItem item in sourceImage.PropertyItems)
                                    {
                                        try
                                        {
                                            destImage.SetPropertyItem(item);
                                        }
                                        catch (NotSupportedException)
                                        {
                                        }
                                    }
                                }

                                // Save the new image
                                ImageEditor saver = new ImageEditor(destImage);

                                // Get temporary filename to save too - we don't want to overwrite the existing image yet
                                // as there may be an error ahead
                                tempFile = MainApplication.GetTempFileName(m_Filenames[file]);

                                // Default to keeping the original filename
                                string newFilename = m_Filenames[file];

                                // This formatter can save standard ImageFormats
                                ImageCodecInfo codec = Imaging.GetCodecFromFormat(sourceImage.RawFormat);

                                // This formatter can save all other extensions
                                if (codec == null)
                                {
                                    // This is the fallback when the decoded format has no matching
                                    // encoder: the encoder is chosen by the file's extension.
                                    codec = Imaging.GetCodecFromFilename(m_Filenames[file]);
                                }

                                // If we STILL don't know how to save the file, raise
                                // an exception
                                if (codec == null)
                                {
                                    // This is caught below like any other failure, which gives the
                                    // user Abort, Retry or Ignore.
                                    throw new Exception("Unable to determine image format");
                                }

                                // If we have frames, save as multi-frame
                                if (sourceFrames != null)
                                {
                                    // Multi-frame images are only written as TIFF.
                                    if (!codec.FormatID.Equals(ImageFormat.Tiff.Guid))
                                    {
                                        DialogResultType result = MsgBox.Show("Visions is unable to process" +
											" multi-frame images that are not TIFF. Save as TIFF?" ,
											"Save Image as TIFF?", MessageBoxButtons.YesNoCancel,
											MessageBoxIcon.Question, this);
                                        switch (result)
                                        {
                                            case DialogResultType.Cancel:
                                                // Cancel stops the batch. Since saved stays false,
                                                // the original is left untouched and the temporary
                                                // file is removed in finally. No also leaves the
                                                // file as it is but lets the batch go on.
                                                m_Abort = true;
                                                break;
                                            case DialogResultType.Yes:
                                                codec = Imaging.GetCodecFromFormat(ImageFormat.Tiff);

                                                // Choose first filename with this extension
                                                string requiredExtension = ((string)codec.FilenameExtension.Split(";".ToCharArray()).GetValue(0));
                                                // The first pattern of the encoder's extension list,
                                                // such as "*.TIF", becomes "tif".
                                                requiredExtension = requiredExtension.Replace("*.", "").ToLower();

                                                // The saver holds destImage as the first frame, and
                                                // sourceFrames supplies the frames after it.
                                                saver.SaveImage(tempFile,
                                                    sourceFrames,
                                                    codec,
                                                    false,
                                                    Imaging.GetBestQualityParams(codec));

                                                // The result gets a TIFF extension, so the original
                                                // under its old name is deleted separately below.
                                                newFilename = Path.ChangeExtension(m_Filenames[file],
                                                    requiredExtension);
                                                saved = true;

                                                break;
                                        }
                                    }
                                    else
                                    {
                                        saver.SaveImage(tempFile,
                                            sourceFrames,
                                            codec,
                                            false,
                                            Imaging.GetBestQualityParams(codec));

                                        saved = true;
                                    }
                                }
                                else
                                {
                                    saver.SaveImage(tempFile,
                                        null,
                                        codec,
                                        false,
                                        Imaging.GetBestQualityParams(codec));

                                    saved = true;
                                }

                                // Close all file references and memory to avoid
                                // static file references
                                saver.Dispose();
                                // File handles on the original and the images are released here,
                                // because the open stream would block deleting the original.
                                saver = null;

                                sourceImage.Dispose();
                                sourceImage = null;

                                destImage.Dispose();
                                destImage = null;

                                fs.Close();
                                fs = null;

                                // If we succeeded in our formatting operations
                                if (saved)
                                {
                                    // Set when the user chooses to keep an existing target file
                                    bool keepExisting = false;

                                    // If the format change gives the image a new name and a
                                    // different file with that name already exists, ask
                                    // before replacing it
                                    if (File.Exists(newFilename) &&
                                        newFilename != m_Filenames[file])
                                    {
                                        // This asks only when the name changed and another file
                                        // already has the new name. Overwriting the original under
                                        // its own name needs no prompt.
                                        DialogResultType result = MsgBox.Show("Target filename" +
                                            " already exists. Overwrite?",
                                            "Target Filename Exists", MessageBoxButtons.YesNo,
                                            MessageBoxIcon.Question, this);

                                        if (result == DialogResultType.No)
                                        {
                                            // Keeping the existing file leaves both it and the
                                            // original as they were. The temporary file is deleted
                                            // in finally.
                                            keepExisting = true;
                                        }
                                        else
                                        {
                                            File.Delete(newFilename);
                                        }
                                    }

                                    // Replace the original file with the processed one
                                    if (!keepExisting)
                                    {
                                        if (File.Exists(m_Filenames[file]))
                                        {
                                            File.Delete(m_Filenames[file]);
                                        }

                                        // After the move the temporary file no longer exists, so
                                        // the cleanup in finally skips it.
                                        File.Move(tempFile, newFilename);
                                    }
                                }
                            }
                        }
                        catch (Exception ex)
                        {
                            DialogResultType result = MsgBox.Show(string.Format("Cannot" +
                                " process action '{0}' on file '{1}'\nError: {2}\nWhat would you like to do?",
                                m_Actions[action].Title, m_Filenames[file], ex.Message),
                                "Action Failed", MessageBoxButtons.AbortRetryIgnore, MessageBoxIcon.Error,
                                MessageBoxDefaultButton.Button2, this);

                            // Ignore matches neither case, so this file stays as it was and the
                            // loop moves on.
                            switch (result)
                            {
                                case DialogResultType.Abort:
                                    m_Abort = true;
                                    break;

                                case DialogResultType.Retry:
                                    // The inner loop's increment brings action back to this same
                                    // index, so only the failed action is tried again on this file.
                                    action--; // Go back 1
                                    break;
                            }
                        }
                        finally
                        {
                            // Clean up memory

                            // Actual image
                            if (destImage != null)
                            {
                                // These checks free whatever the save path did not already
                                // release, such as after an exception or a declined save.
                                destImage.Dispose();
                                destImage = null;
                            }

                            // Source image
                            if (sourceImage != null)
                            {
                                sourceImage.Dispose();
                                sourceImage = null;
                            }

                            // Source frames
                            if (sourceFrames != null)
                            {
                                foreach (Bitmap image in sourceFrames)
                                {
                                    image.Dispose();
                                }
                            }
                            sourceFrames = null;

                            // Source file stream
                            if (fs != null)
                            {
                                fs.Close();
                                fs = null;
                            }

                            // Temporary file
                            if (File.Exists(tempFile))
                            {
                                // Removes the temporary output whenever it was not moved into
                                // place.
                                File.Delete(tempFile);
                            }
                        }
                    }
                }
            }

            if (m_Abort)
            {
                // The bar is set to 100% in both cases so the final state shows as complete just
                // before the dialog closes.
                UpdateProgress("Aborted...", "No Action", 100);
            }
            else
            {
                UpdateProgress("Completed...", "No Action", 100);
            }

            SafeCloseDialog();
        }

        /// <summary>
        /// Close the dialog - works on multiple threads
        /// </summary>
        private void SafeCloseDialog()
        {
            if (InvokeRequired)
            {
                // Invoke waits, so the dialog is closed on the UI thread before the worker thread
                // returns.
                Invoke(new CloseDialogHandler(SafeCloseDialog));
                return;
            }

            Close();
        }

        /// <summary>
        /// Update the progress - works on multiple threads
        /// </summary>
        /// <param name="currentFilename"></param>
        /// <param name="currentAction"></param>
        /// <param name="progress"></param>
        private void UpdateProgress(string currentFilename, string currentAction, int progress)
        {
            if (InvokeRequired)
            {
                // BeginInvoke does not wait. The caller holds processLock, and the abort handler
                // takes that lock on the UI thread, so a waiting Invoke could leave each thread
                // blocked on the other.
                BeginInvoke(new UpdateProgressHandler(UpdateProgress),
                    new object[] { currentFilename, currentAction, progress });
                return;
            }

            this.lblCurrentFile.Text = currentFilename;
            this.lblCurrentAction.Text = currentAction;
            this.pbrBatchProgress.Value = progress;
        }

        /// <summary>
        /// Abort the process
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnAbortProcess_Click(object sender, System.EventArgs e)
        {
            // Holding the lock makes the confirmation wait until the current file and action
            // finish, so the flag never changes in the middle of a save.
            lock (processLock)
            {
                DialogResultType result = MsgBox.Show("Are you sure you want to abort process?",
                    "Abort Process", MessageBoxButtons.YesNo, MessageBoxIcon.Question,
                    MessageBoxDefaultButton.Button2, this);

                if (result == DialogResultType.Yes)
                {
                    // Disabling the button stops a second prompt once abort is chosen.
                    btnAbortProcess.Enabled = false;
                    m_Abort = true;
                }
            }
        }
    }
}
