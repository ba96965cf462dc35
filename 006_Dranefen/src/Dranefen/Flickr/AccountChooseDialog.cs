/*
 * Hosts an accounts panel docked to fill a fixed-size dialog. When the panel raises its
 * user-selected event, the handler sets an OK result and closes, so a modal caller sees OK only
 * after a choice. The dialog itself keeps no record of which user was chosen.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using ZalbeTia;
using Dranefen.FlickrServices;
using FlickrAccountsUi;

namespace Dranefen.Flickr
{
	/// <summary>
	/// Dialog for choosing Flickr account when user has several accounts
	/// </summary>
	public sealed class AccountChooseDialog : SkinnedForm
	{
		#region Construction

		/// <summary>
		/// Default constructor
		/// </summary>
		public AccountChooseDialog()
		{
			InitializeComponent();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#endregion

		#region Methods

		/// <summary>
		/// Handles user account selection
		/// </summary>
		private void accountChooseControl_AccountSelected(object sender, FlickrUserEventArgs e)
		{
			// Setting DialogResult before Close lets the ShowDialog caller tell a selection apart
			// from the dialog being closed some other way.
			this.DialogResult = DialogResult.OK;
			Close();
		}

		#endregion

		#region Designer code

		/// <summary>
		/// Initializes form components
		/// </summary>
		private void InitializeComponent()
		{
			this.accountChooseControl = new FlickrAccountsUi.FlickrAccountsPanel();
			this.ContainerPanel.SuspendLayout();
			this.SuspendLayout();
			// 
			// ContainerPanel
			// 
			this.ContainerPanel.Controls.Add(this.accountChooseControl);
			this.ContainerPanel.Size = new System.Drawing.Size(216, 356);
			// 
			// accountChooseControl
			// 
			this.accountChooseControl.Dock = System.Windows.Forms.DockStyle.Fill;
			this.accountChooseControl.Location = new System.Drawing.Point(0, 0);
			this.accountChooseControl.Name = TextCodec.DecodeBase64Unicode("YQBjAGMAbwB1AG4AdABDAGgAbwBvAHMAZQByAA==");
			this.accountChooseControl.Size = new System.Drawing.Size(216, 356);
			this.accountChooseControl.TabIndex = 0;
			this.accountChooseControl.UserSelected += new EventHandler<FlickrUserEventArgs>(this.accountChooseControl_AccountSelected);
			// 
			// AccountChooseDialog
			// 
			this.CanSize = false;
			this.ClientSize = new System.Drawing.Size(226, 388);
			this.Font = new System.Drawing.Font(TextCodec.DecodeBase64Unicode("VABhAGgAbwBtAGEA"), 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(177)));
			this.Name = TextCodec.DecodeBase64Unicode("QQBjAGMAbwB1AG4AdABDAGgAbwBvAHMAZQBEAGkAYQBsAG8AZwA=");
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "";
			this.ContainerPanel.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		private System.ComponentModel.IContainer components;
		private FlickrAccountsPanel accountChooseControl;

		#endregion
	}
}
