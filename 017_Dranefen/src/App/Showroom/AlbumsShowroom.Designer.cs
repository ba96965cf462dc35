using System;
using System.Windows.Forms;
using Dranefen.Showroom.Albums;

namespace App.Showroom
{
	internal sealed partial class AlbumsShowroom
	{
		// follow an album's changes, so its image is redrawn when idle
		private void RegisterAlbum( Album a )
		{
			a.ImageAdded += HandleAlbumImageAdded ;
			a.ImageRemoved += HandleAlbumImageRemoved ;
			a.Cleared += HandleAlbumCleared ;
			a.Changed += HandleAlbumChanged ;
		}

		private void UnregisterAlbum( Album a )
		{
			a.ImageAdded -= HandleAlbumImageAdded ;
			a.ImageRemoved -= HandleAlbumImageRemoved ;
			a.Cleared -= HandleAlbumCleared ;
			a.Changed -= HandleAlbumChanged ;
		}

		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.toolTip = new ZalbeTia.Components.ToolTip();
			this.imagesPanel = new ZalbeTia.ImagesFlowPanel();
			this.albumPanel = new ZalbeTia.SimplePanel();
			this.taskPanel = new ZalbeTia.TaskPanel();
			this.albumEditor = new AlbumEditor.AlbumEditorControl();
			this.bottomPanel = new System.Windows.Forms.Panel();
			this.scaleTrackBar = new ZalbeTia.HorizontalTrackBar();
			this.newAlbumButton = new ZalbeTia.IconButton();
			this.clearAlbumsButton = new ZalbeTia.IconButton();
			this.albumsContextMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
			this.newAlbumMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.clearAlbumsMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			((System.ComponentModel.ISupportInitialize)(this.imagesPanel)).BeginInit();
			this.albumPanel.SuspendLayout();
			this.taskPanel.SuspendLayout();
			this.bottomPanel.SuspendLayout();
			this.albumsContextMenu.SuspendLayout();
			this.SuspendLayout();
			// 
			// imagesPanel
			// 
			this.imagesPanel.Dock = System.Windows.Forms.DockStyle.Fill;
			this.imagesPanel.GeneralContextMenu = this.albumsContextMenu;
			this.imagesPanel.Name = "imagesPanel";
			this.imagesPanel.TabIndex = 0;
			this.imagesPanel.ImageMouseClick += new ZalbeTia.ImagesFlowPanel.ImageMouseHandler( this.ImagesPanel_ImageClick );
			this.imagesPanel.ImageMouseDoubleClick += new ZalbeTia.ImagesFlowPanel.ImageMouseHandler( this.ImagesPanel_ImageDoubleClick );
			this.imagesPanel.ImageContextShowing += new ZalbeTia.ImagesFlowPanel.ImageContextMenuShowHandler( this.ImagesPanel_ImageContextMenu );
			// 
			// albumEditor
			// 
			this.albumEditor.Dock = System.Windows.Forms.DockStyle.Fill;
			this.albumEditor.Name = "albumEditor";
			this.albumEditor.TabIndex = 0;
			// 
			// taskPanel
			// 
			this.taskPanel.Controls.Add( this.albumEditor );
			this.taskPanel.Dock = System.Windows.Forms.DockStyle.Fill;
			this.taskPanel.Name = "taskPanel";
			this.taskPanel.Text = "Album";
			// 
			// albumPanel
			// 
			this.albumPanel.Controls.Add( this.taskPanel );
			this.albumPanel.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.albumPanel.Height = 190;
			this.albumPanel.Name = "albumPanel";
			this.albumPanel.Visible = false;
			// 
			// newAlbumButton
			// 
			this.newAlbumButton.Location = new System.Drawing.Point( 2, 2 );
			this.newAlbumButton.Name = "newAlbumButton";
			this.newAlbumButton.Size = new System.Drawing.Size( 24, 24 );
			this.newAlbumButton.TabIndex = 0;
			this.newAlbumButton.Text = "New";
			this.toolTip.SetToolTipText( this.newAlbumButton, "New album" );
			this.newAlbumButton.Click += new System.EventHandler( this.NewAlbumButton_Click );
			// 
			// clearAlbumsButton
			// 
			this.clearAlbumsButton.Location = new System.Drawing.Point( 28, 2 );
			this.clearAlbumsButton.Name = "clearAlbumsButton";
			this.clearAlbumsButton.Size = new System.Drawing.Size( 24, 24 );
			this.clearAlbumsButton.TabIndex = 1;
			this.clearAlbumsButton.Text = "Clear";
			this.toolTip.SetToolTipText( this.clearAlbumsButton, "Remove all albums" );
			this.clearAlbumsButton.Click += new System.EventHandler( this.ClearAlbumsButton_Click );
			// 
			// scaleTrackBar
			// 
			this.scaleTrackBar.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			this.scaleTrackBar.Location = new System.Drawing.Point( 58, 4 );
			this.scaleTrackBar.Maximum = 200;
			this.scaleTrackBar.Minimum = 25;
			this.scaleTrackBar.Name = "scaleTrackBar";
			this.scaleTrackBar.Size = new System.Drawing.Size( 140, 20 );
			this.scaleTrackBar.TabIndex = 2;
			this.scaleTrackBar.Value = 100;
			this.toolTip.SetToolTipText( this.scaleTrackBar, "Albums size" );
			this.scaleTrackBar.ValueChanged += new ZalbeTia.TrackBarBase.ValueChangedHandler( this.ScaleTrackBar_ValueChanged );
			// 
			// bottomPanel
			// 
			this.bottomPanel.Controls.Add( this.newAlbumButton );
			this.bottomPanel.Controls.Add( this.clearAlbumsButton );
			this.bottomPanel.Controls.Add( this.scaleTrackBar );
			this.bottomPanel.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.bottomPanel.Height = 28;
			this.bottomPanel.Name = "bottomPanel";
			// 
			// albumsContextMenu
			// 
			this.albumsContextMenu.Items.AddRange( new System.Windows.Forms.ToolStripItem[] { this.newAlbumMenuItem, this.clearAlbumsMenuItem } );
			this.albumsContextMenu.Name = "albumsContextMenu";
			// 
			// newAlbumMenuItem
			// 
			this.newAlbumMenuItem.Name = "newAlbumMenuItem";
			this.newAlbumMenuItem.Text = "New album";
			this.newAlbumMenuItem.Click += new System.EventHandler( this.NewAlbumMenuItem_Click );
			// 
			// clearAlbumsMenuItem
			// 
			this.clearAlbumsMenuItem.Name = "clearAlbumsMenuItem";
			this.clearAlbumsMenuItem.Text = "Remove all albums";
			this.clearAlbumsMenuItem.Click += new System.EventHandler( this.ClearAlbumsMenuItem_Click );
			// 
			// AlbumsShowroom
			// 
			this.Controls.Add( this.imagesPanel );
			this.Controls.Add( this.albumPanel );
			this.Controls.Add( this.bottomPanel );
			this.Name = "AlbumsShowroom";
			this.Size = new System.Drawing.Size( 200, 400 );
			((System.ComponentModel.ISupportInitialize)(this.imagesPanel)).EndInit();
			this.albumPanel.ResumeLayout( false );
			this.taskPanel.ResumeLayout( false );
			this.bottomPanel.ResumeLayout( false );
			this.albumsContextMenu.ResumeLayout( false );
			this.ResumeLayout( false );
		}
	}
}
