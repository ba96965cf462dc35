/*
 * Lists the Flickr users held in FlickrPanel.Configuration.AllUsers, lets the user add one through
 * AuthorizeApplicationForm, and lets them pick one as the current user. Picking a user, by
 * double-click or the select button, writes that user's token to CurrentUserToken and raises
 * UserSelected. Adding a user replaces any entry with the same NSID, commits the list, rebuilds
 * the view and raises UserAdded. RefreshUserList highlights the current user's row, or the first
 * row if none matches.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

using Dranefen.Flickr;
using Dranefen.FlickrServices;

namespace FlickrAccountsUi
{
	internal sealed partial class FlickrAccountsPanel: UserControl
	{
		private IContainer components;
		private PictureBox logoPictureBox;
		private ListView usersListView;
		private ColumnHeader userNameColumn;
		private ZalbeTia.Button addUserButton;
		private ZalbeTia.Button selectUserButton;
		private Label titleLabel;


		public event EventHandler<FlickrUserEventArgs> UserSelected;
		

		public event EventHandler<FlickrUserEventArgs> UserAdded;


		public FlickrAccountsPanel()
		{
			InitializeComponent();
			// Filling the list here means a row is already highlighted when the panel first shows.
			RefreshUserList();
		}


		protected override void Dispose(Boolean disposing)
		{
			if(disposing) {
				if(components != null) {
					components.Dispose();
				}
			}
			
			base.Dispose(disposing);
		}
		
		
		private void OnUserSelected(object sender, FlickrUserEventArgs e) {
			if(UserSelected != null) UserSelected(sender, e);
		}
		
		
		private void OnUserAdded(object sender, FlickrUserEventArgs e) {
			if(UserAdded != null) UserAdded(sender, e);
		}
		
		
		#region User list
		
		private void usersListView_DoubleClick(object sender, EventArgs e) {
			if(usersListView.SelectedIndices.Count > 0) {
				SelectUser(usersListView.SelectedIndices[0]);
			}
		}
		
		
		private void usersListView_SelectedIndexChanged(object sender, EventArgs e) {
			int selectedCount = usersListView.SelectedIndices.Count;
			
			// The select button's click handler reads SelectedIndices[0], so it depends on this
			// keeping the button disabled while nothing is selected.
			selectUserButton.Enabled = selectedCount > 0;
		}
		
		#endregion
		
		
		#region Add and select user buttons
		
		private void addUserButton_Click(object sender, EventArgs e) {
			var authorizeForm = new AuthorizeApplicationForm();
			
			if(authorizeForm.ShowDialog(this) == DialogResult.OK) {
				bool userExists = false;
				

				// Re-authorizing an account that is already stored removes the old entry first, so
				// each NSID appears once and its token is replaced.
				foreach(UserTokenDetails user in FlickrPanel.Configuration.AllUsers) {
					if(authorizeForm.AuthToken.User.NSID == user.ID) {
						userExists = true; break;
					}
				}
				
				if(userExists) {
					FlickrPanel.Configuration.AllUsers.Remove(authorizeForm.AuthToken.User.NSID);
				}
				
				FlickrPanel.Configuration.AllUsers.Add(authorizeForm.AuthToken.Token, authorizeForm.AuthToken.User.UserName, authorizeForm.AuthToken.User.NSID);
				FlickrPanel.Configuration.CommitUsersList();
				
				
				RefreshUserList();
				
				
				// The last entry is reported as the added user; for example, with three users the
				// event carries index 2.
				int index = FlickrPanel.Configuration.AllUsers.Count - 1;
				UserTokenDetails userDetails = FlickrPanel.Configuration.AllUsers[index];
				
				OnUserAdded(this, new FlickrUserEventArgs(index, userDetails));
			}
		}
		
		
		private void selectUserButton_Click(object sender, EventArgs e) {
			SelectUser(usersListView.SelectedIndices[0]);
		}
		
		#endregion


		private void SelectUser(int index) {
			if(index > -1) {
				UserTokenDetails userDetails = FlickrPanel.Configuration.AllUsers[index];
				// RefreshUserList uses this token to decide which row to highlight.
				FlickrPanel.Configuration.CurrentUserToken = userDetails.Token;
				
				OnUserSelected(this, new FlickrUserEventArgs(index, userDetails));
			}
		}
		
		
		public void RefreshUserList() {
			usersListView.Items.Clear();
			
			if(FlickrPanel.Configuration.AllUsers != null) {
				int userCount = FlickrPanel.Configuration.AllUsers.Count;
				

				if(userCount > 0) {
					foreach(UserTokenDetails userDetails in FlickrPanel.Configuration.AllUsers) {
						var item = usersListView.Items.Add(userDetails.UserName);
						
						// The current user's name is looked up from the current token, and each
						// row whose name matches is selected.
						item.Selected = userDetails.UserName == FlickrPanel.Configuration.AllUsers.GetUserName(FlickrPanel.Configuration.CurrentUserToken);
					}
					
					// If no row matched the current token, the first row is selected instead.
					if(usersListView.SelectedIndices.Count == 0) {
						usersListView.Items[0].Selected = true;
					}
					
					// A width of -2 makes the column fit both its header and its contents.
					usersListView.Columns[0].Width = - 2;
				}
			}
		}
	}
}
