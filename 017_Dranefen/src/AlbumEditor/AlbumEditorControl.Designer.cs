namespace AlbumEditor
{
    using System;
    using System.Windows.Forms;
    using Dranefen.Showroom.Albums;

    internal sealed partial class AlbumEditorControl
    {
        private void AttachAlbum(Album album)
        {
            if (album != null)
            {
                album.Changed += new EventHandler(this.Album_Changed);
            }
        }

        private void DetachAlbum(Album album)
        {
            if (album != null)
            {
                album.Changed -= new EventHandler(this.Album_Changed);
            }
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.titleLabel = new System.Windows.Forms.Label();
            this.titleTextBox = new TextBox();
            this.descriptionLabel = new System.Windows.Forms.Label();
            this.descriptionTextBox = new TextBox();
            this.imagesButton = new ZalbeTia.Button();
            this.reloadButton = new ZalbeTia.Button();
            this.saveButton = new ZalbeTia.Button();
            this.toolTip = new ZalbeTia.Components.ToolTip();
            this.imagesContextMenu = new ContextMenuStrip(this.components);
            this.addImagesMenuItem = new ToolStripMenuItem();
            this.clearImagesMenuItem = new ToolStripMenuItem();
            this.imagesContextMenu.SuspendLayout();
            this.SuspendLayout();
            // 
            // titleLabel
            // 
            this.titleLabel.Location = new System.Drawing.Point(4, 6);
            this.titleLabel.Name = "titleLabel";
            this.titleLabel.Size = new System.Drawing.Size(70, 16);
            this.titleLabel.Text = "Title:";
            // 
            // titleTextBox
            // 
            this.titleTextBox.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.titleTextBox.Location = new System.Drawing.Point(4, 22);
            this.titleTextBox.Name = "titleTextBox";
            this.titleTextBox.Size = new System.Drawing.Size(192, 20);
            this.titleTextBox.TabIndex = 0;
            // 
            // descriptionLabel
            // 
            this.descriptionLabel.Location = new System.Drawing.Point(4, 46);
            this.descriptionLabel.Name = "descriptionLabel";
            this.descriptionLabel.Size = new System.Drawing.Size(90, 16);
            this.descriptionLabel.Text = "Description:";
            // 
            // descriptionTextBox
            // 
            this.descriptionTextBox.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.descriptionTextBox.Location = new System.Drawing.Point(4, 62);
            this.descriptionTextBox.Multiline = true;
            this.descriptionTextBox.Name = "descriptionTextBox";
            this.descriptionTextBox.ScrollBars = ScrollBars.Vertical;
            this.descriptionTextBox.Size = new System.Drawing.Size(192, 60);
            this.descriptionTextBox.TabIndex = 1;
            // 
            // imagesButton
            // 
            this.imagesButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            this.imagesButton.Location = new System.Drawing.Point(4, 128);
            this.imagesButton.Name = "imagesButton";
            this.imagesButton.Size = new System.Drawing.Size(60, 22);
            this.imagesButton.TabIndex = 2;
            this.imagesButton.Text = "Images";
            this.toolTip.SetToolTipText(this.imagesButton, "Add or clear the album's images");
            this.imagesButton.Click += new EventHandler(this.ImagesButton_Click);
            // 
            // reloadButton
            // 
            this.reloadButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.reloadButton.Location = new System.Drawing.Point(76, 128);
            this.reloadButton.Name = "reloadButton";
            this.reloadButton.Size = new System.Drawing.Size(58, 22);
            this.reloadButton.TabIndex = 3;
            this.reloadButton.Text = "Reload";
            this.toolTip.SetToolTipText(this.reloadButton, "Show the album's saved title and description");
            this.reloadButton.Click += new EventHandler(this.ReloadButton_Click);
            // 
            // saveButton
            // 
            this.saveButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.saveButton.Location = new System.Drawing.Point(138, 128);
            this.saveButton.Name = "saveButton";
            this.saveButton.Size = new System.Drawing.Size(58, 22);
            this.saveButton.TabIndex = 4;
            this.saveButton.Text = "Save";
            this.toolTip.SetToolTipText(this.saveButton, "Keep the title and description");
            this.saveButton.Click += new EventHandler(this.SaveButton_Click);
            // 
            // imagesContextMenu
            // 
            this.imagesContextMenu.Items.AddRange(new ToolStripItem[] { this.addImagesMenuItem, this.clearImagesMenuItem });
            this.imagesContextMenu.Name = "imagesContextMenu";
            // 
            // addImagesMenuItem
            // 
            this.addImagesMenuItem.Name = "addImagesMenuItem";
            this.addImagesMenuItem.Text = "Add images...";
            this.addImagesMenuItem.Click += new EventHandler(this.AddImagesMenuItem_Click);
            // 
            // clearImagesMenuItem
            // 
            this.clearImagesMenuItem.Name = "clearImagesMenuItem";
            this.clearImagesMenuItem.Text = "Clear images";
            this.clearImagesMenuItem.Click += new EventHandler(this.ClearImagesMenuItem_Click);
            // 
            // AlbumEditorControl
            // 
            this.Controls.Add(this.titleLabel);
            this.Controls.Add(this.titleTextBox);
            this.Controls.Add(this.descriptionLabel);
            this.Controls.Add(this.descriptionTextBox);
            this.Controls.Add(this.imagesButton);
            this.Controls.Add(this.reloadButton);
            this.Controls.Add(this.saveButton);
            this.Name = "AlbumEditorControl";
            this.Size = new System.Drawing.Size(200, 154);
            this.imagesContextMenu.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
