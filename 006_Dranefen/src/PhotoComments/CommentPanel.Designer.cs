using System;
using System.Drawing;
using System.Windows.Forms;

namespace PhotoComments
{
	internal sealed partial class CommentPanel
	{
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.authorLabel = new System.Windows.Forms.Label();
			this.dateLabel = new System.Windows.Forms.Label();
			this.commentTextBox = new System.Windows.Forms.TextBox();
			this.editPanel = new System.Windows.Forms.Panel();
			this.iconButton1 = new ZalbeTia.IconButton();
			this.iconButton2 = new ZalbeTia.IconButton();
			this.iconButton3 = new ZalbeTia.IconButton();
			this.innerPanel = new System.Windows.Forms.Panel();
			this.toolTip = new ZalbeTia.Components.ToolTip();
			this.SuspendLayout();
			// 
			// authorLabel / dateLabel
			// 
			this.authorLabel.Dock = DockStyle.Top;
			this.authorLabel.Height = 16;
			this.authorLabel.Font = new Font(this.Font, FontStyle.Bold);
			this.authorLabel.Name = "authorLabel";
			this.dateLabel.Dock = DockStyle.Top;
			this.dateLabel.Height = 16;
			this.dateLabel.Name = "dateLabel";
			// 
			// commentTextBox
			// 
			this.commentTextBox.Dock = DockStyle.Fill;
			this.commentTextBox.Multiline = true;
			this.commentTextBox.ScrollBars = ScrollBars.Vertical;
			this.commentTextBox.Name = "commentTextBox";
			this.commentTextBox.Enter += new EventHandler(this.CommentTextBox_Enter);
			this.commentTextBox.Leave += new EventHandler(this.CommentTextBox_Leave);
			// 
			// edit buttons: save, reload, delete
			// 
			this.iconButton1.Text = "Save";
			this.iconButton1.Dock = DockStyle.Left;
			this.iconButton1.Width = 60;
			this.iconButton1.Name = "saveButton";
			this.iconButton1.Click += new EventHandler(this.SaveButton_Click);
			this.iconButton2.Text = "Reload";
			this.iconButton2.Dock = DockStyle.Left;
			this.iconButton2.Width = 60;
			this.iconButton2.Name = "reloadButton";
			this.iconButton2.Click += new EventHandler(this.ReloadButton_Click);
			this.iconButton3.Text = "Delete";
			this.iconButton3.Dock = DockStyle.Left;
			this.iconButton3.Width = 60;
			this.iconButton3.Name = "deleteButton";
			this.iconButton3.Click += new EventHandler(this.DeleteButton_Click);
			this.editPanel.Dock = DockStyle.Bottom;
			this.editPanel.Height = 24;
			this.editPanel.Controls.Add(this.iconButton3);
			this.editPanel.Controls.Add(this.iconButton2);
			this.editPanel.Controls.Add(this.iconButton1);
			this.editPanel.Name = "editPanel";
			this.toolTip.SetToolTipText(this.iconButton1, "Save the comment");
			this.toolTip.SetToolTipText(this.iconButton2, "Undo the changes");
			this.toolTip.SetToolTipText(this.iconButton3, "Delete the comment");
			// 
			// innerPanel
			// 
			this.innerPanel.Dock = DockStyle.Fill;
			this.innerPanel.Controls.Add(this.commentTextBox);
			this.innerPanel.Controls.Add(this.editPanel);
			this.innerPanel.Controls.Add(this.dateLabel);
			this.innerPanel.Controls.Add(this.authorLabel);
			this.innerPanel.Name = "innerPanel";
			// 
			// CommentPanel
			// 
			this.Controls.Add(this.innerPanel);
			this.Name = "CommentPanel";
			this.Size = new Size(260, 110);
			this.ResumeLayout(false);
		}
	}
}
