using System;
using System.Drawing;
using System.Windows.Forms;
using Dranefen.Slideshow;

namespace Dranefen.Showroom
{
    public sealed partial class SlideshowForm
    {
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.toolTip = new ZalbeTia.Components.ToolTip();
            this.pnlStage = new Panel();
            this.Stage = new SlideshowStage();
            this.controlsPanel = new ZalbeTia.SimplePanel();
            this.ButtonFirstSlide = new ZalbeTia.IconButton();
            this.ButtonPreviousSlide = new ZalbeTia.IconButton();
            this.ButtonPlayPause = new ZalbeTia.IconButton();
            this.ButtonNextSlide = new ZalbeTia.IconButton();
            this.ButtonLastSlide = new ZalbeTia.IconButton();
            this.controlsSeparator = new ZalbeTia.Separator();
            this.slidesTrackBar = new ZalbeTia.HorizontalTrackBar();
            this.ButtonAnchorControls = new ZalbeTia.IconButton();
            this.ButtonFullScreen = new ZalbeTia.IconButton();
            this.contextMenu = new ContextMenuStrip(this.components);
            this.OptionsPlay = new ToolStripMenuItem();
            this.OptionsStop = new ToolStripMenuItem();
            this.toolStripSeparator1 = new ToolStripSeparator();
            this.OptionsPrevious = new ToolStripMenuItem();
            this.OptionsNext = new ToolStripMenuItem();
            this.toolStripSeparator2 = new ToolStripSeparator();
            this.OptionsPlayPause = new ToolStripMenuItem();
            this.OptionsFullScreen = new ToolStripMenuItem();
            this.OptionsExitFullScreen = new ToolStripMenuItem();
            this.toolStripSeparator3 = new ToolStripSeparator();
            this.OptionsAnchorPanels = new ToolStripMenuItem();
            this.OptionsFit = new ToolStripMenuItem();
            this.ContextMenu_Fit_Original = new ToolStripMenuItem();
            this.ContextMenu_Fit_Zoom = new ToolStripMenuItem();
            this.ContextMenu_Fit_Fill = new ToolStripMenuItem();
            this.ContextMenu_Fit_Stretch = new ToolStripMenuItem();
            this.toolStripSeparator4 = new ToolStripSeparator();
            this.OptionsClose = new ToolStripMenuItem();
            this.ContainerPanel.SuspendLayout();
            this.pnlStage.SuspendLayout();
            this.Stage.SuspendLayout();
            this.controlsPanel.SuspendLayout();
            this.contextMenu.SuspendLayout();
            this.SuspendLayout();
            // 
            // ContainerPanel
            // 
            this.ContainerPanel.Controls.Add(this.pnlStage);
            // 
            // pnlStage: what goes full screen (the stage with its controls panel)
            // 
            this.pnlStage.BackColor = Color.Black;
            this.pnlStage.Controls.Add(this.Stage);
            this.pnlStage.Dock = DockStyle.Fill;
            this.pnlStage.Name = "pnlStage";
            this.pnlStage.PreviewKeyDown += new PreviewKeyDownEventHandler(this.CloseOnEscape);
            // 
            // controlsPanel: laid over the bottom of the stage, which slides it away while the mouse is elsewhere
            // 
            this.controlsPanel.Controls.Add(this.ButtonFirstSlide);
            this.controlsPanel.Controls.Add(this.ButtonPreviousSlide);
            this.controlsPanel.Controls.Add(this.ButtonPlayPause);
            this.controlsPanel.Controls.Add(this.ButtonNextSlide);
            this.controlsPanel.Controls.Add(this.ButtonLastSlide);
            this.controlsPanel.Controls.Add(this.controlsSeparator);
            this.controlsPanel.Controls.Add(this.slidesTrackBar);
            this.controlsPanel.Controls.Add(this.ButtonAnchorControls);
            this.controlsPanel.Controls.Add(this.ButtonFullScreen);
            this.controlsPanel.Name = "controlsPanel";
            this.controlsPanel.Size = new Size(790, 40);
            // 
            // ButtonFirstSlide
            // 
            this.ButtonFirstSlide.Location = new Point(8, 6);
            this.ButtonFirstSlide.Name = "ButtonFirstSlide";
            this.ButtonFirstSlide.Size = new Size(28, 28);
            this.ButtonFirstSlide.TabIndex = 1;
            this.ButtonFirstSlide.Text = "|<";
            this.toolTip.SetToolTipText(this.ButtonFirstSlide, "First slide");
            this.ButtonFirstSlide.Click += new EventHandler(this.ButtonFirstSlide_Click);
            this.ButtonFirstSlide.PreviewKeyDown += new PreviewKeyDownEventHandler(this.CloseOnEscape);
            // 
            // ButtonPreviousSlide
            // 
            this.ButtonPreviousSlide.Location = new Point(40, 6);
            this.ButtonPreviousSlide.Name = "ButtonPreviousSlide";
            this.ButtonPreviousSlide.Size = new Size(28, 28);
            this.ButtonPreviousSlide.TabIndex = 2;
            this.ButtonPreviousSlide.Text = "<";
            this.toolTip.SetToolTipText(this.ButtonPreviousSlide, "Previous slide");
            this.ButtonPreviousSlide.Click += new EventHandler(this.ButtonPreviousSlide_Click);
            this.ButtonPreviousSlide.PreviewKeyDown += new PreviewKeyDownEventHandler(this.CloseOnEscape);
            // 
            // ButtonPlayPause
            // 
            this.ButtonPlayPause.Image = Properties.Resources.Play_2;
            this.ButtonPlayPause.Location = new Point(72, 6);
            this.ButtonPlayPause.Name = "ButtonPlayPause";
            this.ButtonPlayPause.Size = new Size(28, 28);
            this.ButtonPlayPause.TabIndex = 3;
            this.toolTip.SetToolTipText(this.ButtonPlayPause, "Play");
            this.ButtonPlayPause.Click += new EventHandler(this.OptionsPlayPause_Click);
            this.ButtonPlayPause.PreviewKeyDown += new PreviewKeyDownEventHandler(this.CloseOnEscape);
            // 
            // ButtonNextSlide
            // 
            this.ButtonNextSlide.Location = new Point(104, 6);
            this.ButtonNextSlide.Name = "ButtonNextSlide";
            this.ButtonNextSlide.Size = new Size(28, 28);
            this.ButtonNextSlide.TabIndex = 4;
            this.ButtonNextSlide.Text = ">";
            this.toolTip.SetToolTipText(this.ButtonNextSlide, "Next slide");
            this.ButtonNextSlide.Click += new EventHandler(this.ButtonNextSlide_Click);
            this.ButtonNextSlide.PreviewKeyDown += new PreviewKeyDownEventHandler(this.CloseOnEscape);
            // 
            // ButtonLastSlide
            // 
            this.ButtonLastSlide.Location = new Point(136, 6);
            this.ButtonLastSlide.Name = "ButtonLastSlide";
            this.ButtonLastSlide.Size = new Size(28, 28);
            this.ButtonLastSlide.TabIndex = 5;
            this.ButtonLastSlide.Text = ">|";
            this.toolTip.SetToolTipText(this.ButtonLastSlide, "Last slide");
            this.ButtonLastSlide.Click += new EventHandler(this.ButtonLastSlide_Click);
            this.ButtonLastSlide.PreviewKeyDown += new PreviewKeyDownEventHandler(this.CloseOnEscape);
            // 
            // controlsSeparator
            // 
            this.controlsSeparator.Location = new Point(170, 6);
            this.controlsSeparator.Name = "controlsSeparator";
            this.controlsSeparator.Size = new Size(2, 28);
            // 
            // slidesTrackBar: skips to the slide chosen; the stage moves it as the slides change
            // 
            this.slidesTrackBar.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.slidesTrackBar.Location = new Point(178, 6);
            this.slidesTrackBar.Name = "slidesTrackBar";
            this.slidesTrackBar.Size = new Size(532, 28);
            this.slidesTrackBar.TabIndex = 6;
            this.slidesTrackBar.ValueChanged += new ZalbeTia.TrackBarBase.ValueChangedHandler(this.slideTrackBar_MouseDown);
            this.slidesTrackBar.MouseUp += new MouseEventHandler(this.OnClick);
            this.slidesTrackBar.PreviewKeyDown += new PreviewKeyDownEventHandler(this.CloseOnEscape);
            // 
            // ButtonAnchorControls
            // 
            this.ButtonAnchorControls.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.ButtonAnchorControls.Image = Properties.Resources.NoAnchored;
            this.ButtonAnchorControls.Location = new Point(718, 6);
            this.ButtonAnchorControls.Name = "ButtonAnchorControls";
            this.ButtonAnchorControls.Size = new Size(28, 28);
            this.ButtonAnchorControls.TabIndex = 7;
            this.toolTip.SetToolTipText(this.ButtonAnchorControls, "Keep the controls shown");
            this.ButtonAnchorControls.Click += new EventHandler(this.OptionsAnchorPanels_Click);
            this.ButtonAnchorControls.PreviewKeyDown += new PreviewKeyDownEventHandler(this.CloseOnEscape);
            // 
            // ButtonFullScreen
            // 
            this.ButtonFullScreen.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.ButtonFullScreen.Image = Properties.Resources.FS_ENTER_FS;
            this.ButtonFullScreen.Location = new Point(750, 6);
            this.ButtonFullScreen.Name = "ButtonFullScreen";
            this.ButtonFullScreen.Size = new Size(28, 28);
            this.ButtonFullScreen.TabIndex = 8;
            this.toolTip.SetToolTipText(this.ButtonFullScreen, "Full screen");
            this.ButtonFullScreen.Click += new EventHandler(this.ButtonToggleFullScreen_Click);
            this.ButtonFullScreen.PreviewKeyDown += new PreviewKeyDownEventHandler(this.CloseOnEscape);
            // 
            // Stage
            // 
            this.Stage.Controls.Add(this.controlsPanel);
            this.Stage.ContextMenuStrip = this.contextMenu;
            this.Stage.ControlsPanel = this.controlsPanel;
            this.Stage.Dock = DockStyle.Fill;
            this.Stage.Name = "Stage";
            this.Stage.TabIndex = 0;
            this.Stage.FullScreenModeChanged += new EventHandler(this.Stage_FullScreenChanged);
            this.Stage.Playing += new EventHandler(this.Stage_PlayingChanged);
            this.Stage.Stopped += new EventHandler(this.Stage_PlayingChanged);
            this.Stage.AllowPlayingChanged += new EventHandler(this.Stage_AllowPlayingChanged);
            this.Stage.CurrentSlideChanged += new EventHandler(this.Stage_CurrentSlideIndexChanged);
            this.Stage.ControlsPanelAnchorChanged += new EventHandler(this.Stage_AnchorControlsPanelsChanged);
            this.Stage.ContextMenuShowing += new EventHandler<ZalbeTia.ContextEventArgs>(this.ButtonSlideshowMenu_ContextClick);
            this.Stage.DoubleClick += new EventHandler(this.Stage_DoubleClick);
            this.Stage.PreviewKeyDown += new PreviewKeyDownEventHandler(this.CloseOnEscape);
            // 
            // contextMenu: opened by a right click on the stage
            // 
            this.contextMenu.Items.AddRange(new ToolStripItem[] {
                this.OptionsPlay,
                this.OptionsStop,
                this.toolStripSeparator1,
                this.OptionsPrevious,
                this.OptionsNext,
                this.toolStripSeparator2,
                this.OptionsPlayPause,
                this.OptionsFullScreen,
                this.OptionsExitFullScreen,
                this.toolStripSeparator3,
                this.OptionsAnchorPanels,
                this.OptionsFit,
                this.toolStripSeparator4,
                this.OptionsClose});
            this.contextMenu.Name = "contextMenu";
            this.OptionsPlay.Name = "OptionsPlay";
            this.OptionsPlay.Text = "Play";
            this.OptionsPlay.Click += new EventHandler(this.ButtonPlay_Click);
            this.OptionsStop.Name = "OptionsStop";
            this.OptionsStop.Text = "Stop";
            this.OptionsStop.Click += new EventHandler(this.ButtonStop_Click);
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.OptionsPrevious.Name = "OptionsPrevious";
            this.OptionsPrevious.Text = "Previous";
            this.OptionsPrevious.Click += new EventHandler(this.OptionsPrevious_Click);
            this.OptionsNext.Name = "OptionsNext";
            this.OptionsNext.Text = "Next";
            this.OptionsNext.Click += new EventHandler(this.OptionsNext_Click);
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.OptionsPlayPause.Name = "OptionsPlayPause";
            this.OptionsPlayPause.ShortcutKeyDisplayString = "Space";
            this.OptionsPlayPause.Text = "Play / Pause";
            this.OptionsPlayPause.Click += new EventHandler(this.OptionsPlayPause_Click);
            this.OptionsFullScreen.Name = "OptionsFullScreen";
            this.OptionsFullScreen.Text = "Full screen";
            this.OptionsFullScreen.Click += new EventHandler(this.ButtonFullScreen_Click);
            this.OptionsExitFullScreen.Name = "OptionsExitFullScreen";
            this.OptionsExitFullScreen.Text = "Exit full screen";
            this.OptionsExitFullScreen.Click += new EventHandler(this.ButtonExitFullScreen_Click);
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            this.OptionsAnchorPanels.Name = "OptionsAnchorPanels";
            this.OptionsAnchorPanels.Text = "Keep the controls shown";
            this.OptionsAnchorPanels.Click += new EventHandler(this.OptionsAnchorPanels_Click);
            this.OptionsFit.DropDownItems.AddRange(new ToolStripItem[] {
                this.ContextMenu_Fit_Original,
                this.ContextMenu_Fit_Zoom,
                this.ContextMenu_Fit_Fill,
                this.ContextMenu_Fit_Stretch});
            this.OptionsFit.Name = "OptionsFit";
            this.OptionsFit.Text = "Fit";
            this.ContextMenu_Fit_Original.Name = "ContextMenu_Fit_Original";
            this.ContextMenu_Fit_Original.Text = "Original size";
            this.ContextMenu_Fit_Original.Click += new EventHandler(this.ContextMenu_Fit_Original_Click);
            this.ContextMenu_Fit_Zoom.Name = "ContextMenu_Fit_Zoom";
            this.ContextMenu_Fit_Zoom.Text = "Zoom";
            this.ContextMenu_Fit_Zoom.Click += new EventHandler(this.ContextMenu_Fit_Zoom_Click);
            this.ContextMenu_Fit_Fill.Name = "ContextMenu_Fit_Fill";
            this.ContextMenu_Fit_Fill.Text = "Fill";
            this.ContextMenu_Fit_Fill.Click += new EventHandler(this.ContextMenu_Fit_Fill_Click);
            this.ContextMenu_Fit_Stretch.Name = "ContextMenu_Fit_Stretch";
            this.ContextMenu_Fit_Stretch.Text = "Stretch";
            this.ContextMenu_Fit_Stretch.Click += new EventHandler(this.ContextMenu_Fit_Stretch_Click);
            this.toolStripSeparator4.Name = "toolStripSeparator4";
            this.OptionsClose.Name = "OptionsClose";
            this.OptionsClose.ShortcutKeyDisplayString = "Esc";
            this.OptionsClose.Text = "Close";
            this.OptionsClose.Click += new EventHandler(this.OptionsClose_Click);
            // 
            // SlideshowForm
            // 
            this.BackColor = Color.Black;
            this.ClientSize = new Size(800, 600);
            this.MinimumSize = new Size(320, 240);
            this.Name = "SlideshowForm";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Slideshow";
            this.contextMenu.ResumeLayout(false);
            this.controlsPanel.ResumeLayout(false);
            this.Stage.ResumeLayout(false);
            this.pnlStage.ResumeLayout(false);
            this.ContainerPanel.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
