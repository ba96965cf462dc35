using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Dranefen.General;
using Dranefen.General.Threading;
using ZalbeTia;

namespace ImageLoading
{
	internal sealed class	LoadingForm : SkinnedForm
	{
		private IContainer		components = null;
		private System.Windows.Forms.Label			messageLabel;
		
		private QueuedThreadStart	loadingMethod;
		private object[]			loadingParameters;
		
		//////////////////////////////////////////////////////////////
		#region LoadingForm (Constructor)

		/// <summary>Initializes a new instance of the <see cref="ImageLoading.LoadingForm" />
		/// class and sets the image loading method to be executed when the form has been shown.</summary>
		/// <param name="imageLoadingMethod">The method executed when the form has been shown.</param>
		/// <param name="parameters">An array of parameters passed to the loading method.</param>
		public	LoadingForm(QueuedThreadStart imageLoadingMethod, params object[] parameters)
		{
			InitializeComponent();

			loadingMethod		= imageLoadingMethod;
			loadingParameters	= parameters;
		}

		#endregion

		#region Dispose

		/// <summary>Releases managed and native resources held by the form.</summary>
		/// <param name="disposing">A flag indicating whether this method is called from 
		/// the <see cref="System.Windows.Forms.Form.Dispose()" /> method.</param>
		protected override void					Dispose(bool disposing)
		{
			if (disposing)
			{
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		#endregion

		//////////////////////////////////////////////////////////////
		#region Methods

		private void				InitializeComponent()
		{
			messageLabel = new System.Windows.Forms.Label();
			ContainerPanel.SuspendLayout();
			SuspendLayout();
			// 
			// messageLabel
			// 
			ContainerPanel.Controls.Add(messageLabel);
			ContainerPanel.Size = new Size(240, 33);
			messageLabel.Cursor = Cursors.WaitCursor;
			messageLabel.Dock = DockStyle.Fill;
			messageLabel.Location = new Point(0, 0);
			messageLabel.Name = TextHelpers.DecodeBase64Text("");
			messageLabel.Size = new Size(240, 33);
			messageLabel.TabIndex = 1;
			messageLabel.Text = TextHelpers.DecodeBase64Text("TABvAGEAZABpAG4AZwAgAHQAaABlACAAaQBtAGEAZwBlACwAIABwAGwAZQBhAHMAZQAgAHcAYQBpAHQALgAuAC4A");
			messageLabel.TextAlign = ContentAlignment.MiddleCenter;
			// 
			// LoadingForm
			// 
			CanClose = false;
			CanSize = false;
			ClientSize = new Size(250, 65);
			Name = TextHelpers.DecodeBase64Text("TABvAGEAZABpAG4AZwBEAGkAYQBsAG8AZwA=");
			ShowInTaskbar = false;
			StartPosition = FormStartPosition.CenterParent;
			this.Text = TextHelpers.DecodeBase64Text("TABvAGEAZABpAG4AZwA=");
			ContainerPanel.ResumeLayout(false);
			ResumeLayout(false);
		}

		/// <summary>Executes the loading method after the form has been shown and closes the form.</summary>
		protected override void					OnShown(EventArgs e)
		{
			base.OnShown(e);
			Application.DoEvents();
			loadingMethod(new QueuedThreadState(loadingParameters));
			Close();
		}

		#endregion
	}
}
