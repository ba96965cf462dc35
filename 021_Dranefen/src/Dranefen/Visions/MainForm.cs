/*
 * Builds one panel for each ApplicationPanels value that CreatePanel supports, docks each hidden
 * into panelsHost with its own menu item, and shows one at a time through SwitchToPanel, which
 * saves the outgoing panel's state before loading the incoming one. Panels reach each other only
 * through the form: edit requests switch to the Editor, upload requests switch to Sharing, file
 * events go to every other panel, and key events go to the active panel first. The basket is a
 * ListView whose items keep the full file path in Tag, with thumbnails keyed by that same path in
 * basketImageList. Each change to the basket ends in OnBasketChanged, which refreshes the count
 * label and raises BasketChanged.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Dranefen.Downloads;
using Dranefen.Editor;
using Dranefen.General;
using Dranefen.Modes;
using Dranefen.Thumbnails;
using ZalbeTia;

namespace Dranefen.Visions
{
	/// <summary>
	/// The main window: hosts the application panels and the basket of image files they share.
	/// </summary>
	public partial class MainForm : SkinnedForm, IApplicationHost
	{
		/// <summary>
		/// How many pictures a folder needs to be found by "Find picture folders".
		/// </summary>
		private const int MinimumPicturesPerFolder = 10;

		/// <summary>
		/// Holds only the panels CreatePanel built, so an id without a panel is absent here and
		/// SwitchToPanel returns false for it.
		/// </summary>
		private readonly Dictionary<ApplicationPanels, BaseApplicationPanel> panels = new Dictionary<ApplicationPanels, BaseApplicationPanel>();
		/// <summary>
		/// Stays null until a switch succeeds, and while a panel is loading; every handler that
		/// forwards to it checks for null.
		/// </summary>
		private BaseApplicationPanel activePanel;

		public MainForm()
		{
			// Must run before the panels are added, because AddPanel puts them into panelsHost and
			// panelsMenuItem.
			InitializeComponent();
			foreach (ApplicationPanels id in Enum.GetValues(typeof(ApplicationPanels)))
				AddPanel(id, CreatePanel(id));
		}

		/// <summary>
		/// The panel of each ApplicationPanels value; a part that is not built yet gives none.
		/// </summary>
		private static BaseApplicationPanel CreatePanel(ApplicationPanels id)
		{
			// A null result makes AddPanel skip the id, so that part gets neither a panel nor a
			// menu item.
			switch (id)
			{
				case ApplicationPanels.Showroom:
					return new Dranefen.Showroom.ShowroomPanel();
				case ApplicationPanels.Editor:
					return new EditorPanel();
				case ApplicationPanels.Sharing:
					return new Dranefen.Flickr.FlickrPanel();
				default:
					return null;
			}
		}

		/// <summary>
		/// The configurations whose pages the preferences show.
		/// </summary>
		private IEnumerable<Configuration> Configurations
		{
			// An iterator: each enumeration yields the same four configurations, both for the
			// preferences dialog and for saving on close.
			get
			{
				yield return MainApplication.Configuration;
				yield return Dranefen.Showroom.ShowroomPanel.Configuration;
				yield return EditorPanel.Configuration;
				yield return Dranefen.Flickr.FlickrPanel.Configuration;
			}
		}

		#region Panels

		private void AddPanel(ApplicationPanels id, BaseApplicationPanel panel)
		{
			// Skipping null here keeps the dictionary and the menu free of parts that are not
			// built.
			if (panel == null)
				return;
			panels.Add(id, panel);
			panel.Host = this;
			panel.Dock = DockStyle.Fill;
			panel.Visible = false;
			panel.EditRequest += OnPanelEditRequest;
			panel.UploadRequest += OnPanelUploadRequest;
			panel.FileEventOccured += OnPanelFileEventOccured;
			panelsHost.Controls.Add(panel);

			// The Tag holds the id so that SwitchToPanel can check the item of the shown panel.
			ToolStripMenuItem item = new ToolStripMenuItem(id.ToString());
			item.Tag = id;
			// The handler captures this call's id, so each menu item switches to its own panel.
			item.Click += delegate { SwitchToPanel(id); };
			panelsMenuItem.DropDownItems.Add(item);
		}

		/// <summary>
		/// Shows the panel: the former one saves its state, the new one loads its own.
		/// </summary>
		private bool SwitchToPanel(ApplicationPanels id)
		{
			BaseApplicationPanel panel;
			if (!panels.TryGetValue(id, out panel))
				return false;
			// Switching to the panel already shown does nothing and counts as success.
			if (panel == activePanel)
				return true;
			if (activePanel != null)
			{
				activePanel.SavePanelState();
				activePanel.Visible = false;
			}
			// Cleared before loading: if the load fails, the old panel is already saved and
			// hidden, and no panel stays active.
			activePanel = null;
			if (!LoadPanel(id, panel))
				return false;
			activePanel = panel;
			panel.Visible = true;
			// Equals compares the id with the boxed enum in each Tag, so only the new panel's item
			// ends up checked.
			foreach (ToolStripMenuItem item in panelsMenuItem.DropDownItems)
				item.Checked = id.Equals(item.Tag);
			OnActivePanelChanged(new ApplicationPanelEventArgs(panel));
			return true;
		}

		/// <summary>
		/// The showroom starts a 3-D device; when it can't, the user is offered the download of what
		/// it needs and may try again once it is installed.
		/// </summary>
		private bool LoadPanel(ApplicationPanels id, BaseApplicationPanel panel)
		{
			// Loops so that the Showroom load is tried again after each download dialog the user
			// continues from.
			while (true)
			{
				try
				{
					panel.LoadPanelState();
					return true;
				}
				catch (Exception) when (id == ApplicationPanels.Showroom)
				{
					using (DownloadForm form = new DownloadForm())
					{
						form.ShowDialog(this);
						// Any exit mode other than Continued gives up, so SwitchToPanel returns
						// false and no panel is active.
						if (form.GetExitMode() != ViewMode.Continued)
							return false;
					}
				}
			}
		}

		private void OnPanelEditRequest(object sender, BitmapEventArgs e)
		{
			// EditImage is called only when the switch succeeded, so the Editor panel exists and
			// has loaded its state.
			if (SwitchToPanel(ApplicationPanels.Editor))
				((EditorPanel)panels[ApplicationPanels.Editor]).EditImage(e);
		}

		private void OnPanelUploadRequest(object sender, BitmapEventArgs e)
		{
			// Only switches panels: the bitmap in e is not passed on, and a failed switch is
			// ignored.
			SwitchToPanel(ApplicationPanels.Sharing);
		}

		/// <summary>
		/// A file event of one panel is told to every other panel.
		/// </summary>
		private void OnPanelFileEventOccured(object sender, FileEventArgs e)
		{
			// The sender is compared by reference, so the panel that raised the event does not
			// hear it back.
			foreach (BaseApplicationPanel panel in panels.Values)
				if (panel != sender)
					panel.OnHostReportsFileEvent(sender as BaseApplicationPanel, e);
		}

		protected override void OnKeyDown(KeyEventArgs e)
		{
			// The active panel sees the key before the form's base handling.
			if (activePanel != null)
				activePanel.OnKeyDownPreview(e);
			base.OnKeyDown(e);
		}

		protected override void OnKeyUp(KeyEventArgs e)
		{
			if (activePanel != null)
				activePanel.OnKeyUpPreview(e);
			base.OnKeyUp(e);
		}

		#endregion

		#region Start and exit

		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);
			// Thumbnail data is read before any panel loads its state.
			ThumbnailsManager.LoadThumbnailsData();
			// Tries the panels in the dictionary's order and stops at the first one that switches
			// successfully.
			foreach (ApplicationPanels id in panels.Keys)
				if (SwitchToPanel(id))
					break;
		}

		protected override void OnFormClosed(FormClosedEventArgs e)
		{
			// The active panel saves first, then all operations stop and configurations are
			// written; the thumbnails manager is disposed last.
			if (activePanel != null)
				activePanel.SavePanelState();
			foreach (BaseApplicationPanel panel in panels.Values)
				panel.AbortAllOperations();
			foreach (Configuration configuration in Configurations)
				configuration.SaveConfiguration();
			ThumbnailsManager.Dispose();
			base.OnFormClosed(e);
		}

		#endregion

		#region Menu

		private void OnAddImagesMenuItemClick(object sender, EventArgs e)
		{
			using (OpenFileDialog dialog = new OpenFileDialog())
			{
				dialog.Multiselect = true;
				dialog.Filter = MainApplication.Configuration.SupportedFormatsFilter;
				if (dialog.ShowDialog(this) == DialogResult.OK)
					foreach (string file in dialog.FileNames)
						AddImageToBasket(file);
			}
		}

		private void OnRemoveImagesMenuItemClick(object sender, EventArgs e)
		{
			RemoveSelectionFromBasket();
		}

		private void OnClearBasketMenuItemClick(object sender, EventArgs e)
		{
			ClearBasket();
		}

		private void OnPreferencesMenuItemClick(object sender, EventArgs e)
		{
			LaunchPreferencesPanel();
		}

		private void OnExitMenuItemClick(object sender, EventArgs e)
		{
			Close();
		}

		/// <summary>
		/// Searches a folder tree for picture folders; what it finds becomes the pictures folders.
		/// </summary>
		private void OnFindPictureFoldersMenuItemClick(object sender, EventArgs e)
		{
			using (FolderBrowserDialog browser = new FolderBrowserDialog())
			{
				browser.Description = "Search for picture folders under:";
				browser.SelectedPath = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
				if (browser.ShowDialog(this) != DialogResult.OK)
					return;
				// Looks for folders holding at least MinimumPicturesPerFolder (10) pictures under
				// the one chosen root.
				using (FindPictureFoldersDialog dialog = new FindPictureFoldersDialog(MinimumPicturesPerFolder, new string[] { browser.SelectedPath }))
				{
					if (dialog.ShowDialog(this) != DialogResult.OK)
						return;
					// Replaces the configured folders only when the search dialog closes with OK.
					MainApplication.Configuration.PicturesFolders = dialog.FoundFolders;
					UpdateExtraDetails("Picture folders", string.Join(Environment.NewLine, dialog.FoundFolders.ToArray()));
				}
			}
		}

		private void OnAboutMenuItemClick(object sender, EventArgs e)
		{
			using (About about = new About())
				about.ShowDialog(this);
		}

		#endregion

		#region Basket

		private void OnBasketMouseClick(object sender, MouseEventArgs e)
		{
			// Clicks outside any item, or with no active panel, are ignored.
			ListViewItem item = basketListView.GetItemAt(e.X, e.Y);
			if (item == null || activePanel == null)
				return;
			if (e.Button == MouseButtons.Left)
				activePanel.OnBasketImageClicked((string)item.Tag, e);
		}

		private void OnBasketMouseDoubleClick(object sender, MouseEventArgs e)
		{
			ListViewItem item = basketListView.GetItemAt(e.X, e.Y);
			if (item != null && activePanel != null)
				activePanel.OnBasketImageDoubleClicked((string)item.Tag, e);
		}

		/// <summary>
		/// A right click shows the active panel's image or general basket menu, when the panel takes it.
		/// </summary>
		private void OnBasketMouseUp(object sender, MouseEventArgs e)
		{
			if (e.Button != MouseButtons.Right || activePanel == null)
				return;
			if (basketListView.GetItemAt(e.X, e.Y) != null)
			{
				// A menu appears only when the panel's hook returns true and the panel has that
				// strip; clicking an item picks the image menu, empty space the general menu.
				if (activePanel.OnBasketImageContextShowing(this, e.Location) && activePanel.BasketImageContextMenuStrip != null)
					activePanel.BasketImageContextMenuStrip.Show(basketListView, e.Location);
			}
			else if (activePanel.OnBasketGeneralContextShowing(this, e.Location) && activePanel.BasketGeneralContextMenuStrip != null)
				activePanel.BasketGeneralContextMenuStrip.Show(basketListView, e.Location);
		}

		/// <summary>
		/// The selected images are dragged out as a list of their files (the Sharing panel's drop target uploads them).
		/// </summary>
		private void OnBasketItemDrag(object sender, ItemDragEventArgs e)
		{
			// The data is a new List<string> of the selected paths, offered only as a copy.
			basketListView.DoDragDrop(new List<string>(GetSelectedFilenamesFromBasket()), DragDropEffects.Copy);
		}

		private void OnBasketSelectedIndexChanged(object sender, EventArgs e)
		{
			string file = CurrentBasketFile;
			if (file != null)
				UpdateExtraDetails(file);
			OnBasketChanged(EventArgs.Empty);
		}

		private ListViewItem FindBasketItem(string filename)
		{
			// A linear, case-insensitive scan of the paths in Tag; the basket never holds two
			// paths that differ only in case.
			foreach (ListViewItem item in basketListView.Items)
				if (string.Equals((string)item.Tag, filename, StringComparison.OrdinalIgnoreCase))
					return item;
			return null;
		}

		/// <summary>
		/// Puts the file's thumbnail into the basket's image list under the file's name.
		/// </summary>
		private void LoadBasketThumbnail(string filename)
		{
			// Removing the old key first lets a refresh replace the image; if creation then fails,
			// the exception is swallowed and the key has no image.
			basketImageList.Images.RemoveByKey(filename);
			try
			{
				// Not disposed: Mono's ImageList reads the image again when its handle is made.
				basketImageList.Images.Add(filename, ThumbnailCreator.FromFile(filename, new ThumbnailAttributes(basketImageList.ImageSize, ThumbnailFitTypes.ProportionalFit)));
			}
			catch (Exception)
			{
			}
		}

		public event EventHandler BasketChanged;

		private void OnBasketChanged(EventArgs e)
		{
			// With 3 items and 1 selected this reads "3 images, 1 selected".
			basketCountLabel.Text = string.Format("{0} images, {1} selected", BasketImagesCount, BasketSelectionCount);
			if (BasketChanged != null)
				BasketChanged(this, e);
		}

		public string CurrentBasketFile
		{
			get
			{
				// Prefers the focused item when it is selected, then the first selected item, else
				// null.
				ListViewItem item = basketListView.FocusedItem;
				if (item == null || !item.Selected)
					item = basketListView.SelectedItems.Count > 0 ? basketListView.SelectedItems[0] : null;
				return item == null ? null : (string)item.Tag;
			}
		}

		public int BasketImagesCount
		{
			get { return basketListView.Items.Count; }
		}

		public int BasketSelectionCount
		{
			get { return basketListView.SelectedItems.Count; }
		}

		public string[] GetFilenamesFromBasket()
		{
			string[] files = new string[basketListView.Items.Count];
			for (int i = 0; i < files.Length; i++)
				files[i] = (string)basketListView.Items[i].Tag;
			return files;
		}

		public string[] GetSelectedFilenamesFromBasket()
		{
			string[] files = new string[basketListView.SelectedItems.Count];
			for (int i = 0; i < files.Length; i++)
				files[i] = (string)basketListView.SelectedItems[i].Tag;
			return files;
		}

		/// <summary>
		/// The file changed on disk: its thumbnail and details are read again.
		/// </summary>
		public void UpdateBasketFile(string filename)
		{
			// Files that are not in the basket are ignored.
			ListViewItem item = FindBasketItem(filename);
			if (item == null)
				return;
			LoadBasketThumbnail(filename);
			// Setting ImageKey again makes the item show the newly loaded thumbnail.
			item.ImageKey = filename;
			if (item.Selected)
				UpdateExtraDetails(filename);
		}

		/// <summary>
		/// Adds an existing file that is not in the basket yet.
		/// </summary>
		public bool AddImageToBasket(string path)
		{
			// A missing file or a path already present (ignoring case) changes nothing and returns
			// false.
			if (!File.Exists(path) || FindBasketItem(path) != null)
				return false;
			LoadBasketThumbnail(path);
			// The second argument is the image key, matching the key LoadBasketThumbnail used.
			ListViewItem item = new ListViewItem(Path.GetFileName(path), path);
			item.Tag = path;
			item.ToolTipText = path;
			basketListView.Items.Add(item);
			OnBasketChanged(EventArgs.Empty);
			return true;
		}

		public void RemoveCurrentImageFromBasket()
		{
			// With no current file, FindBasketItem gets null and no item is removed.
			ListViewItem item = FindBasketItem(CurrentBasketFile);
			if (item == null)
				return;
			RemoveBasketItem(item);
			OnBasketChanged(EventArgs.Empty);
		}

		public void RemoveSelectionFromBasket()
		{
			if (basketListView.SelectedItems.Count == 0)
				return;
			// The selection is copied first, because removing items changes SelectedItems during
			// enumeration.
			foreach (ListViewItem item in new List<ListViewItem>(GetSelectedItems()))
				RemoveBasketItem(item);
			OnBasketChanged(EventArgs.Empty);
		}

		private IEnumerable<ListViewItem> GetSelectedItems()
		{
			foreach (ListViewItem item in basketListView.SelectedItems)
				yield return item;
		}

		private void RemoveBasketItem(ListViewItem item)
		{
			basketListView.Items.Remove(item);
			// The thumbnail is dropped with the item so the image list holds only basket files.
			basketImageList.Images.RemoveByKey((string)item.Tag);
		}

		/// <summary>
		/// Lays the basket's images out again (after their number or sizes changed).
		/// </summary>
		public void RepositionBasketImages()
		{
			basketListView.ArrangeIcons();
		}

		public void ClearBasket()
		{
			basketListView.Items.Clear();
			basketImageList.Images.Clear();
			OnBasketChanged(EventArgs.Empty);
		}

		#endregion

		#region Extra details

		public void UpdateExtraDetails(string caption, string content)
		{
			extraCaptionLabel.Text = caption;
			extraContentLabel.Text = content;
		}

		/// <summary>
		/// Shows the image file's name, pixel size, file size and date.
		/// </summary>
		public void UpdateExtraDetails(string imagePath)
		{
			// Failures to open or decode the file leave the pixel size out instead of failing.
			FileInfo file = new FileInfo(imagePath);
			string size = string.Empty;
			try
			{
				using (FileStream stream = file.OpenRead())
				using (Image image = Image.FromStream(stream, false, false))
					size = string.Format("{0} x {1}, ", image.Width, image.Height);
			}
			catch (Exception)
			{
			}
			// KB is rounded up: 1 byte gives 1 KB, 1024 bytes 1 KB, 1025 bytes 2 KB; a missing
			// file shows only its name.
			UpdateExtraDetails(file.Name, file.Exists ? string.Format("{0}{1:N0} KB, {2}", size, (file.Length + 1023) / 1024, file.LastWriteTime) : string.Empty);
		}

		#endregion

		public void LaunchPreferencesPanel()
		{
			// The dialog gets the same four configurations that are saved on close.
			using (PreferencesDialog dialog = new PreferencesDialog(Configurations))
				dialog.ShowDialog(this);
		}

		public BaseApplicationPanel ActivePanel
		{
			get { return activePanel; }
		}

		public event EventHandler<ApplicationPanelEventArgs> ActivePanelChanged;

		private void OnActivePanelChanged(ApplicationPanelEventArgs e)
		{
			if (ActivePanelChanged != null)
				ActivePanelChanged(this, e);
		}
	}
}
