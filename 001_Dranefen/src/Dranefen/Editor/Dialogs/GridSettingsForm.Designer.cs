namespace Dranefen.Editor.Dialogs {
    
    internal sealed partial class GridSettingsForm {
        
        private void InitializeComponent() {
            this.howToSaveLabel = new System.Windows.Forms.Label();
            this.currentImageRadioButton = new ZalbeTia.RadioButton();
            this.croppingImageRadioButton = new ZalbeTia.RadioButton();
            this.entireImageRadioButton = new ZalbeTia.RadioButton();
            this.panel1 = new System.Windows.Forms.Panel();
            this.IdealLabel = new System.Windows.Forms.Label();
            this.allImageWidthNumericUpDown = new System.Windows.Forms.NumericUpDown();
            this.allImageHeightNumericUpDown = new System.Windows.Forms.NumericUpDown();
            this.panel2 = new System.Windows.Forms.Panel();
            this.thumbnailsLabel = new System.Windows.Forms.Label();
            this.thumbnailWidthNumericUpDown = new System.Windows.Forms.NumericUpDown();
            this.thumbnailHeightLabel = new System.Windows.Forms.Label();
            this.thumbnailHeightNumericUpDown = new System.Windows.Forms.NumericUpDown();
            this.button1 = new ZalbeTia.Button();
            this.cancelSaveButton = new ZalbeTia.Button();
            ((System.ComponentModel.ISupportInitialize)(this.allImageWidthNumericUpDown)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.allImageHeightNumericUpDown)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.thumbnailWidthNumericUpDown)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.thumbnailHeightNumericUpDown)).BeginInit();
            this.ContainerPanel.SuspendLayout();
            this.panel1.SuspendLayout();
            this.panel2.SuspendLayout();
            this.SuspendLayout();
            // 
            // ContainerPanel
            // 
            this.ContainerPanel.Controls.Add(this.howToSaveLabel);
            this.ContainerPanel.Controls.Add(this.panel1);
            this.ContainerPanel.Controls.Add(this.panel2);
            this.ContainerPanel.Controls.Add(this.button1);
            this.ContainerPanel.Controls.Add(this.cancelSaveButton);
            this.ContainerPanel.Size = new System.Drawing.Size(300, 200);
            // 
            // howToSaveLabel
            // 
            this.howToSaveLabel.AutoSize = true;
            this.howToSaveLabel.Location = new System.Drawing.Point(8, 6);
            this.howToSaveLabel.Name = "howToSaveLabel";
            this.howToSaveLabel.Text = TextHelpers.DecodeBase64Text("UwBlAGwAZQBjAHQAaQBvAG4AOgA=");
            // 
            // panel1: the three selection types
            // 
            this.panel1.Controls.Add(this.currentImageRadioButton);
            this.panel1.Controls.Add(this.croppingImageRadioButton);
            this.panel1.Controls.Add(this.entireImageRadioButton);
            this.panel1.Location = new System.Drawing.Point(8, 24);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(284, 66);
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
            // panel2: the two sizes
            // 
            this.panel2.Controls.Add(this.IdealLabel);
            this.panel2.Controls.Add(this.allImageWidthNumericUpDown);
            this.panel2.Controls.Add(this.allImageHeightNumericUpDown);
            this.panel2.Controls.Add(this.thumbnailsLabel);
            this.panel2.Controls.Add(this.thumbnailWidthNumericUpDown);
            this.panel2.Controls.Add(this.thumbnailHeightLabel);
            this.panel2.Controls.Add(this.thumbnailHeightNumericUpDown);
            this.panel2.Location = new System.Drawing.Point(8, 96);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(284, 64);
            this.IdealLabel.Location = new System.Drawing.Point(0, 4);
            this.IdealLabel.Name = "IdealLabel";
            this.IdealLabel.Size = new System.Drawing.Size(120, 16);
            this.IdealLabel.Text = TextHelpers.DecodeBase64Text("QQBzAHAAZQBjAHQAIAByAGEAdABpAG8AOgA=");
            this.allImageWidthNumericUpDown.Location = new System.Drawing.Point(124, 2);
            this.allImageWidthNumericUpDown.Maximum = new decimal(new int[] { 10000, 0, 0, 0 });
            this.allImageWidthNumericUpDown.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            this.allImageWidthNumericUpDown.Name = "allImageWidthNumericUpDown";
            this.allImageWidthNumericUpDown.Size = new System.Drawing.Size(60, 21);
            this.allImageWidthNumericUpDown.TabIndex = 3;
            this.allImageWidthNumericUpDown.Value = new decimal(new int[] { 1, 0, 0, 0 });
            this.allImageWidthNumericUpDown.ValueChanged += new System.EventHandler(this.allImageWidthNumericUpDown_ValueChanged);
            this.allImageHeightNumericUpDown.Location = new System.Drawing.Point(190, 2);
            this.allImageHeightNumericUpDown.Maximum = new decimal(new int[] { 10000, 0, 0, 0 });
            this.allImageHeightNumericUpDown.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            this.allImageHeightNumericUpDown.Name = "allImageHeightNumericUpDown";
            this.allImageHeightNumericUpDown.Size = new System.Drawing.Size(60, 21);
            this.allImageHeightNumericUpDown.TabIndex = 4;
            this.allImageHeightNumericUpDown.Value = new decimal(new int[] { 1, 0, 0, 0 });
            this.allImageHeightNumericUpDown.ValueChanged += new System.EventHandler(this.allImageHeightNumericUpDown_ValueChanged);
            this.thumbnailsLabel.Location = new System.Drawing.Point(0, 34);
            this.thumbnailsLabel.Name = "thumbnailsLabel";
            this.thumbnailsLabel.Size = new System.Drawing.Size(120, 16);
            this.thumbnailsLabel.Text = TextHelpers.DecodeBase64Text("RgBpAHgAZQBkACAAcwBpAHoAZQA6AA==");
            this.thumbnailWidthNumericUpDown.Location = new System.Drawing.Point(124, 32);
            this.thumbnailWidthNumericUpDown.Maximum = new decimal(new int[] { 10000, 0, 0, 0 });
            this.thumbnailWidthNumericUpDown.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            this.thumbnailWidthNumericUpDown.Name = "thumbnailWidthNumericUpDown";
            this.thumbnailWidthNumericUpDown.Size = new System.Drawing.Size(60, 21);
            this.thumbnailWidthNumericUpDown.TabIndex = 5;
            this.thumbnailWidthNumericUpDown.Value = new decimal(new int[] { 100, 0, 0, 0 });
            this.thumbnailWidthNumericUpDown.ValueChanged += new System.EventHandler(this.thumbnailWidthNumericUpDown_ValueChanged);
            this.thumbnailHeightLabel.Location = new System.Drawing.Point(184, 34);
            this.thumbnailHeightLabel.Name = "thumbnailHeightLabel";
            this.thumbnailHeightLabel.Size = new System.Drawing.Size(6, 16);
            this.thumbnailHeightLabel.Text = "x";
            this.thumbnailHeightNumericUpDown.Location = new System.Drawing.Point(190, 32);
            this.thumbnailHeightNumericUpDown.Maximum = new decimal(new int[] { 10000, 0, 0, 0 });
            this.thumbnailHeightNumericUpDown.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            this.thumbnailHeightNumericUpDown.Name = "thumbnailHeightNumericUpDown";
            this.thumbnailHeightNumericUpDown.Size = new System.Drawing.Size(60, 21);
            this.thumbnailHeightNumericUpDown.TabIndex = 6;
            this.thumbnailHeightNumericUpDown.Value = new decimal(new int[] { 100, 0, 0, 0 });
            this.thumbnailHeightNumericUpDown.ValueChanged += new System.EventHandler(this.thumbnailHeightNumericUpDown_ValueChanged);
            // 
            // button1
            // 
            this.button1.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.button1.Location = new System.Drawing.Point(126, 170);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(80, 21);
            this.button1.TabIndex = 7;
            this.button1.Text = TextHelpers.DecodeBase64Text("JgBPAEsA");
            // 
            // cancelSaveButton
            // 
            this.cancelSaveButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cancelSaveButton.Location = new System.Drawing.Point(212, 170);
            this.cancelSaveButton.Name = "cancelSaveButton";
            this.cancelSaveButton.Size = new System.Drawing.Size(80, 21);
            this.cancelSaveButton.TabIndex = 8;
            this.cancelSaveButton.Text = TextHelpers.DecodeBase64Text("JgBDAGEAbgBjAGUAbAA=");
            // 
            // GridSettingsForm
            // 
            this.AcceptButton = this.button1;
            this.CancelButton = this.cancelSaveButton;
            this.CanSize = false;
            this.ClientSize = new System.Drawing.Size(310, 232);
            this.Name = TextHelpers.DecodeBase64Text("ZwByAGkAZABTAGUAdAB0AGkAbgBnAHMARgBvAHIAbQA=");
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = TextHelpers.DecodeBase64Text("UwBlAGwAZQBjAHQAaQBvAG4AIABzAGUAdAB0AGkAbgBnAHMA");
            ((System.ComponentModel.ISupportInitialize)(this.allImageWidthNumericUpDown)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.allImageHeightNumericUpDown)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.thumbnailWidthNumericUpDown)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.thumbnailHeightNumericUpDown)).EndInit();
            this.panel1.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            this.ContainerPanel.ResumeLayout(false);
            this.ContainerPanel.PerformLayout();
            this.ResumeLayout(false);
        }
    }
}
