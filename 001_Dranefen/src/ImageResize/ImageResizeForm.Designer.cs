namespace ImageResize
{
	internal sealed partial class ImageResizeForm
	{
		private void InitializeComponent()
		{
			this.buttonOk = new ZalbeTia.Button();
			this.buttonCancel = new ZalbeTia.Button();
			this.labelWidth = new System.Windows.Forms.Label();
			this.labelHeight = new System.Windows.Forms.Label();
			this.numericOutWidth = new System.Windows.Forms.NumericUpDown();
			this.numericOutHeight = new System.Windows.Forms.NumericUpDown();
			this.comboWidthUnits = new System.Windows.Forms.ComboBox();
			this.comboHeightUnits = new System.Windows.Forms.ComboBox();
			this.cbKeepAspect = new ZalbeTia.CheckBox();
			this.pictureAspectLock = new System.Windows.Forms.PictureBox();
			((System.ComponentModel.ISupportInitialize)(this.numericOutWidth)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.numericOutHeight)).BeginInit();
			this.ContainerPanel.SuspendLayout();
			this.SuspendLayout();
			// 
			// ContainerPanel
			// 
			this.ContainerPanel.Controls.Add(this.labelWidth);
			this.ContainerPanel.Controls.Add(this.numericOutWidth);
			this.ContainerPanel.Controls.Add(this.comboWidthUnits);
			this.ContainerPanel.Controls.Add(this.labelHeight);
			this.ContainerPanel.Controls.Add(this.numericOutHeight);
			this.ContainerPanel.Controls.Add(this.comboHeightUnits);
			this.ContainerPanel.Controls.Add(this.pictureAspectLock);
			this.ContainerPanel.Controls.Add(this.cbKeepAspect);
			this.ContainerPanel.Controls.Add(this.buttonOk);
			this.ContainerPanel.Controls.Add(this.buttonCancel);
			this.ContainerPanel.Size = new System.Drawing.Size(260, 110);
			// 
			// labelWidth
			// 
			this.labelWidth.AutoSize = true;
			this.labelWidth.Location = new System.Drawing.Point(8, 12);
			this.labelWidth.Name = "labelWidth";
			this.labelWidth.Text = TextHelpers.DecodeBase64Text("VwBpAGQAdABoADoA");
			// 
			// numericOutWidth
			// 
			this.numericOutWidth.Location = new System.Drawing.Point(60, 10);
			this.numericOutWidth.Maximum = new decimal(new int[] { 10000, 0, 0, 0 });
			this.numericOutWidth.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
			this.numericOutWidth.Name = "numericOutWidth";
			this.numericOutWidth.Size = new System.Drawing.Size(70, 21);
			this.numericOutWidth.TabIndex = 0;
			this.numericOutWidth.Value = new decimal(new int[] { 100, 0, 0, 0 });
			this.numericOutWidth.ValueChanged += new System.EventHandler(this.numericOutWidth_ValueChanged);
			// 
			// comboWidthUnits
			// 
			this.comboWidthUnits.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboWidthUnits.Items.AddRange(new object[] { TextHelpers.DecodeBase64Text("cABlAHIAYwBlAG4AdAA="), TextHelpers.DecodeBase64Text("cABpAHgAZQBsAHMA") });
			this.comboWidthUnits.Location = new System.Drawing.Point(136, 10);
			this.comboWidthUnits.Name = "comboWidthUnits";
			this.comboWidthUnits.Size = new System.Drawing.Size(80, 21);
			this.comboWidthUnits.TabIndex = 1;
			this.comboWidthUnits.SelectedIndexChanged += new System.EventHandler(this.comboUnits_SelectedIndexChanged);
			// 
			// labelHeight
			// 
			this.labelHeight.AutoSize = true;
			this.labelHeight.Location = new System.Drawing.Point(8, 40);
			this.labelHeight.Name = "labelHeight";
			this.labelHeight.Text = TextHelpers.DecodeBase64Text("SABlAGkAZwBoAHQAOgA=");
			// 
			// numericOutHeight
			// 
			this.numericOutHeight.Location = new System.Drawing.Point(60, 38);
			this.numericOutHeight.Maximum = new decimal(new int[] { 10000, 0, 0, 0 });
			this.numericOutHeight.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
			this.numericOutHeight.Name = "numericOutHeight";
			this.numericOutHeight.Size = new System.Drawing.Size(70, 21);
			this.numericOutHeight.TabIndex = 2;
			this.numericOutHeight.Value = new decimal(new int[] { 100, 0, 0, 0 });
			this.numericOutHeight.ValueChanged += new System.EventHandler(this.numericOutHeight_ValueChanged);
			// 
			// comboHeightUnits
			// 
			this.comboHeightUnits.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboHeightUnits.Items.AddRange(new object[] { TextHelpers.DecodeBase64Text("cABlAHIAYwBlAG4AdAA="), TextHelpers.DecodeBase64Text("cABpAHgAZQBsAHMA") });
			this.comboHeightUnits.Location = new System.Drawing.Point(136, 38);
			this.comboHeightUnits.Name = "comboHeightUnits";
			this.comboHeightUnits.Size = new System.Drawing.Size(80, 21);
			this.comboHeightUnits.TabIndex = 3;
			this.comboHeightUnits.SelectedIndexChanged += new System.EventHandler(this.comboUnits_SelectedIndexChanged);
			// 
			// pictureAspectLock
			// 
			this.pictureAspectLock.Location = new System.Drawing.Point(222, 18);
			this.pictureAspectLock.Name = "pictureAspectLock";
			this.pictureAspectLock.Size = new System.Drawing.Size(16, 32);
			this.pictureAspectLock.Visible = false;
			// 
			// cbKeepAspect
			// 
			this.cbKeepAspect.Location = new System.Drawing.Point(8, 64);
			this.cbKeepAspect.Name = "cbKeepAspect";
			this.cbKeepAspect.Size = new System.Drawing.Size(150, 17);
			this.cbKeepAspect.TabIndex = 4;
			this.cbKeepAspect.Text = TextHelpers.DecodeBase64Text("SwBlAGUAcAAgAHAAcgBvAHAAbwByAHQAaQBvAG4AcwA=");
			this.cbKeepAspect.CheckedChanged += new ZalbeTia.CheckBox.CheckedChangedHandler(this.cbKeepAspect_Checked);
			// 
			// buttonOk
			// 
			this.buttonOk.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.buttonOk.Location = new System.Drawing.Point(90, 86);
			this.buttonOk.Name = "buttonOk";
			this.buttonOk.Size = new System.Drawing.Size(80, 21);
			this.buttonOk.TabIndex = 5;
			this.buttonOk.Text = TextHelpers.DecodeBase64Text("JgBPAEsA");
			// 
			// buttonCancel
			// 
			this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.buttonCancel.Location = new System.Drawing.Point(175, 86);
			this.buttonCancel.Name = "buttonCancel";
			this.buttonCancel.Size = new System.Drawing.Size(80, 21);
			this.buttonCancel.TabIndex = 6;
			this.buttonCancel.Text = TextHelpers.DecodeBase64Text("JgBDAGEAbgBjAGUAbAA=");
			// 
			// ImageResizeForm
			// 
			this.AcceptButton = this.buttonOk;
			this.CancelButton = this.buttonCancel;
			this.CanSize = false;
			this.ClientSize = new System.Drawing.Size(270, 142);
			this.Name = TextHelpers.DecodeBase64Text("aQBtAGEAZwBlAFIAZQBzAGkAegBlAEYAbwByAG0A");
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = TextHelpers.DecodeBase64Text("UgBlAHMAaQB6AGUAIABpAG0AYQBnAGUA");
			((System.ComponentModel.ISupportInitialize)(this.numericOutWidth)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.numericOutHeight)).EndInit();
			this.ContainerPanel.ResumeLayout(false);
			this.ContainerPanel.PerformLayout();
			this.ResumeLayout(false);
		}
	}
}
