/*
 * Builds the rename dialog: a name box, with Enter and Esc bound to the Rename and Cancel buttons.
 */
using System;
using System.Windows.Forms;

namespace FolderRename
{
    internal sealed partial class FolderRenameForm
    {
        private void InitializeComponent()
        {
            this.nameTextBox = new System.Windows.Forms.TextBox();
            this.renameButton = new ZalbeTia.Button();
            this.cancelButton = new ZalbeTia.Button();
            // The container takes its size from the form's before the buttons anchor to its bottom.
            this.ClientSize = new System.Drawing.Size(300, 96);
            this.ContainerPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // nameTextBox
            // 
            this.nameTextBox.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.nameTextBox.Location = new System.Drawing.Point(6, 8);
            this.nameTextBox.Name = "nameTextBox";
            this.nameTextBox.Size = new System.Drawing.Size(278, 20);
            this.nameTextBox.TabIndex = 0;
            this.nameTextBox.TextChanged += new EventHandler(this.OnNameTextChanged);
            // 
            // renameButton
            // 
            this.renameButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.renameButton.Location = new System.Drawing.Point(124, 36);
            this.renameButton.Name = "renameButton";
            this.renameButton.Size = new System.Drawing.Size(76, 22);
            this.renameButton.TabIndex = 1;
            this.renameButton.Text = "Rename";
            this.renameButton.Enabled = false;
            this.renameButton.Click += new EventHandler(this.OnRenameClick);
            // 
            // cancelButton
            // 
            this.cancelButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.cancelButton.Location = new System.Drawing.Point(208, 36);
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.Size = new System.Drawing.Size(76, 22);
            this.cancelButton.TabIndex = 2;
            this.cancelButton.Text = "Cancel";
            this.cancelButton.Click += new EventHandler(this.OnCancelClick);
            // 
            // ContainerPanel
            // 
            this.ContainerPanel.Controls.Add(this.nameTextBox);
            this.ContainerPanel.Controls.Add(this.renameButton);
            this.ContainerPanel.Controls.Add(this.cancelButton);
            // 
            // FolderRenameForm
            // 
            this.AcceptButton = this.renameButton;
            this.CancelButton = this.cancelButton;
            this.CanSize = false;
            this.Name = "FolderRenameForm";
            this.StartPosition = FormStartPosition.Manual;
            this.Text = "Rename folder";
            this.ContainerPanel.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
