namespace Dranefen.Editor.Dialogs {
    using System;
    using Dranefen.Editor.Properties;
    using ZalbeTia;
    using SelectionTypes = ZalbeTia.AdvancedPictureBox.SelectionTypes;
    
    internal sealed partial class GridSettingsForm : SkinnedForm {
        
        private System.ComponentModel.IContainer components;
        
        private System.Windows.Forms.Label howToSaveLabel;
        
        private System.Windows.Forms.Label IdealLabel;

        private RadioButton croppingImageRadioButton;
        
        private RadioButton entireImageRadioButton;

        private RadioButton currentImageRadioButton;
        
        private System.Windows.Forms.Panel panel1;
        
        private System.Windows.Forms.NumericUpDown allImageHeightNumericUpDown;
        
        private System.Windows.Forms.NumericUpDown allImageWidthNumericUpDown;
        
        private System.Windows.Forms.Panel panel2;
        
        private System.Windows.Forms.Label thumbnailsLabel;
        
        private System.Windows.Forms.NumericUpDown thumbnailHeightNumericUpDown;
        
        private System.Windows.Forms.Label thumbnailHeightLabel;
        
        private System.Windows.Forms.NumericUpDown thumbnailWidthNumericUpDown;
        
        private ZalbeTia.Button button1;
        
        private ZalbeTia.Button cancelSaveButton;
        
        private ZalbeTia.AdvancedPictureBox.SelectionTypes m_SelectionType;
        
        private System.Drawing.Size m_SaveSize = new System.Drawing.Size(1, 1);
        
        private System.Drawing.Size m_AllThumbnailsSize = new System.Drawing.Size(100, 100);
        
        public GridSettingsForm() {
            InitializeComponent();
        }
        
        protected override void Dispose(bool disposing) {
            if (disposing) {
                if (components != null) {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }
        
        /// <summary>
        /// Gets SelectionType.
        /// </summary>
        public SelectionTypes GetSelectionType() {
            return this.m_SelectionType;
        }
        
        /// <summary>
        /// Sets SelectionType and checks the matching option.
        /// </summary>
        public void SetSelectionType(SelectionTypes value) {
            this.m_SelectionType = value;
            switch (value) {
                case SelectionTypes.None:
                    currentImageRadioButton.Checked = true;
                    break;
                case SelectionTypes.Cropping:
                    croppingImageRadioButton.Checked = true;
                    break;
                case SelectionTypes.All:
                    entireImageRadioButton.Checked = true;
                    break;
            }
        }
        
        /// <summary>
        /// Gets the save size.
        /// </summary>
        public System.Drawing.Size GetMinimumSize() {
            return this.m_SaveSize;
        }
        
        /// <summary>
        /// Sets the save size and shows it in the editors.
        /// </summary>
        public void SetMinimumSize(System.Drawing.Size value) {
            this.m_SaveSize = value;
            allImageWidthNumericUpDown.Value = m_SaveSize.Width;
            allImageHeightNumericUpDown.Value = m_SaveSize.Height;
        }
        
        /// <summary>
        /// Gets the thumbnails size.
        /// </summary>
        public System.Drawing.Size GetMaximumSize() {
            return this.m_AllThumbnailsSize;
        }
        
        /// <summary>
        /// Sets the thumbnails size and shows it in the editors.
        /// </summary>
        public void SetMaximumSize(System.Drawing.Size value) {
            this.m_AllThumbnailsSize = value;
            thumbnailWidthNumericUpDown.Value = m_AllThumbnailsSize.Width;
            thumbnailHeightNumericUpDown.Value = m_AllThumbnailsSize.Height;
        }
        
        private void currentImageRadioButton_CheckedChanged(object sender, System.EventArgs e) {
            this.m_SelectionType = SelectionTypes.None;
        }
        
        private void croppingImageRadioButton_CheckedChanged(object sender, System.EventArgs e) {
            this.m_SelectionType = SelectionTypes.Cropping;
        }
        
        private void entireImageRadioButton_CheckedChanged(object sender, System.EventArgs e) {
            this.m_SelectionType = SelectionTypes.All;
        }
        
        private void allImageWidthNumericUpDown_ValueChanged(object sender, System.EventArgs e) {
            int width = ((int)(this.allImageWidthNumericUpDown.Value));
            this.m_SaveSize.Width = width;
        }
        
        private void allImageHeightNumericUpDown_ValueChanged(object sender, System.EventArgs e) {
            int height = ((int)(this.allImageHeightNumericUpDown.Value));
            this.m_SaveSize.Height = height;
        }
        
        private void thumbnailWidthNumericUpDown_ValueChanged(object sender, System.EventArgs e) {
            int width = ((int)(this.thumbnailWidthNumericUpDown.Value));
            this.m_AllThumbnailsSize.Width = width;
        }
        
        private void thumbnailHeightNumericUpDown_ValueChanged(object sender, System.EventArgs e) {
            int height = ((int)(this.thumbnailHeightNumericUpDown.Value));
            this.m_AllThumbnailsSize.Height = height;
        }
    }
}
