/*
 * Edits one note on a photo through a text box, a status label and save, delete and cancel
 * buttons, sending changes through the default connector of FlickrPanel.Configuration.
 * InitializeNewNote or LoadExistingNote fills in the photo id, note geometry, text and edit right,
 * takes a snapshot with StoreOriginalValues and refreshes the status and the controls. SaveNote
 * adds or edits the note on the server and takes a new snapshot, CancelEdit puts the snapshot
 * back, and DeleteNote removes the note. Each outcome is reported through the Saved, Deleted or
 * Cancelled event, and a server error code 1 during a save or delete is also reported as Deleted
 * after a message box.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using ZalbeTia;
using ZalbeTia.Components;

using Dranefen.Flickr;
using Dranefen.FlickrServices;

namespace PhotoNotes
{
	[ToolboxItem(false)]	
	internal sealed partial class PhotoNoteControl : System.Windows.Forms.UserControl
	{
		/// <summary>
		/// Backing delegates for the three public events; they stay null until a handler is added,
		/// which is why each On method checks for null before calling.
		/// </summary>
		private SavedHandler savedEvent;
		private DeletedHandler deletedEvent;
		private CancelledHandler cancelledEvent;

		/// <summary>
		/// noteId stays unset for a new note until SaveNote stores the id returned by the add call.
		/// </summary>
		private string originalText, photoId, noteId, author, authorName;
		/// <summary>
		/// The original values hold the snapshot taken by StoreOriginalValues, which CancelEdit
		/// puts back.
		/// </summary>
		private Size originalSize = Size.Empty, noteSize = Size.Empty;
		private Point originalLocation = Point.Empty, noteLocation = Point.Empty;
		/// <summary>
		/// isNew picks add or edit in SaveNote, and in DeleteNote it decides whether the server is
		/// called at all.
		/// </summary>
		private bool canEdit, isNew = true, confirmDelete = true;

		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.TextBox noteTextBox;
		private System.Windows.Forms.Label statusLabel;
		private ZalbeTia.IconButton saveButton;
		private ZalbeTia.IconButton deleteButton;
		private ZalbeTia.IconButton cancelButton;
		private System.Windows.Forms.Panel buttonsPanel;
		private System.Windows.Forms.Panel contentPanel;
		private ZalbeTia.Components.ToolTip toolTip;

		/// <summary>
		/// Starts as a blank note on the given photo.
		/// </summary>
		public PhotoNoteControl(string photoID)
		{			
			this.InitializeComponent();
			InitializeNewNote(photoID);						
		}

		public PhotoNoteControl(string photoID, string photoOwner, PhotoNote note)
		{
			this.InitializeComponent();
			this.LoadExistingNote(photoID, note, photoOwner);
		}

		/// <summary>
		/// Without a note the control stays disabled until InitializeNewNote or LoadExistingNote
		/// enables it.
		/// </summary>
		public PhotoNoteControl()
		{
			this.InitializeComponent();
			this.Enabled = false;
		}			

		#region Delegates

		public event SavedHandler Saved
		{
			// Synchronized makes add and remove lock on this instance, so two subscriptions made
			// at once cannot overwrite each other's combined delegate.
			[MethodImpl(MethodImplOptions.Synchronized)]
			add
			{
				this.savedEvent = (SavedHandler) Delegate.Combine
					(this.savedEvent, value);
			}			
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove
			{
				this.savedEvent = (SavedHandler) Delegate.Remove
					(this.savedEvent, value);
			}
		}

		public event DeletedHandler Deleted
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add
			{
				this.deletedEvent = (DeletedHandler) Delegate.Combine
					(this.deletedEvent, value);
			}			
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove
			{
				this.deletedEvent = (DeletedHandler) Delegate.Remove
					(this.deletedEvent, value);
			}
		}

		public event CancelledHandler Cancelled
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add
			{
				this.cancelledEvent = (CancelledHandler) Delegate.Combine
					(this.cancelledEvent, value);
			}			
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove
			{
				this.cancelledEvent = (CancelledHandler) Delegate.Remove
					(this.cancelledEvent, value);
			}
		}

		private void OnSaved(object sender, System.EventArgs e)
		{
			if (savedEvent != null)
			{
				savedEvent(sender, e);
			}
		}

		private void OnDeleted(object sender, System.EventArgs e)
		{
			if (deletedEvent != null)
			{
				deletedEvent(sender, e);
			}
		}

		private void OnCancelled(object sender, System.EventArgs e)
		{
			if (cancelledEvent != null)
			{
				cancelledEvent(sender, e);
			}
		}

		#endregion
		#region Properties

		public string GetNoteText()
		{
			return this.noteTextBox.Text;
		}

		public void SetNoteText(string value)
		{
			this.noteTextBox.Text = value;
		}

		public Size GetNoteSize()
		{
			return this.noteSize;
		}

		/// <summary>
		/// Changing size or location refreshes the status label but leaves the snapshot alone, so
		/// CancelEdit can still undo the change.
		/// </summary>
		public void SetNoteSize(Size value)
		{
			this.noteSize = value;
			this.UpdateStatus();
		}

		public Point GetNoteLocation()
		{
			return this.noteLocation;
		}

		public void SetNoteLocation(Point value)
		{
			this.noteLocation = value;
			this.UpdateStatus();
		}

		public string GetNoteId()
		{
			return this.noteId;
		}

		public string GetAuthor()
		{
			return this.author;
		}

		public string GetAuthorName()
		{
			return this.authorName;
		}

		public bool GetCanEdit()
		{
			return this.canEdit;
		}

		public bool GetConfirmDelete()
		{
			return this.confirmDelete;
		}

		public void SetConfirmDelete(bool value)
		{
			this.confirmDelete = value;
		}

		#endregion
		#region Public

		public void InitializeNewNote(string photoID)
		{
			this.Enabled = true;

			this.isNew = true;
			// The edit right here comes only from the connector's permission level, cast to int
			// and compared with 2; no owner or author is checked.
			this.canEdit = (int) FlickrPanel.Configuration.DefaultConnector.ApplicationPermissoions >= 2;

			this.photoId = photoID;
			this.noteSize = new Size(1, 1);
			this.noteLocation = new Point (0, 0);
			// The placeholder text is set before the snapshot, so CancelEdit goes back to it and
			// not to an empty box.
			this.SetNoteText(TextCodec.DecodeBase64Unicode("RQBuAHQAZQByACAAeQBvAHUAcgAgAG4AbwB0AGUAIABoAGUAcgBlAC4ALgAuAA==")); 

			this.UpdateStatus();
			this.StoreOriginalValues();

			this.UpdatePermissions();
		}
		
		public void LoadExistingNote(string photoID, PhotoNote note, string photoOwner)
		{
			this.Enabled = true; 

			this.isNew = false;
			this.photoId = photoID;
			// For an existing note the connector decides the edit right from the photo owner and
			// the note author.
			this.canEdit = FlickrPanel.Configuration.DefaultConnector.CanEditMeta(photoOwner, note.Author);
			this.noteId = note.ID;
			this.noteSize = new Size(note.w, note.h);
			this.noteLocation = new Point(note.x, note.y);
			this.author = note.Author;
			this.authorName = note.AuthorName;
			this.SetNoteText(note.Note);
			// The snapshot is taken from the loaded note, so a later CancelEdit returns to the
			// server's values.
			this.StoreOriginalValues();
						
			this.UpdateStatus();
			this.UpdatePermissions();
		}

		public void DeleteNote()
		{
			bool raiseEvent = false;
			// Without the edit right the call does nothing: no prompt, no event.
			if (!this.canEdit)
			{
				return; 
			}

			try
			{
				if (this.confirmDelete == true)
				{
					string message = TextCodec.DecodeBase64Unicode("QQByAGUAIAB5AG8AdQAgAHMAdQByAGUAIAB5AG8AdQAgAHcAYQBuAHQAIAB0AG8AIABkAGUAbABlAHQAZQAgAHQAaABpAHMAIABuAG8AdABlAD8A");
					string title = TextCodec.DecodeBase64Unicode("RABlAGwAZQB0AGUAIABOAG8AdABlAA==");

					DialogResultType result = MsgBox.Show(message, title, 
						MessageBoxButtons.YesNo, MessageBoxIcon.Warning, this);

					if (result == DialogResultType.No)
					{
						// Returning here still runs the finally block, which resets the cursor,
						// but raiseEvent is still false, so Deleted is not raised.
						return;
					}
				}
			
				this.Cursor = Cursors.WaitCursor;
			
				// A note that was never saved has no server id, so deleting it skips the server
				// and only disables the control and raises Deleted.
				if (this.isNew == false)
				{
					FlickrPanel.Configuration.DefaultConnector.Photos_Notes_Delete
						(this.photoId, this.noteId);
				}

				raiseEvent = true;
			}
			catch (Exception x)
			{
				string s = null;
				bool noteDoesNotExist = false;

				if (x is FlickrException)
				{
					FlickrException fx = (FlickrException) x; 

					switch (fx.Code)
					{
						// Code 1 is handled as the note being gone already: after the message the
						// control is disabled and Deleted is raised so the caller can drop it. Any
						// other error leaves the control enabled.
						case 1:
							s = TextCodec.DecodeBase64Unicode("VABoAGkAcwAgAG4AbwB0AGUAIABkAG8AZQBzACAAbgBvAHQAIABlAHgAaQBzAHQAIABhAG4AeQBtAG8AcgBlAC4ACgAKAEMAbABpAGMAawAgAE8ASwAgAHQAbwAgAHIAZQBtAG8AdgBlACAAdABoAGkAcwAgAG4AbwB0AGUAIABmAHIAbwBtACAAbABpAHMAdAAuAA==");
							noteDoesNotExist = true;
							break;
						default:
							s = TextCodec.DecodeBase64Unicode("TgBvAHQAZQAgAG4AbwB0ACAAZABlAGwAZQB0AGUAZAAhAAoACgBFAHIAcgBvAHIAOgAgAA==") + fx.Message;
							break;
					}
				}
				else
				{
					s = TextCodec.DecodeBase64Unicode("TgBvAHQAZQAgAG4AbwB0ACAAZABlAGwAZQB0AGUAZAAhAAoACgBFAHIAcgBvAHIAOgAgAA==") + x.Message;
				}

				MsgBox.Show(s, TextCodec.DecodeBase64Unicode("TgBvAHQAZQAgAG4AbwB0ACAAZABlAGwAZQB0AGUAZAA="), 
					MessageBoxButtons.OK, MessageBoxIcon.Error, this);

				if (noteDoesNotExist == true)
				{
					this.Enabled = false;
					OnDeleted(this, EventArgs.Empty);
				}
			}
			finally
			{
				this.Cursor = Cursors.Default;
				// raiseEvent is set only after the server call returns, so Deleted is raised once
				// at most: here on success, or in the catch block for code 1.
				if (raiseEvent) {
					this.Enabled = false;
					OnDeleted(this, EventArgs.Empty);
				}
			}
		}		

		public void SaveNote()
		{
			// Without the edit right the save is skipped silently.
			if (!this.canEdit)
			{
				return; 
			}
			bool raiseTextChanged = false;
			try
			{
				this.Cursor = Cursors.WaitCursor;

				if (this.isNew == false)
				{
					FlickrConfiguration config = FlickrPanel.Configuration;
					config.DefaultConnector.Photos_Notes_Edit
						(this.photoId, this.noteId, this.noteLocation.X, this.noteLocation.Y, this.noteSize.Width, this.noteSize.Height, this.noteTextBox.Text);
				}
				else
				{
					// The add call returns the new note id, and isNew is cleared only after it
					// returns, so a failed add is tried again as an add on the next save.
					this.noteId = FlickrPanel.Configuration.DefaultConnector.Photos_Notes_Add
						(this.photoId, this.noteLocation.X, this.noteLocation.Y, this.noteSize.Width, this.noteSize.Height, this.GetNoteText());
					this.isNew = false;
				}

				// A new snapshot after a save makes CancelEdit return to the saved state and not
				// to the state at load time.
				this.StoreOriginalValues();
				raiseTextChanged = true;
			}
			catch (Exception x)
			{
				string s = null;
				bool noteDoesNotExist = false;

				if (x is FlickrException)
				{
					FlickrException fx = (FlickrException) x; 

					switch (fx.Code)
					{
						case 1:

							// For a new note, code 1 is reported as the photo being gone; for an
							// existing note, as the note being gone. In both cases Deleted
							// follows.
							if (this.isNew == true)
							{
								s = TextCodec.DecodeBase64Unicode("VABoAGUAIABwAGgAbwB0AG8AIAB0AGgAYQB0ACAAdABoAGkAcwAgAG4AbwB0AGUAIABpAHMAIABhAHMAcwBvAGMAaQBhAHQAZQBkACAAdwBpAHQAaAAgAGQAbwBlAHMAIABuAG8AdAAgAGUAeABpAHMAdAAgAGEAbgB5AG0AbwByAGUALgAKAAoAQwBsAGkAYwBrACAATwBLACAAdABvACAAcgBlAG0AbwB2AGUAIAB0AGgAaQBzACAAbgBvAHQAZQAgAGYAcgBvAG0AIABsAGkAcwB0AC4A");
							}
							else 
							{
								s = TextCodec.DecodeBase64Unicode("VABoAGkAcwAgAG4AbwB0AGUAIABkAG8AZQBzAG4AJwB0ACAAZQB4AGkAcwB0ACAAYQBuAHkAbQBvAHIAZQAuAAoACgBDAGwAaQBjAGsAIABPAEsAIAB0AG8AIAByAGUAbQBvAHYAZQAgAHQAaABpAHMAIABuAG8AdABlACAAZgByAG8AbQAgAGwAaQBzAHQALgA=");
							}
							noteDoesNotExist = true;
							break;

						default:
							s = TextCodec.DecodeBase64Unicode("TgBvAHQAZQAgAG4AbwB0ACAAcwBhAHYAZQBkACEACgAKAEUAcgByAG8AcgA6ACAA") + fx.Message;
							break;
					}				
				}
				else
				{
					s = TextCodec.DecodeBase64Unicode("TgBvAHQAZQAgAG4AbwB0ACAAcwBhAHYAZQBkACEACgAKAEUAcgByAG8AcgA6ACAA") + x.Message;
				}

				MsgBox.Show(s, TextCodec.DecodeBase64Unicode("TgBvAHQAZQAgAG4AbwB0ACAAcwBhAHYAZQBkAA=="), 
					MessageBoxButtons.OK, MessageBoxIcon.Error, this);

				if (noteDoesNotExist == true)
				{
					this.Enabled = false;
					OnDeleted(this, EventArgs.Empty);
				}
			}
			finally
			{
				this.Cursor = Cursors.Default;
				// Saved is raised only after the server call returned; after an error at most
				// Deleted is raised, and only for code 1.
				if (raiseTextChanged) {
					OnSaved(this, EventArgs.Empty);
				}
			}
		}

		/// <summary>
		/// Restores text, size and location from the last snapshot and raises Cancelled. It calls
		/// no server and does not check the edit right.
		/// </summary>
		public void CancelEdit()
		{
			this.SetNoteText(this.originalText);
			noteSize = originalSize;
			noteLocation = originalLocation;
			UpdateStatus();
			OnCancelled(this, System.EventArgs.Empty);
		}

		#endregion
		#region Private

		private void UpdatePermissions()
		{
			// Without the edit right all three buttons are hidden and the text cannot be changed,
			// so the note can only be read.
			this.buttonsPanel.Visible = this.canEdit;
			this.noteTextBox.ReadOnly = !this.canEdit;
		}
	
		private void UpdateStatus()
		{
			// The format string gets location X and Y, then width and height, as arguments 0 to 3;
			// a new note shows 0, 0 and 1, 1.
			this.statusLabel.Text = string.Format(TextCodec.DecodeBase64Unicode
				("TABvAGMAYQB0AGkAbwBuADoAIAB7ADAAfQAsAHsAMQB9ACAAfAAgAFMAaQB6AGUAOgAgAHsAMgB9ACwAewAzAH0A"), this.noteLocation.X, 
				this.noteLocation.Y, this.noteSize.Width, this.noteSize.Height);
		}

		private void StoreOriginalValues()
		{
			// The text is read from the text box and not from a field, so it has to be called
			// after SetNoteText.
			this.originalText = this.noteTextBox.Text;
			this.originalSize = this.noteSize;
			this.originalLocation = this.noteLocation;
		}

		#endregion
		#region Events

		private void noteTextBox_Enter(object sender, System.EventArgs e)
		{
			// A flat border while focused and a 3D border after leaving mark which note is being
			// edited.
			this.noteTextBox.BorderStyle = BorderStyle.FixedSingle;
		}

		private void noteTextBox_Leave(object sender, System.EventArgs e)
		{
			this.noteTextBox.BorderStyle = BorderStyle.Fixed3D;
		}

		private void saveButton_Click(object sender, System.EventArgs e)
		{
			this.SaveNote();
		}
		
		private void deleteButton_Click(object sender, System.EventArgs e)
		{
			this.DeleteNote();
		}

		private void cancelButton_Click(object sender, System.EventArgs e)
		{
			this.CancelEdit();
		}	

		#endregion
		#region Dispose

		protected override void Dispose(bool disposing)
		{
			// Components are disposed only on an explicit Dispose; the finalizer path goes
			// straight to the base class.
			if (disposing)
			{
				if (components != null)
				{
					this.components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		#endregion
	}
}
