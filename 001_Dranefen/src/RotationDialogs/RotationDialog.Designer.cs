namespace RotationDialogs
{
    internal sealed partial class RotationDialog
    {
        private void InitializeComponent()
        {
            this.applyButton = new ZalbeTia.Button();
            this.cancelButton = new ZalbeTia.Button();
            this.flipHorizontalCheckBox = new ZalbeTia.CheckBox();
            this.flipVerticalCheckBox = new ZalbeTia.CheckBox();
            this.angleLabel = new System.Windows.Forms.Label();
            this.angleStepsLabel = new System.Windows.Forms.Label();
            this.flipHorizontalLabel = new System.Windows.Forms.Label();
            this.flipVerticalLabel = new System.Windows.Forms.Label();
            this.angleSelector = new ZalbeTia.AngleSelector();
            this.ContainerPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // ContainerPanel
            // 
            this.ContainerPanel.Controls.Add(this.angleLabel);
            this.ContainerPanel.Controls.Add(this.angleSelector);
            this.ContainerPanel.Controls.Add(this.angleStepsLabel);
            this.ContainerPanel.Controls.Add(this.flipHorizontalLabel);
            this.ContainerPanel.Controls.Add(this.flipHorizontalCheckBox);
            this.ContainerPanel.Controls.Add(this.flipVerticalLabel);
            this.ContainerPanel.Controls.Add(this.flipVerticalCheckBox);
            this.ContainerPanel.Controls.Add(this.applyButton);
            this.ContainerPanel.Controls.Add(this.cancelButton);
            this.ContainerPanel.Size = new System.Drawing.Size(250, 150);
            // 
            // angleLabel
            // 
            this.angleLabel.AutoSize = true;
            this.angleLabel.Location = new System.Drawing.Point(8, 10);
            this.angleLabel.Name = "angleLabel";
            this.angleLabel.Text = TextHelpers.DecodeBase64Text("QQBuAGcAbABlADoA");
            // 
            // angleSelector
            // 
            this.angleSelector.AngleSteps = 90;
            this.angleSelector.Location = new System.Drawing.Point(10, 30);
            this.angleSelector.Name = "angleSelector";
            this.angleSelector.Size = new System.Drawing.Size(80, 80);
            this.angleSelector.TabIndex = 0;
            this.angleSelector.AngleChanged += new System.EventHandler(this.OnAngleChanged);
            // 
            // angleStepsLabel
            // 
            this.angleStepsLabel.AutoSize = true;
            this.angleStepsLabel.Location = new System.Drawing.Point(8, 115);
            this.angleStepsLabel.Name = "angleStepsLabel";
            this.angleStepsLabel.Text = "0, 90, 180, 270";
            // 
            // flipHorizontalLabel
            // 
            this.flipHorizontalLabel.AutoSize = true;
            this.flipHorizontalLabel.Location = new System.Drawing.Point(110, 30);
            this.flipHorizontalLabel.Name = "flipHorizontalLabel";
            this.flipHorizontalLabel.Text = TextHelpers.DecodeBase64Text("RgBsAGkAcAAgAGgAbwByAGkAegBvAG4AdABhAGwAbAB5AA==");
            // 
            // flipHorizontalCheckBox
            // 
            this.flipHorizontalCheckBox.Location = new System.Drawing.Point(110, 46);
            this.flipHorizontalCheckBox.Name = "flipHorizontalCheckBox";
            this.flipHorizontalCheckBox.Size = new System.Drawing.Size(17, 17);
            this.flipHorizontalCheckBox.TabIndex = 1;
            // 
            // flipVerticalLabel
            // 
            this.flipVerticalLabel.AutoSize = true;
            this.flipVerticalLabel.Location = new System.Drawing.Point(110, 70);
            this.flipVerticalLabel.Name = "flipVerticalLabel";
            this.flipVerticalLabel.Text = TextHelpers.DecodeBase64Text("RgBsAGkAcAAgAHYAZQByAHQAaQBjAGEAbABsAHkA");
            // 
            // flipVerticalCheckBox
            // 
            this.flipVerticalCheckBox.Location = new System.Drawing.Point(110, 86);
            this.flipVerticalCheckBox.Name = "flipVerticalCheckBox";
            this.flipVerticalCheckBox.Size = new System.Drawing.Size(17, 17);
            this.flipVerticalCheckBox.TabIndex = 2;
            // 
            // applyButton
            // 
            this.applyButton.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.applyButton.Location = new System.Drawing.Point(80, 120);
            this.applyButton.Name = "applyButton";
            this.applyButton.Size = new System.Drawing.Size(80, 21);
            this.applyButton.TabIndex = 3;
            this.applyButton.Text = TextHelpers.DecodeBase64Text("JgBPAEsA");
            this.applyButton.Click += new System.EventHandler(this.OnApplyClicked);
            // 
            // cancelButton
            // 
            this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cancelButton.Location = new System.Drawing.Point(165, 120);
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.Size = new System.Drawing.Size(80, 21);
            this.cancelButton.TabIndex = 4;
            this.cancelButton.Text = TextHelpers.DecodeBase64Text("JgBDAGEAbgBjAGUAbAA=");
            this.cancelButton.Click += new System.EventHandler(this.OnResetAngle);
            // 
            // RotationDialog
            // 
            this.AcceptButton = this.applyButton;
            this.CancelButton = this.cancelButton;
            this.CanSize = false;
            this.ClientSize = new System.Drawing.Size(260, 182);
            this.Name = TextHelpers.DecodeBase64Text("cgBvAHQAYQB0AGkAbwBuAEQAaQBhAGwAbwBnAA==");
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = TextHelpers.DecodeBase64Text("UgBvAHQAYQB0AGUA");
            this.ContainerPanel.ResumeLayout(false);
            this.ContainerPanel.PerformLayout();
            this.ResumeLayout(false);
        }
    }
}
