namespace Dranefen.Editor
{
	public sealed partial class ExifEditorDialog
	{
		private void InitializeComponent()
		{
			this.tagEditor = new ExifEditing.ExifTagEditorControl();
			this.buttonPanel = new System.Windows.Forms.Panel();
			this.undoButton = new ZalbeTia.IconButton();
			this.redoButton = new ZalbeTia.IconButton();
			this.closeButton = new ZalbeTia.Button();
			this.ContainerPanel.SuspendLayout();
			this.buttonPanel.SuspendLayout();
			this.SuspendLayout();
			// 
			// ContainerPanel
			// 
			this.ContainerPanel.Controls.Add(this.tagEditor);
			this.ContainerPanel.Controls.Add(this.buttonPanel);
			this.ContainerPanel.Size = new System.Drawing.Size(420, 330);
			// 
			// tagEditor
			// 
			this.tagEditor.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tagEditor.Name = "tagEditor";
			this.tagEditor.TabIndex = 0;
			this.tagEditor.TagsSetting += new System.EventHandler<ExifEvents.ExifMetadataEventArgs>(this.tagEditor_TagsSetting);
			this.tagEditor.TagsSet += new System.EventHandler<ExifEvents.ExifMetadataEventArgs>(this.tagEditor_TagsSet);
			this.tagEditor.TagsSetFailed += new System.EventHandler<ExifEvents.ExifMetadataEventArgs>(this.tagEditor_TagsSetFailed);
			this.tagEditor.TagsRemoving += new System.EventHandler<ExifEvents.ExifMetadataEventArgs>(this.tagEditor_TagsRemoving);
			this.tagEditor.TagsRemoved += new System.EventHandler<ExifEvents.ExifMetadataEventArgs>(this.tagEditor_TagsRemoved);
			this.tagEditor.TagsRemoveFailed += new System.EventHandler<ExifEvents.ExifMetadataEventArgs>(this.tagEditor_TagsRemoveFailed);
			this.tagEditor.TagsAdding += new System.EventHandler<ExifEvents.ExifMetadataEventArgs>(this.tagEditor_TagsAdding);
			this.tagEditor.TagsAdded += new System.EventHandler<ExifEvents.ExifMetadataEventArgs>(this.tagEditor_TagsAdded);
			this.tagEditor.TagsAddFailed += new System.EventHandler<ExifEvents.ExifMetadataEventArgs>(this.tagEditor_TagsAddFailed);
			// 
			// buttonPanel
			// 
			this.buttonPanel.Controls.Add(this.undoButton);
			this.buttonPanel.Controls.Add(this.redoButton);
			this.buttonPanel.Controls.Add(this.closeButton);
			this.buttonPanel.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.buttonPanel.Name = "buttonPanel";
			this.buttonPanel.Size = new System.Drawing.Size(420, 30);
			// 
			// undoButton
			// 
			this.undoButton.Enabled = false;
			this.undoButton.Location = new System.Drawing.Point(4, 4);
			this.undoButton.Name = "undoButton";
			this.undoButton.Size = new System.Drawing.Size(70, 21);
			this.undoButton.TabIndex = 1;
			this.undoButton.Text = TextHelpers.DecodeBase64Text("JgBVAG4AZABvAA==");
			this.undoButton.Click += new System.EventHandler(this.undoButton_Click);
			// 
			// redoButton
			// 
			this.redoButton.Enabled = false;
			this.redoButton.Location = new System.Drawing.Point(78, 4);
			this.redoButton.Name = "redoButton";
			this.redoButton.Size = new System.Drawing.Size(70, 21);
			this.redoButton.TabIndex = 2;
			this.redoButton.Text = TextHelpers.DecodeBase64Text("JgBSAGUAZABvAA==");
			this.redoButton.Click += new System.EventHandler(this.redoButton_Click);
			// 
			// closeButton
			// 
			this.closeButton.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
			this.closeButton.Location = new System.Drawing.Point(336, 4);
			this.closeButton.Name = "closeButton";
			this.closeButton.Size = new System.Drawing.Size(80, 21);
			this.closeButton.TabIndex = 3;
			this.closeButton.Text = TextHelpers.DecodeBase64Text("JgBDAGwAbwBzAGUA");
			this.closeButton.Click += new System.EventHandler(this.closeButton_Click);
			// 
			// ExifEditorDialog
			// 
			this.ClientSize = new System.Drawing.Size(430, 362);
			this.Name = TextHelpers.DecodeBase64Text("RQB4AGkAZgBFAGQAaQB0AG8AcgBEAGkAYQBsAG8AZwA=");
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.buttonPanel.ResumeLayout(false);
			this.ContainerPanel.ResumeLayout(false);
			this.ResumeLayout(false);
		}
	}
}
