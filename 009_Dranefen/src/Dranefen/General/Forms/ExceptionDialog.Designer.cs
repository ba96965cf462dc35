namespace Dranefen.General.Forms
{
	partial class ExceptionDialog
	{
		private System.Windows.Forms.Label messageLabel;
		private System.Windows.Forms.TextBox detailsTextBox;
		private ZalbeTia.Button continueButton;
		private ZalbeTia.Button abortButton;

		private void InitializeComponent()
		{
			this.messageLabel = new System.Windows.Forms.Label();
			this.detailsTextBox = new System.Windows.Forms.TextBox();
			this.continueButton = new ZalbeTia.Button();
			this.abortButton = new ZalbeTia.Button();
			this.ContainerPanel.SuspendLayout();
			this.SuspendLayout();
			// 
			// messageLabel
			// 
			this.messageLabel.AutoEllipsis = true;
			this.messageLabel.Location = new System.Drawing.Point(8, 8);
			this.messageLabel.Name = "messageLabel";
			this.messageLabel.Size = new System.Drawing.Size(424, 32);
			this.messageLabel.TabIndex = 0;
			// 
			// detailsTextBox
			// 
			this.detailsTextBox.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			this.detailsTextBox.Location = new System.Drawing.Point(8, 44);
			this.detailsTextBox.Multiline = true;
			this.detailsTextBox.Name = "detailsTextBox";
			this.detailsTextBox.ReadOnly = true;
			this.detailsTextBox.ScrollBars = System.Windows.Forms.ScrollBars.Both;
			this.detailsTextBox.Size = new System.Drawing.Size(424, 160);
			this.detailsTextBox.TabIndex = 1;
			this.detailsTextBox.WordWrap = false;
			// 
			// continueButton
			// 
			this.continueButton.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
			this.continueButton.DialogResult = System.Windows.Forms.DialogResult.Ignore;
			this.continueButton.Location = new System.Drawing.Point(268, 212);
			this.continueButton.Name = "continueButton";
			this.continueButton.Size = new System.Drawing.Size(80, 23);
			this.continueButton.TabIndex = 2;
			this.continueButton.Text = "&Continue";
			// 
			// abortButton
			// 
			this.abortButton.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
			this.abortButton.DialogResult = System.Windows.Forms.DialogResult.Abort;
			this.abortButton.Location = new System.Drawing.Point(352, 212);
			this.abortButton.Name = "abortButton";
			this.abortButton.Size = new System.Drawing.Size(80, 23);
			this.abortButton.TabIndex = 3;
			this.abortButton.Text = "&Abort";
			// 
			// ContainerPanel
			// 
			this.ContainerPanel.Controls.Add(this.messageLabel);
			this.ContainerPanel.Controls.Add(this.detailsTextBox);
			this.ContainerPanel.Controls.Add(this.continueButton);
			this.ContainerPanel.Controls.Add(this.abortButton);
			// 
			// ExceptionDialog
			// 
			this.AcceptButton = this.continueButton;
			this.CancelButton = this.abortButton;
			this.CanSize = false;
			this.ContainerPanel.Size = new System.Drawing.Size(440, 244);
			this.ClientSize = new System.Drawing.Size(450, 276);
			this.Name = "ExceptionDialog";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Error";
			this.ContainerPanel.ResumeLayout(false);
			this.ResumeLayout(false);
		}
	}
}
