namespace RotationDialogs
{
    internal sealed partial class RotationDialog
    {
        private void InitializeComponent()
        {
            this.button1 = new ZalbeTia.Button();
            this.button2 = new ZalbeTia.Button();
            this.flipHorizontalCheckBox = new ZalbeTia.CheckBox();
            this.flipVerticalCheckBox = new ZalbeTia.CheckBox();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.angleSelector = new ZalbeTia.AngleSelector();
            this.ContainerPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // ContainerPanel
            // 
            this.ContainerPanel.Controls.Add(this.label1);
            this.ContainerPanel.Controls.Add(this.angleSelector);
            this.ContainerPanel.Controls.Add(this.label2);
            this.ContainerPanel.Controls.Add(this.label3);
            this.ContainerPanel.Controls.Add(this.flipHorizontalCheckBox);
            this.ContainerPanel.Controls.Add(this.label4);
            this.ContainerPanel.Controls.Add(this.flipVerticalCheckBox);
            this.ContainerPanel.Controls.Add(this.button1);
            this.ContainerPanel.Controls.Add(this.button2);
            this.ContainerPanel.Size = new System.Drawing.Size(250, 150);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(8, 10);
            this.label1.Name = "label1";
            this.label1.Text = TextHelpers.DecodeBase64Text("QQBuAGcAbABlADoA");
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
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(8, 115);
            this.label2.Name = "label2";
            this.label2.Text = "0, 90, 180, 270";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(110, 30);
            this.label3.Name = "label3";
            this.label3.Text = TextHelpers.DecodeBase64Text("RgBsAGkAcAAgAGgAbwByAGkAegBvAG4AdABhAGwAbAB5AA==");
            // 
            // flipHorizontalCheckBox
            // 
            this.flipHorizontalCheckBox.Location = new System.Drawing.Point(110, 46);
            this.flipHorizontalCheckBox.Name = "flipHorizontalCheckBox";
            this.flipHorizontalCheckBox.Size = new System.Drawing.Size(17, 17);
            this.flipHorizontalCheckBox.TabIndex = 1;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(110, 70);
            this.label4.Name = "label4";
            this.label4.Text = TextHelpers.DecodeBase64Text("RgBsAGkAcAAgAHYAZQByAHQAaQBjAGEAbABsAHkA");
            // 
            // flipVerticalCheckBox
            // 
            this.flipVerticalCheckBox.Location = new System.Drawing.Point(110, 86);
            this.flipVerticalCheckBox.Name = "flipVerticalCheckBox";
            this.flipVerticalCheckBox.Size = new System.Drawing.Size(17, 17);
            this.flipVerticalCheckBox.TabIndex = 2;
            // 
            // button1
            // 
            this.button1.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.button1.Location = new System.Drawing.Point(80, 120);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(80, 21);
            this.button1.TabIndex = 3;
            this.button1.Text = TextHelpers.DecodeBase64Text("JgBPAEsA");
            this.button1.Click += new System.EventHandler(this.OnApplyClicked);
            // 
            // button2
            // 
            this.button2.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.button2.Location = new System.Drawing.Point(165, 120);
            this.button2.Name = "button2";
            this.button2.Size = new System.Drawing.Size(80, 21);
            this.button2.TabIndex = 4;
            this.button2.Text = TextHelpers.DecodeBase64Text("JgBDAGEAbgBjAGUAbAA=");
            this.button2.Click += new System.EventHandler(this.OnResetAngle);
            // 
            // RotationDialog
            // 
            this.AcceptButton = this.button1;
            this.CancelButton = this.button2;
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
