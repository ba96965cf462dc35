/*
 * A WinForms user control that fetches one person's details through a FlickrConnector and shows
 * them in labels and two link labels. LoadProfile makes the network call, fills every field,
 * records the id, person and whether it is the caller's own profile, and enables the refresh
 * button and both context menus. ResetProfileView reverses that, setting each field to a
 * placeholder and shrinking both link areas to zero length so the link handlers stop acting.
 * Refresh and the mail-link handler rely on state left by an earlier successful LoadProfile, and
 * every browser launch goes through BrowserRedirect, which reports failures in a message box
 * instead of throwing.
 */
using System;
using System.Windows.Forms;

using Dranefen.FlickrServices;
using Dranefen.Flickr;
using ZalbeTia;

namespace Photos
{
	/// <summary>
	/// UserControl showing flickr Person information.
	/// </summary>
	internal sealed partial class ProfilePanel : UserControl
	{
		/// <summary>
		/// Container disposed in Dispose when disposing is true.
		/// </summary>
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.Label lblNSID;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.Label label5;
		private System.Windows.Forms.Label label6;
		private System.Windows.Forms.Label label7;
		private System.Windows.Forms.Label label8;
		private System.Windows.Forms.Label label9;
		private ZalbeTia.GroupBox gbUser;
		private ZalbeTia.GroupBox gbLinks;
		private System.Windows.Forms.LinkLabel llblPhotos;
		private ZalbeTia.GroupBox gbPhotos;
		private System.Windows.Forms.Label lblLocation;
		private System.Windows.Forms.Label lblRealName;
		private System.Windows.Forms.Label lblUserName;
		private System.Windows.Forms.Label lblCount;
		private System.Windows.Forms.Label lblFirstTaken;
		private System.Windows.Forms.Label lblFirstUpdated;
		private System.Windows.Forms.LinkLabel llblProfile;
		private System.Windows.Forms.ContextMenuStrip cmsLogged;
		private System.Windows.Forms.ToolStripMenuItem tsmiCopyLink;
		private ZalbeTia.IconButton btRefresh;
		private System.Windows.Forms.ToolStripMenuItem tsmiLinkCopy;
		private System.Windows.Forms.ToolStripMenuItem tsmiLinkOpen;
		private System.Windows.Forms.ContextMenuStrip cmsProfile;
		private System.Windows.Forms.ToolStripMenuItem ctxProfileCopy;
		private System.Windows.Forms.ToolStripMenuItem ctxProfileOpen;
		/// <summary>
		/// Set by either constructor; supplies both the caller identity and the People_GetInfo
		/// lookup.
		/// </summary>
		private FlickrConnector connector;
		/// <summary>
		/// Id of the last profile that loaded completely; LoadCurrentProfile reloads it.
		/// </summary>
		private string previousSelector;
		/// <summary>
		/// True from a complete load until ResetProfileView; returned by CanContact.
		/// </summary>
		private bool isLoaded;
		/// <summary>
		/// Person read by tsmiCopyLink_Click to build the message text.
		/// </summary>
		private Dranefen.FlickrServices.Person currentPerson;
		private bool isOwnProfile;

		#region public ProfilePanel()
		/// <summary>
		/// Creates an instance of an UserProfile using the default connector.
		/// </summary>
		public ProfilePanel()
		{
			// The connector comes from the shared FlickrPanel configuration and is stored before
			// the components are created.
			FlickrConfiguration config = FlickrPanel.Configuration;
			this.connector = config.DefaultConnector;
			InitializeComponent();
		}
		#endregion

		#region public ProfilePanel(FlickrConnector connector)
		/// <summary>
		/// Creates an instance of an UserProfile.
		/// </summary>
		/// <param name="connector">User connector for which the result will be calculated.</param>
		public ProfilePanel(FlickrConnector connector)
		{
			this.connector = connector;
			InitializeComponent();
		}
		#endregion

		#region protected override void Dispose(bool disposing)
		/// <summary>
		/// Dispose method for controls content.
		/// </summary>
		/// <param name="disposing">A value indicating whether the disposing method should be called or not.</param>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}
		#endregion

		#region public void LoadProfile(string userId)
		/// <summary>
		/// Updates the profile shown by this control to the specified profile.
		/// </summary>
		/// <param name="userId">ID of the user for which to show a profile.</param>
		public void LoadProfile(string userId)
		{
			this.Cursor = Cursors.WaitCursor;
			try
			{
				Dranefen.FlickrServices.Person person;
				// Computed before the network call, so it reflects the requested id even if
				// People_GetInfo then throws.
				this.isOwnProfile = userId == this.connector.Caller.ID;
				person = this.connector.People_GetInfo(userId);
				this.currentPerson = person;
				// The menus are enabled as soon as the lookup returns, before any label is filled.
				this.cmsLogged.Enabled = true;
				this.cmsProfile.Enabled = true;

				// StrCheck turns a null or empty value into Res.not_available, so no label is left
				// blank.
				this.lblNSID.Text = StrCheck(person.ID);
				this.lblUserName.Text = StrCheck(person.UserName);
				this.lblRealName.Text = StrCheck(person.RealName);
				this.lblLocation.Text = StrCheck(person.Location);

				// URLs are shown as they are, without StrCheck; the link area spans the whole
				// text, e.g. a 30-character URL gets LinkArea(0, 30).
				this.llblPhotos.Text = person.PhotosUrl;
				llblPhotos.LinkArea = new LinkArea(0, llblPhotos.Text.Length);
				this.llblProfile.Text = person.ProfileUrl;
				this.llblProfile.LinkArea = new LinkArea(0, llblProfile.Text.Length);

				// When Photos is null, the three photo labels keep whatever text they had before.
				if (person.Photos != null)
				{
					this.lblFirstTaken.Text = StrCheck(person.Photos.FirstDateTaken.ToString());
					this.lblFirstUpdated.Text = StrCheck(person.Photos.FirstDate.ToString());
					this.lblCount.Text = StrCheck(person.Photos.Count.ToString());
				}

				// These are set only after every field is filled, so a refresh targets only an id
				// that loaded fully.
				this.previousSelector = userId;
				this.btRefresh.Enabled = true;
				this.isLoaded = true;

			}
			catch (Exception ex)
			{
				// The exception message is formatted into the dialog; choosing Retry calls
				// LoadProfile again with the same id, inside this catch, and Cancel leaves the
				// fields as they were.
				DialogResultType resultat = MsgBox.Show(String.Format(TextCodec.DecodeBase64Unicode("VQBuAGEAYgBsAGUAIAB0AG8AIAByAGUAdAByAGkAZQB2AGUAIAB1AHMAZQByACAAcAByAG8AZgBpAGwAZQAuAAoACgBFAHIAcgBvAHIAOgAgAHsAMAB9AA=="), ex.Message), TextCodec.DecodeBase64Unicode("RQByAHIAbwByACAATABvAGEAZABpAG4AZwAgAFAAcgBvAGYAaQBsAGUA"), MessageBoxButtons.RetryCancel, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1, this);
				if (resultat == DialogResultType.Retry)
				{
					this.LoadProfile(userId);
				}
			}
			finally
			{
				// Runs on success and failure alike; with retries the inner call restores the
				// cursor first, then this one.
				this.Cursor = Cursors.Default;
			}
		}
		#endregion

		#region public void LoadCurrentProfile()
		/// <summary>
		/// Refresh the profile shown by this control.
		/// </summary>
		public void LoadCurrentProfile()
		{
			// No profile has loaded yet, so there is nothing to refresh and an exception is thrown
			// instead.
			if (string.IsNullOrEmpty(this.previousSelector))
				throw (new Exception(""));

			this.LoadProfile(this.previousSelector);
		} 
		#endregion

		#region public void ResetProfileView()
		/// <summary>
		/// Clears form eliminating all loaded data.
		/// </summary>
		public void ResetProfileView()
		{
			// This placeholder comes from TextCodec, not from Res.not_available, which StrCheck
			// uses.
			string notAvaialble = TextCodec.DecodeBase64Unicode("TgBvAHQAIABBAHYAYQBpAGwAYQBiAGwAZQA=");

			this.lblNSID.Text = notAvaialble;
			this.lblUserName.Text = notAvaialble;
			this.lblRealName.Text = notAvaialble;
			this.lblLocation.Text = notAvaialble;
			this.llblPhotos.Text = notAvaialble;
			// A zero-length link area makes the link inert, and the click and copy handlers test
			// for Length > 0.
			llblPhotos.LinkArea = new LinkArea(0, 0);
			this.llblProfile.Text = notAvaialble;
			llblProfile.LinkArea = new LinkArea(0, 0);
			this.lblFirstUpdated.Text = notAvaialble;
			this.lblFirstTaken.Text = notAvaialble;
			this.lblCount.Text = notAvaialble;

			// previousSelector and currentPerson are kept; only the flags and the controls are
			// reset.
			this.isLoaded = false;
			this.btRefresh.Enabled = false;
			this.cmsLogged.Enabled = false;
			this.cmsProfile.Enabled = false;
		} 
		#endregion

		#region private void llblPhotos_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
		/// <summary>
		/// Only a left click with a non-empty link area opens the photos URL, and the label's own
		/// text is what is opened.
		/// </summary>
		private void llblPhotos_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
		{
			if (e.Button == MouseButtons.Left)
			{
				LinkArea linkData = this.llblPhotos.LinkArea;
				if (linkData.Length > 0)
				{
					string data = this.llblPhotos.Text;

					BrowserRedirect(data);
				}
			}
		} 
		#endregion

		#region private void llblProfile_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
		/// <summary>
		/// Same rule as the photos link: a left click, a non-empty link area, then the label text
		/// goes to the browser.
		/// </summary>
		private void llblProfile_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
		{
			if (e.Button == MouseButtons.Left)
			{
				LinkArea linkData =  this.llblProfile.LinkArea;
				if (linkData.Length > 0)
				{
					string data = this.llblProfile.Text;

					BrowserRedirect(data);
				}
			}
		} 
		#endregion

		#region private static string StrCheck(string item)
		/// <summary>
		/// Returns 'Not Available' in a string built from null or empty string.
		/// </summary>
		/// <param name="item">String to calculate.</param>
		/// <returns>New string.</returns>
		private static string StrCheck(string item)
		{
			// For example, null or "" gives Res.not_available, while "abc" is returned unchanged.
			return (string.IsNullOrEmpty(item)) ? Res.not_available : item;
		} 
		#endregion

		#region public bool CanContact
		/// <summary>
		/// True between a complete LoadProfile and the next ResetProfileView.
		/// </summary>
		public bool CanContact()
		{
			return isLoaded;
		} 
		#endregion

		#region private void btRefresh_Click(object sender, EventArgs e)
		/// <summary>
		/// The button is enabled only after a complete load, so previousSelector is set when it is
		/// clicked.
		/// </summary>
		private void btRefresh_Click(object sender, EventArgs e)
		{
			LoadCurrentProfile();
		} 
		#endregion

		#region private void tsmiLinkCopy_Click(object sender, EventArgs e)
		/// <summary>
		/// Copies the photos URL only while its link area is non-empty, that is, after a load has
		/// set it.
		/// </summary>
		private void tsmiLinkCopy_Click(object sender, EventArgs e)
		{
			if (llblPhotos.LinkArea.Length > 0)
			{
				Clipboard.SetText(llblPhotos.Text);
			}
		} 
		#endregion

		#region private void tsmiCopyLink_Click(object sender, EventArgs e)
		private void tsmiCopyLink_Click(object sender, EventArgs e)
		{
			// The real name is preferred; for example, an empty RealName with UserName "abc" gives
			// "abc".
			string username = string.IsNullOrEmpty(currentPerson.RealName) ? currentPerson.UserName : currentPerson.RealName;
			string callerName = this.connector.Caller.UserName;
			// Own profiles use a fixed subject, and other profiles format the display name into
			// it.
			string purpose = isOwnProfile ? TextCodec.DecodeBase64Unicode("SQAgAHcAYQBuAHQAIAB0AG8AIABzAGgAYQByAGUAIABtAHkAIABwAGgAbwB0AG8AIABjAG8AbABsAGUAYwB0AGkAbwBuACAAdwBpAHQAaAAgAHkAbwB1ACEA") : string.Format(TextCodec.DecodeBase64Unicode("SQAgAHcAYQBuAHQAIAB0AG8AIABzAGgAYQByAGUAIAB7ADAAfQAnAHMAIABwAGgAbwB0AG8AIABjAG8AbABsAGUAYwB0AGkAbwBuACAAdwBpAHQAaAAgAHkAbwB1ACEA"), username);
			// Shared opening markup placed first in either body.
			string label = TextCodec.DecodeBase64Unicode("PABIAFQATQBMAD4APABIAEUAQQBEAD4APAAvAEgARQBBAEQAPgA8AEIATwBEAFkAPgA8AFAAIABzAHQAeQBsAGUAPQAiAGYAbwBuAHQALQBmAGEAbQBpAGwAeQA6AHYAZQByAGQAYQBuAGEAOwBmAG8AbgB0AC0AcwBpAHoAZQA6ADgAMAAlACIAPgA=");
			// The signature carries the caller's UserName, not the viewed person's.
			string signature = string.Format(TextCodec.DecodeBase64Unicode("PABCAFIAPgA8AEIAUgA+AEIAZQBzAHQAIAByAGUAZwBhAHIAZABzACwAPABCAFIAPgB7ADAAfQA8AC8AUAA+ADwALwBCAE8ARABZAD4APAAvAEgAVABNAEwAPgA="), callerName);
			// The own-profile body takes three arguments (opening, photos URL, signature), and the
			// other-profile body takes four, adding the display name second.
			string message = isOwnProfile
				? String.Format(TextCodec.DecodeBase64Unicode("ewAwAH0ASABlAGwAbABvACwAPABCAFIAPgA8AEIAUgA+AFkAbwB1ACAAYQByAGUAIABpAG4AdgBpAHQAZQBkACAAdABvACAAdgBpAHMAaQB0ACAAPABBACAASABSAEUARgA9ACIAewAxAH0AIgA+AG0AeQAgAHAAaABvAHQAbwAgAGMAbwBsAGwAZQBjAHQAaQBvAG4APAAvAEEAPgAuADwAQgBSAD4ASQAgAGgAYQB2AGUAIABsAG8AdABzACAAbwBmACAAcABoAG8AdABvAHMAIABJACAAdwBvAHUAbABkACAAbABpAGsAZQAgAHQAbwAgAHMAaABhAHIAZQAgAHcAaQB0AGgAIAB5AG8AdQAuAHsAMgB9AA=="), label, llblPhotos.Text, signature)
				: String.Format(TextCodec.DecodeBase64Unicode("ewAwAH0ASABlAGwAbABvACwAPABCAFIAPgA8AEIAUgA+AHsAMQB9ACAAaABhAHMAIABhACAAZwByAGUAYQB0ACAAcABoAG8AdABvACAAYwBvAGwAbABlAGMAdABpAG8AbgAgAEkAIAB0AGgAbwB1AGcAaAB0ACAAbQBpAGcAaAB0ACAAaQBuAHQAZQByAGUAcwB0ACAAeQBvAHUALgA8AEIAUgA+AEMAbABpAGMAawAgADwAQQAgAEgAUgBFAEYAPQAiAHsAMgB9ACIAPgBoAGUAcgBlADwALwBBAD4AIAB0AG8AIABzAGgAbwB3ACAAdABoAGUAIABjAG8AbABsAGUAYwB0AGkAbwBuAC4AewAzAH0A"), label, username, llblPhotos.Text, signature);
			// Subject and body are formatted into one string, which is escaped with
			// Uri.EscapeUriString before it is passed to BrowserRedirect.
			string link = String.Format(TextCodec.DecodeBase64Unicode("bQBhAGkAbAB0AG8AOgA/AHMAdQBiAGoAZQBjAHQAPQB7ADAAfQAmAGIAbwBkAHkAPQB7ADEAfQA="), purpose, message);
			BrowserRedirect(Uri.EscapeUriString(link));
		} 
		#endregion

		#region private void ctxProfileCopy_Click(object sender, EventArgs e)
		private void ctxProfileCopy_Click(object sender, EventArgs e)
		{
			// Copies the profile URL only while its link area is non-empty.
			if(this.llblProfile.LinkArea.Length > 0)
			{
				Clipboard.SetText(llblProfile.Text);
			}
		} 
		#endregion

		#region private void tsmiLinkOpen_Click(object sender, EventArgs e)
		private void tsmiLinkOpen_Click(object sender, EventArgs e)
		{
			// Unlike the click and copy handlers, this passes the label text without checking the
			// link area length.
			BrowserRedirect(this.llblPhotos.Text);
		} 
		#endregion

		#region private void ctxProfileOpen_Click(object sender, EventArgs e)
		private void ctxProfileOpen_Click(object sender, EventArgs e)
		{
			// Passes the profile label text without checking the link area length.
			BrowserRedirect(this.llblProfile.Text);
		} 
		#endregion

		#region private void BrowserRedirect(string link)
		/// <summary>
		/// Opens a browser in this computer a redirects to the specified path.
		/// </summary>
		/// <param name="link">Path that is going to be redirected.</param>
		private void BrowserRedirect(string link)
		{
			try
			{
				string path = link;
				// Process.Start hands the string to the shell, which opens it with its associated
				// application.
				System.Diagnostics.Process.Start(path);
				return;
			}
			catch (Exception ex)
			{
				// A failure is shown with its exception message and an OK button, and nothing is
				// thrown to the caller.
				MsgBox.Show(String.Format(TextCodec.DecodeBase64Unicode("VABoAGUAcgBlACAAdwBhAHMAIABhACAAcAByAG8AYgBsAGUAbQAgAG8AcABlAG4AaQBuAGcAIAB5AG8AdQByACAAZABlAGYAYQB1AGwAdAAgAGIAcgBvAHcAcwBlAHIALgAKAAoARQByAHIAbwByADoAIAB7ADAAfQA="), ex.Message), TextCodec.DecodeBase64Unicode("QwBhAG4AbgBvAHQAIABPAHAAZQBuACAAQgByAG8AdwBzAGUAcgA="), MessageBoxButtons.OK, MessageBoxIcon.Error, this);
			}
		} 
		#endregion

	}
}
