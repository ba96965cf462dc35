/*
 * Shows the stored showroom, slideshow, preview and tour settings in a settings panel, with check
 * boxes, radio groups, numeric spinners, combo boxes, color swatches and a track bar.
 * UpdateConfigurationPanel reads every value from the shared configuration object into the
 * matching control, clamping or mapping the values where the control's range or form differs from
 * the stored one. The Title and Description overrides give the panel's caption and summary text. A
 * handler can unsubscribe the panel's control-to-configuration step from the configuration's
 * saving event.
 */
namespace Dranefen.Showroom
{
    using System;
    using System.ComponentModel;
    using System.Windows.Forms;
    using Dranefen.General;
    using ZalbeTia;
    using Dranefen.Slideshow;
    using Dranefen.Thumbnails;

    public partial class ShowroomConfigurationPanel : ConfigurationPanel
    {
        /// <summary>
        /// Shared settings object that UpdateConfigurationPanel reads from and whose
        /// SavingConfiguration event DetachSavingHandler unsubscribes from; those methods
        /// dereference it with no null check.
        /// </summary>
        private ShowroomConfiguration configuration;
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.GroupBox optionsGroupBox;
        private System.Windows.Forms.ComboBox engineComboBox;
        private System.Windows.Forms.Label engineLabel;
        private System.Windows.Forms.Label transitionLabel;
        private System.Windows.Forms.Label fitLabel;
        private System.Windows.Forms.Label ratioLabel;
        private System.Windows.Forms.ComboBox textTransitionComboBox;
        private System.Windows.Forms.Label textTransitionLabel;
        private System.Windows.Forms.ComboBox imageTransitionComboBox;
        private System.Windows.Forms.Label imageTransitionLabel;
        private ZalbeTia.CheckBox fullScreenCheckBox;
        private System.Windows.Forms.Label fullScreenLabel;
        private System.Windows.Forms.Label backgroundLabel;
        private ZalbeTia.Panel thumbnailPanel;
        private System.Windows.Forms.Panel backgroundPanel;
        private System.Windows.Forms.Label windowWidthLabel;
        private System.Windows.Forms.Label windowHeightLabel;
        private System.Windows.Forms.Label slideTimeLabel;
        private System.Windows.Forms.NumericUpDown windowWidthUpDown;
        private System.Windows.Forms.NumericUpDown transitionTimeUpDown;
        private System.Windows.Forms.NumericUpDown slideTimeUpDown;
        private System.Windows.Forms.NumericUpDown windowHeightUpDown;
        private ZalbeTia.CheckBox showTextCheckBox;
        private ZalbeTia.Panel engineOptionsPanel;
        private System.Windows.Forms.Panel textColorPanel;
        private ZalbeTia.TabbedPanelsHost tabsHost;
        private ZalbeTia.HostedPanel slideshowTabPanel;
        private ZalbeTia.HostedPanel tourTabPanel;
        private System.Windows.Forms.Label tourLabel;
        private ZalbeTia.RadioButton fitNoEnlargeRadio;
        private ZalbeTia.RadioButton fitAutoRadio;
        private ZalbeTia.RadioButton fitFillRadio;
        private ZalbeTia.RadioButton fitCropRadio;
        private System.Windows.Forms.Label tourIntervalLabel;
        private System.Windows.Forms.Label thumbnailSizeLabel;
        private ZalbeTia.GroupBox slideshowGroup;
        private ZalbeTia.GroupBox tourGroup;
        private ZalbeTia.GroupBox thumbnailGroup;
        private System.Windows.Forms.Label previewLabel;
        private ZalbeTia.GroupBox previewGroup;
        private ZalbeTia.Components.ToolTip toolTip;
        private ZalbeTia.CheckBox fitBoardsWidthCheckBox;
        private ZalbeTia.RadioButton boardRatioNarrowRadio;
        private ZalbeTia.RadioButton boardRatioMediumRadio;
        private ZalbeTia.RadioButton boardRatioOneRadio;
        private ZalbeTia.RadioButton boardRatioWideRadio;
        private ZalbeTia.CheckBox skyBoxCheckBox;
        private ZalbeTia.CheckBox imageTrackerCheckBox;
        private ZalbeTia.CheckBox actualSizeCheckBox;
        private ZalbeTia.CheckBox boardsCountCheckBox;
        private ZalbeTia.CheckBox availableMemoryCheckBox;
        private System.Windows.Forms.NumericUpDown boardsCountUpDown;
        private System.Windows.Forms.Label boardsLimitLabel;
        private System.Windows.Forms.Label animationLabel;
        private System.Windows.Forms.ComboBox imagePreviewSizeComboBox;
        private ZalbeTia.CheckBox imagePreviewCheckBox;
        private ZalbeTia.CheckBox askTransferCheckBox;
        private System.Windows.Forms.NumericUpDown animationDurationUpDown;
        private System.Windows.Forms.Label previewSizeLabel;
        private System.Windows.Forms.Label multiSamplingLabel;
        private ZalbeTia.CheckBox animateThumbnailsCheckBox;
        private ZalbeTia.HostedPanel tourPanel;
        private System.Windows.Forms.Label boardIntervalLabel;
        private System.Windows.Forms.Label thumbnailsIntervalLabel;
        private System.Windows.Forms.NumericUpDown tourIntervalUpDown;
        private ZalbeTia.HorizontalTrackBar thumbnailSizeTrackBar;
        private ZalbeTia.CheckBox tourChangeThumbnailsCheckBox;
        private System.Windows.Forms.NumericUpDown tourBoardIntervalUpDown;
        private System.Windows.Forms.Label tourSizeLabel;
        private System.Windows.Forms.Label transitionTimeLabel;
        private System.Windows.Forms.ComboBox multiSamplingComboBox;
        private System.Windows.Forms.Label screenWidthLabel;

        #region Constructors

        static ShowroomConfigurationPanel()
        {
        }

        #endregion

        #region Properties

        /// <summary>
        /// The caption is not a literal: it is produced at each read by decoding an encoded string
        /// through TextHelpers.DecodeBase64Text.
        /// </summary>
        public override string Title
        {
            get
            {
                return TextHelpers.DecodeBase64Text("UwBoAG8AdwByAG8AbwBtAA==");
            }
        }

        /// <summary>
        /// Like Title, the summary text is decoded from an encoded string each time the property is
        /// read, so nothing is cached.
        /// </summary>
        public override string Description
        {
            get
            {
                return TextHelpers.DecodeBase64Text("UwBwAGUAYwBpAGYAeQAgAHMAZQB0AHQAaQBuAGcAcwAgAGYAbwByACAAdABoAGUAIABzAGgAbwB3AHIAbwBvAG0AIABkAGkAcwBwAGwAYQB5ACwAIABzAGwAaQBkAGUAcwBoAG8AdwAsACAAZQB0AGMALgA=");
            }
        }

        #endregion

        #region Event handlers

        /// <summary>
        /// Has an event-handler signature, so it can be attached to an event such as a disposal or
        /// close notification. It removes ApplyControlsToConfiguration from SavingConfiguration so
        /// that later saves no longer copy control values into the configuration. Removing a
        /// delegate that was never added leaves a .NET event unchanged.
        /// </summary>
        private void DetachSavingHandler(object sender, EventArgs e)
        {
            configuration.SavingConfiguration -= new EventHandler(ApplyControlsToConfiguration);
        }

        #endregion

        #region Methods

        /// <summary>
        /// update items
        /// </summary>
        public override void UpdateConfigurationPanel()
        {
            // The base refresh runs first, so anything it sets can be overwritten by the
            // showroom-specific values below.
            base.UpdateConfigurationPanel();

            availableMemoryCheckBox.Checked = configuration.CheckAvailableMemory;

            boardsCountCheckBox.Checked = configuration.CheckBoardsCount;

            // NumericUpDown.Value throws ArgumentOutOfRangeException when the value falls outside
            // Minimum and Maximum, so a stored limit beyond the designer range fails here; unlike
            // the window size below, it is not clamped.
            boardsCountUpDown.Value = (decimal)configuration.BoardsCountLimit;
            askTransferCheckBox.Checked = configuration.AskTransferFiles;
            animateThumbnailsCheckBox.Checked = configuration.AnimateThumbnailsSizeChange;
            fitBoardsWidthCheckBox.Checked = configuration.FitBoardsWidthToScreen;

            // ratios
            if (configuration.MaximalBoardRatio <= 1)
            {
                // The stored ratio is a continuous number sorted into four buckets, and the first
                // matching test wins. For example, 0.8 or 1.0 gives One, 1.2 gives Narrow, 1.4
                // exactly gives Medium because the test is strict, 1.6 gives Medium, and 1.8 or
                // more gives Wide.
                boardRatioOneRadio.Checked = true;
            }
            else if (configuration.MaximalBoardRatio < 1.4)
            {
                boardRatioNarrowRadio.Checked = true;
            }
            else if (configuration.MaximalBoardRatio < 1.8)
            {
                boardRatioMediumRadio.Checked = true;
            }
            else
            {
                boardRatioWideRadio.Checked = true;
            }

            // show
            fullScreenCheckBox.Checked = configuration.SlideshowFullScreen;
            skyBoxCheckBox.Checked = configuration.ShowSkyBox;

            animationDurationUpDown.Value = configuration.AnimationDuration;
            // The maximums are set from the primary screen's working area before the values are
            // assigned, so the clamp that follows uses the current screen size.
            windowWidthUpDown.Maximum = Screen.PrimaryScreen.WorkingArea.Width;
            windowHeightUpDown.Maximum = Screen.PrimaryScreen.WorkingArea.Height;
            // If the stored width or height is larger than the working area, for example a size
            // saved on a bigger monitor, the value is clamped to the allowed range.
            windowWidthUpDown.Value = Math.Max(windowWidthUpDown.Minimum, Math.Min(windowWidthUpDown.Maximum, (decimal)configuration.SlideshowWindowWidth));
            // A worked example with a 1920 by 1040 working area: a stored 2560 by 1440 becomes
            // 1920 by 1040, and a value below Minimum is raised to Minimum.
            windowHeightUpDown.Value = Math.Max(windowHeightUpDown.Minimum, Math.Min(windowHeightUpDown.Maximum, (decimal)configuration.SlideshowWindowHeight));

            backgroundPanel.BackColor = configuration.SlideshowBackgroundColor;
            // Each fit type picks one radio button, and the names do not match one for one, for
            // instance ProportionalFit selects fitAutoRadio. A value outside these four cases
            // leaves all four radios as they were.
            switch (configuration.SlideshowImageFitType)
            {
                case ThumbnailFitTypes.ProportionalFit:
                    this.fitAutoRadio.Checked = true;
                    break;
                case ThumbnailFitTypes.FitWithoutStretch:
                    this.fitFillRadio.Checked = true;
                    break;
                case ThumbnailFitTypes.StretchToFit:
                    this.fitCropRadio.Checked = true;
                    break;
                case ThumbnailFitTypes.NoResize:
                    this.fitNoEnlargeRadio.Checked = true;
                    break;
            }

            textColorPanel.BackColor = configuration.SlideshowTextColor;
            showTextCheckBox.Checked = configuration.SlideshowShowText;
            // The combo box holds strings, so the enum is matched by its name through ToString;
            // the engine, transition and preview-size combos all rely on their item text equaling
            // the enum or number names.
            engineComboBox.SelectedItem = configuration.SlideshowEngineType.ToString();

            // The slide time is converted to int before decimal, so any fractional part is dropped
            // before it reaches the spinner, which must still lie within its range.
            slideTimeUpDown.Value = (decimal)(int)configuration.SlideshowSlideTime;
            transitionTimeUpDown.Value = (decimal)configuration.SlideshowSlideTransitionTime;
            imageTransitionComboBox.SelectedItem = configuration.SlideshowImageTransitionType.ToString();
            textTransitionComboBox.SelectedItem = configuration.SlideshowTextTransitionType.ToString();

            // kvalitet na izobrajenieto
            multiSamplingComboBox.SelectedItem = configuration.ShowroomMultiSampling;
            
            // image preview
            imagePreviewCheckBox.Checked = configuration.ShowImagePreview;
            // The preview size is matched as text, so an item such as "256" in the list is
            // selected for a stored 256.
            imagePreviewSizeComboBox.SelectedItem = configuration.ImagePreviewSize.ToString();


            // pregled
            actualSizeCheckBox.Checked = configuration.ViewShowActualSize;

            // papka "Prezentacija"
            imageTrackerCheckBox.Checked = configuration.ViewShowImageTracker;
            // The tour section follows. The thumbnail size is stored as a fraction and the track
            // bar works in thousandths, so 0.25 becomes 250 and the int cast drops any remainder;
            // 0.2505 also becomes 250.
            tourChangeThumbnailsCheckBox.Checked = configuration.TourChangeThumbnailsSize;
            // nai-goljam be 1000 - za da e po-lesno
            thumbnailSizeTrackBar.Value = (int)(configuration.TourThumbnailsSize * 1000);
            // Both tour intervals are converted to decimal and assigned unclamped, so stored
            // values must already lie within each spinner's Minimum and Maximum or the assignment
            // throws.
            tourIntervalUpDown.Value = (decimal)configuration.TourThumbnailsInterval;
            tourBoardIntervalUpDown.Value = (decimal)configuration.TourBoardInterval;
        }

        #endregion
    }
}
