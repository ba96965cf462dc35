namespace Dranefen.Editor.Dialogs {
    
    internal sealed partial class GridSettingsForm {
        
        private void InitializeComponent() {
            this.selectionTypeLabel = new System.Windows.Forms.Label();
            this.currentImageRadioButton = new ZalbeTia.RadioButton();
            this.croppingImageRadioButton = new ZalbeTia.RadioButton();
            this.entireImageRadioButton = new ZalbeTia.RadioButton();
            this.selectionTypePanel = new System.Windows.Forms.Panel();
            this.aspectLabel = new System.Windows.Forms.Label();
            this.aspectWidthNumericUpDown = new System.Windows.Forms.NumericUpDown();
            this.aspectHeightNumericUpDown = new System.Windows.Forms.NumericUpDown();
            this.sizesPanel = new System.Windows.Forms.Panel();
            this.fixedSizeLabel = new System.Windows.Forms.Label();
            this.fixedWidthNumericUpDown = new System.Windows.Forms.NumericUpDown();
            this.fixedSizeTimesLabel = new System.Windows.Forms.Label();
            this.fixedHeightNumericUpDown = new System.Windows.Forms.NumericUpDown();
            this.okButton = new ZalbeTia.Button();
            this.cancelButton = new ZalbeTia.Button();
            ((System.ComponentModel.ISupportInitialize)(this.aspectWidthNumericUpDown)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.aspectHeightNumericUpDown)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.fixedWidthNumericUpDown)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.fixedHeightNumericUpDown)).BeginInit();
            this.ContainerPanel.SuspendLayout();
            this.selectionTypePanel.SuspendLayout();
            this.sizesPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // ContainerPanel
            // 
            this.ContainerPanel.Controls.Add(this.selectionTypeLabel);
            this.ContainerPanel.Controls.Add(this.selectionTypePanel);
            this.ContainerPanel.Controls.Add(this.sizesPanel);
            this.ContainerPanel.Controls.Add(this.okButton);
            this.ContainerPanel.Controls.Add(this.cancelButton);
            this.ContainerPanel.Size = new System.Drawing.Size(300, 200);
            // 
            // selectionTypeLabel
            // 
            this.selectionTypeLabel.AutoSize = true;
            this.selectionTypeLabel.Location = new System.Drawing.Point(8, 6);
            this.selectionTypeLabel.Name = "selectionTypeLabel";
            this.selectionTypeLabel.Text = TextHelpers.DecodeBase64Text("UwBlAGwAZQBjAHQAaQBvAG4AOgA=");
            // 
            // selectionTypePanel: the three selection types
            // 
            this.selectionTypePanel.Controls.Add(this.currentImageRadioButton);
            this.selectionTypePanel.Controls.Add(this.croppingImageRadioButton);
            this.selectionTypePanel.Controls.Add(this.entireImageRadioButton);
            this.selectionTypePanel.Location = new System.Drawing.Point(8, 24);
            this.selectionTypePanel.Name = "selectionTypePanel";
            this.selectionTypePanel.Size = new System.Drawing.Size(284, 66);
            this.currentImageRadioButton.Location = new System.Drawing.Point(0, 0);
            this.currentImageRadioButton.Name = "currentImageRadioButton";
            this.currentImageRadioButton.Size = new System.Drawing.Size(280, 20);
            this.currentImageRadioButton.TabIndex = 0;
            this.currentImageRadioButton.Text = TextHelpers.DecodeBase64Text("TgBvACAAcwBlAGwAZQBjAHQAaQBvAG4A");
            this.currentImageRadioButton.CheckedChanged += new ZalbeTia.CheckBox.CheckedChangedHandler(this.currentImageRadioButton_CheckedChanged);
            this.croppingImageRadioButton.Location = new System.Drawing.Point(0, 22);
            this.croppingImageRadioButton.Name = "croppingImageRadioButton";
            this.croppingImageRadioButton.Size = new System.Drawing.Size(280, 20);
            this.croppingImageRadioButton.TabIndex = 1;
            this.croppingImageRadioButton.Text = TextHelpers.DecodeBase64Text("QwByAG8AcABwAGkAbgBnAA==");
            this.croppingImageRadioButton.CheckedChanged += new ZalbeTia.CheckBox.CheckedChangedHandler(this.croppingImageRadioButton_CheckedChanged);
            this.entireImageRadioButton.Location = new System.Drawing.Point(0, 44);
            this.entireImageRadioButton.Name = "entireImageRadioButton";
            this.entireImageRadioButton.Size = new System.Drawing.Size(280, 20);
            this.entireImageRadioButton.TabIndex = 2;
            this.entireImageRadioButton.Text = TextHelpers.DecodeBase64Text("RQBuAHQAaQByAGUAIABpAG0AYQBnAGUA");
            this.entireImageRadioButton.CheckedChanged += new ZalbeTia.CheckBox.CheckedChangedHandler(this.entireImageRadioButton_CheckedChanged);
            // 
            // sizesPanel: the two sizes
            // 
            this.sizesPanel.Controls.Add(this.aspectLabel);
            this.sizesPanel.Controls.Add(this.aspectWidthNumericUpDown);
            this.sizesPanel.Controls.Add(this.aspectHeightNumericUpDown);
            this.sizesPanel.Controls.Add(this.fixedSizeLabel);
            this.sizesPanel.Controls.Add(this.fixedWidthNumericUpDown);
            this.sizesPanel.Controls.Add(this.fixedSizeTimesLabel);
            this.sizesPanel.Controls.Add(this.fixedHeightNumericUpDown);
            this.sizesPanel.Location = new System.Drawing.Point(8, 96);
            this.sizesPanel.Name = "sizesPanel";
            this.sizesPanel.Size = new System.Drawing.Size(284, 64);
            this.aspectLabel.Location = new System.Drawing.Point(0, 4);
            this.aspectLabel.Name = "aspectLabel";
            this.aspectLabel.Size = new System.Drawing.Size(120, 16);
            this.aspectLabel.Text = TextHelpers.DecodeBase64Text("QQBzAHAAZQBjAHQAIAByAGEAdABpAG8AOgA=");
            this.aspectWidthNumericUpDown.Location = new System.Drawing.Point(124, 2);
            this.aspectWidthNumericUpDown.Maximum = new decimal(new int[] { 10000, 0, 0, 0 });
            this.aspectWidthNumericUpDown.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            this.aspectWidthNumericUpDown.Name = "aspectWidthNumericUpDown";
            this.aspectWidthNumericUpDown.Size = new System.Drawing.Size(60, 21);
            this.aspectWidthNumericUpDown.TabIndex = 3;
            this.aspectWidthNumericUpDown.Value = new decimal(new int[] { 1, 0, 0, 0 });
            this.aspectWidthNumericUpDown.ValueChanged += new System.EventHandler(this.aspectWidthNumericUpDown_ValueChanged);
            this.aspectHeightNumericUpDown.Location = new System.Drawing.Point(190, 2);
            this.aspectHeightNumericUpDown.Maximum = new decimal(new int[] { 10000, 0, 0, 0 });
            this.aspectHeightNumericUpDown.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            this.aspectHeightNumericUpDown.Name = "aspectHeightNumericUpDown";
            this.aspectHeightNumericUpDown.Size = new System.Drawing.Size(60, 21);
            this.aspectHeightNumericUpDown.TabIndex = 4;
            this.aspectHeightNumericUpDown.Value = new decimal(new int[] { 1, 0, 0, 0 });
            this.aspectHeightNumericUpDown.ValueChanged += new System.EventHandler(this.aspectHeightNumericUpDown_ValueChanged);
            this.fixedSizeLabel.Location = new System.Drawing.Point(0, 34);
            this.fixedSizeLabel.Name = "fixedSizeLabel";
            this.fixedSizeLabel.Size = new System.Drawing.Size(120, 16);
            this.fixedSizeLabel.Text = TextHelpers.DecodeBase64Text("RgBpAHgAZQBkACAAcwBpAHoAZQA6AA==");
            this.fixedWidthNumericUpDown.Location = new System.Drawing.Point(124, 32);
            this.fixedWidthNumericUpDown.Maximum = new decimal(new int[] { 10000, 0, 0, 0 });
            this.fixedWidthNumericUpDown.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            this.fixedWidthNumericUpDown.Name = "fixedWidthNumericUpDown";
            this.fixedWidthNumericUpDown.Size = new System.Drawing.Size(60, 21);
            this.fixedWidthNumericUpDown.TabIndex = 5;
            this.fixedWidthNumericUpDown.Value = new decimal(new int[] { 100, 0, 0, 0 });
            this.fixedWidthNumericUpDown.ValueChanged += new System.EventHandler(this.fixedWidthNumericUpDown_ValueChanged);
            this.fixedSizeTimesLabel.Location = new System.Drawing.Point(184, 34);
            this.fixedSizeTimesLabel.Name = "fixedSizeTimesLabel";
            this.fixedSizeTimesLabel.Size = new System.Drawing.Size(6, 16);
            this.fixedSizeTimesLabel.Text = "x";
            this.fixedHeightNumericUpDown.Location = new System.Drawing.Point(190, 32);
            this.fixedHeightNumericUpDown.Maximum = new decimal(new int[] { 10000, 0, 0, 0 });
            this.fixedHeightNumericUpDown.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            this.fixedHeightNumericUpDown.Name = "fixedHeightNumericUpDown";
            this.fixedHeightNumericUpDown.Size = new System.Drawing.Size(60, 21);
            this.fixedHeightNumericUpDown.TabIndex = 6;
            this.fixedHeightNumericUpDown.Value = new decimal(new int[] { 100, 0, 0, 0 });
            this.fixedHeightNumericUpDown.ValueChanged += new System.EventHandler(this.fixedHeightNumericUpDown_ValueChanged);
            // 
            // okButton
            // 
            this.okButton.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.okButton.Location = new System.Drawing.Point(126, 170);
            this.okButton.Name = "okButton";
            this.okButton.Size = new System.Drawing.Size(80, 21);
            this.okButton.TabIndex = 7;
            this.okButton.Text = TextHelpers.DecodeBase64Text("JgBPAEsA");
            // 
            // cancelButton
            // 
            this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cancelButton.Location = new System.Drawing.Point(212, 170);
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.Size = new System.Drawing.Size(80, 21);
            this.cancelButton.TabIndex = 8;
            this.cancelButton.Text = TextHelpers.DecodeBase64Text("JgBDAGEAbgBjAGUAbAA=");
            // 
            // GridSettingsForm
            // 
            this.AcceptButton = this.okButton;
            this.CancelButton = this.cancelButton;
            this.CanSize = false;
            this.ClientSize = new System.Drawing.Size(310, 232);
            this.Name = TextHelpers.DecodeBase64Text("ZwByAGkAZABTAGUAdAB0AGkAbgBnAHMARgBvAHIAbQA=");
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = TextHelpers.DecodeBase64Text("UwBlAGwAZQBjAHQAaQBvAG4AIABzAGUAdAB0AGkAbgBnAHMA");
            ((System.ComponentModel.ISupportInitialize)(this.aspectWidthNumericUpDown)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.aspectHeightNumericUpDown)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.fixedWidthNumericUpDown)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.fixedHeightNumericUpDown)).EndInit();
            this.selectionTypePanel.ResumeLayout(false);
            this.sizesPanel.ResumeLayout(false);
            this.ContainerPanel.ResumeLayout(false);
            this.ContainerPanel.PerformLayout();
            this.ResumeLayout(false);
        }
    }
}
