/*
 * A user control that shows one photo comment and lets the user create, edit, revert or delete it
 * through the default connector. NewComment or LoadComment fills the fields and the edit state,
 * while the parameterless constructor leaves the control disabled until one of them runs.
 * SaveComment adds the comment while isNew is set and edits it otherwise, keeping originalText as
 * the last saved text, which ReloadComment restores. Saved fires after a successful save,
 * Refreshed after a reload, and Finished after a delete or after an error code treated as fatal,
 * each time with the control disabled.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;
using ZalbeTia;
using Dranefen.Flickr;
using Dranefen.FlickrServices;
using ZalbeTia.Components;

namespace PhotoComments
{
	[ToolboxItem(false)]
	internal sealed partial class CommentPanel : System.Windows.Forms.UserControl
	{
		private System.ComponentModel.IContainer components;


		private System.Windows.Forms.Label authorLabel;
	
		private System.Windows.Forms.Label dateLabel;
		
		private System.Windows.Forms.TextBox commentTextBox;
		private System.Windows.Forms.Panel editPanel;
		private ZalbeTia.IconButton iconButton1;
		private ZalbeTia.IconButton iconButton2;
		private ZalbeTia.IconButton iconButton3;
		private System.Windows.Forms.Panel innerPanel;
		private ZalbeTia.Components.ToolTip toolTip;
		
		/// <summary>
		/// photoId and commentId address the comment in connector calls; commentId is set by
		/// LoadComment or by the add call in SaveComment.
		/// </summary>
		private string photoId;
		private string commentId;
		/// <summary>
		/// Text as last loaded or saved; ReloadComment copies it back into the text box.
		/// </summary>
		private string originalText;
		private string authorName;
		private DateTime dateCreated = DateTime.MinValue;

		/// <summary>
		/// isNew chooses add over edit in SaveComment and skips the remote delete in DeleteComment.
		/// </summary>
		private bool isNew;
		private bool canEdit;
		/// <summary>
		/// canDelete only decides whether DeleteComment asks for confirmation: true asks first,
		/// false deletes without asking.
		/// </summary>
		private bool canDelete = true;

		public CommentPanel(string photoID)
		{
			InitializeComponent();
			NewComment(photoID);
		}
		public CommentPanel(string photoID,string photoOwner,Dranefen.FlickrServices.CommentDetails comment)
		{
			InitializeComponent();
			LoadComment(photoID,photoOwner,comment);
		}
		public CommentPanel()
		{
			InitializeComponent();
			// With canEdit still false, UpdateEditState hides the edit panel and makes the text
			// box read-only.
			Enabled = false;
			UpdateEditState();
		}
		protected override void Dispose(bool e)
		{
			if (e)
				if (components != null)
					components.Dispose();
			base.Dispose(e);
		}
#region Click
		public event SavedHandler Saved;
		public event FinishedHandler Finished;

		public event RefreshedHandler Refreshed;


		/// <summary>
		/// Every caller in this class passes this control as sender and EventArgs.Empty.
		/// </summary>
		private void OnSaved(object e , EventArgs h)
		{
			if (Saved != null)
				Saved(e,h);
		}
		private  void OnFinished (object e,EventArgs h)
		{
			if(Finished != null)
				Finished(e,h);
		}
		private  void OnRefreshed (object e,EventArgs h)
		{
			if(Refreshed != null)
				Refreshed(e,h);
		}
#endregion


#region Poperties

		public string AuthorName
		{
			get
			{
				return authorName;
			}
			set
			{
				authorName = value;
				
				// Setting the name also rewrites authorLabel through a decoded format string with
				// the name as its only argument.
				authorLabel.Text = string.Format(TextCodec.DecodeBase64Unicode("ewAwAH0AIABzAGEAeQBzADoA"),value);
			}
		}

		public System.DateTime DateCreated
		{
			get
			{
				return this.dateCreated;
			}
			set
			{
				dateCreated =value;
				// The label format gets two arguments: the short date, then the short time of
				// dateCreated.
				dateLabel.Text =string.Format(TextCodec.DecodeBase64Unicode("UABvAHMAdABlAGQAIABvAG4AIAB7ADAAfQAgAGEAdAAgAHsAMQB9AA=="),dateCreated.ToShortDateString(),
															  dateCreated.ToShortTimeString());
			}
		}
		public string CommentBoxText
		{
			get
			{
				return this.commentTextBox.Text;
			}
			set
			{
				this.commentTextBox.Text = value;
			}
		}
		public string CommentId
		{
			get
			{
				return commentId;
			}
		}
		public bool CanEdit
		{
			get
			{ 
				return this.canEdit;
			}
			set
			{
				canEdit =value;
				// The setter reapplies the edit state at once; NewComment and LoadComment assign
				// the field directly and call UpdateEditState themselves.
				UpdateEditState();
			}
		}
		public bool CanDelete
		{
			get	{	return canDelete;	}
			// Unlike CanEdit, this only stores the flag and changes nothing on screen.
			set	{	canDelete =value;	}
		}
		private void UpdateEditState()
		{
			editPanel.Visible = canEdit;
			// With canEdit true, the edit panel shows and the text box accepts typing; with false,
			// both are locked.
			commentTextBox.ReadOnly =! canEdit;
		}

#endregion

		public void NewComment(string id)
		{
			Enabled = true;

			isNew = true;
			// A new comment is always editable, and its author and date come from the connector's
			// caller and the local clock.
			canEdit = true;
			
			photoId = id;
			
			var cData = FlickrPanel.Configuration.DefaultConnector.Caller;
			
			AuthorName = cData.UserName;

			DateCreated = DateTime.Now;

			// The placeholder goes into both the text box and originalText, so a reload before
			// saving restores the placeholder.
			CommentBoxText = originalText = TextCodec.DecodeBase64Unicode("RQBuAHQAZQByACAAeQBvAHUAcgAgAGMAbwBtAG0AZQBuAHQAIABoAGUAcgBlAC4ALgAuAA==");
			
			UpdateEditState();
		}
		public void LoadComment (string photoID,string  photoOwner,Dranefen.FlickrServices.CommentDetails comment)
		{		
			Enabled = true;

			isNew = false;
			
			photoId = photoID;
			commentId = comment.ID;
		

			AuthorName = comment.AuthorName;
			DateCreated = comment.DateCreate;
			
			CommentBoxText = originalText = comment.Comment;
			
			// The connector decides edit rights from the photo owner and the comment's author.
			canEdit = FlickrPanel.Configuration.DefaultConnector.CanEditMeta(photoOwner, comment.Author);

			UpdateEditState();
		}

		public void SaveComment()
		{
			// newChanged is read in finally, so Saved fires only after a completed add or edit,
			// and after the cursor is restored.
			bool newChanged = false;

			try
			{
				Cursor =Cursors.WaitCursor;
				
				
				// Empty text is refused with a message and no connector call; text of only spaces
				// passes this check.
				if (commentTextBox.Text!= null && commentTextBox.Text !=string.Empty )
				{
					if (isNew == true)
					{
						// The returned id is used by later edits and deletes, and clearing isNew
						// makes the next save an edit.
						commentId =FlickrPanel.Configuration.DefaultConnector.Photos_Comments_AddComment(photoId,commentTextBox.Text);
						isNew = false;
						DateCreated = DateTime.Now;
					}
					else
						FlickrPanel.Configuration.DefaultConnector.Photos_Comments_EditComment(photoId,commentId,commentTextBox.Text);

						
					// originalText moves only after the remote call returns; a call that throws
					// leaves the previous reload target.
					originalText =commentTextBox.Text;

					newChanged =true;
				}
				else
					MsgBox.Show(TextCodec.DecodeBase64Unicode("QwBvAG0AbQBlAG4AdAAgAGMAYQBuAG4AbwB0ACAAYgBlACAAYgBsAGEAbgBrAC4AIABQAGwAZQBhAHMAZQAgAGUAbgB0AGUAcgAgAHMAbwBtAGUAIAB0AGUAeAB0ACAAYgBlAGYAbwByAGUAIABzAGEAdgBpAG4AZwAuAA=="),TextCodec.DecodeBase64Unicode("RQBtAHAAdAB5ACAAQwBvAG0AbQBlAG4AdAA="),MessageBoxButtons.OK,MessageBoxIcon.Hand,this);

			}
			catch (Exception ex)
			{
				string	text = null;
				bool	fatalErr =false;
				
				// Codes 1, 2 and 9 are fatal: after the message the control is disabled and
				// Finished is raised. Other codes and other exceptions append the exception
				// message to a fixed prefix and leave the control editable.
				if(ex is FlickrException)
				{
					switch(((FlickrException)ex).Code)
					{
						case 1:
							text = TextCodec.DecodeBase64Unicode("VABoAGUAIABwAGgAbwB0AG8AIAB0AGgAYQB0ACAAdABoAGkAcwAgAGMAbwBtAG0AZQBuAHQAIABpAHMAIABhAHMAcwBvAGMAaQBhAHQAZQBkACAAdwBpAHQAaAAgAGQAbwBlAHMAIABuAG8AdAAgAGUAeABpAHMAdAAuAAoACgBDAGwAaQBjAGsAIABPAEsAIAB0AG8AIAByAGUAbQBvAHYAZQAgAHQAaABpAHMAIABjAG8AbQBtAGUAbgB0ACAAZgByAG8AbQAgAGwAaQBzAHQALgA=");
							fatalErr = true;
							break;
						case 2:
							text = TextCodec.DecodeBase64Unicode("VABoAGkAcwAgAGMAbwBtAG0AZQBuAHQAIABpAHMAIABuAG8AIABsAG8AbgBnAGUAcgAgAGUAeABpAHMAdABzAC4ACgAKAEMAbABpAGMAawAgAE8ASwAgAHQAbwAgAHIAZQBtAG8AdgBlACAAdABoAGkAcwAgAGMAbwBtAG0AZQBuAHQAIABmAHIAbwBtACAAbABpAHMAdAAuAA==");
							fatalErr = true;
							break;
						case 9:
							text = TextCodec.DecodeBase64Unicode("WQBvAHUAIABoAGEAdgBlACAAcgBlAGEAYwBoAGUAZAAgAHQAaABlACAAbABpAG0AaQB0ACAAbwBmACAAbgB1AG0AYgBlAHIAIABvAGYAIABjAG8AbQBtAGUAbgB0AHMAIABwAG8AcwB0AGUAZAAgAGQAdQByAGkAbgBnACAAYQAgAHMAcABlAGMAaQBmAGkAYwAgAHQAaQBtAGUAIABwAGUAcgBpAG8AZAAuACAAVwBhAGkAdAAgAGEAIABiAGkAdAAgAGEAbgBkACAAdAByAHkAIABhAGcAYQBpAG4ALgAKAAoAQwBsAGkAYwBrACAATwBLACAAdABvACAAcgBlAG0AbwB2AGUAIAB0AGgAaQBzACAAYwBvAG0AbQBlAG4AdAAgAGYAcgBvAG0AIABsAGkAcwB0AC4A");
							fatalErr = true;
							break;
						default:
							text = TextCodec.DecodeBase64Unicode("QwBvAG0AbQBlAG4AdAAgAG4AbwB0ACAAcwBhAHYAZQBkACEACgAKAEUAcgByAG8AcgA6ACAA") + ((FlickrException)ex).Message;
							break;
					}
				}
				else
					text = TextCodec.DecodeBase64Unicode("QwBvAG0AbQBlAG4AdAAgAG4AbwB0ACAAcwBhAHYAZQBkACEACgAKAEUAcgByAG8AcgA6ACAA") + ex.Message;
					
				MsgBox.Show(text,TextCodec.DecodeBase64Unicode("QwBvAG0AbQBlAG4AdAAgAE4AbwB0ACAAUwBhAHYAZQBkAA=="),MessageBoxButtons.OK,MessageBoxIcon.Hand,this);
				if(fatalErr)
				{
					Enabled =false;
					OnFinished(this,EventArgs.Empty);
				}
			}
			finally
			{
				Cursor = Cursors.Default;
				if(newChanged)
					OnSaved(this,EventArgs.Empty);
			}
		}
		public void DeleteComment()
		{
			bool deleted = false;
			try
			{
				// When canDelete is false, no confirmation is shown and deletion goes ahead.
				if (canDelete ) 
				{
					var result = MsgBox.Show(TextCodec.DecodeBase64Unicode("QQByAGUAIAB5AG8AdQAgAHMAdQByAGUAIAB5AG8AdQAgAHcAYQBuAHQAIAB0AG8AIABkAGUAbABlAHQAZQAgAHQAaABpAHMAIABjAG8AbQBtAGUAbgB0AD8A"),TextCodec.DecodeBase64Unicode("RABlAGwAZQB0AGUAIABDAG8AbQBtAGUAbgB0AA=="),MessageBoxButtons.YesNo,MessageBoxIcon.Exclamation ,this);

					// Returning here still runs finally, which resets the cursor; deleted stays
					// false, so Finished is not raised.
					if (result == DialogResultType.No) 
						return;
				}

				Cursor = Cursors.WaitCursor;

				// A comment that was never added has nothing remote to delete, so it is only ended
				// locally.
				if (!isNew)
					FlickrPanel.Configuration.DefaultConnector.Photos_Comments_DeleteComment(photoId,commentId);

				deleted =true;
			}
			catch (Exception ex)
			{
				string	text  =null;
				bool	fatalErr =false;
				
				if(ex is FlickrException)
				{
					// Only codes 1 and 2 are fatal here; code 9 falls to the default message.
					switch(((FlickrException)ex).Code)
					{	
							
						case 1:
							text = TextCodec.DecodeBase64Unicode("VABoAGUAIABwAGgAbwB0AG8AIAB0AGgAYQB0ACAAdABoAGkAcwAgAGMAbwBtAG0AZQBuAHQAIABpAHMAIABhAHMAcwBvAGMAaQBhAHQAZQBkACAAdwBpAHQAaAAgAGQAbwBlAHMAIABuAG8AdAAgAGUAeABpAHMAdAAgAGEAbgB5AG0AbwByAGUALgAKAAoAQwBsAGkAYwBrACAATwBLACAAdABvACAAcgBlAG0AbwB2AGUAIAB0AGgAaQBzACAAYwBvAG0AbQBlAG4AdAAgAGYAcgBvAG0AIABsAGkAcwB0AC4A");
							fatalErr = true;
							break;
						case 2:
							text = TextCodec.DecodeBase64Unicode("VABoAGkAcwAgAGMAbwBtAG0AZQBuAHQAIABpAHMAIABuAG8AIABsAG8AbgBnAGUAcgAgAGUAeABpAHMAdABzAC4ACgAKAEMAbABpAGMAawAgAE8ASwAgAHQAbwAgAHIAZQBtAG8AdgBlACAAdABoAGkAcwAgAGMAbwBtAG0AZQBuAHQAIABmAHIAbwBtACAAbABpAHMAdAAuAA==");
							fatalErr = true;
							break;
						default:
							text = TextCodec.DecodeBase64Unicode("QwBvAG0AbQBlAG4AdAAgAGMAbwB1AGwAZAAgAG4AbwB0ACAAYgBlACAAZABlAGwAZQB0AGUAZAAhAAoACgBFAHIAcgBvAHIAOgAgAA==") + ex.Message;
							break;
					}
				}
				else
					text = TextCodec.DecodeBase64Unicode("QwBvAG0AbQBlAG4AdAAgAGMAbwB1AGwAZAAgAG4AbwB0ACAAYgBlACAAZABlAGwAZQB0AGUAZAAhAAoACgBFAHIAcgBvAHIAOgAgAA==") + ex.Message;
						
				MsgBox.Show(text,TextCodec.DecodeBase64Unicode("QwBvAG0AbQBlAG4AdAAgAG4AbwB0ACAAZABlAGwAZQB0AGUAZAA="),MessageBoxButtons.OK,MessageBoxIcon.Hand,this);
				if(fatalErr)
				{
					Enabled =false;
					OnFinished(this,EventArgs.Empty);
				}
			}
			finally
			{
				Cursor = Cursors.Default;
				// A successful delete ends the same way as a fatal error: the control is disabled
				// and Finished is raised.
				if (deleted)
				{
					Enabled =false;
					OnFinished(this,EventArgs.Empty);
				}
			}
		}
		public void ReloadComment()
		{
			// Discards unsaved edits without any connector call; Refreshed fires even when the
			// text was unchanged.
			CommentBoxText = originalText;
			OnRefreshed(this, EventArgs.Empty);
		}
		private void CommentTextBox_Enter(object e , EventArgs h)
		{
			// A flat single border marks the focused text box, and Leave restores the 3D border.
			this.commentTextBox.BorderStyle =System.Windows.Forms.BorderStyle.FixedSingle;
		}
		private void CommentTextBox_Leave(object e , EventArgs h)
		{
			this.commentTextBox.BorderStyle =System.Windows.Forms.BorderStyle.Fixed3D;
		}

		private void SaveButton_Click(object e , EventArgs h)
		{
			SaveComment();
		}
		/// <summary>
		/// Both save handlers route to SaveComment.
		/// </summary>
		private void Save_Click(object e , EventArgs h)
		{
			SaveComment();
		}
		private void ReloadButton_Click(object e , EventArgs h)
		{
			ReloadComment();
		}
		private void DeleteButton_Click(object e , EventArgs h)
		{
			DeleteComment();
		}	


	
}
}
