using System;
using System.Drawing;
using System.Windows.Forms;

namespace Dranefen.Showroom
{
	public sealed partial class ImageViewer
	{
		private void InitializeComponent() {
			this.components = new System.ComponentModel.Container();
			this.toolTip = new ZalbeTia.Components.ToolTip();
			this.pictureBoxImage = new ZalbeTia.AdvancedPictureBox();
			this.statusPanel = new System.Windows.Forms.Panel();
			this.zoomTrackbar = new ZalbeTia.HorizontalTrackBar();
			this.zoomLabel = new System.Windows.Forms.Label();
			this.btnPrevImage = new ZalbeTia.IconButton();
			this.btnNextImage = new ZalbeTia.IconButton();
			this.btnAuto = new ZalbeTia.IconButton();
			this.btnActualSize = new ZalbeTia.IconButton();
			this.btnEdit = new ZalbeTia.IconButton();
			this.btnDelete = new ZalbeTia.IconButton();
			this.btnPrint = new ZalbeTia.IconButton();
			this.btnOptions = new ZalbeTia.IconButton();
			this.btnOpenVisions = new ZalbeTia.IconButton();
			this.btnFit = new ZalbeTia.IconButton();
			this.btnScaleToSize = new ZalbeTia.IconButton();
			this.btnZoom100 = new ZalbeTia.IconButton();
			this.btnZoom200 = new ZalbeTia.IconButton();
			this.btnZoom300 = new ZalbeTia.IconButton();
			this.btnPreviousFrame = new ZalbeTia.IconButton();
			this.btnNextFrame = new ZalbeTia.IconButton();
			this.numActiveFrameSelect = new System.Windows.Forms.NumericUpDown();
			this.lblFramesSelected = new System.Windows.Forms.Label();
			this.panelSlideshow = new System.Windows.Forms.Panel();
			this.separator = new ZalbeTia.Separator();
			this.separator3 = new ZalbeTia.Separator();
			this.separator9 = new ZalbeTia.Separator();
			this.panelPrev = new System.Windows.Forms.Panel();
			this.panelPreview = new System.Windows.Forms.Panel();
			this.panelNext = new System.Windows.Forms.Panel();
			this.panelNextPreview = new System.Windows.Forms.Panel();
			this.pbxPrevImage = new ZalbeTia.PictureBox();
			this.pbxNextImage = new ZalbeTia.PictureBox();
			this.previewContextMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
			this.contextMenuForTool = new System.Windows.Forms.ContextMenuStrip(this.components);
			this.rotateClockwiseToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItemFlipRotate270 = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItemFlipHoriz = new System.Windows.Forms.ToolStripMenuItem();
			this.imageFlipVerticalToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
			this.toolStripMenuItemResize1024x768 = new System.Windows.Forms.ToolStripMenuItem();
			this.reducedBy50ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.increasedBy100ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator8 = new System.Windows.Forms.ToolStripSeparator();
			this.toolStripMenuItemFixBrightness = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItemFixLevels = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItemRemoveNoise = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator10 = new System.Windows.Forms.ToolStripSeparator();
			this.imageTrackerToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.viewerPreviewToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.reloadToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.nextImageToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.previousImageToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.editToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.deleteToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.slideshowToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.printToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.toolRotateClockwiseToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.toolRotateCounterclockwiseToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.toolFlipHorizontallyToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.toolFlipVerticallyToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.imageResizeTo800x600ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.imageResizeTo1920x1440ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.releaseImageToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItemEqualize = new System.Windows.Forms.ToolStripMenuItem();
			((System.ComponentModel.ISupportInitialize)(this.numActiveFrameSelect)).BeginInit();
			this.ContainerPanel.SuspendLayout();
			this.statusPanel.SuspendLayout();
			this.panelSlideshow.SuspendLayout();
			this.panelPrev.SuspendLayout();
			this.panelNext.SuspendLayout();
			this.previewContextMenu.SuspendLayout();
			this.contextMenuForTool.SuspendLayout();
			this.SuspendLayout();
			// 
			// ContainerPanel
			// 
			this.ContainerPanel.Controls.Add(this.pictureBoxImage);
			this.ContainerPanel.Controls.Add(this.panelPrev);
			this.ContainerPanel.Controls.Add(this.panelNext);
			this.ContainerPanel.Controls.Add(this.statusPanel);
			// 
			// pictureBoxImage: the image; zoom follows the track bar, right click opens the quick edits
			// 
			this.pictureBoxImage.BackColor = System.Drawing.Color.FromArgb(40, 40, 40);
			this.pictureBoxImage.ContextMenuStrip = this.previewContextMenu;
			this.pictureBoxImage.Dock = System.Windows.Forms.DockStyle.Fill;
			this.pictureBoxImage.Name = "pictureBoxImage";
			this.pictureBoxImage.TabIndex = 0;
			this.pictureBoxImage.ZoomChanged += new System.EventHandler(this.pictureBoxImage_ZoomChanged);
			this.pictureBoxImage.Paint += new System.Windows.Forms.PaintEventHandler(this.pictureBoxImage_Paint);
			// 
			// panelPrev, panelPreview, pbxPrevImage: the previous image's thumbnail, shown while there is more than one image
			// 
			this.panelPrev.AutoSize = true;
			this.panelPrev.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this.panelPrev.Controls.Add(this.panelPreview);
			this.panelPrev.Dock = System.Windows.Forms.DockStyle.Left;
			this.panelPrev.Name = "panelPrev";
			this.panelPreview.Controls.Add(this.pbxPrevImage);
			this.panelPreview.Location = new System.Drawing.Point(0, 0);
			this.panelPreview.Name = "panelPreview";
			this.panelPreview.Size = new System.Drawing.Size(136, 160);
			this.pbxPrevImage.Dock = System.Windows.Forms.DockStyle.Fill;
			this.pbxPrevImage.Name = "pbxPrevImage";
			this.pbxPrevImage.Paint += new System.Windows.Forms.PaintEventHandler(this.previewPictureBox_Paint);
			// 
			// panelNext, panelNextPreview, pbxNextImage: the next image's thumbnail, shown while there is more than one image
			// 
			this.panelNext.AutoSize = true;
			this.panelNext.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this.panelNext.Controls.Add(this.panelNextPreview);
			this.panelNext.Dock = System.Windows.Forms.DockStyle.Right;
			this.panelNext.Name = "panelNext";
			this.panelNextPreview.Controls.Add(this.pbxNextImage);
			this.panelNextPreview.Location = new System.Drawing.Point(0, 0);
			this.panelNextPreview.Name = "panelNextPreview";
			this.panelNextPreview.Size = new System.Drawing.Size(136, 160);
			this.pbxNextImage.Dock = System.Windows.Forms.DockStyle.Fill;
			this.pbxNextImage.Name = "pbxNextImage";
			this.pbxNextImage.Paint += new System.Windows.Forms.PaintEventHandler(this.previewPictureBox_Paint);
			// 
			// statusPanel: navigation, zoom, editing and the frames of an animated image
			// 
			this.statusPanel.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.statusPanel.Name = "statusPanel";
			this.statusPanel.Size = new System.Drawing.Size(790, 34);
			// 
			// btnPrevImage
			// 
			this.btnPrevImage.Name = "btnPrevImage";
			this.btnPrevImage.Text = "<";
			this.btnPrevImage.TabIndex = 1;
			this.toolTip.SetToolTipText(this.btnPrevImage, "Previous image");
			this.btnPrevImage.Click += new System.EventHandler(this.OnPrevImageBtnButtonClick);
			this.btnPrevImage.Location = new System.Drawing.Point(4, 5);
			this.btnPrevImage.Size = new System.Drawing.Size(28, 24);
			this.statusPanel.Controls.Add(this.btnPrevImage);
			// 
			// btnNextImage
			// 
			this.btnNextImage.Name = "btnNextImage";
			this.btnNextImage.Text = ">";
			this.btnNextImage.TabIndex = 2;
			this.toolTip.SetToolTipText(this.btnNextImage, "Next image");
			this.btnNextImage.Click += new System.EventHandler(this.OnNextImageButtonClick);
			this.btnNextImage.Location = new System.Drawing.Point(36, 5);
			this.btnNextImage.Size = new System.Drawing.Size(28, 24);
			this.statusPanel.Controls.Add(this.btnNextImage);
			// 
			// separator
			// 
			this.separator.Name = "separator";
			this.separator.Location = new System.Drawing.Point(68, 5);
			this.separator.Size = new System.Drawing.Size(2, 24);
			this.statusPanel.Controls.Add(this.separator);
			// 
			// btnAuto
			// 
			this.btnAuto.Name = "btnAuto";
			this.btnAuto.Text = "Fit";
			this.btnAuto.TabIndex = 3;
			this.toolTip.SetToolTipText(this.btnAuto, "Fit to window");
			this.btnAuto.Click += new System.EventHandler(this.btnAuto_Click);
			this.btnAuto.Location = new System.Drawing.Point(74, 5);
			this.btnAuto.Size = new System.Drawing.Size(36, 24);
			this.statusPanel.Controls.Add(this.btnAuto);
			// 
			// btnActualSize
			// 
			this.btnActualSize.Name = "btnActualSize";
			this.btnActualSize.Text = "1:1";
			this.btnActualSize.TabIndex = 4;
			this.toolTip.SetToolTipText(this.btnActualSize, "Actual size");
			this.btnActualSize.Click += new System.EventHandler(this.btnActualSize_Click);
			this.btnActualSize.Location = new System.Drawing.Point(114, 5);
			this.btnActualSize.Size = new System.Drawing.Size(36, 24);
			this.statusPanel.Controls.Add(this.btnActualSize);
			// 
			// zoomTrackbar: zoom in tenths (10 = 100%)
			// 
			this.zoomTrackbar.Minimum = 1;
			this.zoomTrackbar.Maximum = 40;
			this.zoomTrackbar.LargeChange = 5;
			this.zoomTrackbar.Value = 10;
			this.zoomTrackbar.Name = "zoomTrackbar";
			this.zoomTrackbar.ValueChanged += new ZalbeTia.TrackBarBase.ValueChangedHandler(this.zoomTrackbar_ValueChanged);
			this.zoomTrackbar.Location = new System.Drawing.Point(154, 5);
			this.zoomTrackbar.Size = new System.Drawing.Size(140, 24);
			this.statusPanel.Controls.Add(this.zoomTrackbar);
			// 
			// zoomLabel
			// 
			this.zoomLabel.Name = "zoomLabel";
			this.zoomLabel.Text = "100%";
			this.zoomLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.zoomLabel.Location = new System.Drawing.Point(298, 5);
			this.zoomLabel.Size = new System.Drawing.Size(44, 24);
			this.statusPanel.Controls.Add(this.zoomLabel);
			// 
			// separator3
			// 
			this.separator3.Name = "separator3";
			this.separator3.Location = new System.Drawing.Point(346, 5);
			this.separator3.Size = new System.Drawing.Size(2, 24);
			this.statusPanel.Controls.Add(this.separator3);
			// 
			// btnEdit
			// 
			this.btnEdit.Name = "btnEdit";
			this.btnEdit.Text = "Edit";
			this.btnEdit.TabIndex = 5;
			this.toolTip.SetToolTipText(this.btnEdit, "Edit");
			this.btnEdit.Click += new System.EventHandler(this.OnEditButtonClick);
			this.btnEdit.Location = new System.Drawing.Point(352, 5);
			this.btnEdit.Size = new System.Drawing.Size(44, 24);
			this.statusPanel.Controls.Add(this.btnEdit);
			// 
			// btnDelete
			// 
			this.btnDelete.Name = "btnDelete";
			this.btnDelete.Text = "Delete";
			this.btnDelete.TabIndex = 6;
			this.toolTip.SetToolTipText(this.btnDelete, "Delete");
			this.btnDelete.Click += new System.EventHandler(this.OnDeleteButtonClick);
			this.btnDelete.Location = new System.Drawing.Point(400, 5);
			this.btnDelete.Size = new System.Drawing.Size(50, 24);
			this.statusPanel.Controls.Add(this.btnDelete);
			// 
			// btnPrint
			// 
			this.btnPrint.Name = "btnPrint";
			this.btnPrint.Text = "Print";
			this.btnPrint.TabIndex = 7;
			this.toolTip.SetToolTipText(this.btnPrint, "Print");
			this.btnPrint.Click += new System.EventHandler(this.btnPrint_Click);
			this.btnPrint.Location = new System.Drawing.Point(454, 5);
			this.btnPrint.Size = new System.Drawing.Size(44, 24);
			this.statusPanel.Controls.Add(this.btnPrint);
			// 
			// separator9
			// 
			this.separator9.Name = "separator9";
			this.separator9.Location = new System.Drawing.Point(502, 5);
			this.separator9.Size = new System.Drawing.Size(2, 24);
			this.statusPanel.Controls.Add(this.separator9);
			// 
			// btnOptions
			// 
			this.btnOptions.Name = "btnOptions";
			this.btnOptions.Text = "...";
			this.btnOptions.TabIndex = 8;
			this.toolTip.SetToolTipText(this.btnOptions, "Options");
			this.btnOptions.Click += new System.EventHandler(this.btnOptions_Click);
			this.btnOptions.Location = new System.Drawing.Point(508, 5);
			this.btnOptions.Size = new System.Drawing.Size(28, 24);
			this.statusPanel.Controls.Add(this.btnOptions);
			// 
			// btnOpenVisions
			// 
			this.btnOpenVisions.Name = "btnOpenVisions";
			this.btnOpenVisions.Visible = false;
			this.btnOpenVisions.Text = "Open";
			this.btnOpenVisions.TabIndex = 9;
			this.toolTip.SetToolTipText(this.btnOpenVisions, "Close the viewer and open the program");
			this.btnOpenVisions.Click += new System.EventHandler(this.btnOpenVisions_Click);
			this.btnOpenVisions.Location = new System.Drawing.Point(540, 5);
			this.btnOpenVisions.Size = new System.Drawing.Size(44, 24);
			this.statusPanel.Controls.Add(this.btnOpenVisions);
			// 
			// panelSlideshow: the frames of an animated image
			// 
			this.panelSlideshow.Controls.Add(this.btnPreviousFrame);
			this.panelSlideshow.Controls.Add(this.numActiveFrameSelect);
			this.panelSlideshow.Controls.Add(this.lblFramesSelected);
			this.panelSlideshow.Controls.Add(this.btnNextFrame);
			this.panelSlideshow.Name = "panelSlideshow";
			this.panelSlideshow.Visible = false;
			this.panelSlideshow.Location = new System.Drawing.Point(588, 3);
			this.panelSlideshow.Size = new System.Drawing.Size(150, 28);
			this.statusPanel.Controls.Add(this.panelSlideshow);
			this.btnPreviousFrame.Location = new System.Drawing.Point(0, 2);
			this.btnPreviousFrame.Name = "btnPreviousFrame";
			this.btnPreviousFrame.Size = new System.Drawing.Size(24, 24);
			this.btnPreviousFrame.Text = "<";
			this.toolTip.SetToolTipText(this.btnPreviousFrame, "Previous frame");
			this.btnPreviousFrame.Click += new System.EventHandler(this.btnPreviousFrame_Click);
			this.numActiveFrameSelect.Location = new System.Drawing.Point(28, 4);
			this.numActiveFrameSelect.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
			this.numActiveFrameSelect.Name = "numActiveFrameSelect";
			this.numActiveFrameSelect.Size = new System.Drawing.Size(48, 21);
			this.numActiveFrameSelect.ValueChanged += new System.EventHandler(this.numActiveFrameSelect_ValueChanged);
			this.lblFramesSelected.Location = new System.Drawing.Point(78, 6);
			this.lblFramesSelected.Name = "lblFramesSelected";
			this.lblFramesSelected.Size = new System.Drawing.Size(44, 18);
			this.lblFramesSelected.Text = "frame";
			this.btnNextFrame.Location = new System.Drawing.Point(124, 2);
			this.btnNextFrame.Name = "btnNextFrame";
			this.btnNextFrame.Size = new System.Drawing.Size(24, 24);
			this.btnNextFrame.Text = ">";
			this.toolTip.SetToolTipText(this.btnNextFrame, "Next frame");
			this.btnNextFrame.Click += new System.EventHandler(this.btnNextFrame_Click);
			// 
			// btnFit, btnScaleToSize, btnZoom100, btnZoom200, btnZoom300: no handler of the viewer is theirs; the zoom track bar, btnAuto and btnActualSize do their work
			// 
			this.btnFit.Name = "btnFit";
			this.btnFit.Visible = false;
			this.btnScaleToSize.Name = "btnScaleToSize";
			this.btnScaleToSize.Visible = false;
			this.btnZoom100.Name = "btnZoom100";
			this.btnZoom100.Visible = false;
			this.btnZoom200.Name = "btnZoom200";
			this.btnZoom200.Visible = false;
			this.btnZoom300.Name = "btnZoom300";
			this.btnZoom300.Visible = false;
			// 
			// previewContextMenu: quick edits of the image, and the view options
			// 
			this.previewContextMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
				this.rotateClockwiseToolStripMenuItem,
				this.toolStripMenuItemFlipRotate270,
				this.toolStripMenuItemFlipHoriz,
				this.imageFlipVerticalToolStripMenuItem,
				this.toolStripSeparator3,
				this.toolStripMenuItemResize1024x768,
				this.reducedBy50ToolStripMenuItem,
				this.increasedBy100ToolStripMenuItem,
				this.toolStripSeparator8,
				this.toolStripMenuItemFixBrightness,
				this.toolStripMenuItemFixLevels,
				this.toolStripMenuItemRemoveNoise,
				this.toolStripSeparator10,
				this.imageTrackerToolStripMenuItem,
				this.viewerPreviewToolStripMenuItem,
				this.reloadToolStripMenuItem});
			this.previewContextMenu.Name = "previewContextMenu";
			this.rotateClockwiseToolStripMenuItem.Name = "rotateClockwiseToolStripMenuItem";
			this.rotateClockwiseToolStripMenuItem.Text = "Rotate clockwise";
			this.rotateClockwiseToolStripMenuItem.Click += new System.EventHandler(this.rotateClockwiseToolStripMenuItem_Click);
			this.toolStripMenuItemFlipRotate270.Name = "toolStripMenuItemFlipRotate270";
			this.toolStripMenuItemFlipRotate270.Text = "Rotate counterclockwise";
			this.toolStripMenuItemFlipRotate270.Click += new System.EventHandler(this.rotateCounterclockwiseToolStripMenuItem_Click);
			this.toolStripMenuItemFlipHoriz.Name = "toolStripMenuItemFlipHoriz";
			this.toolStripMenuItemFlipHoriz.Text = "Flip horizontally";
			this.toolStripMenuItemFlipHoriz.Click += new System.EventHandler(this.imageFlipHorizontalToolStripMenuItem_Click);
			this.imageFlipVerticalToolStripMenuItem.Name = "imageFlipVerticalToolStripMenuItem";
			this.imageFlipVerticalToolStripMenuItem.Text = "Flip vertically";
			this.imageFlipVerticalToolStripMenuItem.Click += new System.EventHandler(this.imageFlipVerticalToolStripMenuItem_Click);
			this.toolStripSeparator3.Name = "toolStripSeparator3";
			this.toolStripMenuItemResize1024x768.Name = "toolStripMenuItemResize1024x768";
			this.toolStripMenuItemResize1024x768.Text = "Resize to 1024x768";
			this.toolStripMenuItemResize1024x768.Click += new System.EventHandler(this.imageResizeTo1024x768ToolStripMenuItem_Click);
			this.reducedBy50ToolStripMenuItem.Name = "reducedBy50ToolStripMenuItem";
			this.reducedBy50ToolStripMenuItem.Text = "Reduce by 50%";
			this.reducedBy50ToolStripMenuItem.Click += new System.EventHandler(this.reducedBy50ToolStripMenuItem_Click);
			this.increasedBy100ToolStripMenuItem.Name = "increasedBy100ToolStripMenuItem";
			this.increasedBy100ToolStripMenuItem.Text = "Increase by 100%";
			this.increasedBy100ToolStripMenuItem.Click += new System.EventHandler(this.increasedBy100ToolStripMenuItem_Click);
			this.toolStripSeparator8.Name = "toolStripSeparator8";
			this.toolStripMenuItemFixBrightness.Name = "toolStripMenuItemFixBrightness";
			this.toolStripMenuItemFixBrightness.Text = "Fix brightness";
			this.toolStripMenuItemFixBrightness.Click += new System.EventHandler(this.toolStripMenuItemFixBrightness_Click);
			this.toolStripMenuItemFixLevels.Name = "toolStripMenuItemFixLevels";
			this.toolStripMenuItemFixLevels.Text = "Fix levels";
			this.toolStripMenuItemFixLevels.Click += new System.EventHandler(this.toolStripMenuItemFixLevels_Click);
			this.toolStripMenuItemRemoveNoise.Name = "toolStripMenuItemRemoveNoise";
			this.toolStripMenuItemRemoveNoise.Text = "Remove noise";
			this.toolStripMenuItemRemoveNoise.Click += new System.EventHandler(this.toolStripMenuItemRemoveNoise_Click);
			this.toolStripSeparator10.Name = "toolStripSeparator10";
			this.imageTrackerToolStripMenuItem.Name = "imageTrackerToolStripMenuItem";
			this.imageTrackerToolStripMenuItem.Text = "Image tracker";
			this.imageTrackerToolStripMenuItem.CheckOnClick = true;
			this.imageTrackerToolStripMenuItem.Click += new System.EventHandler(this.imageTrackerToolStripMenuItem_Click);
			this.viewerPreviewToolStripMenuItem.Name = "viewerPreviewToolStripMenuItem";
			this.viewerPreviewToolStripMenuItem.Text = "Next and previous images";
			this.viewerPreviewToolStripMenuItem.CheckOnClick = true;
			this.viewerPreviewToolStripMenuItem.Click += new System.EventHandler(this.viewerPreviewToolStripMenuItem_Click);
			this.reloadToolStripMenuItem.Name = "reloadToolStripMenuItem";
			this.reloadToolStripMenuItem.Text = "Reload";
			this.reloadToolStripMenuItem.Click += new System.EventHandler(this.reloadToolStripMenuItem_Click);
			// 
			// contextMenuForTool: opened by btnOptions
			// 
			this.contextMenuForTool.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
				this.nextImageToolStripMenuItem,
				this.previousImageToolStripMenuItem,
				this.editToolStripMenuItem,
				this.deleteToolStripMenuItem,
				this.slideshowToolStripMenuItem,
				this.printToolStripMenuItem,
				this.toolRotateClockwiseToolStripMenuItem,
				this.toolRotateCounterclockwiseToolStripMenuItem,
				this.toolFlipHorizontallyToolStripMenuItem,
				this.toolFlipVerticallyToolStripMenuItem,
				this.imageResizeTo800x600ToolStripMenuItem,
				this.imageResizeTo1920x1440ToolStripMenuItem,
				this.releaseImageToolStripMenuItem});
			this.contextMenuForTool.Name = "contextMenuForTool";
			this.nextImageToolStripMenuItem.Name = "nextImageToolStripMenuItem";
			this.nextImageToolStripMenuItem.Text = "Next image";
			this.nextImageToolStripMenuItem.Click += new System.EventHandler(this.nextImageToolStripMenuItem_Click);
			this.previousImageToolStripMenuItem.Name = "previousImageToolStripMenuItem";
			this.previousImageToolStripMenuItem.Text = "Previous image";
			this.previousImageToolStripMenuItem.Click += new System.EventHandler(this.previousImageToolStripMenuItem_Click);
			this.editToolStripMenuItem.Name = "editToolStripMenuItem";
			this.editToolStripMenuItem.Text = "Edit";
			this.editToolStripMenuItem.Click += new System.EventHandler(this.editToolStripMenuItem_Click);
			this.deleteToolStripMenuItem.Name = "deleteToolStripMenuItem";
			this.deleteToolStripMenuItem.Text = "Delete";
			this.deleteToolStripMenuItem.Click += new System.EventHandler(this.deleteToolStripMenuItem_Click);
			this.slideshowToolStripMenuItem.Name = "slideshowToolStripMenuItem";
			this.slideshowToolStripMenuItem.Text = "Slideshow";
			this.slideshowToolStripMenuItem.Click += new System.EventHandler(this.slideshowToolStripMenuItem_Click);
			this.printToolStripMenuItem.Name = "printToolStripMenuItem";
			this.printToolStripMenuItem.Text = "Print";
			this.printToolStripMenuItem.Click += new System.EventHandler(this.printToolStripMenuItem_Click);
			this.toolRotateClockwiseToolStripMenuItem.Name = "toolRotateClockwiseToolStripMenuItem";
			this.toolRotateClockwiseToolStripMenuItem.Text = "Rotate clockwise";
			this.toolRotateClockwiseToolStripMenuItem.Click += new System.EventHandler(this.toolRotateClockwise_Click);
			this.toolRotateCounterclockwiseToolStripMenuItem.Name = "toolRotateCounterclockwiseToolStripMenuItem";
			this.toolRotateCounterclockwiseToolStripMenuItem.Text = "Rotate counterclockwise";
			this.toolRotateCounterclockwiseToolStripMenuItem.Click += new System.EventHandler(this.toolRotateCounterclockwise_Click);
			this.toolFlipHorizontallyToolStripMenuItem.Name = "toolFlipHorizontallyToolStripMenuItem";
			this.toolFlipHorizontallyToolStripMenuItem.Text = "Flip horizontally";
			this.toolFlipHorizontallyToolStripMenuItem.Click += new System.EventHandler(this.toolFlipHorizontally_Click);
			this.toolFlipVerticallyToolStripMenuItem.Name = "toolFlipVerticallyToolStripMenuItem";
			this.toolFlipVerticallyToolStripMenuItem.Text = "Flip vertically";
			this.toolFlipVerticallyToolStripMenuItem.Click += new System.EventHandler(this.toolFlipVertically_Click);
			this.imageResizeTo800x600ToolStripMenuItem.Name = "imageResizeTo800x600ToolStripMenuItem";
			this.imageResizeTo800x600ToolStripMenuItem.Text = "Resize to 800x600";
			this.imageResizeTo800x600ToolStripMenuItem.Click += new System.EventHandler(this.imageResizeTo800x600ToolStripMenuItem_Click);
			this.imageResizeTo1920x1440ToolStripMenuItem.Name = "imageResizeTo1920x1440ToolStripMenuItem";
			this.imageResizeTo1920x1440ToolStripMenuItem.Text = "Resize to 1920x1440";
			this.imageResizeTo1920x1440ToolStripMenuItem.Click += new System.EventHandler(this.imageResizeTo1920x1440ToolStripMenuItem_Click);
			this.releaseImageToolStripMenuItem.Name = "releaseImageToolStripMenuItem";
			this.releaseImageToolStripMenuItem.Text = "Release image";
			this.releaseImageToolStripMenuItem.Click += new System.EventHandler(this.releaseImageToolStripMenuItem_Click);
			// 
			// toolStripMenuItemEqualize: no quick edit equalizes; kept out of the menus
			// 
			this.toolStripMenuItemEqualize.Name = "toolStripMenuItemEqualize";
			this.toolStripMenuItemEqualize.Text = "Equalize";
			// 
			// ImageViewer
			// 
			this.AllowDrop = true;
			this.ClientSize = new System.Drawing.Size(800, 600);
			this.KeyPreview = true;
			this.MinimumSize = new System.Drawing.Size(400, 300);
			this.Name = "ImageViewer";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Image Viewer";
			this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.ImageViewerControl_KeyDown);
			this.DragDrop += new System.Windows.Forms.DragEventHandler(this.ImageViewer_DragDrop);
			this.DragEnter += new System.Windows.Forms.DragEventHandler(this.ImageViewer_DragEnter);
			this.Disposed += new System.EventHandler(this.ImageViewerControl_Disposed);
			((System.ComponentModel.ISupportInitialize)(this.numActiveFrameSelect)).EndInit();
			this.contextMenuForTool.ResumeLayout(false);
			this.previewContextMenu.ResumeLayout(false);
			this.panelNext.ResumeLayout(false);
			this.panelPrev.ResumeLayout(false);
			this.panelSlideshow.ResumeLayout(false);
			this.statusPanel.ResumeLayout(false);
			this.ContainerPanel.ResumeLayout(false);
			this.ContainerPanel.PerformLayout();
			this.ResumeLayout(false);
		}
	}
}
