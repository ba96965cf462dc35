namespace InputDialogs
{
	partial class InputDialog
	{
		private void InitializeComponent()
		{
			this.inputTextBox = new System.Windows.Forms.TextBox();
			this.validationLabel = new System.Windows.Forms.Label();
			this.okButton = new ZalbeTia.Button();
			this.cancelButton = new ZalbeTia.Button();
			this.ContainerPanel.SuspendLayout();
			this.SuspendLayout();
			// 
			// inputTextBox
			// 
			this.inputTextBox.Location = new System.Drawing.Point(8, 8);
			this.inputTextBox.Name = "inputTextBox";
			this.inputTextBox.Size = new System.Drawing.Size(284, 20);
			this.inputTextBox.TabIndex = 0;
			// 
			// validationLabel
			// 
			this.validationLabel.ForeColor = System.Drawing.Color.Firebrick;
			this.validationLabel.Location = new System.Drawing.Point(8, 32);
			this.validationLabel.Name = "validationLabel";
			this.validationLabel.Size = new System.Drawing.Size(284, 16);
			this.validationLabel.TabIndex = 1;
			this.validationLabel.Visible = false;
			// 
			// okButton
			// 
			this.okButton.Location = new System.Drawing.Point(128, 52);
			this.okButton.Name = "okButton";
			this.okButton.Size = new System.Drawing.Size(80, 23);
			this.okButton.TabIndex = 2;
			this.okButton.Text = "&OK";
			this.okButton.Click += new System.EventHandler(this.OkButton_Click);
			// 
			// cancelButton
			// 
			this.cancelButton.Location = new System.Drawing.Point(212, 52);
			this.cancelButton.Name = "cancelButton";
			this.cancelButton.Size = new System.Drawing.Size(80, 23);
			this.cancelButton.TabIndex = 3;
			this.cancelButton.Text = "&Cancel";
			this.cancelButton.Click += new System.EventHandler(this.CancelButton_Click);
			// 
			// ContainerPanel
			// 
			this.ContainerPanel.Controls.Add(this.inputTextBox);
			this.ContainerPanel.Controls.Add(this.validationLabel);
			this.ContainerPanel.Controls.Add(this.okButton);
			this.ContainerPanel.Controls.Add(this.cancelButton);
			// 
			// InputDialog
			// 
			this.AcceptButton = this.okButton;
			this.CancelButton = this.cancelButton;
			this.CanSize = false;
			this.ContainerPanel.Size = new System.Drawing.Size(300, 84);
			this.ClientSize = new System.Drawing.Size(310, 116);
			this.Name = "InputDialog";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.ContainerPanel.ResumeLayout(false);
			this.ContainerPanel.PerformLayout();
			this.ResumeLayout(false);
		}
	}
}
