using System;
using System.IO;
using System.Windows.Forms;
using ZalbeTia;

namespace FolderRename
{
    internal sealed partial class FolderRenameForm : SkinnedForm
    {
        private System.ComponentModel.IContainer components;

        private ZalbeTia.Button cancelButton;
        private System.Windows.Forms.TextBox nameTextBox;
        private ZalbeTia.Button renameButton;

        private FolderTreeNode folderNode;

        private DirectoryInfo renamedDirectory;

        public FolderRenameForm(FolderTreeNode node)
        {
            InitializeComponent();
            folderNode = node;
            nameTextBox.Text = new DirectoryInfo(node.LogicalNode.Path).Name;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        public FolderTreeNode FolderNode
        {
            get { return folderNode; }
        }

        public DirectoryInfo RenamedDirectory
        {
            get { return renamedDirectory; }
        }

        private void OnRenameClick(object sender, EventArgs e)
        {
            try
            {
                DirectoryInfo directory = new DirectoryInfo(folderNode.LogicalNode.Path);
                string newPath = Path.Combine(directory.Parent.FullName, nameTextBox.Text);
                Directory.Move(directory.FullName, newPath);
                renamedDirectory = new DirectoryInfo(newPath);
                DialogResult = DialogResult.OK;
                Close();
            }
            catch (Exception ex)
            {
                MsgBox.Show(TextHelpers.DecodeBase64Text("VQBuAGEAYgBsAGUAIAB0AG8AIAByAGUAbgBhAG0AZQAgAGYAbwBsAGQAZQByADoADQAKAA0ACgA=") + ex.Message, TextHelpers.DecodeBase64Text("UgBlAG4AYQBtAGUAIABFAHIAcgBvAHIA"), MessageBoxButtons.OK, MessageBoxIcon.Hand, this);
            }
        }

        private void OnCancelClick(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
            Close();
        }

        private void OnNameTextChanged(object sender, EventArgs e)
        {
            renameButton.Enabled = !nameTextBox.Text.Equals(folderNode.Text);
        }
    }
}
