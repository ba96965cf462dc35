using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;

using SearchPlugin.Forms;
using ZalbeTia;
using ZalbeTia.Dialogs;
using Dranefen.PluginsInterface.Searching;
using Dranefen.PluginServices;
using Dranefen.Showroom;

namespace SearchPanel
{
	/// <summary>
	/// Panel that lists the search plugins and forwards the events of a search.
	/// </summary>
	internal sealed partial class ImageSource : UserControl 
	{
		#region Events
		/// <summary>
		/// Progress of a search
		/// </summary>
		public event EventHandler<SearchProgressEventArgs> SearchProgressed;
		
		/// <summary>
		/// A search has been started
		/// </summary>
		public event EventHandler SearchStarted;
		
		/// <summary>
		/// A search has been stopped
		/// </summary>
		public event EventHandler SearchStopped;
		
		/// <summary>
		/// The search result has been cleared
		/// </summary>
		public event EventHandler SearchCleared;
		
		/// <summary>
		/// The search has been reset
		/// </summary>
		public event EventHandler SearchReset;
		
		/// <summary>
		/// A search result is available
		/// </summary>
		public event EventHandler<SearchResultEventArgs> ResultFound;
		
		/// <summary>
		/// The search has failed
		/// </summary>
		public event EventHandler<FailedSearchEventArgs> SearchFailed;
		
		#region Raising Events
		/// <summary>
		/// Raises the SearchProgressed-event
		/// </summary>
		private void OnSearchProgressed(object sender, SearchProgressEventArgs e)
		{
			if (SearchProgressed!=null)
				SearchProgressed(sender, e);
			return;
		}
		/// <summary>
		/// Raises the SearchStarted-event
		/// </summary>
		private void OnSearchStarted(object sender, EventArgs e)
		{
			if (SearchStarted!=null)
				SearchStarted(sender, e);
			return;
		}
		/// <summary>
		/// Raises the SearchStopped-event
		/// </summary>
		private void OnSearchStopped(object sender, EventArgs e)
		{
			if (SearchStopped!=null)
				SearchStopped(sender, e);
			return;
		}
		/// <summary>
		/// Raises the SearchCleared-event
		/// </summary>
		private void OnSearchCleared(object sender, EventArgs e)
		{
			if (SearchCleared!=null)
				SearchCleared(sender, e);
			return;
		}
		/// <summary>
		/// Raises the SearchReset-event
		/// </summary>
		private void OnSearchReset(object sender, EventArgs e)
		{
			if (SearchReset!=null)
				SearchReset(sender, e);
			return;
		}
		/// <summary>
		/// Raises the ResultFound-event
		/// </summary>
		private void OnResultFound(object sender, SearchResultEventArgs e)
		{
			if (ResultFound!=null)
				ResultFound(sender, e);
			return;
		}
		/// <summary>
		/// Raises the SearchFailed-event
		/// </summary>
		private void OnSearchFailed(object sender, FailedSearchEventArgs e)
		{
			if (SearchFailed!=null)
				SearchFailed(sender, e);
			return;
		}
		#endregion Raising Events
		#region Forwarding events
		/// <summary>
		/// Handles the SearchFailed-event and raises a new OnSearchFailed-event.
		/// </summary>
		/// <exclude/>
		private void OnChildSearchFailed(object sender, FailedSearchEventArgs e)
		{
			OnSearchFailed(this, e);
		}
		/// <summary>
		/// Handles the ResultFound-event and raises a new OnResultFound-event.
		/// </summary>
		/// <exclude/>
		private void OnChildResultFound(object sender, SearchResultEventArgs e)
		{
			OnResultFound(this, e);
		}
		/// <summary>
		/// Handles the SearchProgress-event and raises a new OnSearchProgressed-event.
		/// </summary>
		/// <exclude/>
		private void OnChildSearchProgress(object sender, SearchProgressEventArgs e)
		{
			OnSearchProgressed(this, e);
		}
		/// <summary>
		/// Handles the SearchCleared-event and raises a new OnSearchCleared-event.
		/// </summary>
		/// <exclude/>
		private void OnChildSearchCleared(object sender, EventArgs e)
		{
			UpdateResultState();
			SetSearchCheckboxes();
			OnSearchCleared(this, e);
		}
		/// <summary>
		/// Handles the SearchStopped-event and raises a new OnSearchStopped-event.
		/// </summary>
		/// <exclude/>
		private void OnChildSearchStopped(object sender, EventArgs e)
		{
			EndSearch();
			OnSearchStopped(this, e);
		}
		/// <summary>
		/// Handles the SearchReset-event and raises a new OnSearchReset-event.
		/// </summary>
		/// <exclude/>
		private void OnChildSearchReset(object sender, EventArgs e)
		{
			UpdateResultState();
			SetSearchCheckboxes();
			OnSearchReset(this, e);
		}
		#endregion Events
		#endregion Events
		
		private string savedCatForDef = string.Empty;
		private SearchLauncher activeSearch;
		private Dictionary<SearchingPluginBase, BaseSearchDialog> registeredSearchDialogs;
		private System.Threading.Timer searchTimer;
		private bool isDisposed = false;
		private object searchLock = new object();
		
		private System.ComponentModel.IContainer components;
		private ZalbeTia.TaskPanel taskPanel;
		private ZalbeTia.CheckBox chkFirstOption;
		private ZalbeTia.CheckBox chkSecondOption;
		private ZalbeTia.CheckBox mibAutoAddSlides;
		private ZalbeTia.CheckBox mibSearchFlickr;
		private ZalbeTia.CheckBox chkLastOption;
		private ZalbeTia.SimplePanel pnlHeader;
		private System.Windows.Forms.PictureBox picIcon;
		private ZalbeTia.Header hdrTitle;
		private System.Windows.Forms.Label lblDescription;
		private System.Windows.Forms.ListView lvwAvailablePlugins;
		private System.Windows.Forms.ColumnHeader colName;
		private System.Windows.Forms.ColumnHeader colDescription;
		private ZalbeTia.Button btnResetSettings;
		private ZalbeTia.Button btnClearSearches;
		private ZalbeTia.Button btnResetPluginSettings;
		private System.Windows.Forms.ContextMenuStrip pluginContextMenu;
		private System.Windows.Forms.ToolStripMenuItem mnuPluginSettings;
		private System.Windows.Forms.ToolStripMenuItem mnuResetPluginSettings;
		
		#region Constructor / Dispose
		public ImageSource()
		{
			InitializeComponent();
			((BasePluginControllers)PluginsManager.SearchingPlugins).ConfigurationSaved += PluginControllerSaved;
		}
		
		
		/// <summary/>
		/// <exclude/>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
				if (components != null)
					components.Dispose();
			
			base.Dispose(disposing);
		}
		#endregion
		#region Public methods
		/// <summary>
		/// Resets the search.
		/// </summary>
		public void ResetSearchState()
		{
			bool triggerSearch = false;
			SearchInFiles(triggerSearch);
		}
		
		/// <summary>
		/// Loads files into the search panel
		/// </summary>
		public void LoadFiles(List<string> files)
		{
			activeSearch.LoadFiles(files);
		}
		
		
		/// <summary>
		/// Loads the selected folder into the search
		/// </summary>
		public void LoadFolder(string folder, string category, bool subfolders)
		{
			activeSearch.LoadFiles(folder, category, subfolders);
		}
		
		/// <summary>
		/// Loads the selected folder into the search
		/// </summary>
		public void LoadFileList(string folder, string[] extensions, bool subfolders)
		{
			activeSearch.LoadFiles(folder, extensions, subfolders);
		}
			
		/// <summary>
		/// Loads the selected folders into the search
		/// </summary>
		public void LoadPaths(string[] folder, string[] extensions, bool subfolders)
		{
			activeSearch.LoadFiles(folder, extensions, subfolders);
		}
			
		/// <summary>
		/// Clears all search results.
		/// </summary>
		public void ClearResults()
		{
			if (activeSearch!=null)
				activeSearch.ClearAll();
		}
		
		/// <summary>
		/// Gets whether the files option is checked.
		/// </summary>
		[Browsable(false)]
		public bool IncludeFiles
		{
			get {return mibSearchFlickr.Checked;}
		}

		/// <summary>
		/// Gets the saved search text.
		/// </summary>
		[Browsable(false)]
		public string SearchText
		{
			get {return savedCatForDef;}
		}
		/// <summary>
		/// Gets or sets whether the search-result should be automatically added.
		/// </summary>
		[Browsable(false)]
		public bool SaveMatches
		{
			get {return mibAutoAddSlides.Checked;}
			set {mibAutoAddSlides.Checked = value;}
		}
		/// <summary>
		/// Gets or sets wether the option to automatically add the search-result
		/// should be enabled.
		/// </summary>
		[Browsable(false)]
		public bool SaveMatchesEnabled
		{
			get {return mibAutoAddSlides.Enabled;}
			set {mibAutoAddSlides.Enabled = value;}
		}
		#endregion Public methods

		#region Event handling
		#region PluginController
		/// <summary>
		/// Handles the saved/changing of settings in the Search-plugins (and thus the search dialog)
		/// </summary>
		private void SearchPluginChanged(object senderControl, EventArgs e)
		{
			BaseSearchDialog plugin = senderControl as BaseSearchDialog;
			if (plugin!=null  && !plugin.IsSettingsNeutral)
			{
				if (ShowroomPanel.Configuration.AutoStartSearch)
					StartSearch();
			}
			return;
		}
		/// <summary>
		/// Handles the saved/changing of settings in the Search-plugins (and thus the search dialog)
		/// </summary>
		private void SearchPluginNeutral(object senderControl, EventArgs e)
		{
			BaseSearchDialog plugin = senderControl as BaseSearchDialog;
			ShowroomConfiguration ric = ShowroomPanel.Configuration;
			if (ric.AutoStartSearch)
			{
				EmbedControl(plugin);
			}
			return;
		}
		/// <summary>
		/// Creates and registrates a new configuration-dialog for a plugin.
		/// </summary>
		private BaseSearchDialog CreateSearchDialog(SearchingPluginBase plugin)
		{
			BaseSearchDialog newDialog = plugin.CreateSearchDialog();
			newDialog.ResetEventCalls();
			newDialog.SettingChanged += SearchPluginChanged;
			newDialog.SettingChanging += SearchPluginNeutral;
			return newDialog;
		}
		#endregion
		#region Plugin-settings
		/// <summary>
		/// Sets the checkstates for the search-options correctly.
		/// </summary>
		private void SetSearchCheckboxes()
		{
			mibAutoAddSlides.Enabled = (activeSearch.MatchedFiles!=null && activeSearch.MatchedFiles.Count>0) ? true : false;
			if (!mibAutoAddSlides.Enabled)
				mibAutoAddSlides.Checked = false;
		}
		#endregion
		#region Search
		/// <summary>
		/// Starts or cancels the search.
		/// </summary>
		private void EvMenuItemEmbedAll(object sender, EventArgs e)
		{
			lock(searchLock)
			{
				btnResetSettings.Enabled = false;
				CancelSearch();
				if (btnResetSettings.Tag as string==TextHelpers.DecodeBase64Text(""))
					StartSearch();
				else
					AbortSearch();
			}
		}
		
		/// <summary>
		/// Cancels the search in progress.
		/// </summary>
		private void AbortSearch()
		{
			activeSearch.CancelSearch(true);
		}
		
		/// <summary>
		/// Resets the pending setting changes of all checked dialogs.
		/// </summary>
		private void CancelSearch()
		{
			BaseSearchDialog newDialog = null;
			EmbedControl(newDialog);
		}
		/// <summary>
		/// Resets the pending setting changes of all checked dialogs except the given one.
		/// </summary>
		private void EmbedControl(BaseSearchDialog newDialog)
		{
			ShowroomConfiguration ric = ShowroomPanel.Configuration;
			if (!ric.AutoStartSearch)
				return;
			if (searchTimer!=null)
				searchTimer.Dispose();
			int j=0;
			while (j<lvwAvailablePlugins.CheckedItems.Count)
			{
				BaseSearchDialog presDialog = lvwAvailablePlugins.CheckedItems[j].Tag as BaseSearchDialog;
				if (presDialog!=null && presDialog!=newDialog && presDialog.SettingIsChanging)
					presDialog.ResetEventCalls();
				j++;
			}
			return;
		}
		
		/// <summary>
		/// Shows the settings of the selected plugin.
		/// </summary>
		private void LvwAvailablePluginsItemActivate(object sender, EventArgs e)
		{
			ShowSelectedPluginSettings();
		}
		
		private void localFileContextMenu_Opening(object sender, EventArgs e)
		{
			if (lvwAvailablePlugins.SelectedIndices.Count==0)
				btnClearSearches.Enabled = false;
			else
				btnClearSearches.Enabled = true;
		}
		
		/// <summary>
		/// Shows the settings of the selected plugin.
		/// </summary>
		private void ShowSelectedPluginSettings()
		{
			if (lvwAvailablePlugins.SelectedItems.Count>0)
			{
				ListViewItem plugin = lvwAvailablePlugins.SelectedItems[0];
				BaseSearchDialog settingsDlg = registeredSearchDialogs[plugin.Tag as SearchingPluginBase];
				if (settingsDlg == null)
				{
					settingsDlg = CreateSearchDialog(plugin.Tag as SearchingPluginBase);
					this.registeredSearchDialogs[plugin.Tag as SearchingPluginBase] = settingsDlg;
				}
				new SearchSettingsForm(plugin.Tag as SearchingPluginBase, settingsDlg).ShowDialog(this);
				plugin.Font = new Font(plugin.Font, settingsDlg
				                       .IsSettingsNeutral ? FontStyle.Regular : FontStyle.Bold);
			}
			
			// Check if there are any modified settings.
			bool resetAll = true;
			foreach (ListViewItem plugin in lvwAvailablePlugins.Items)
			{
				SearchingPluginBase tag = plugin.Tag as SearchingPluginBase;
				BaseSearchDialog dialogExt = registeredSearchDialogs[tag];
				resetAll &= (dialogExt==null || dialogExt.IsSettingsNeutral);
			}
			btnResetSettings.Enabled = !resetAll;
		}
		
		/// <summary>
		/// Handles the selecting of a new plugin.
		/// </summary>
		private void mibFileSettings_Click(object sender, EventArgs e)
		{
			ShowSelectedPluginSettings();
		}
		
        private void toolStripMenuItem1_Click(object sender, EventArgs e)
        {
            ShowSelectedPluginSettings();
        }

        private void btnResetSettings_Click(object sender, EventArgs e)
		{
			if (MsgBox.Show(
				TextHelpers.DecodeBase64Text("UgBlAHMAZQB0ACAAYQBsAGwAIABzAGUAYQByAGMAaAAgAGMAYQB0AGUAZwBvAHIAaQBlAHMAIAB0AG8AIABkAGUAZgBhAHUAbAB0AD8A"),
				TextHelpers.DecodeBase64Text("UgBlAHMAZQB0ACAAcwBlAHQAdABpAG4AZwBzAA=="), MessageBoxButtons.YesNo,
				MessageBoxIcon.Warning, this)==DialogResultType.Yes)
			{
				foreach (ListViewItem plugin in lvwAvailablePlugins.Items)
				{
					ResetSettingsOf(plugin);
				}
			}
			return;
		}
		/// <summary>
		/// Resets the selected plugin.
		/// </summary>
		private void btnResetPluginSettings_Click(object sender, EventArgs e)
		{
			if (lvwAvailablePlugins.SelectedItems.Count>0)
			{
				ResetSettingsOf(lvwAvailablePlugins.SelectedItems[0]);
			}
		}
        /// <summary>
        /// Resets the settings of a plugin in the list.
        /// </summary>
        /// <param name="e">The list item of the plugin.</param>
		private void ResetSettingsOf(ListViewItem e)
		{
			BaseSearchDialog sd = registeredSearchDialogs[e.Tag as SearchingPluginBase];
			if (sd==null)
				return;
			sd.ResetSettings();
			e.Font = new Font(e.Font, sd.IsSettingsNeutral ? FontStyle.Regular : FontStyle.Bold);
		}
		#endregion Search
		
		#region File-handling
		/// <summary>
		/// Handles the changes/saving in the plugin controller.
		/// </summary>
		private void PluginControllerSaved(object sender, EventArgs e)
		{
			SearchInFiles(true);
		}
		#endregion
		#endregion
	}
}
