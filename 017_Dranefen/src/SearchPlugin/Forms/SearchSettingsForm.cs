/*
 * Hosts a search dialog inside a skinned window with reset, cancel and keep buttons along the
 * bottom, sized to fit that dialog. The constructor takes a snapshot of the dialog's state before
 * the user can change anything. Cancel closes the form and restores that snapshot, reset asks the
 * dialog to reset its own settings, and the keep button only closes the form. InitializeComponent
 * has to run before the sizing code, because that code reads the container panel's rectangle and
 * the form's size, both set there.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using ZalbeTia;
using Dranefen.PluginsInterface;
using Dranefen.PluginsInterface.Searching;

using Button = ZalbeTia.Button;
using Label = ZalbeTia.Label;

namespace SearchPlugin.Forms
{
	internal sealed class SearchSettingsForm : SkinnedForm
	{
        #region Private fields

		private IContainer components;
		private Button btnSearch;
		private System.Windows.Forms.Panel pnlShowroom;
		private Button btnReset;
		private Button btnCancel;
		private DialogState initialState;
		private BaseSearchDialog activeSearchDialog;

        #endregion


        #region Constructor and overridden methods

		/// <summary>
		/// Hosts the given search dialog and remembers its current state.
		/// </summary>
		/// <param name="plugin"></param>
		/// <param name="searchDialog"></param>
		public SearchSettingsForm(SearchingPluginBase plugin, BaseSearchDialog searchDialog)
		{
			InitializeComponent();

            activeSearchDialog = searchDialog;
			// The snapshot is taken once here, before any edits, and btnCancel_Click restores it
			// later.
			initialState = activeSearchDialog.SaveState();
			pnlShowroom.Controls.Add(activeSearchDialog);
			
			Text = string.Format(TextHelpers.DecodeBase64Text("ewAwAH0AIABTAGUAYQByAGMAaAAgAFAAYQByAGEAbQBlAHQAZQByAHMA"), plugin.Name);
            Rectangle containerRectangle = GetContainerPanelRectangle();
            // This adds the form's margins outside the container to the dialog's width, for
            // example dialog 500 + container X 5 + form width 460 − container right 455 = 510.
            int width = activeSearchDialog.Width + containerRectangle.X + Width - containerRectangle.Right;
            int height = activeSearchDialog.Height + containerRectangle.Y + Height;
            // Height is the dialog height plus everything outside the container, plus 25 extra,
            // for example 300 + 30 + 400 − 380 + 25 = 375.
            Size = new Size(width, height - containerRectangle.Bottom + 25);
            // For width, search dialog width + width of current form - width of container
            // For height, top of container + current height of dialog window (will only work if called after InitilizeComponent())
		}


		/// <summary>
		/// Releases the form's components.
		/// </summary>
		/// <param name="disposing"></param>
		protected override void Dispose(bool disposing)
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


        #region Private methods

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
		{
			btnSearch = new Button();
			pnlShowroom = new System.Windows.Forms.Panel();
			btnReset = new Button();
			btnCancel = new Button();
			ContainerPanel.SuspendLayout();
			SuspendLayout();

			ContainerPanel.Controls.Add(btnCancel);
			ContainerPanel.Controls.Add(pnlShowroom);
			ContainerPanel.Controls.Add(btnReset);
			ContainerPanel.Controls.Add(btnSearch);
			
            ContainerPanel.Size = new System.Drawing.Size(450, 350);
            btnSearch.Anchor = (AnchorStyles.Right | AnchorStyles.Bottom);
            btnSearch.DialogResult = DialogResult.Cancel;
			btnSearch.Image = null;
			btnSearch.Location = new System.Drawing.Point(366, 325);
			btnSearch.Name = TextHelpers.DecodeBase64Text("YgB0AG4AQQBwAHAAbAB5AEQAaQBhAGwAbwBnAA==");
			btnSearch.Size = new System.Drawing.Size(80, 21);
			btnSearch.SkinPath = TextHelpers.DecodeBase64Text("UwBrAGkAbgBEAGEAdABhAF8ARABlAGYAYQB1AGwAdABfAEIAdQB0AHQAbwBuAA==");
			btnSearch.TabIndex = 0;
			btnSearch.Text = TextHelpers.DecodeBase64Text("SwBlAGUAcAA=");
			btnSearch.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            btnSearch.Click += new System.EventHandler(this.ClickButtonCloseCross);


            pnlShowroom.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            pnlShowroom.Location = new System.Drawing.Point(0, 0);
            pnlShowroom.Name = TextHelpers.DecodeBase64Text("cABhAG4AZQBsAFMAZQBhAHIAYwBoAFAAYQByAGEAbQBlAHQAZQByAHMA");
            pnlShowroom.Size = new System.Drawing.Size(450, 323);
            pnlShowroom.TabIndex = 1;

            btnReset.Anchor = (AnchorStyles.Bottom | AnchorStyles.Left);
			btnReset.Image = null;
			btnReset.Location = new System.Drawing.Point(3, 325);
			btnReset.Name = TextHelpers.DecodeBase64Text("YgB0AG4AUgBlAHMAZQB0AA==");
			btnReset.Size = new System.Drawing.Size(80, 21);
			btnReset.SkinPath = TextHelpers.DecodeBase64Text("UwBrAGkAbgBEAGEAdABhAF8ARABlAGYAYQB1AGwAdABfAEIAdQB0AHQAbwBuAA==");
            btnReset.TabIndex = 0;
			btnReset.Text = TextHelpers.DecodeBase64Text("JgBSAGUAcwBlAHQA");
            btnReset.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            btnReset.Click += new System.EventHandler(this.ClickButtonResetSearchParms);

            btnCancel.Anchor = (AnchorStyles.Bottom | AnchorStyles.Right);
            btnCancel.DialogResult = DialogResult.Cancel;
			btnCancel.Image = null;
			btnCancel.Location = new System.Drawing.Point(283, 325);
			btnCancel.Name = TextHelpers.DecodeBase64Text("");
			btnCancel.Size = new System.Drawing.Size(80, 21);
			btnCancel.SkinPath = TextHelpers.DecodeBase64Text("UwBrAGkAbgBEAGEAdABhAF8ARABlAGYAYQB1AGwAdABfAEIAdQB0AHQAbwBuAA==");
			btnCancel.TabIndex = 2;
			btnCancel.Text = TextHelpers.DecodeBase64Text("QwBhAG4AYwBlAGwA");
			btnCancel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            btnCancel.Click += new System.EventHandler(this.btnCancel_Click);



			AcceptButton = btnSearch;
			CancelButton = btnCancel;
			CanClose = false;
			CanSize = false;
			ClientSize = new System.Drawing.Size(460, 382);
			Font = new System.Drawing.Font(TextHelpers.DecodeBase64Text("VABhAGgAbwBtAGEA"), 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(177)));
			MaximizeBox = false;
			Name = TextHelpers.DecodeBase64Text("UwBlAGEAcgBjAGgAUAByAG8AdgBpAGQAZQByAFMAZQB0AHQAaQBuAGcAcwBEAGkAYQBsAG8AZwA=");
			ShowInTaskbar = false;
			StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			Text = TextHelpers.DecodeBase64Text("UwBlAGEAcgBjAGgAIABQAHIAbwB2AGkAZABlAHIAIABQAGEAcgBhAG0AZQB0AGUAcgBzAA==");
			ContainerPanel.ResumeLayout(false);
			ResumeLayout(false);
		}


		private void ClickButtonCloseCross(object sender, EventArgs e)
		{
			Close();
		}


		private void ClickButtonResetSearchParms(object sender, EventArgs e)
		{
			// The stored snapshot is left alone, so Cancel still returns to the state from before
			// the form opened.
			activeSearchDialog.ResetSettings();
		}


        private void btnCancel_Click(object sender, EventArgs e)
        {
			Close();
			// This throws away any edits made while the form was open by reloading the state
			// captured in the constructor.
			activeSearchDialog.LoadState(initialState);
        }

        #endregion


        #region Properties

	    /// <summary>
	    /// The hosted search dialog.
	    /// </summary>
	    public BaseSearchDialog SearchDialog()
	    {
	        return activeSearchDialog;
	    }

	    #endregion
	}
}
