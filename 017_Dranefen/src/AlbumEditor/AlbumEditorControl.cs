/*
 * A user control for editing one album: its title and description in two text boxes, and its image
 * list through a context menu. Assigning CurrentAlbum swaps the album, copies its fields into the
 * boxes and raises ImagesChanged. The save button writes the boxes back to the album and raises
 * Saved. The reload button copies the album's values over any unsaved edits and raises Reloaded.
 * Album_Changed refreshes both boxes from the current album, and the Saved, Reloaded and
 * ImagesChanged events are stored in private delegate fields.
 */
namespace AlbumEditor
{
    using System;
    using System.ComponentModel;
    using System.Runtime.CompilerServices;
    using System.Windows.Forms;
    using AlbumEvents;
    using Dranefen.General;
    using ZalbeTia;
    using Dranefen.Showroom.Albums;

    internal sealed partial class AlbumEditorControl : UserControl
    {
        /// <summary>
        /// Holds designer components and is disposed only when Dispose runs with disposing set to
        /// true.
        /// </summary>
        private IContainer components;
        private ZalbeTia.Button saveButton;
        private ZalbeTia.Button reloadButton;
        private TextBox titleTextBox;
        private TextBox descriptionTextBox;
        private System.Windows.Forms.Label titleLabel;
        private System.Windows.Forms.Label descriptionLabel;
        private ZalbeTia.Components.ToolTip toolTip;
        private ZalbeTia.Button imagesButton;
        private ContextMenuStrip imagesContextMenu;
        private ToolStripMenuItem addImagesMenuItem;
        private ToolStripMenuItem clearImagesMenuItem;
        /// <summary>
        /// Can be null; the save, reload and clear handlers and LoadAlbumFields do nothing while it
        /// is.
        /// </summary>
        private Album currentAlbum;
        /// <summary>
        /// Backing delegate for Saved; it stays null until a handler subscribes, and OnSaved checks
        /// for that before invoking.
        /// </summary>
        private EventHandler savedHandler;
        private EventHandler reloadedHandler;
        private AlbumChangedHandler imagesChangedHandler;

        public event EventHandler Saved
        {
            // Synchronized locks the instance during add and remove, so two threads combining or
            // removing handlers at the same time cannot lose each other's change.
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                this.savedHandler = (EventHandler) Delegate.Combine(this.savedHandler, value);
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                this.savedHandler = (EventHandler) Delegate.Remove(this.savedHandler, value);
            }
        }

        public event EventHandler Reloaded
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                this.reloadedHandler = (EventHandler) Delegate.Combine(this.reloadedHandler, value);
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                this.reloadedHandler = (EventHandler) Delegate.Remove(this.reloadedHandler, value);
            }
        }

        public event AlbumChangedHandler ImagesChanged
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                this.imagesChangedHandler = (AlbumChangedHandler) Delegate.Combine(this.imagesChangedHandler, value);
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                this.imagesChangedHandler = (AlbumChangedHandler) Delegate.Remove(this.imagesChangedHandler, value);
            }
        }

        public AlbumEditorControl()
        {
            this.InitializeComponent();
        }

        static AlbumEditorControl()
        {
        }

        /// <summary>
        /// Disposes the components container only for an explicit dispose, then hands the rest to
        /// the base control.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Raised only from SaveButton_Click, after both album fields have been written, and passes
        /// the caller's sender through unchanged.
        /// </summary>
        private void OnSaved(object sender, EventArgs e)
        {
            if (this.savedHandler != null)
            {
                this.savedHandler(sender, e);
            }
        }

        private void OnReloaded(object sender, EventArgs e)
        {
            if (this.reloadedHandler != null)
            {
                this.reloadedHandler(sender, e);
            }
        }

        private void OnImagesChanged(object sender, AlbumEventArgs e)
        {
            if (this.imagesChangedHandler != null)
            {
                this.imagesChangedHandler(sender, e);
            }
        }

        /// <summary>
        /// The setter compares references, so assigning the album already shown does nothing: there
        /// is no reload and no ImagesChanged. The old album is detached before the field is
        /// overwritten and the new one is attached afterwards. Assigning null raises ImagesChanged
        /// with a null album and leaves the boxes holding their previous text, because
        /// LoadAlbumFields skips null.
        /// </summary>
        public Album CurrentAlbum
        {
            get
            {
                return this.currentAlbum;
            }
            set
            {
                if (this.currentAlbum != value)
                {
                    this.DetachAlbum(this.currentAlbum);
                    this.currentAlbum = value;
                    this.AttachAlbum(this.currentAlbum);
                    this.LoadAlbumFields();
                    this.OnImagesChanged(this, new AlbumEventArgs(value));
                }
            }
        }

        private void LoadAlbumFields()
        {
            if (this.currentAlbum != null)
            {
                this.titleTextBox.Text = this.currentAlbum.Title;
                this.descriptionTextBox.Text = this.currentAlbum.Description;
            }
        }

        private void ClearImagesMenuItem_Click(object sender, EventArgs e)
        {
            if (this.currentAlbum != null)
            {
                // The count is taken before Clear, so the confirmation and the result message
                // report the same number, for example 5 in both when five images are removed.
                int imageCount = this.currentAlbum.Images.Count;
                string question = TextHelpers.DecodeBase64Text("QwBsAGUAYQByACAA") + imageCount + Res.Global.GalleryUserCtrl.AlbumImages;
                // Any dialog result other than Cancel goes on to clear the images.
                if (MsgBox.Show(question, "", MessageBoxButtons.OKCancel, MessageBoxIcon.Exclamation, this) != DialogResultType.Cancel)
                {
                    this.currentAlbum.Images.Clear();
                    string message = string.Format(TextHelpers.DecodeBase64Text("ewAwAH0AIABpAG0AYQBnAGUAKABzACkAIABzAHUAYwBjAGUAcwBmAHUAbABsAHkAIABjAGwAZQBhAHIAZQBkAC4A"), imageCount);
                    MsgBox.Show(message, TextHelpers.DecodeBase64Text("QwBsAGUAYQByAA=="), MessageBoxButtons.OK, MessageBoxIcon.Asterisk, this);
                }
            }
        }

        private void AddImagesMenuItem_Click(object sender, EventArgs e)
        {
            // Each selected file adds to exactly one of these two counters.
            int addedCount = 0;
            int alreadyInAlbumCount = 0;
            OpenFileDialog dialog = new OpenFileDialog();
            dialog.Multiselect = true;
            dialog.Filter = MainApplication.Configuration.SupportedFormatsFilter;
            // Nothing is added and no message is shown if the dialog is cancelled or returns no
            // files.
            if ((dialog.ShowDialog() == DialogResult.OK) && (dialog.FileNames.Length > 0))
            {
                foreach (string fileName in dialog.FileNames)
                {
                    // Files are added one at a time, so a file picked twice counts once as added
                    // and then once as already present. For example, picking a.jpg twice plus
                    // b.jpg that is already in the album gives 1 added and 2 already present.
                    if (!this.currentAlbum.Images.Contains(fileName))
                    {
                        this.currentAlbum.Images.Add(fileName);
                        addedCount++;
                    }
                    else
                    {
                        alreadyInAlbumCount++;
                    }
                }
                // Each part of the message appears only when its count is above zero; since every
                // selected file adds to one counter, at least one part is present.
                string message = "";
                if (addedCount > 0)
                {
                    message = message + string.Format(Res.Global.GalleryUserCtrl.ResultImagesAdded, addedCount, this.CurrentAlbum.Title);
                }
                if (alreadyInAlbumCount > 0)
                {
                    message = message + string.Format(TextHelpers.DecodeBase64Text("ewAwAH0AIABpAG0AYQBnAGUAKABzACkAIABhAGwAcgBlAGEAZAB5ACAAZQB4AGkAcwB0AHMAIABpAG4AIABhAGwAYgB1AG0ALgA="), alreadyInAlbumCount);
                }
                MsgBox.Show(message, TextHelpers.DecodeBase64Text("QQBkAGQA"), MessageBoxButtons.OK, MessageBoxIcon.Asterisk, this);
            }
            // Runs whether or not the user chose files.
            dialog.Dispose();
        }

        private void SaveButton_Click(object sender, EventArgs e)
        {
            if (this.currentAlbum != null)
            {
                // The title's change is shown back in both boxes, so the description is read first.
                string description = this.descriptionTextBox.Text;
                this.currentAlbum.Title = this.titleTextBox.Text;
                this.currentAlbum.Description = description;
                // Raised only after both the title and the description have been assigned.
                this.OnSaved(this, EventArgs.Empty);
            }
        }

        private void ReloadButton_Click(object sender, EventArgs e)
        {
            if (this.currentAlbum != null)
            {
                // Overwrites any unsaved text in both boxes with the album's stored values.
                this.titleTextBox.Text = this.currentAlbum.Title;
                this.descriptionTextBox.Text = this.currentAlbum.Description;
                this.OnReloaded(this, EventArgs.Empty);
            }
        }

        private void ImagesButton_Click(object sender, EventArgs e)
        {
            // This is re-evaluated on every click, just before the menu opens, so the clear item
            // matches the album's current image count.
            this.clearImagesMenuItem.Enabled = this.currentAlbum.Images.Count > 0;
            ZalbeTia.General.OpenControlContextMenu(this.imagesButton, this.imagesContextMenu, 0f, 0f, 0f, -1f);
        }

        /// <summary>
        /// Reads the title and description from currentAlbum rather than from sender.
        /// </summary>
        private void Album_Changed(object sender, EventArgs e)
        {
            string title = this.currentAlbum.Title;
            this.titleTextBox.Text = title;
            this.descriptionTextBox.Text = this.currentAlbum.Description;
        }
    }
}
