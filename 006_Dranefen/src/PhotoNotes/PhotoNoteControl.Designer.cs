using System;
using System.Drawing;
using System.Windows.Forms;

namespace PhotoNotes
{
	internal sealed partial class PhotoNoteControl
	{
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.noteTextBox = new System.Windows.Forms.TextBox();
			this.statusLabel = new System.Windows.Forms.Label();
			this.saveButton = new ZalbeTia.IconButton();
			this.deleteButton = new ZalbeTia.IconButton();
			this.cancelButton = new ZalbeTia.IconButton();
			this.buttonsPanel = new System.Windows.Forms.Panel();
			this.contentPanel = new System.Windows.Forms.Panel();
			this.toolTip = new ZalbeTia.Components.ToolTip();
			this.SuspendLayout();
			// 
			// noteTextBox
			// 
			this.noteTextBox.Dock = DockStyle.Fill;
			this.noteTextBox.Multiline = true;
			this.noteTextBox.ScrollBars = ScrollBars.Vertical;
			this.noteTextBox.Name = "noteTextBox";
			this.noteTextBox.Enter += new EventHandler(this.noteTextBox_Enter);
			this.noteTextBox.Leave += new EventHandler(this.noteTextBox_Leave);
			// 
			// statusLabel
			// 
			this.statusLabel.Dock = DockStyle.Top;
			this.statusLabel.Height = 16;
			this.statusLabel.Name = "statusLabel";
			// 
			// buttons
			// 
			this.saveButton.Text = "Save";
			this.saveButton.Dock = DockStyle.Left;
			this.saveButton.Width = 60;
			this.saveButton.Click += new EventHandler(this.saveButton_Click);
			this.deleteButton.Text = "Delete";
			this.deleteButton.Dock = DockStyle.Left;
			this.deleteButton.Width = 60;
			this.deleteButton.Click += new EventHandler(this.deleteButton_Click);
			this.cancelButton.Text = "Cancel";
			this.cancelButton.Dock = DockStyle.Left;
			this.cancelButton.Width = 60;
			this.cancelButton.Click += new EventHandler(this.cancelButton_Click);
			this.buttonsPanel.Dock = DockStyle.Bottom;
			this.buttonsPanel.Height = 24;
			this.buttonsPanel.Controls.Add(this.cancelButton);
			this.buttonsPanel.Controls.Add(this.deleteButton);
			this.buttonsPanel.Controls.Add(this.saveButton);
			this.buttonsPanel.Name = "buttonsPanel";
			this.toolTip.SetToolTipText(this.saveButton, "Save the note");
			this.toolTip.SetToolTipText(this.deleteButton, "Delete the note");
			this.toolTip.SetToolTipText(this.cancelButton, "Undo the changes");
			// 
			// contentPanel
			// 
			this.contentPanel.Dock = DockStyle.Fill;
			this.contentPanel.Controls.Add(this.noteTextBox);
			this.contentPanel.Controls.Add(this.buttonsPanel);
			this.contentPanel.Controls.Add(this.statusLabel);
			this.contentPanel.Name = "contentPanel";
			// 
			// PhotoNoteControl
			// 
			this.Controls.Add(this.contentPanel);
			this.Name = "PhotoNoteControl";
			this.Size = new Size(260, 100);
			this.ResumeLayout(false);
		}
	}
}
