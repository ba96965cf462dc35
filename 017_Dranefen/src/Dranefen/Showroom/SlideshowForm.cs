/*
 * Plays a list of image files as slides on a SlideshowStage inside a modal dialog. Buttons,
 * context-menu items and a track bar drive the stage's navigation, and the stage's change events
 * update icons, tooltips and the track bar in return. The file-list constructor reads size,
 * engine, background, fit and timing settings from ShowroomPanel.Configuration, builds the slides
 * through LoadSlides, and leaves starting playback to OnLoad. The flag syncingSlidesTrack is
 * shared between the track-bar handlers and the stage's index and playing handlers so an update
 * made in one direction is not echoed back. The flag closingRequested lets CloseDialog leave full
 * screen without the resulting event saving the mode.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Forms;
using Dranefen.Slideshow;
using Dranefen.Thumbnails;

namespace Dranefen.Showroom
{
    public sealed partial class SlideshowForm : ZalbeTia.SkinnedForm
    {
        /// <summary>
        /// Set by CloseDialog and cleared by ShowSlideshowDialog. While it is true, full-screen
        /// change events neither save the mode nor resize the stage, and ShowSlideshowDialog
        /// returns without showing the dialog.
        /// </summary>
        private bool closingRequested;
        /// <summary>
        /// Re-entrancy guard, set only for the duration of a single track-bar-to-stage or
        /// stage-to-track-bar update.
        /// </summary>
        private bool syncingSlidesTrack;
        /// <summary>
        /// Stored by the file-list constructor and read once in OnLoad.
        /// </summary>
        private bool playAndShowOnLoad;
        private IContainer components;
        public SlideshowStage Stage;
        private ContextMenuStrip contextMenu;
        private ToolStripMenuItem OptionsPlay;
        private ToolStripMenuItem OptionsStop;
        private ToolStripSeparator toolStripSeparator1;
        private ToolStripMenuItem OptionsPrevious;
        private ToolStripMenuItem OptionsNext;
        private ToolStripSeparator toolStripSeparator2;
        private ToolStripMenuItem OptionsPlayPause;
        private ToolStripMenuItem OptionsFullScreen;
        private ToolStripMenuItem OptionsExitFullScreen;
        private ToolStripSeparator toolStripSeparator3;
        private ZalbeTia.SimplePanel controlsPanel;
        private ZalbeTia.IconButton ButtonFullScreen;
        private ZalbeTia.IconButton ButtonPreviousSlide;
        private ZalbeTia.IconButton ButtonNextSlide;
        private ZalbeTia.IconButton ButtonPlayPause;
        private ZalbeTia.Components.ToolTip toolTip;
        private ZalbeTia.HorizontalTrackBar slidesTrackBar;
        public Panel pnlStage;
        private ZalbeTia.Separator controlsSeparator;
        private ZalbeTia.IconButton ButtonAnchorControls;
        private ToolStripMenuItem OptionsAnchorPanels;
        private ToolStripMenuItem OptionsClose;
        private ZalbeTia.IconButton ButtonFirstSlide;
        private ZalbeTia.IconButton ButtonLastSlide;
        private ToolStripMenuItem OptionsFit;
        private ToolStripMenuItem ContextMenu_Fit_Original;
        private ToolStripMenuItem ContextMenu_Fit_Zoom;
        private ToolStripMenuItem ContextMenu_Fit_Fill;
        private ToolStripMenuItem ContextMenu_Fit_Stretch;
        private ToolStripSeparator toolStripSeparator4;

        /// <summary>
        /// Designer setup runs first so the fit menu items exist before their check marks are set
        /// from the configuration.
        /// </summary>
        public SlideshowForm()
        {
            InitializeComponent();
            RefreshFitContextMenuChecks();
        }

        public SlideshowForm(string[] files, string startImagePath, bool playAndShow)
            : this()
        {
            this.Size = new Size(ShowroomPanel.Configuration.SlideshowWindowWidth,
                ShowroomPanel.Configuration.SlideshowWindowHeight);

            this.Stage.EngineType = ShowroomPanel.Configuration.SlideshowEngineType;
            this.Stage.BackgroundBrush = new SolidBrush(
                ShowroomPanel.Configuration.SlideshowBackgroundColor);
            this.Stage.ImageFitType = ShowroomPanel.Configuration.SlideshowImageFitType;

            // The render size is the primary screen's bounds when full screen was last saved,
            // otherwise the stage control's own size. Stage_FullScreenChanged makes the same
            // choice whenever the mode changes.
            if (ShowroomPanel.Configuration.SlideshowFullScreen)
                this.Stage.StageSize = Screen.PrimaryScreen.Bounds.Size;
            else
                this.Stage.StageSize = this.Stage.Size;

            // If the configured engine throws during initialization, the stage falls back to GDI
            // and tries once more. A failure in that retry is not caught and leaves the
            // constructor.
            try
            {
                this.Stage.InitializeEngine();
            }
            catch
            {
                this.Stage.EngineType = EngineType.GDI;
                this.Stage.InitializeEngine();
            }

            LoadSlides(files, ShowroomPanel.Configuration.SlideshowShowText,
                ShowroomPanel.Configuration.SlideshowImageTransitionType,
                ShowroomPanel.Configuration.SlideshowTextTransitionType,
                ShowroomPanel.Configuration.SlideshowSlideTime,
                ShowroomPanel.Configuration.SlideshowSlideTransitionTime);

            // A null or empty start path leaves the current slide index as LoadSlides left it.
            if (!string.IsNullOrEmpty(startImagePath))
                this.Stage.SkipTo(startImagePath);

            // Playback is not started here; OnLoad starts it once the form loads.
            this.playAndShowOnLoad = playAndShow;
        }

        private void ButtonPlay_Click(object sender, EventArgs e)
        {
            this.Stage.Play();
        }

        private void ButtonStop_Click(object sender, EventArgs e)
        {
            this.Stage.Stop();
        }

        private void ButtonFirstSlide_Click(object sender, EventArgs e)
        {
            this.Stage.FirstSlide();
        }

        private void ButtonLastSlide_Click(object sender, EventArgs e)
        {
            this.Stage.LastSlide();
        }

        private void ButtonPreviousSlide_Click(object sender, EventArgs e)
        {
            this.Stage.PreviousSlide();
        }

        private void ButtonNextSlide_Click(object sender, EventArgs e)
        {
            this.Stage.NextSlide();
        }

        private void ButtonFullScreen_Click(object sender, EventArgs e)
        {
            this.Stage.EnterFullScreen(this.pnlStage);
        }

        private void ButtonExitFullScreen_Click(object sender, EventArgs e)
        {
            this.Stage.ExitFullScreen();
        }

        private void OptionsClose_Click(object sender, EventArgs e)
        {
            CloseDialog();
        }

        private void ButtonToggleFullScreen_Click(object sender, EventArgs e)
        {
            ToggleFullScreen();
        }

        private void OptionsNext_Click(object sender, EventArgs e)
        {
            this.Stage.NextSlide();
        }

        private void OptionsPrevious_Click(object sender, EventArgs e)
        {
            this.Stage.PreviousSlide();
        }

        private void OptionsFirst_Click(object sender, EventArgs e)
        {
            this.Stage.FirstSlide();
        }

        private void OptionsLast_Click(object sender, EventArgs e)
        {
            this.Stage.LastSlide();
        }

        /// <summary>
        /// Chooses Stop or Play from the stage's state at the moment of the click.
        /// </summary>
        private void OptionsPlayPause_Click(object sender, EventArgs e)
        {
            if (this.Stage.IsPlaying)
                this.Stage.Stop();
            else
                this.Stage.Play();
        }

        private void OptionsAnchorPanels_Click(object sender, EventArgs e)
        {
            this.Stage.AnchorControlsPanels = !this.Stage.AnchorControlsPanels;
        }

        private void OnClick(object sender, MouseEventArgs e)
        {
            OnClickProcess();
        }

        /// <summary>
        /// Jumps the stage to the track bar's value. The guard drops the call if a sync between the
        /// track bar and the stage is already running.
        /// </summary>
        private void slideTrackBar_MouseDown(object sender, EventArgs e)
        {
            if (this.syncingSlidesTrack)
                return;

            this.syncingSlidesTrack = true;

            this.Stage.SkipTo(this.slidesTrackBar.Value);

            this.syncingSlidesTrack = false;
        }

        /// <summary>
        /// Visibility is recomputed each time the menu opens. When playing is not allowed, Play,
        /// Stop and the first separator are all hidden. Otherwise exactly one of Play and Stop
        /// shows, for example Play when the stage is stopped. Exactly one of the two full-screen
        /// items is visible.
        /// </summary>
        private void ButtonSlideshowMenu_ContextClick(object sender, ZalbeTia.ContextEventArgs e)
        {
            this.OptionsPlay.Visible = !this.Stage.IsPlaying && this.Stage.AllowPlaying;
            this.OptionsStop.Visible = this.Stage.IsPlaying && this.Stage.AllowPlaying;
            this.OptionsExitFullScreen.Visible = this.Stage.FullScreen;
            this.OptionsFullScreen.Visible = !this.Stage.FullScreen;
            this.toolStripSeparator1.Visible = this.Stage.AllowPlaying;
        }

        private void Stage_FullScreenChanged(object sender, EventArgs e)
        {
            // Skips the update when CloseDialog caused the exit, so the saved full-screen
            // preference still holds the mode the user had.
            if (this.closingRequested)
                return;

            // Writes the mode into the shared configuration, which OnClosing saves and the next
            // constructor and OnLoad read.
            ShowroomConfiguration configuration = ShowroomPanel.Configuration;
            configuration.SlideshowFullScreen = this.Stage.FullScreen;

            if (this.Stage.FullScreen)
            {
                this.Stage.StageSize = Screen.PrimaryScreen.Bounds.Size;
                this.ButtonFullScreen.Image = Properties.Resources.FS_EXIT_FS;
                this.toolTip.SetToolTipText(this.ButtonFullScreen,
                    TextHelpers.DecodeBase64Text("RQB4AGkAdAAgAEYAdQBsAGwAIABTAGMAcgBlAGUAbgAgAE0AbwBkAGUA"));
            }
            else
            {
                this.Stage.StageSize = this.Stage.Size;
                this.ButtonFullScreen.Image = Properties.Resources.FS_ENTER_FS;
                this.toolTip.SetToolTipText(this.ButtonFullScreen,
                    TextHelpers.DecodeBase64Text("RQBuAHQAZQByACAARgB1AGwAbAAgAFMAYwByAGUAZQBuACAATQBvAGQAZQA="));
            }

            // Runs after StageSize has been updated, in both directions of the switch.
            this.Stage.ClearEngineResources();
        }

        private void Stage_PlayingChanged(object sender, EventArgs e)
        {
            // Button images and tooltips are not touched while the form is being disposed.
            if (this.Disposing)
                return;

            this.ButtonPlayPause.Image = this.Stage.IsPlaying
                ? Properties.Resources.Pause_2
                : Properties.Resources.Play_2;

            this.toolTip.SetToolTipText(this.ButtonPlayPause,
                this.Stage.IsPlaying
                    ? TextHelpers.DecodeBase64Text("UABhAHUAcwBlACAAUwBsAGkAZABlAHMAaABvAHcA")
                    : TextHelpers.DecodeBase64Text("UABsAGEAeQAgAFMAbABpAGQAZQBzAGgAbwB3AA=="));

            // The range update is skipped while another sync holds the guard.
            if (this.syncingSlidesTrack)
                return;

            // The track-bar range is reset only when playback starts. For example, 5 slides give
            // Minimum 0 and Maximum 4.
            if (this.Stage.IsPlaying)
            {
                this.syncingSlidesTrack = true;
                this.slidesTrackBar.Minimum = 0;
                this.slidesTrackBar.Maximum = this.Stage.Slides.Count - 1;
                this.syncingSlidesTrack = false;
            }
        }

        private void Stage_AllowPlayingChanged(object sender, EventArgs e)
        {
            this.ButtonPlayPause.Enabled = this.Stage.AllowPlaying;
        }

        private void Stage_CurrentSlideIndexChanged(object sender, EventArgs e)
        {
            // Sets the guard while the value is copied, so a track-bar-driven SkipTo is not fed
            // back into the stage.
            if (this.syncingSlidesTrack)
                return;

            this.syncingSlidesTrack = true;
            this.slidesTrackBar.Value = this.Stage.CurrentSlideIndex;
            this.syncingSlidesTrack = false;
        }

        private void Stage_AnchorControlsPanelsChanged(object sender, EventArgs e)
        {
            this.ButtonAnchorControls.Image = this.Stage.AnchorControlsPanels
                ? Properties.Resources.Anchored
                : Properties.Resources.NoAnchored;
        }

        private void Stage_DoubleClick(object sender, EventArgs e)
        {
            ToggleFullScreen();
        }

        /// <summary>
        /// Shared by the toggle button, double-clicking the stage, OnLoad and ShowSlideshowDialog.
        /// Entering full screen hands pnlStage to the stage.
        /// </summary>
        private void ToggleFullScreen()
        {
            if (this.Stage.FullScreen)
                this.Stage.ExitFullScreen();
            else
                this.Stage.EnterFullScreen(this.pnlStage);
        }

        /// <summary>
        /// Does the same guarded SkipTo as slideTrackBar_MouseDown, taking the target index from
        /// the track bar's current value.
        /// </summary>
        private void OnClickProcess()
        {
            if (this.syncingSlidesTrack)
                return;

            this.syncingSlidesTrack = true;
            this.Stage.SkipTo(this.slidesTrackBar.Value);
            this.syncingSlidesTrack = false;
        }

        /// <summary>
        /// Pressing Escape goes through CloseDialog, so full screen is left before the form closes.
        /// </summary>
        private void CloseOnEscape(object sender, PreviewKeyDownEventArgs e)
        {
            if (e.KeyCode == Keys.Escape)
                this.CloseDialog();
        }

        /// <summary>
        /// Play runs before base.OnLoad. Full screen is entered only when playAndShow was requested
        /// and the configuration's full-screen flag is set.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            if (playAndShowOnLoad)
            {
                this.Stage.Play();
                if (ShowroomPanel.Configuration.SlideshowFullScreen)
                    ToggleFullScreen();
            }

            base.OnLoad(e);
        }

        /// <summary>
        /// Saves the shared configuration, including the full-screen flag and fit type written by
        /// the handlers, before the base closing logic runs.
        /// </summary>
        protected override void OnClosing(CancelEventArgs e)
        {
            // Save window configuration.
            ShowroomPanel.Configuration.SaveConfiguration();

            base.OnClosing(e);
        }

        /// <summary>
        /// Navigation needs more than one slide: with 0 or 1 slides, all six controls are disabled,
        /// and with 2 or more they are enabled. The chained assignment gives every control the same
        /// value.
        /// </summary>
        internal void RefreshNavigationButtons()
        {
            bool hasImages = this.Stage.Slides.Count > 1;

            this.ButtonPlayPause.Enabled = this.slidesTrackBar.Enabled = this.ButtonNextSlide.Enabled
                = this.ButtonLastSlide.Enabled = this.ButtonPreviousSlide.Enabled
                    = this.ButtonFirstSlide.Enabled = hasImages;
        }

        /// <summary>
        /// A null array keeps the existing slides but still refreshes the buttons. A non-null array
        /// replaces every slide, and an empty one leaves the stage with no slides. Each file gets
        /// the same time, transition time and transition types.
        /// </summary>
        internal void LoadSlides(string[] files, bool showText,
            TransitionType imageTransitionType, TransitionType textTransitionType,
            int slideTime, int slideTransitionTime)
        {
            if (files != null)
            {
                this.Stage.Slides.Clear();

                foreach (string filename in files)
                {
                    Slide slide = new Slide();
                    slide.Time = slideTime;
                    slide.TransitionTime = slideTransitionTime;
                    slide.ImagePath = filename;
                    slide.SetImageTransitionType(imageTransitionType);

                    // When text is shown, the caption is the file path itself, drawn in white, and
                    // each slide gets its own Font instance.
                    if (showText)
                    {
                        slide.Text = filename;
                        slide.Font = new Font(TextHelpers.DecodeBase64Text("QwBlAG4AdAB1AHIAeQAgAEcAbwB0AGgAaQBjAA=="), 10.0f,
                            FontStyle.Bold);
                        slide.TextRelativePosition = new PointF(0.02f, 0.02f);
                        slide.SetTextTransitionType(textTransitionType);
                        slide.FontColor = Color.White;
                    }

                    this.Stage.Slides.Add(slide);
                }
            }

            RefreshNavigationButtons();
        }

        internal void ShowSlideshow(bool fullScreen)
        {
            ShowSlideshowDialog(null, fullScreen);
        }

        /// <summary>
        /// Clears closingRequested, then enters full screen if asked. If a close was requested
        /// during that switch, the dialog is not shown. ShowDialog blocks until the form closes,
        /// with or without an owner.
        /// </summary>
        internal void ShowSlideshowDialog(Control owner, bool fullScreen)
        {
            this.closingRequested = false;
            if (fullScreen)
                ToggleFullScreen();

            if (this.closingRequested)
                return;

            if (owner != null)
                base.ShowDialog(owner);
            else
                base.ShowDialog();
        }

        internal void CloseDialog()
        {
            // The flag is set before leaving full screen, so the FullScreenChanged event raised by
            // ExitFullScreen returns early and the saved preference is kept.
            this.closingRequested = true;
            if (this.Stage.FullScreen)
                this.Stage.ExitFullScreen();
            // Close is skipped while the form is already being disposed.
            if (!this.Disposing)
                this.Close();
        }

        /// <summary>
        /// Each fit item writes its mode to the shared configuration, then RefreshFitContextMenu
        /// updates the checks and the engine.
        /// </summary>
        private void ContextMenu_Fit_Original_Click(object sender, EventArgs e)
        {
            ShowroomPanel.Configuration.SlideshowImageFitType = ThumbnailFitTypes.NoResize;
            RefreshFitContextMenu();
        }

        private void ContextMenu_Fit_Zoom_Click(object sender, EventArgs e)
        {
            ShowroomPanel.Configuration.SlideshowImageFitType = ThumbnailFitTypes.ProportionalFit;
            RefreshFitContextMenu();
        }

        private void ContextMenu_Fit_Fill_Click(object sender, EventArgs e)
        {
            ShowroomPanel.Configuration.SlideshowImageFitType = ThumbnailFitTypes.FitWithoutStretch;
            RefreshFitContextMenu();
        }

        private void ContextMenu_Fit_Stretch_Click(object sender, EventArgs e)
        {
            ShowroomPanel.Configuration.SlideshowImageFitType = ThumbnailFitTypes.StretchToFit;
            RefreshFitContextMenu();
        }

        /// <summary>
        /// The menu checks are updated first, then the engine receives the mode now stored in the
        /// configuration.
        /// </summary>
        private void RefreshFitContextMenu()
        {
            RefreshFitContextMenuChecks();
            this.Stage.SetEngineImageFitType(ShowroomPanel.Configuration.SlideshowImageFitType);
        }

        /// <summary>
        /// Exactly one item is checked when the configured value is one of the four fit types; any
        /// other value leaves all four unchecked.
        /// </summary>
        private void RefreshFitContextMenuChecks()
        {
            ContextMenu_Fit_Original.Checked = ShowroomPanel.Configuration.SlideshowImageFitType
                == ThumbnailFitTypes.NoResize;
            ContextMenu_Fit_Zoom.Checked = ShowroomPanel.Configuration.SlideshowImageFitType
                == ThumbnailFitTypes.ProportionalFit;
            ContextMenu_Fit_Fill.Checked = ShowroomPanel.Configuration.SlideshowImageFitType
                == ThumbnailFitTypes.FitWithoutStretch;
            ContextMenu_Fit_Stretch.Checked = ShowroomPanel.Configuration.SlideshowImageFitType
                == ThumbnailFitTypes.StretchToFit;
        }

        /// <summary>
        /// Disposes the designer's component container only on explicit disposal, then lets the
        /// base form release its own resources.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
                components.Dispose();
            base.Dispose(disposing);
        }
    }
}
