/*
 * Shows one album in an AlbumEditorControl inside its own skinned window. The constructor titles
 * the window from the album and hands the album to the editor; the editor's Saved event closes the
 * dialog with OK.
 */
using System;
using System.Windows.Forms;
using AlbumEditor;
using Dranefen.Showroom.Albums;

namespace App.AlbumDialogs
{
    /// <summary>
    /// The album's properties dialog: the album editor (title, description, images) in a window of its own.
    /// </summary>
    internal sealed class AlbumForm : ZalbeTia.SkinnedForm
    {
        private System.ComponentModel.IContainer components;
        private AlbumEditorControl albumEditor;

        /// <summary>
        /// album must not be null, since its Title is read for the caption.
        /// </summary>
        public AlbumForm(Album album)
        {
            // Must run first: it creates albumEditor, which the next line uses.
            InitializeComponent();
            this.Text = album.Title;
            this.albumEditor.CurrentAlbum = album;
        }

        private void OnAlbumSaved(object sender, EventArgs e)
        {
            // Setting OK before closing lets a caller of ShowDialog tell a save apart from a plain
            // close.
            DialogResult = DialogResult.OK;
            Close();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                this.albumEditor.CurrentAlbum = null;
                if (components != null)
                    components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.albumEditor = new AlbumEditorControl();
            this.ContainerPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // albumEditor
            // 
            this.albumEditor.Dock = DockStyle.Fill;
            this.albumEditor.Name = "albumEditor";
            this.albumEditor.TabIndex = 0;
            this.albumEditor.Saved += new EventHandler(this.OnAlbumSaved);
            // 
            // ContainerPanel
            // 
            this.ContainerPanel.Controls.Add(this.albumEditor);
            // 
            // AlbumForm
            // 
            this.ClientSize = new System.Drawing.Size(320, 260);
            this.Name = "AlbumForm";
            this.StartPosition = FormStartPosition.CenterParent;
            this.ContainerPanel.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
