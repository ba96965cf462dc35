namespace ImageResize
{
	internal sealed partial class ImageResizeForm
	{
		private void InitializeComponent()
		{
			this.buttonOk = new ZalbeTia.Button();
			this.buttonCancel = new ZalbeTia.Button();
			this.label1 = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.numericOutWidth = new System.Windows.Forms.NumericUpDown();
			this.numericOutHeight = new System.Windows.Forms.NumericUpDown();
			this.comboBox3 = new System.Windows.Forms.ComboBox();
			this.comboBox4 = new System.Windows.Forms.ComboBox();
			this.cbTamanio = new ZalbeTia.CheckBox();
			this.pictureBox1 = new System.Windows.Forms.PictureBox();
			((System.ComponentModel.ISupportInitialize)(this.numericOutWidth)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.numericOutHeight)).BeginInit();
			this.ContainerPanel.SuspendLayout();
			this.SuspendLayout();
			// 
			// ContainerPanel
			// 
			this.ContainerPanel.Controls.Add(this.label1);
			this.ContainerPanel.Controls.Add(this.numericOutWidth);
			this.ContainerPanel.Controls.Add(this.comboBox3);
			this.ContainerPanel.Controls.Add(this.label2);
			this.ContainerPanel.Controls.Add(this.numericOutHeight);
			this.ContainerPanel.Controls.Add(this.comboBox4);
			this.ContainerPanel.Controls.Add(this.pictureBox1);
			this.ContainerPanel.Controls.Add(this.cbTamanio);
			this.ContainerPanel.Controls.Add(this.buttonOk);
			this.ContainerPanel.Controls.Add(this.buttonCancel);
			this.ContainerPanel.Size = new System.Drawing.Size(260, 110);
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(8, 12);
			this.label1.Name = "label1";
			this.label1.Text = TextHelpers.DecodeBase64Text("VwBpAGQAdABoADoA");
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
			// comboBox3
			// 
			this.comboBox3.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBox3.Items.AddRange(new object[] { TextHelpers.DecodeBase64Text("cABlAHIAYwBlAG4AdAA="), TextHelpers.DecodeBase64Text("cABpAHgAZQBsAHMA") });
			this.comboBox3.Location = new System.Drawing.Point(136, 10);
			this.comboBox3.Name = "comboBox3";
			this.comboBox3.Size = new System.Drawing.Size(80, 21);
			this.comboBox3.TabIndex = 1;
			this.comboBox3.SelectedIndexChanged += new System.EventHandler(this.comboBox4_SelectedIndexChanged);
			// 
			// label2
			// 
			this.label2.AutoSize = true;
			this.label2.Location = new System.Drawing.Point(8, 40);
			this.label2.Name = "label2";
			this.label2.Text = TextHelpers.DecodeBase64Text("SABlAGkAZwBoAHQAOgA=");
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
			// comboBox4
			// 
			this.comboBox4.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBox4.Items.AddRange(new object[] { TextHelpers.DecodeBase64Text("cABlAHIAYwBlAG4AdAA="), TextHelpers.DecodeBase64Text("cABpAHgAZQBsAHMA") });
			this.comboBox4.Location = new System.Drawing.Point(136, 38);
			this.comboBox4.Name = "comboBox4";
			this.comboBox4.Size = new System.Drawing.Size(80, 21);
			this.comboBox4.TabIndex = 3;
			this.comboBox4.SelectedIndexChanged += new System.EventHandler(this.comboBox4_SelectedIndexChanged);
			// 
			// pictureBox1
			// 
			this.pictureBox1.Location = new System.Drawing.Point(222, 18);
			this.pictureBox1.Name = "pictureBox1";
			this.pictureBox1.Size = new System.Drawing.Size(16, 32);
			this.pictureBox1.Visible = false;
			// 
			// cbTamanio
			// 
			this.cbTamanio.Location = new System.Drawing.Point(8, 64);
			this.cbTamanio.Name = "cbTamanio";
			this.cbTamanio.Size = new System.Drawing.Size(150, 17);
			this.cbTamanio.TabIndex = 4;
			this.cbTamanio.Text = TextHelpers.DecodeBase64Text("SwBlAGUAcAAgAHAAcgBvAHAAbwByAHQAaQBvAG4AcwA=");
			this.cbTamanio.CheckedChanged += new ZalbeTia.CheckBox.CheckedChangedHandler(this.cbTamanio_Checked);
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
