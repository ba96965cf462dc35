/*
 * A dialog that holds three grid settings (a selection type, an aspect size and a fixed size) in
 * private fields. Callers write them through the Set methods, which store the value and show it in
 * the matching radio button or numeric editors, and read them back through the Get methods. The
 * CheckedChanged and ValueChanged handlers copy the user's edits into the same fields, so a getter
 * returns the last value either a setter or the user gave.
 */
namespace Dranefen.Editor.Dialogs {
    using System;
    using Dranefen.Editor.Properties;
    using ZalbeTia;
    using SelectionTypes = ZalbeTia.AdvancedPictureBox.SelectionTypes;
    
    internal sealed partial class GridSettingsForm : SkinnedForm {
        
        private System.ComponentModel.IContainer components;
        
        private System.Windows.Forms.Label selectionTypeLabel;
        
        private System.Windows.Forms.Label aspectLabel;

        private RadioButton croppingImageRadioButton;
        
        private RadioButton entireImageRadioButton;

        private RadioButton currentImageRadioButton;
        
        private System.Windows.Forms.Panel selectionTypePanel;
        
        private System.Windows.Forms.NumericUpDown aspectHeightNumericUpDown;
        
        private System.Windows.Forms.NumericUpDown aspectWidthNumericUpDown;
        
        private System.Windows.Forms.Panel sizesPanel;
        
        private System.Windows.Forms.Label fixedSizeLabel;
        
        private System.Windows.Forms.NumericUpDown fixedHeightNumericUpDown;
        
        private System.Windows.Forms.Label fixedSizeTimesLabel;
        
        private System.Windows.Forms.NumericUpDown fixedWidthNumericUpDown;
        
        private ZalbeTia.Button okButton;
        
        private ZalbeTia.Button cancelButton;
        
        /// <summary>
        /// Holds the choice that the selection setter or a radio handler last wrote.
        /// </summary>
        private ZalbeTia.AdvancedPictureBox.SelectionTypes m_SelectionType;
        
        /// <summary>
        /// Defaults to a 1:1 ratio until the aspect setter or an aspect editor replaces it.
        /// </summary>
        private System.Drawing.Size m_AspectSize = new System.Drawing.Size(1, 1);
        
        /// <summary>
        /// Defaults to 100 by 100 until the fixed-size setter or a fixed-size editor replaces it.
        /// </summary>
        private System.Drawing.Size m_FixedSize = new System.Drawing.Size(100, 100);
        
        public GridSettingsForm() {
            // Creates the child controls that the setters and handlers read and write.
            InitializeComponent();
        }
        
        protected override void Dispose(bool disposing) {
            // Managed components are released only on the explicit dispose path, not from a
            // finalizer.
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
            // Returns whichever handler or setter wrote last.
            return this.m_SelectionType;
        }
        
        /// <summary>
        /// Sets SelectionType and checks the matching option.
        /// </summary>
        public void SetSelectionType(SelectionTypes value) {
            this.m_SelectionType = value;
            // A value other than the three listed cases is still stored, but no button changes.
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
        /// Gets the aspect size.
        /// </summary>
        public System.Drawing.Size GetAspectSize() {
            // Size is a struct, so the caller gets a copy and changing it does not affect the
            // dialog.
            return this.m_AspectSize;
        }
        
        /// <summary>
        /// Sets the aspect size and shows it in the editors.
        /// </summary>
        public void SetAspectSize(System.Drawing.Size value) {
            this.m_AspectSize = value;
            // NumericUpDown.Value throws ArgumentOutOfRangeException when the number lies outside
            // the editor's Minimum..Maximum range, and by then the field has already been
            // assigned.
            aspectWidthNumericUpDown.Value = m_AspectSize.Width;
            aspectHeightNumericUpDown.Value = m_AspectSize.Height;
        }
        
        /// <summary>
        /// Gets the fixed size.
        /// </summary>
        public System.Drawing.Size GetFixedSize() {
            return this.m_FixedSize;
        }
        
        /// <summary>
        /// Sets the fixed size and shows it in the editors.
        /// </summary>
        public void SetFixedSize(System.Drawing.Size value) {
            this.m_FixedSize = value;
            // The same range rule applies here: a width or height outside the editor's range
            // throws after the field has changed.
            fixedWidthNumericUpDown.Value = m_FixedSize.Width;
            fixedHeightNumericUpDown.Value = m_FixedSize.Height;
        }
        
        private void currentImageRadioButton_CheckedChanged(object sender, System.EventArgs e) {
            // Each radio handler records its own type, with no check of the sender.
            this.m_SelectionType = SelectionTypes.None;
        }
        
        private void croppingImageRadioButton_CheckedChanged(object sender, System.EventArgs e) {
            this.m_SelectionType = SelectionTypes.Cropping;
        }
        
        private void entireImageRadioButton_CheckedChanged(object sender, System.EventArgs e) {
            this.m_SelectionType = SelectionTypes.All;
        }
        
        private void aspectWidthNumericUpDown_ValueChanged(object sender, System.EventArgs e) {
            // Assigning to the Width member compiles only because m_AspectSize is a field and not
            // a property. The cast truncates the decimal value, so 2.7 becomes 2.
            this.m_AspectSize.Width = (int)this.aspectWidthNumericUpDown.Value;
        }
        
        private void aspectHeightNumericUpDown_ValueChanged(object sender, System.EventArgs e) {
            this.m_AspectSize.Height = (int)this.aspectHeightNumericUpDown.Value;
        }
        
        private void fixedWidthNumericUpDown_ValueChanged(object sender, System.EventArgs e) {
            // Updates only the width and keeps the current height, so the two editors change the
            // size independently.
            this.m_FixedSize.Width = (int)this.fixedWidthNumericUpDown.Value;
        }
        
        private void fixedHeightNumericUpDown_ValueChanged(object sender, System.EventArgs e) {
            this.m_FixedSize.Height = (int)this.fixedHeightNumericUpDown.Value;
        }
    }
}
