/*
 * Event handlers for the showroom configuration panel. ApplyControlsToConfiguration copies the
 * current state of the panel's controls into the configuration object, turning radio groups into
 * ratio and fit-type values and parsing combo box names back into enums. The two color handlers
 * edit swatch back colors, which ApplyControlsToConfiguration later reads as the configured
 * colors. UpdateRatioControls ties the board ratio radios to the fit-width checkbox.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Dranefen.General;
using Dranefen.Slideshow;

namespace Dranefen.Showroom
{
    public partial class ShowroomConfigurationPanel : Dranefen.General.ConfigurationPanel
    {
        #region Component Designer generated code

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Designer components are released only on an explicit Dispose, not from a finalizer;
            // the base call runs in both cases.
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #endregion

        /// <summary>
        /// Clearing first keeps repeated calls from duplicating entries. Names are stored as
        /// strings, not enum values, which is the form Enum.Parse expects when the selection is
        /// read back.
        /// </summary>
        private void FillEnumComboBox(ComboBox comboBox, Type enumType) {
            comboBox.Items.Clear();
            string[] names = Enum.GetNames(enumType);
            comboBox.Items.AddRange(names);
        }

        /// <summary>
        /// Up-down values are decimals and are truncated by the int casts, so 12.9 becomes 12.
        /// </summary>
        private void ApplyControlsToConfiguration(object sender, EventArgs e)
        {
            this.configuration.CheckAvailableMemory = availableMemoryCheckBox.Checked;
            this.configuration.CheckBoardsCount = checkBoardsCountCheckBox.Checked;
            this.configuration.BoardsCountLimit = (int)boardsCountUpDown.Value;
            this.configuration.AskTransferFiles = askTransferCheckBox.Checked;
            this.configuration.FitBoardsWidthToScreen = fitBoardsWidthCheckBox.Checked;
            this.configuration.AnimationDuration = (int)animationDurationUpDown.Value;
            this.configuration.AnimateThumbnailsSizeChange = animateThumbnailsCheckBox.Checked;

            // The final else covers the wide radio and the case where no radio is checked, so
            // either gives 2.35. The first radio stores 0 rather than a real ratio, and the medium
            // radio gives 16/9, about 1.78.
            if (boardRatioOneRadio.Checked)
                configuration.MaximalBoardRatio = 0f;
            else if (boardRatioNarrowRadio.Checked)
                configuration.MaximalBoardRatio = 4f / 3f;
            else if (boardRatioMediumRadio.Checked)
                configuration.MaximalBoardRatio = 16f / 9f;
            else
                configuration.MaximalBoardRatio = 2.35f;

            this.configuration.SlideshowFullScreen = fullScreenCheckBox.Checked;
            this.configuration.ShowSkyBox = skyBoxCheckBox.Checked;
            this.configuration.SlideshowWindowWidth = (int)windowWidthUpDown.Value;
            this.configuration.SlideshowWindowHeight = (int)windowHeightUpDown.Value;
            this.configuration.SlideshowBackgroundColor = backgroundPanel.BackColor;

            // If none of these four radios is checked, the previous fit type is left unchanged.
            if (fitAutoRadio.Checked)
                configuration.SlideshowImageFitType = Thumbnails.ThumbnailFitTypes.ProportionalFit;
            else if (fitFillRadio.Checked)
                configuration.SlideshowImageFitType = Thumbnails.ThumbnailFitTypes.FitWithoutStretch;
            else if (fitCropRadio.Checked)
                configuration.SlideshowImageFitType = Thumbnails.ThumbnailFitTypes.StretchToFit;
            else if (fitNoResizeRadio.Checked)
                configuration.SlideshowImageFitType = Thumbnails.ThumbnailFitTypes.NoResize;

            this.configuration.SlideshowShowText = showTextCheckBox.Checked;
            this.configuration.SlideshowTextColor = textColorSwatch.BackColor;
            // SelectedItem as string yields null when nothing is selected. Enum.Parse then throws,
            // and it also throws for any name not defined in EngineType; the same applies to the
            // other parsed combo boxes below.
            this.configuration.SlideshowEngineType = (EngineType)Enum.Parse(typeof(EngineType), engineComboBox.SelectedItem as string);
            // This combo box holds boxed MultisampleType values rather than names, so it is
            // unboxed directly; with no selection, the unboxing of null throws.
            this.configuration.ShowroomMultiSampling = (SlimDX.Direct3D9.MultisampleType)multiSamplingComboBox.SelectedItem;
            this.configuration.SlideshowSlideTime = (int)slideTimeUpDown.Value;
            this.configuration.SlideshowSlideTransitionTime = (int)transitionTimeUpDown.Value;
            this.configuration.SlideshowImageTransitionType = (TransitionType)Enum.Parse(typeof(TransitionType), imageTransitionComboBox.SelectedItem as string);
            this.configuration.SlideshowTextTransitionType = (TransitionType)Enum.Parse(typeof(TransitionType), textTransitionComboBox.SelectedItem as string);
            this.configuration.ShowImagePreview = imagePreviewCheckBox.Checked;
            this.configuration.ImagePreviewSize = (ShowroomBase.ImagePreviewSizes)Enum.Parse(typeof(ShowroomBase.ImagePreviewSizes), imagePreviewSizeComboBox.SelectedItem as string);
            this.configuration.ViewShowActualSize = actualSizeCheckBox.Checked;
            this.configuration.ViewShowImageTracker = imageTrackerCheckBox.Checked;
            this.configuration.TourChangeThumbnailsSize = tourChangeThumbnailsCheckBox.Checked;
            // The track bar works in thousandths, so a value of 250 becomes a thumbnail size of
            // 0.25f.
            this.configuration.TourThumbnailsSize = thumbnailSizeTrackBar.Value / 1000.0f;
            this.configuration.TourThumbnailsInterval = (int)tourIntervalUpDown.Value;
            this.configuration.TourBoardInterval = (int)tourBoardIntervalUpDown.Value;
        }

        /// <summary>
        /// Opens the dialog with the swatch's current color and no transparency. The swatch changes
        /// only on OK, and the using block disposes the dialog either way.
        /// </summary>
        private void ChooseTextColor(object sender, EventArgs e)
        {
            using (ZalbeTia.Dialogs.ColorDialog dlg = new ZalbeTia.Dialogs.ColorDialog())
            {
                dlg.Color = textColorSwatch.BackColor;
                dlg.AllowColorTransparency = false;

                if (dlg.ShowDialog(this) == DialogResult.OK)
                    textColorSwatch.BackColor = dlg.Color;
            }
        }

        /// <summary>
        /// Works the same way as ChooseTextColor, but for the background panel, whose color becomes
        /// the slideshow background color.
        /// </summary>
        private void ChooseBackgroundColor(object sender, EventArgs e)
        {
            using (ZalbeTia.Dialogs.ColorDialog dlg = new ZalbeTia.Dialogs.ColorDialog())
            {
                dlg.Color = backgroundPanel.BackColor;
                dlg.AllowColorTransparency = false;

                if (dlg.ShowDialog(this) == DialogResult.OK)
                    backgroundPanel.BackColor = dlg.Color;
            }
        }

        /// <summary>
        /// The ratio choices matter only when boards are fitted to screen width. Disabling them
        /// does not change which radio stays checked, so ApplyControlsToConfiguration still reads
        /// it.
        /// </summary>
        private void UpdateRatioControls(object sender, EventArgs e)
        {
            boardRatioOneRadio.Enabled = boardRatioNarrowRadio.Enabled = boardRatioWideRadio.Enabled = boardRatioMediumRadio.Enabled = fitBoardsWidthCheckBox.Checked;
        }
    }
}
