/*
 * Runs the Flickr panel's controls against a local Flickr service, started fresh for each test
 * over a temp folder of generated photos, and reaches their private handlers and fields by
 * reflection. The constructor fills the store, starts the service, and then sets the static
 * FlickrPanel.Configuration (address, token, download folder) before generating the connector,
 * because the connector is built from that configuration. Tests that load photos asynchronously
 * host the control in a shown form and call Pump, which runs the message loop until a condition
 * holds. xUnit builds a new instance per test, so each test starts with the configuration
 * restored, even after a test changes ServiceAddress. Dispose stops the service and deletes the
 * folder.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Dranefen.Flickr;
using Dranefen.FlickrServices;
using Xunit;

namespace Dranefen.Tests
{
	// The Flickr panel (006) against the Flickr stand-in, which each test starts on 127.0.0.1 over
	// a store of five photos of the account and one of another member (marina). The panel's
	// configuration is pointed at it.
	public class FlickrPanelTests : IDisposable
	{
		/// <summary>
		/// A fresh GUID-named folder per instance keeps one test's store, downloads and upload
		/// files apart from every other test's.
		/// </summary>
		private readonly string folder = Path.Combine(Path.GetTempPath(), "flickr-panel-tests-" + Guid.NewGuid().ToString("N"));
		private readonly FlickrService.Service service;
		private readonly FlickrConnector connector;

		public FlickrPanelTests()
		{
			Directory.CreateDirectory(Path.Combine(folder, "store"));
			// The widths are 160, 170, 180, 190 and 200, all 120 high, so the five account photos
			// differ in size; the first one, 160x120, is the photo the zoom test shows.
			for (int i = 0; i < 5; i++)
				SaveImage(Path.Combine(folder, "store", "photo" + i + ".jpg"), 160 + i * 10, 120);
			// The photo in this subfolder is the one the favourite test picks as the only photo
			// with a non-null Owner.
			Directory.CreateDirectory(Path.Combine(folder, "store", "marina"));
			SaveImage(Path.Combine(folder, "store", "marina", "boat.jpg"), 150, 100);
			service = new FlickrService.Service(Path.Combine(folder, "store"));
			service.Start(0);
			// Configuration is static and shared by every test, so whatever an earlier test left
			// here is overwritten with this instance's service address and token.
			FlickrPanel.Configuration.ServiceAddress = service.Root;
			FlickrPanel.Configuration.CurrentUserToken = service.Store.Token;
			FlickrPanel.Configuration.TargetStorageLocation = Path.Combine(folder, "downloads");
			// Built last, once the address and token are set, for the tests that call the service
			// directly.
			connector = FlickrPanel.Configuration.GenerateConnector();
		}

		public void Dispose()
		{
			service.Stop();
			// Only an IOException is swallowed, and it leaves the folder on disk; any other
			// exception from the deletion fails the test.
			try { Directory.Delete(folder, true); } catch (IOException) { }
		}

		/// <summary>
		/// Writes a plain sea-green JPEG of the given size; OnScreen later looks for this same
		/// colour.
		/// </summary>
		private static void SaveImage(string path, int width, int height)
		{
			using (var bitmap = new Bitmap(width, height))
			{
				using (var g = Graphics.FromImage(bitmap))
					g.Clear(Color.SeaGreen);
				bitmap.Save(path, ImageFormat.Jpeg);
			}
		}

		private static object Call(object target, string name, params object[] args)
		{
			// Searches public and non-public instance methods by name and returns the boxed
			// result. An overloaded name makes GetMethod throw AmbiguousMatchException, and an
			// exception inside the method comes back wrapped in TargetInvocationException.
			return target.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).Invoke(target, args);
		}

		private static object Field(object target, string name)
		{
			// Only non-public instance fields of the runtime type are searched, so private fields
			// declared on a base class are not found.
			return target.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(target);
		}

		/// <summary>
		/// Polls the condition every 20 ms while DoEvents processes WinForms messages, so timers,
		/// painting and work posted to the UI thread run on the test thread. When the deadline (20
		/// s by default) passes, the final Assert fails the test instead of letting it return
		/// quietly.
		/// </summary>
		private static void Pump(Func<bool> done, int milliseconds = 20000)
		{
			DateTime end = DateTime.Now.AddMilliseconds(milliseconds);
			while (!done() && DateTime.Now < end)
			{
				Application.DoEvents();
				System.Threading.Thread.Sleep(20);
			}
			// The condition is checked once more, so one that turns true right at the deadline
			// still passes.
			Assert.True(done());
		}

		private static Form Host(Control control)
		{
			// Showing the form creates the window handles, which controls need before they can
			// marshal work back to the UI thread with Invoke or BeginInvoke.
			Form form = new Form { ClientSize = new Size(800, 600), ShowInTaskbar = false };
			control.Dock = DockStyle.Fill;
			form.Controls.Add(control);
			form.Show();
			return form;
		}

		private FullPhotoDetails[] Stream()
		{
			// Makes one Photos_GetInfo call per store photo, keeping the store's stream order.
			return service.Store.Stream().Select(p => connector.Photos_GetInfo(p.Id)).ToArray();
		}

		// Closes the forms of that type that the code shows modally, after the interval.
		private static Timer Closer(string formType, int milliseconds)
		{
			// A WinForms timer ticks on the UI thread, so it fires only while a message loop runs:
			// Pump, DoEvents or a modal dialog's own loop. It keeps firing every interval until it
			// is disposed.
			var timer = new Timer { Interval = milliseconds };
			// OpenForms is copied with ToArray first, because closing a form removes it from the
			// collection during the loop.
			timer.Tick += delegate { foreach (Form open in Application.OpenForms.Cast<Form>().ToArray()) if (open.GetType().Name == formType) open.Close(); };
			timer.Start();
			return timer;
		}

		// A photo's details panel (internal to 006), as the Sharing panel makes one.
		private Control DetailsPanel(FlickrPanel owner)
		{
			Type detailsType = typeof(FlickrPanel).Assembly.GetType("PhotoViewer.PhotoDetailsPanel");
			// Created with the owning FlickrPanel and this test's connector; the type is looked up
			// by its full name in the panel's assembly.
			return (Control)Activator.CreateInstance(detailsType, owner, connector);
		}

		private static int ImageCount(Control browser)
		{
			return (int)browser.GetType().GetProperty("ImageCount").GetValue(browser);
		}

		/// <summary>
		/// Public and static so that GetMethod("OwnPhotos") finds it and CreateDelegate can bind it
		/// to the browser's GetPhotosHandler type. parameters[0] is the NSID passed to LoadPhotos,
		/// and perPage comes before page in the connector call.
		/// </summary>
		public static IPhotosPage OwnPhotos(long page, long perPage, params object[] parameters)
		{
			return FlickrPanel.Configuration.DefaultConnector.People_GetPublicPhotos((string)parameters[0], null, perPage, page);
		}

		[Fact]
		public void AuthorizesAnAccount()
		{
			using (var form = new AuthorizeApplicationForm())
			{
				// The authorization URL must carry a frob parameter, and completing the
				// authorization must yield the store's own token and NSID.
				Assert.Contains("frob=", form.AuthorizationUrl);
				Assert.True(form.CompleteAuthorization());
				Assert.Equal(service.Store.Token, form.AuthToken.Token);
				Assert.Equal(service.Store.NSID, form.AuthToken.User.NSID);
			}
		}

		[Fact]
		public void CancelOfAnUploadKeepsItsRow()
		{
			string file = Path.Combine(folder, "up.jpg");
			SaveImage(file, 100, 80);
			Type uploadType = typeof(FlickrPanel).Assembly.GetType("PhotoUpload.PhotoUploadControl");
			// The row is created with the connector, the file, the title "up" and an empty string,
			// but it is never shown or started. Calling its cancel handler directly must leave the
			// control undisposed.
			var upload = (Control)Activator.CreateInstance(uploadType, connector, file, "up", string.Empty);
			Call(upload, "CancelButton_Click", upload, EventArgs.Empty);
			Assert.False(upload.IsDisposed);
		}

		[Fact]
		public void BrowsesThePhotosPageByPage()
		{
			Type browserType = typeof(FlickrPanel).Assembly.GetType("PhotoBrowser3.PhotoBrowser2");
			Type handlerType = typeof(FlickrPanel).Assembly.GetType("PhotoBrowser3.GetPhotosHandler");
			var browser = (Control)Activator.CreateInstance(browserType);
			using (Form form = Host(browser))
			{
				// Two per page over the five account photos (the other member's photo is not among
				// them) gives 3 pages of 2, 2 and 1.
				Call(browser, "SetPhotosPerPage", 2L);
				Delegate handler = Delegate.CreateDelegate(handlerType, GetType().GetMethod("OwnPhotos"));
				// The NSID array arrives in OwnPhotos as its parameters argument.
				Call(browser, "LoadPhotos", handler, true, new object[] { service.Store.NSID });
				Pump(() => (int)browserType.GetProperty("ImageCount").GetValue(browser) == 2);
				Assert.Equal(3L, Call(browser, "GetTotalPages"));

				// Page 3 holds only the fifth photo, so the wait ends when the page number is 3
				// and one image is shown.
				Call(browser, "ShowLastPage", browser, EventArgs.Empty);
				Pump(() => (long)Call(browser, "GetPageNumber") == 3 && (int)browserType.GetProperty("ImageCount").GetValue(browser) == 1);
			}
		}

		[Fact]
		public void DetailsPanelAddsATagAndMakesThePhotoPrivate()
		{
			string id = service.Store.Stream()[0].Id;
			var panel = DetailsPanel(new FlickrPanel());
			using (Form form = Host(panel))
			{
				Call(panel, "ShowStatus", id);
				// ShowStatus loads asynchronously; the info panel becoming selected in mainHost
				// marks the load as done, and only then are the editing controls used.
				Pump(() => ((ZalbeTia.PanelsHost)Field(panel, "mainHost")).SelectedPanel == Field(panel, "infoPanel"));

				((TextBox)Field(panel, "newTagsTextBox")).Text = "harbour";
				// The store is checked right after the handler returns, so the test expects the
				// tag to reach the service synchronously.
				Call(panel, "OnAddTagsClicked", panel, EventArgs.Empty);
				Assert.Contains(service.Store.Find(id).Tags, t => t.Clean == "harbour");

				((ZalbeTia.RadioButton)Field(panel, "privateRadio")).Checked = true;
				Call(panel, "OnSavePermissionsClicked", panel, EventArgs.Empty);
				// In the store, IsPublic is 0 for a photo made private.
				Assert.Equal(0, service.Store.Find(id).IsPublic);
				// the visibility line links its words to the Privacy tab
				object link = Field(panel, "visibilityLink");
				string text = (string)link.GetType().GetProperty("LinkText").GetValue(link);
				var area = (LinkArea)link.GetType().GetProperty("LinkArea").GetValue(link);
				// The link area must cover non-blank text inside LinkText; Substring throws if the
				// area runs past the end of the text.
				Assert.NotEqual(string.Empty, text.Substring(area.Start, area.Length).Trim());
			}
		}

		[Fact]
		public void SearchesByTag()
		{
			string id = service.Store.Stream()[3].Id;
			// Only the fourth stream photo gets the tag, so the search must return exactly one
			// result.
			connector.Photos_AddTags(id, "harbour");
			// a known account, as once connected: without one the panel logs out when it shows the results
			if (FlickrPanel.Configuration.AllUsers.Count == 0)
				FlickrPanel.Configuration.AllUsers.Add(service.Store.Token, service.Store.UserName, service.Store.NSID);
			var panel = new FlickrPanel();
			using (Form form = Host(panel))
			{
				((TextBox)Field(panel, "tagsTextBox")).Text = "harbour";
				Call(panel, "searchButton_Click", panel, EventArgs.Empty);
				// Results load into this browser asynchronously; ImageCount reaching 1 means they
				// are shown.
				var results = (Control)Field(panel, "searchPhotosPanelTag");
				Pump(() => ImageCount(results) == 1);
				// Selects all results; GetSelectedPhotos must then hold just the tagged photo.
				Call(results, "tsmAll_Click", results, EventArgs.Empty);
				Assert.Equal(id, ((FullPhotoDetails[])Call(results, "GetSelectedPhotos")).Single().ID);
			}
		}

		[Fact]
		public void FavouriteToggleAddsAnotherMembersPhotoToTheFavourites()
		{
			// Single throws unless exactly one store photo has an Owner.
			var boat = service.Store.Photos.Single(p => p.Owner != null);
			var flickrPanel = new FlickrPanel();
			var panel = DetailsPanel(flickrPanel);
			using (Form form = Host(panel))
			using (Timer closer = Closer("MessageBoxForm", 500))
			{
				Call(panel, "ShowStatus", boat.Id);
				Pump(() => ((ZalbeTia.PanelsHost)Field(panel, "mainHost")).SelectedPanel == Field(panel, "infoPanel"));
				Assert.True(((Control)Field(panel, "favoriteButton")).Enabled);
				// The click may raise message boxes; the Closer timer closes any MessageBoxForm
				// every half second, so a modal one returns and the call completes.
				Call(panel, "OnFavoriteButtonClick", panel, EventArgs.Empty);
				Assert.True(service.Store.Find(boat.Id).Favourite);
			}
			// The same FlickrPanel that owned the details panel is hosted again. Activating its
			// favourites task loads favouritesPanelTag, where the new favourite must be the only
			// image.
			using (Form form = Host(flickrPanel))
			{
				Call(flickrPanel, "favTaskPanel_Activate", flickrPanel, EventArgs.Empty);
				Pump(() => ImageCount((Control)Field(flickrPanel, "favouritesPanelTag")) == 1);
			}
		}

		[Fact]
		public void DownloadsTwoSelectedPhotosToAChosenFolder()
		{
			string chosen = Path.Combine(folder, "chosen");
			Type browserType = typeof(FlickrPanel).Assembly.GetType("PhotoBrowser3.PhotoBrowser2");
			Type handlerType = typeof(FlickrPanel).Assembly.GetType("PhotoBrowser3.GetPhotosHandler");
			var browser = (Control)Activator.CreateInstance(browserType);
			using (Form form = Host(browser))
			using (Timer closer = Closer("DownloadPhotosDialog", 20000))
			{
				// Only the first page, with two photos, is loaded, so selecting all selects the
				// first two photos of the stream.
				Call(browser, "SetPhotosPerPage", 2L);
				Call(browser, "LoadPhotos", Delegate.CreateDelegate(handlerType, GetType().GetMethod("OwnPhotos")), true, new object[] { service.Store.NSID });
				Pump(() => ImageCount(browser) == 2);
				Call(browser, "tsmAll_Click", browser, EventArgs.Empty);
				// Any DownloadPhotosDialog still open after 20 s is closed by the timer, so a
				// modal one cannot hold the test forever.
				Call(browser, "DownloadAll", chosen);
			}
			// Each downloaded file is named from its photo's title plus .jpg; both lists are
			// sorted, so the download order does not matter.
			var titles = service.Store.Stream().Take(2).Select(p => p.Title + ".jpg").OrderBy(t => t);
			Assert.Equal(titles, Directory.GetFiles(chosen).Select(Path.GetFileName).OrderBy(t => t));
		}

		[Fact]
		public void CommentPanelPostsANewComment()
		{
			string id = service.Store.Stream()[1].Id;
			Type commentType = typeof(FlickrPanel).Assembly.GetType("PhotoComments.CommentPanel");
			var comment = (Control)Activator.CreateInstance(commentType, id);
			((TextBox)Field(comment, "commentTextBox")).Text = "Nice light";
			// Single requires exactly one comment on the photo after the first save.
			Call(comment, "SaveComment");
			Assert.Equal("Nice light", service.Store.Find(id).Comments.Single().Text);
			// saved again, the posted comment is edited
			((TextBox)Field(comment, "commentTextBox")).Text = "Nicer light";
			Call(comment, "SaveComment");
			Assert.Equal("Nicer light", service.Store.Find(id).Comments.Single().Text);
		}

		[Fact]
		public void NoteControlAddsANoteThenEditsIt()
		{
			string id = service.Store.Stream()[1].Id;
			Type noteType = typeof(FlickrPanel).Assembly.GetType("PhotoNotes.PhotoNoteControl");
			var note = (Control)Activator.CreateInstance(noteType, id);
			int saved = 0;
			EventHandler count = (s, e) => saved++;
			EventInfo savedEvent = noteType.GetEvent("Saved");
			// The lambda is rebound to the event's own delegate type through its Target and
			// Method, because an EventHandler cannot be added to an event of a different delegate
			// type.
			savedEvent.AddEventHandler(note, Delegate.CreateDelegate(savedEvent.EventHandlerType, count.Target, count.Method));
			Call(note, "SetNoteLocation", new Point(10, 20));
			Call(note, "SetNoteSize", new Size(30, 40));
			Call(note, "SetNoteText", "A boat");
			// The first save adds the note. The second save, with new text, edits it, so Single
			// finds one note with the last text and width 30, and saved counts 2.
			Call(note, "SaveNote");
			Call(note, "SetNoteText", "Two boats");
			Call(note, "SaveNote");
			var stored = service.Store.Find(id).Notes.Single();
			Assert.Equal("Two boats", stored.Text);
			Assert.Equal(30, stored.W);
			Assert.Equal(2, saved);
		}

		[Fact]
		public void DownloadedPhotoGoesToTheEditorWithItsFile()
		{
			FullPhotoDetails photo = Stream()[2];
			// The third photo's stored file is replaced with a 1600x1200 image, larger than any
			// generated one, so the saved size shows that the full file was downloaded.
			SaveImage(Path.Combine(folder, "store", service.Store.Find(photo.ID).File), 1600, 1200);
			var panel = new FlickrPanel();
			Dranefen.General.UploadEventArgs request = null;
			// The event args are cast to UploadEventArgs; args of any other type leave request
			// null, and NotNull then fails.
			panel.EditRequest += (s, e) => request = e as Dranefen.General.UploadEventArgs;
			var timer = new Timer { Interval = 20000 };
			// The timer stops on its first tick and closes any DownloadPhotosDialog, so a modal
			// download dialog ends after at most 20 s.
			timer.Tick += delegate { timer.Stop(); foreach (Form open in Application.OpenForms.Cast<Form>().ToArray()) if (open is DownloadPhotosDialog) open.Close(); };
			timer.Start();
			// The assertions run right after this call, so the test expects the edit request to be
			// raised before the handler returns.
			Call(panel, "OnDownloadPhotosHandler", panel, new PhotoDownloadEventArgs(photo));
			timer.Stop();

			Assert.NotNull(request);
			Assert.Equal(photo.ID, request.PhotoId);
			Assert.True(File.Exists(request.SourcePath));
			// The downloaded file must lie under the TargetStorageLocation set in the constructor.
			Assert.StartsWith(Path.Combine(folder, "downloads"), request.SourcePath);
			using (Image saved = Image.FromFile(request.SourcePath))
				Assert.Equal(new Size(1600, 1200), saved.Size);
		}

		[Fact]
		public void UploadsTwoImages()
		{
			string[] files = { Path.Combine(folder, "up1.jpg"), Path.Combine(folder, "up2.jpg") };
			foreach (string file in files)
				SaveImage(file, 100, 80);
			// Each title is the file name without its extension: up1 and up2.
			var details = files.Select(f => new PhotoUploadDetails(f, Path.GetFileNameWithoutExtension(f), string.Empty)).ToArray();
			using (var dialog = new UploadPhotosDialog(details, 3))
			{
				dialog.Show();
				// The dialog uploads while Pump runs the message loop; the wait ends once both
				// uploads are counted.
				Pump(() => dialog.UploadedCount == 2);
			}
			// The five account photos plus the two uploads make seven in the stream.
			Assert.Equal(7, service.Store.Stream().Count);
			Assert.Contains(service.Store.Stream(), p => p.Title == "up2");
		}

		[Fact]
		public void DetailsPanelOpensThePrivacyTabWithoutError()
		{
			var panel = DetailsPanel(new FlickrPanel());
			Exception error = null;
			// Exceptions thrown by UI handlers during DoEvents are sent to
			// Application.ThreadException instead of the test; this records the last one.
			System.Threading.ThreadExceptionEventHandler record = (s, e) => error = e.Exception;
			Application.ThreadException += record;
			try
			{
				using (Form form = Host(panel))
				{
					Call(panel, "ShowStatus", service.Store.Stream()[0].Id);
					Pump(() => ((ZalbeTia.PanelsHost)Field(panel, "mainHost")).SelectedPanel == Field(panel, "infoPanel"));
					// The click handler receives null event args.
					Call(panel, "OnVisibilityLinkClicked", panel, null);
					// Twenty DoEvents passes give the switch to the Privacy tab and its painting
					// time to run.
					for (int i = 0; i < 20; i++)
						Application.DoEvents();
				}
			}
			finally
			{
				// Removed in finally because ThreadException is a static event and would otherwise
				// stay attached for later tests.
				Application.ThreadException -= record;
			}
			Assert.Null(error);
		}

		[Fact]
		public void NewestPhotoHasNoPreviousPhotoToGoTo()
		{
			var panel = DetailsPanel(new FlickrPanel());
			using (Form form = Host(panel))
			{
				Call(panel, "ShowStatus", service.Store.Stream()[0].Id);
				// The newest photo is first in the stream. Once the context panel is shown, it has
				// no previous photo but does have a next one.
				Pump(() => ((ZalbeTia.PanelsHost)Field(panel, "photoViewHost")).SelectedPanel == Field(panel, "contextPanel"));
				Assert.False(((Control)Field(panel, "previousPhotoButton")).Enabled);
				Assert.True(((Control)Field(panel, "nextPhotoButton")).Enabled);
			}
		}

		[Fact]
		public void ZoomBoxFitEnlargesASmallPhotoAndShrinkTakesItBack()
		{
			var panel = DetailsPanel(new FlickrPanel());
			using (Form form = Host(panel))
			{
				Call(panel, "ShowStatus", service.Store.Stream()[0].Id);
				var picture = (ZalbeTia.AdvancedPictureBox)Field(panel, "pictureBox");
				var zoom = (ComboBox)Field(panel, "zoomComboBox");
				Pump(() => picture.Image != null);
				// Index 0 is the fit setting; photo 0 is 160x120, smaller than the 800x600 view,
				// so fitting enlarges it and Zoom goes above 1.
				zoom.SelectedIndex = 0;
				Assert.True(picture.Zoom > 1, picture.Zoom.ToString());
				zoom.SelectedIndex = 1;   // shrinks only a photo larger than the view: this one is shown at its size
				Assert.Equal(1f, picture.Zoom);
			}
		}

		// Whether the screen shows the colour anywhere: what a user sees, wherever Mono places the window.
		private static bool OnScreen(Color colour)
		{
			// Captures the primary screen and samples every fourth pixel on both axes. A pixel
			// matches when the summed absolute RGB differences are under 24: against SeaGreen (46,
			// 139, 87), a pixel of (50, 145, 90) differs by 4 + 6 + 3 = 13 and matches, so
			// slightly shifted JPEG colours still count.
			Rectangle screen = Screen.PrimaryScreen.Bounds;
			using (var shot = new Bitmap(screen.Width, screen.Height))
			{
				using (Graphics g = Graphics.FromImage(shot))
					g.CopyFromScreen(screen.Location, Point.Empty, screen.Size);
				for (int y = 0; y < shot.Height; y += 4)
					for (int x = 0; x < shot.Width; x += 4)
					{
						Color c = shot.GetPixel(x, y);
						if (Math.Abs(c.R - colour.R) + Math.Abs(c.G - colour.G) + Math.Abs(c.B - colour.B) < 24)
							return true;
					}
			}
			return false;
		}

		[Fact]
		public void SharingPanelShowsTheAccountsPhotosAfterARestart()
		{
			// the account connected before: its token is the current one when the main window is built;
			// its photos (sea green) are on the screen
			using (var window = new Dranefen.Visions.MainForm())
			{
				window.Show();
				// Switches the main window to its Sharing panel, whose userPhotosPanelTag lists
				// the account's photos.
				ShowroomPanelTests.ShowPanel(window, "Sharing");
				var photos = (Control)Field(window.ActivePanel, "userPhotosPanelTag");
				// Five images are expected, the account's own photos only.
				Pump(() => ImageCount(photos) == 5 && OnScreen(Color.SeaGreen));
			}
		}

		[Fact]
		public void PhotoOpenedAfterAnotherIsDrawn()
		{
			// opened from the Sharing panel, one after the other: the second one's details are drawn and
			// settle (their hider and its dock resized it in turn without end, and nothing else was drawn)
			using (var window = new Dranefen.Visions.MainForm { ClientSize = new Size(800, 600) })
			{
				window.Show();
				ShowroomPanelTests.ShowPanel(window, "Sharing");
				var host = (ZalbeTia.PanelsHost)Field(window.ActivePanel, "photoDetailsHost");
				int resizes = 0;
				// Each details panel added to the host gets a resize counter on its first child's
				// detailsHider, so both opened photos are counted.
				host.ControlAdded += (s, e) => ((Control)Field(e.Control.Controls[0], "detailsHider")).Resize += delegate { resizes++; };
				Control details = null;
				foreach (var photo in service.Store.Stream().Take(2))
				{
					Call(window.ActivePanel, "CreatePanelForPhoto", photo.Id, true);
					// Waits until the selected panel is tagged with this photo's id and its
					// mainHost shows the info panel. details is assigned inside the condition, so
					// after the loop it holds the second photo's panel.
					Pump(() => host.SelectedPanel != null && (string)host.SelectedPanel.Tag == photo.Id
						&& ((ZalbeTia.PanelsHost)Field(details = host.SelectedPanel.Controls[0], "mainHost")).SelectedPanel == Field(details, "infoPanel"));
				}
				var info = (Control)Field(details, "detailsHost");
				bool drawn = false;
				info.Paint += delegate { drawn = true; };
				// Invalidate queues a repaint, and Pump's DoEvents delivers it, which sets drawn.
				info.Invalidate();
				Pump(() => drawn);
				// Fewer than 100 resizes counts as settled.
				Assert.True(resizes < 100, resizes + " resizes");
			}
		}

		[Fact]
		public void BrowserFollowsAChangedServiceAddress()
		{
			// Port 1 on the loopback address is set before the browser is created and restored
			// before it loads, so the browser must use the address current at load time.
			FlickrPanel.Configuration.ServiceAddress = "http://127.0.0.1:1/";
			Type browserType = typeof(FlickrPanel).Assembly.GetType("PhotoBrowser3.PhotoBrowser2");
			Type handlerType = typeof(FlickrPanel).Assembly.GetType("PhotoBrowser3.GetPhotosHandler");
			var browser = (Control)Activator.CreateInstance(browserType);
			using (Form form = Host(browser))
			{
				FlickrPanel.Configuration.ServiceAddress = service.Root;
				Call(browser, "SetPhotosPerPage", 2L);
				Call(browser, "LoadPhotos", Delegate.CreateDelegate(handlerType, GetType().GetMethod("OwnPhotos")), true, new object[] { service.Store.NSID });
				Pump(() => ImageCount(browser) == 2);
			}
		}

		[Fact]
		public void ProfileShowsTheAccountAndKeepsItsMenusOffWhenNoneLoads()
		{
			var profile = (Control)Activator.CreateInstance(typeof(FlickrPanel).Assembly.GetType("Photos.ProfilePanel"), connector);
			using (Form form = Host(profile))
			{
				// The Cancel press answers the dialog shown when loading the unknown user
				// "nobody"; it is disposed once that load returns.
				using (new EditorPanelTests.Dialogs().Press("Cancel"))
					Call(profile, "LoadProfile", "nobody");
				// A failed load leaves the logged-in menu disabled; loading the real NSID then
				// enables it and shows the NSID.
				Assert.False(((ContextMenuStrip)Field(profile, "cmsLogged")).Enabled);
				Call(profile, "LoadProfile", service.Store.NSID);
				Assert.True(((ContextMenuStrip)Field(profile, "cmsLogged")).Enabled);
				Assert.Equal(service.Store.NSID, ((Label)Field(profile, "lblNSID")).Text);
			}
		}

		[Fact]
		public void SaveSelectedWithNothingSelectedEnds()
		{
			Type browserType = typeof(FlickrPanel).Assembly.GetType("PhotoBrowser3.PhotoBrowser2");
			var browser = (Control)Activator.CreateInstance(browserType);
			using (Form form = Host(browser))
			using (Timer closer = Closer("DownloadPhotosDialog", 20000))
			{
				DateTime start = DateTime.Now;
				((ToolStripMenuItem)Field(browser, "saveToolStripMenuItem")).PerformClick();
				// A DownloadPhotosDialog left open would be closed only by the 20 s Closer, which
				// is past the 10 s limit, so the click must return without waiting on one.
				Assert.True(DateTime.Now - start < TimeSpan.FromSeconds(10));
			}
		}

		[Fact]
		public void CancelledUploadIsShownAsCancelled()
		{
			string file = Path.Combine(folder, "up.jpg");
			SaveImage(file, 100, 80);
			// a service that takes the upload and never answers
			var silent = new System.Net.Sockets.TcpListener(System.Net.IPAddress.Loopback, 0);
			silent.Start();
			FlickrPanel.Configuration.ServiceAddress = "http://127.0.0.1:" + ((System.Net.IPEndPoint)silent.LocalEndpoint).Port + "/";
			using (var dialog = new UploadPhotosDialog(new[] { new PhotoUploadDetails(file, "up", string.Empty) }, 3))
			{
				dialog.Show();
				// Pending turns true once the upload's connection is queued.
				Pump(() => silent.Pending());
				Control row = ((Control)Field(dialog, "uploadsList")).Controls[0];
				Call(row, "CancelButton_Click", row, EventArgs.Empty);
				// The dialog's summary line must end with 0 failed and 1 cancelled.
				Pump(() => ((Label)Field(dialog, "statusLabel")).Text.EndsWith("0 failed, 1 cancelled"));
				Assert.Contains("cancelled", ((Label)Field(row, "statusLabel")).Text);
			}
			silent.Stop();
		}
	}
}
