/*
 * Searches the given drive roots for folders that hold enough pictures, on a background thread
 * started once the dialog is shown. Each root is walked depth-first with an explicit stack, and
 * every folder's top-level image files are counted against the configured extension patterns. A
 * folder that meets the threshold is recorded and not descended into, and so is a non-root folder
 * with a qualifying direct child. Progress and completion are marshalled to the UI thread, and
 * cancelling asks for confirmation before the worker is aborted. A normal finish closes the dialog
 * with OK, and the caller then reads FoundFolders.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using ZalbeTia;
using Dranefen.General;

namespace Dranefen.Visions
{
	public partial class FindPictureFoldersDialog : SkinnedForm
	{
		static FindPictureFoldersDialog()
		{
			// Filled once and shared by every instance; CountPictures makes one file query per
			// entry.
			imageExtensions = MainApplication.Configuration.GetSupportedImageFilesExtensions(TextCodec.DecodeBase64("KgAuAA=="), "");
		}
		public FindPictureFoldersDialog(int minimumPictures, string[] drives)
		{
			this.InitializeComponent();
			this.drives = drives;
			this.minimumPictures = minimumPictures;
		}
		/// <summary>
		/// Returns the same list the worker appends to, so it should be read after the dialog
		/// closes with OK.
		/// </summary>
		public List<string> FoundFolders
		{
			get
			{
				return this.foundFolders;
			}
		}
		protected override void OnShown(EventArgs e)
		{
			base.OnShown(e);
			// Starting in OnShown means the window handle exists before the worker's Invoke calls;
			// a background thread does not keep the process alive.
			this.searchThread = new Thread(new ThreadStart(this.SearchDrives));
			this.searchThread.IsBackground = true;
			this.ShowBusyCursor();
			this.searchThread.Start();
		}
		protected override void OnFormClosing(FormClosingEventArgs e)
		{
			// Only a Cancel result prompts; CompleteSearch sets OK before closing, so a finished
			// search skips the question.
			if (base.DialogResult == DialogResult.Cancel)
			{
				if (MsgBox.Show(TextCodec.DecodeBase64("QQByAGUAIAB5AG8AdQAgAHMAdQByAGUAIAB5AG8AdQAgAHcAYQBuAHQAIAB0AG8AIABzAHQAbwBwACAAcwBlAGEAcgBjAGgAaQBuAGcAIABmAG8AcgAgAHAAaQBjAHQAdQByAGUAIABmAG8AbABkAGUAcgBzAD8A"), TextCodec.DecodeBase64("QwBhAG4AYwBlAGwAIABTAGUAYQByAGMAaAA="), MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button2, this) == DialogResultType.Yes)
				{
					this.StopSearch();
				}
				else
				{
					// Keeps the dialog open, and the worker carries on searching.
					e.Cancel = true;
				}
			}
			base.OnFormClosing(e);
		}
		private void StopSearch()
		{
			if (this.searchThread != null)
			{
				this.searchThread.Abort();
				// Waits at most 3000 ms for the worker to end.
				this.searchThread.Join(3000);
			}
		}
		private void ShowBusyCursor()
		{
			if (base.InvokeRequired)
			{
				base.Invoke(new UiAction(this.ShowBusyCursor));
				return;
			}
			this.ContainerPanel.Cursor = Cursors.AppStarting;
		}
		private void SearchDrives()
		{
			string[] drives = this.drives;
			for (int i = 0; i < drives.Length; i++)
			{
				string path = drives[i];
				this.SearchFolder(path, this.minimumPictures);
			}
			this.CompleteSearch();
		}
		private void CompleteSearch()
		{
			if (base.InvokeRequired)
			{
				base.Invoke(new UiAction(this.CompleteSearch));
				return;
			}
			this.ContainerPanel.Cursor = Cursors.Default;
			base.DialogResult = DialogResult.OK;
			base.Close();
		}
		private void SearchFolder(string rootPath, int minimumPictures)
		{
			Stack<FindPictureFoldersDialog.FolderNode> stack = new Stack<FindPictureFoldersDialog.FolderNode>();
			FindPictureFoldersDialog.FolderNode root = new FindPictureFoldersDialog.FolderNode(rootPath);
			stack.Push(root);
			while (stack.Count > 0)
			{
				FindPictureFoldersDialog.FolderNode node = stack.Pop();
				this.CountPictures(node);
				this.UpdateStatus(node.folderPath);
				// A qualifying folder is recorded and its subfolders are not searched.
				if (node.pictureCount >= this.minimumPictures)
				{
					this.foundFolders.Add(node.folderPath);
				}
				else
				{
					// If listing subfolders throws, this folder's whole subtree is skipped
					// silently.
					try
					{
						string[] subFolders = Directory.GetDirectories(node.folderPath);
						FindPictureFoldersDialog.FolderNode[] children = new FindPictureFoldersDialog.FolderNode[subFolders.Length];
						node.children = children;
						for (int i = 0; i < subFolders.Length; i++)
						{
							children[i] = new FindPictureFoldersDialog.FolderNode(node, subFolders[i]);
						}
						// Stops at the first qualifying child; counts are cached in each node, so
						// children pushed later are not rescanned.
						bool childHasEnoughPictures = false;
						for (int j = 0; j < subFolders.Length; j++)
						{
							this.CountPictures(children[j]);
							if (children[j].pictureCount >= this.minimumPictures)
							{
								childHasEnoughPictures = true;
								break;
							}
						}
						// Example with minimum 5: folder A has 2 pictures and its child B has 7,
						// so A is recorded and B is never visited; if A is the root, B is pushed
						// instead and recorded by itself.
						if (node != root && childHasEnoughPictures)
						{
							this.foundFolders.Add(node.folderPath);
						}
						else
						{
							for (int j = 0; j < children.Length; j++)
							{
								stack.Push(children[j]);
							}
						}
					}
					catch (Exception)
					{
					}
				}
			}
		}
		/// <summary>
		/// Sums the matches for each pattern; a pattern whose query throws adds zero.
		/// </summary>
		private void CountPictures(FindPictureFoldersDialog.FolderNode node)
		{
			if (!node.isCounted)
			{
				int pictureCount = 0;
				string[] extensions = imageExtensions;
				for (int i = 0; i < extensions.Length; i++)
				{
					string pattern = extensions[i];
					try
					{
						string[] files = Directory.GetFiles(node.folderPath, pattern, SearchOption.TopDirectoryOnly);
						pictureCount += files.Length;
					}
					catch (Exception)
					{
					}
				}
				node.pictureCount = pictureCount;
				node.isCounted = true;
			}
		}
		private void UpdateStatus(string folderPath)
		{
			if (base.InvokeRequired)
			{
				// BeginInvoke posts the update without blocking the worker.
				base.BeginInvoke(new StatusTextHandler(this.UpdateStatus), new object[]
				{
					folderPath
				});
				return;
			}
			this.lblCurrentFolder.Text = folderPath;
			this.lblTotalFolders.Text = this.foundFolders.Count.ToString();
		}
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (this.components != null)
				{
					this.components.Dispose();
				}
			}
			base.Dispose(disposing);
		}
		private void InitializeComponent()
		{
			this.lblCurrentFolderCaption = new System.Windows.Forms.Label();
			this.lblTotalFoldersCaption = new System.Windows.Forms.Label();
			this.cancelButton = new ZalbeTia.Button();
			this.lblCurrentFolder = new System.Windows.Forms.Label();
			this.lblTotalFolders = new System.Windows.Forms.Label();
			this.ContainerPanel.SuspendLayout();
			base.SuspendLayout();
			this.ContainerPanel.Controls.Add(this.cancelButton);
			this.ContainerPanel.Controls.Add(this.lblTotalFoldersCaption);
			this.ContainerPanel.Controls.Add(this.lblTotalFolders);
			this.ContainerPanel.Controls.Add(this.lblCurrentFolder);
			this.ContainerPanel.Controls.Add(this.lblCurrentFolderCaption);
			this.ContainerPanel.Size = new Size(390, 50);
			this.lblCurrentFolderCaption.Location = new Point(7, 8);
			this.lblCurrentFolderCaption.Name = TextCodec.DecodeBase64("");
			this.lblCurrentFolderCaption.Size = new Size(84, 21);
			this.lblCurrentFolderCaption.TabIndex = 0;
			this.lblCurrentFolderCaption.Text = TextCodec.DecodeBase64("QwB1AHIAcgBlAG4AdAAgAEYAbwBsAGQAZQByADoA");
			this.lblCurrentFolderCaption.TextAlign = ContentAlignment.TopRight;
			this.lblTotalFoldersCaption.Location = new Point(7, 29);
			this.lblTotalFoldersCaption.Name = TextCodec.DecodeBase64("bABhAGIAZQBsADIA");
			this.lblTotalFoldersCaption.Size = new Size(84, 13);
			this.lblTotalFoldersCaption.TabIndex = 0;
			this.lblTotalFoldersCaption.Text = TextCodec.DecodeBase64("RgBvAGwAZABlAHIAcwAgAGYAbwB1AG4AZAA6AA==");
			this.lblTotalFoldersCaption.TextAlign = ContentAlignment.TopRight;
			this.cancelButton.Anchor = (AnchorStyles.Bottom | AnchorStyles.Right);
			this.cancelButton.DialogResult = DialogResult.Cancel;
			this.cancelButton.Image = null;
			this.cancelButton.Location = new Point(307, 26);
			this.cancelButton.Name = TextCodec.DecodeBase64("");
			this.cancelButton.Size = new Size(80, 21);
			this.cancelButton.SkinPath = TextCodec.DecodeBase64("UwBrAGkAbgBEAGEAdABhAF8ARABlAGYAYQB1AGwAdABfAEIAdQB0AHQAbwBuAA==");
			this.cancelButton.TabIndex = 1;
			this.cancelButton.Text = TextCodec.DecodeBase64("JgBDAGEAbgBjAGUAbAA=");
			this.cancelButton.TextAlign = ContentAlignment.MiddleCenter;
			this.lblCurrentFolder.AutoEllipsis = true;
			this.lblCurrentFolder.Location = new Point(97, 8);
			this.lblCurrentFolder.Name = TextCodec.DecodeBase64("");
			this.lblCurrentFolder.Size = new Size(286, 21);
			this.lblCurrentFolder.TabIndex = 0;
			this.lblCurrentFolder.Text = TextCodec.DecodeBase64("TgBvAG4AZQA=");
			this.lblTotalFolders.Location = new Point(97, 29);
			this.lblTotalFolders.Name = TextCodec.DecodeBase64("bABiAGwAVABvAHQAYQBsAEYAbwBsAGQAZQByAHMA");
			this.lblTotalFolders.Size = new Size(84, 13);
			this.lblTotalFolders.TabIndex = 0;
			this.lblTotalFolders.Text = TextCodec.DecodeBase64("MAA=");
			base.CancelButton = this.cancelButton;
			base.CanClose = false;
			base.CanSize = false;
			base.ClientSize = new Size(400, 82);
			this.Cursor = Cursors.Default;
			this.Font = new Font(TextCodec.DecodeBase64("VABhAGgAbwBtAGEA"), 8.25f, FontStyle.Regular, GraphicsUnit.Point, 177);
			base.Name = TextCodec.DecodeBase64("RgBpAG4AZABQAGkAYwB0AHUAcgBlAEYAbwBsAGQAZQByAHMARABpAGEAbABvAGcA");
			base.ShowInTaskbar = false;
			base.StartPosition = FormStartPosition.CenterParent;
			this.Text = TextCodec.DecodeBase64("RgBpAG4AZAAgAHAAaQBjAHQAdQByAGUAIABmAG8AbABkAGUAcgBzAA==");
			this.ContainerPanel.ResumeLayout(false);
			base.ResumeLayout(false);
		}
		private List<string> foundFolders = new List<string>();
		private int minimumPictures = 1;
		private string[] drives;
		private Thread searchThread;
		private IContainer components;
		private System.Windows.Forms.Label lblCurrentFolderCaption;
		private System.Windows.Forms.Label lblTotalFoldersCaption;
		private ZalbeTia.Button cancelButton;
		private System.Windows.Forms.Label lblCurrentFolder;
		private System.Windows.Forms.Label lblTotalFolders;
		private static string[] imageExtensions;
		/// <summary>
		/// One folder in the walk; pictureCount is meaningful only once isCounted is set.
		/// </summary>
		private class FolderNode
		{
			public FolderNode(string path)
			{
				this.folderPath = path;
			}
			public FolderNode(FindPictureFoldersDialog.FolderNode parent, string path)
			{
				this.folderPath = path;
				this.parent = parent;
			}
			public bool isCounted;
			public string folderPath;
			public int pictureCount;
			public int depth;
			public FindPictureFoldersDialog.FolderNode[] children;
			public FindPictureFoldersDialog.FolderNode parent;
		}
	}
}
