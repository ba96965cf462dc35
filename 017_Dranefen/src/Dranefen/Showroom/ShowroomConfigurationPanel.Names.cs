using System;
namespace Dranefen.Showroom
{
    /// <summary>
    /// The names the page's designer part and its apply method use for three of its fields.
    /// </summary>
    public partial class ShowroomConfigurationPanel
    {
        private ZalbeTia.CheckBox boardsLimitCheckBox
        {
            get { return boardsCountCheckBox; }
            set { boardsCountCheckBox = value; }
        }

        private ZalbeTia.RadioButton noResizeRadio
        {
            get { return fitNoEnlargeRadio; }
            set { fitNoEnlargeRadio = value; }
        }

        private ZalbeTia.CheckBox checkBoardsCountCheckBox
        {
            get { return boardsCountCheckBox; }
        }

        private ZalbeTia.RadioButton fitNoResizeRadio
        {
            get { return fitNoEnlargeRadio; }
        }

        private System.Windows.Forms.Panel textColorSwatch
        {
            get { return textColorPanel; }
        }
    }
}

namespace Dranefen.Showroom
{
    public partial class ShowroomConfigurationPanel
    {
        /// <summary>
        /// The page of the configuration: its controls are built and filled from it, and copied back into it
        /// when it is saved.
        /// </summary>
        public ShowroomConfigurationPanel(ShowroomConfiguration configuration)
        {
            this.configuration = configuration;
            BuildSettingsControls();
            // The slide and transition times are in milliseconds (019's Slide.Time, TransitionTime).
            slideTimeUpDown.Maximum = transitionTimeUpDown.Maximum = 60000;
            slideTimeUpDown.Increment = transitionTimeUpDown.Increment = 500;
            FillEnumComboBox(engineComboBox, typeof(Dranefen.Slideshow.EngineType));
            FillEnumComboBox(imageTransitionComboBox, typeof(Dranefen.Slideshow.TransitionType));
            FillEnumComboBox(textTransitionComboBox, typeof(Dranefen.Slideshow.TransitionType));
            FillEnumComboBox(imagePreviewSizeComboBox, typeof(ShowroomBase.ImagePreviewSizes));
            foreach (SlimDX.Direct3D9.MultisampleType type in Enum.GetValues(typeof(SlimDX.Direct3D9.MultisampleType)))
                multiSamplingComboBox.Items.Add(type);
            configuration.SavingConfiguration += new EventHandler(ApplyControlsToConfiguration);
            Disposed += new EventHandler(DetachSavingHandler);
        }
    }
}
