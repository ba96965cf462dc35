using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using Dranefen.General;
using Dranefen.PluginsInterface.Searching;
using Dranefen.PluginServices;
using Dranefen.PluginServices.Searching;

namespace SearchPanel
{
	internal sealed partial class ImageSource
	{
		/// <summary>
		/// The search button's Tag while no search runs (EvMenuItemEmbedAll starts a search then).
		/// </summary>
		private const string IdleTag = "";

		#region Files to search

		public void SetFiles(List<string> files)
		{
			LoadFiles(files);
			UpdateResultState();
		}

		public void SearchFolder(string folder, string[] extensions, bool subfolders)
		{
			LoadFileList(folder, extensions, subfolders);
			UpdateResultState();
		}

		/// <summary>
		/// Whether the last search found nothing.
		/// </summary>
		public bool IsEmpty()
		{
			return activeSearch.MatchedFiles == null || activeSearch.MatchedFiles.Count == 0;
		}

		/// <summary>
		/// Whether the next search looks in the last search's results.
		/// </summary>
		public bool UseLastResults()
		{
			return SaveMatches;
		}

		/// <summary>
		/// The checked plugins, by name: what the search looks for.
		/// </summary>
		public string GetParametersDescription()
		{
			StringBuilder description = new StringBuilder();
			foreach (ListViewItem item in lvwAvailablePlugins.CheckedItems)
			{
				if (description.Length > 0)
					description.Append(", ");
				description.Append(item.Text);
			}
			return description.ToString();
		}

		#endregion

		#region Search

		/// <summary>
		/// Stops the search in progress (paused) or lets the panel show its state again.
		/// </summary>
		public void SetPaused(bool paused)
		{
			if (paused)
				Stop();
			else
				UpdateResultState();
		}

		public void Stop()
		{
			if (activeSearch.Running)
				activeSearch.CancelSearch(true);
		}

		/// <summary>
		/// Searches the loaded files with the checked plugins and their settings.
		/// </summary>
		private void StartSearch()
		{
			List<ProviderInstance> providers = new List<ProviderInstance>();
			foreach (ListViewItem item in lvwAvailablePlugins.CheckedItems)
			{
				SearchingPluginBase plugin = item.Tag as SearchingPluginBase;
				BaseSearchDialog dialog = registeredSearchDialogs[plugin];
				if (dialog == null)
				{
					dialog = CreateSearchDialog(plugin);
					registeredSearchDialogs[plugin] = dialog;
				}
				providers.Add(new ProviderInstance(plugin, dialog.Settings));
			}

			if (providers.Count == 0 || activeSearch.SourceFiles == null || activeSearch.SourceFiles.Count == 0)
			{
				EndSearch();
				return;
			}

			btnResetSettings.Tag = "running";
			btnResetSettings.Text = "Stop";
			btnResetSettings.Enabled = true;
			SearchParameters parameters = new SearchParameters(
				chkFirstOption.Checked ? StringComparison.Ordinal : StringComparison.OrdinalIgnoreCase,
				chkSecondOption.Checked ? TextCompareModes.Equals : TextCompareModes.Contains,
				chkLastOption.Checked);
			activeSearch.BeginSearch(providers, parameters);
		}

		/// <summary>
		/// The search ended (completed or canceled): the button starts a new one.
		/// </summary>
		private void EndSearch()
		{
			InvokeManager.Generic.InvokeMethod(this, delegate(object[] args)
			{
				btnResetSettings.Tag = IdleTag;
				btnResetSettings.Text = "Search";
				btnResetSettings.Enabled = true;
				UpdateResultState();
				SetSearchCheckboxes();
			});
		}

		/// <summary>
		/// Shows how many files are loaded and how many matched.
		/// </summary>
		private void UpdateResultState()
		{
			int loaded = activeSearch.SourceFiles == null ? 0 : activeSearch.SourceFiles.Count;
			int matched = activeSearch.MatchedFiles == null ? 0 : activeSearch.MatchedFiles.Count;
			lblDescription.Text = string.Format("{0} image(s) to search, {1} found.", loaded, matched);
		}

		/// <summary>
		/// Clears the results; the search starts again when asked to.
		/// </summary>
		private void SearchInFiles(bool triggerSearch)
		{
			Stop();
			activeSearch.ClearSearchResults();
			OnChildSearchReset(this, EventArgs.Empty);
			if (triggerSearch)
				StartSearch();
		}

		/// <summary>
		/// Lists the searching plugins, each with no settings dialog yet.
		/// </summary>
		private void FillPluginsList()
		{
			registeredSearchDialogs = new Dictionary<SearchingPluginBase, BaseSearchDialog>();
			foreach (SearchingPluginController controller in PluginsManager.SearchingPlugins)
			{
				SearchingPluginBase plugin = controller.Instance;
				if (plugin == null)
					continue;
				ListViewItem item = new ListViewItem(new string[] { plugin.Name, plugin.Description });
				item.Tag = plugin;
				lvwAvailablePlugins.Items.Add(item);
				registeredSearchDialogs.Add(plugin, null);
			}
		}

		#endregion

		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.pnlHeader = new ZalbeTia.SimplePanel();
			this.picIcon = new System.Windows.Forms.PictureBox();
			this.hdrTitle = new ZalbeTia.Header();
			this.lblDescription = new System.Windows.Forms.Label();
			this.lvwAvailablePlugins = new System.Windows.Forms.ListView();
			this.colName = new System.Windows.Forms.ColumnHeader();
			this.colDescription = new System.Windows.Forms.ColumnHeader();
			this.taskPanel = new ZalbeTia.TaskPanel();
			this.chkFirstOption = new ZalbeTia.CheckBox();
			this.chkSecondOption = new ZalbeTia.CheckBox();
			this.chkLastOption = new ZalbeTia.CheckBox();
			this.mibAutoAddSlides = new ZalbeTia.CheckBox();
			this.mibSearchFlickr = new ZalbeTia.CheckBox();
			this.btnResetSettings = new ZalbeTia.Button();
			this.btnClearSearches = new ZalbeTia.Button();
			this.btnResetPluginSettings = new ZalbeTia.Button();
			this.pluginContextMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
			this.mnuPluginSettings = new System.Windows.Forms.ToolStripMenuItem();
			this.mnuResetPluginSettings = new System.Windows.Forms.ToolStripMenuItem();
			this.SuspendLayout();
			// 
			// pnlHeader: title and state of the search
			// 
			this.picIcon.Location = new System.Drawing.Point(2, 2);
			this.picIcon.Size = new System.Drawing.Size(24, 24);
			this.hdrTitle.Location = new System.Drawing.Point(30, 2);
			this.hdrTitle.Size = new System.Drawing.Size(200, 18);
			this.hdrTitle.Text = "Image search";
			this.lblDescription.Location = new System.Drawing.Point(30, 22);
			this.lblDescription.Size = new System.Drawing.Size(210, 16);
			this.pnlHeader.Controls.Add(this.picIcon);
			this.pnlHeader.Controls.Add(this.hdrTitle);
			this.pnlHeader.Controls.Add(this.lblDescription);
			this.pnlHeader.Dock = System.Windows.Forms.DockStyle.Top;
			this.pnlHeader.Height = 40;
			this.pnlHeader.Name = "pnlHeader";
			// 
			// lvwAvailablePlugins: the searching plugins; checked ones search
			// 
			this.colName.Text = "Search by";
			this.colName.Width = 110;
			this.colDescription.Text = "Description";
			this.colDescription.Width = 200;
			this.lvwAvailablePlugins.CheckBoxes = true;
			this.lvwAvailablePlugins.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] { this.colName, this.colDescription });
			this.lvwAvailablePlugins.ContextMenuStrip = this.pluginContextMenu;
			this.lvwAvailablePlugins.Dock = System.Windows.Forms.DockStyle.Fill;
			this.lvwAvailablePlugins.FullRowSelect = true;
			this.lvwAvailablePlugins.HideSelection = false;
			this.lvwAvailablePlugins.MultiSelect = false;
			this.lvwAvailablePlugins.Name = "lvwAvailablePlugins";
			this.lvwAvailablePlugins.View = System.Windows.Forms.View.Details;
			this.lvwAvailablePlugins.ItemActivate += new System.EventHandler(this.LvwAvailablePluginsItemActivate);
			// 
			// pluginContextMenu
			// 
			this.mnuPluginSettings.Name = "mnuPluginSettings";
			this.mnuPluginSettings.Text = "Settings...";
			this.mnuPluginSettings.Click += new System.EventHandler(this.mibFileSettings_Click);
			this.mnuResetPluginSettings.Name = "mnuResetPluginSettings";
			this.mnuResetPluginSettings.Text = "Reset settings";
			this.mnuResetPluginSettings.Click += new System.EventHandler(this.btnResetPluginSettings_Click);
			this.pluginContextMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] { this.mnuPluginSettings, this.mnuResetPluginSettings });
			this.pluginContextMenu.Name = "pluginContextMenu";
			this.pluginContextMenu.Opening += new System.ComponentModel.CancelEventHandler(this.localFileContextMenu_Opening);
			// 
			// taskPanel: the search options and buttons
			// 
			this.chkFirstOption.Location = new System.Drawing.Point(6, 24);
			this.chkFirstOption.Size = new System.Drawing.Size(220, 18);
			this.chkFirstOption.Text = "Match case";
			this.chkSecondOption.Location = new System.Drawing.Point(6, 42);
			this.chkSecondOption.Size = new System.Drawing.Size(220, 18);
			this.chkSecondOption.Text = "Whole texts only";
			this.chkLastOption.Location = new System.Drawing.Point(6, 60);
			this.chkLastOption.Size = new System.Drawing.Size(220, 18);
			this.chkLastOption.Text = "Match all the conditions";
			this.mibSearchFlickr.Location = new System.Drawing.Point(6, 78);
			this.mibSearchFlickr.Size = new System.Drawing.Size(220, 18);
			this.mibSearchFlickr.Text = "Include the files";
			this.mibAutoAddSlides.Enabled = false;
			this.mibAutoAddSlides.Location = new System.Drawing.Point(6, 96);
			this.mibAutoAddSlides.Size = new System.Drawing.Size(220, 18);
			this.mibAutoAddSlides.Text = "Search in the last results";
			this.btnResetSettings.Location = new System.Drawing.Point(6, 118);
			this.btnResetSettings.Name = "btnResetSettings";
			this.btnResetSettings.Size = new System.Drawing.Size(70, 22);
			this.btnResetSettings.Tag = IdleTag;
			this.btnResetSettings.Text = "Search";
			this.btnResetSettings.Click += new System.EventHandler(this.EvMenuItemEmbedAll);
			this.btnResetPluginSettings.Location = new System.Drawing.Point(80, 118);
			this.btnResetPluginSettings.Name = "btnResetPluginSettings";
			this.btnResetPluginSettings.Size = new System.Drawing.Size(70, 22);
			this.btnResetPluginSettings.Text = "Reset";
			this.btnResetPluginSettings.Click += new System.EventHandler(this.btnResetPluginSettings_Click);
			this.btnClearSearches.Location = new System.Drawing.Point(154, 118);
			this.btnClearSearches.Name = "btnClearSearches";
			this.btnClearSearches.Size = new System.Drawing.Size(70, 22);
			this.btnClearSearches.Text = "Reset all";
			this.btnClearSearches.Click += new System.EventHandler(this.btnResetSettings_Click);
			this.taskPanel.Controls.Add(this.chkFirstOption);
			this.taskPanel.Controls.Add(this.chkSecondOption);
			this.taskPanel.Controls.Add(this.chkLastOption);
			this.taskPanel.Controls.Add(this.mibSearchFlickr);
			this.taskPanel.Controls.Add(this.mibAutoAddSlides);
			this.taskPanel.Controls.Add(this.btnResetSettings);
			this.taskPanel.Controls.Add(this.btnResetPluginSettings);
			this.taskPanel.Controls.Add(this.btnClearSearches);
			this.taskPanel.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.taskPanel.Height = 146;
			this.taskPanel.Name = "taskPanel";
			this.taskPanel.Text = "Options";
			// 
			// ImageSource
			// 
			this.Controls.Add(this.lvwAvailablePlugins);
			this.Controls.Add(this.taskPanel);
			this.Controls.Add(this.pnlHeader);
			this.Name = "ImageSource";
			this.Size = new System.Drawing.Size(240, 360);
			this.ResumeLayout(false);

			activeSearch = new SearchLauncher();
			activeSearch.FoundMatch += OnChildResultFound;
			activeSearch.FileAnalyzed += OnChildSearchProgress;
			activeSearch.FailedToAnalyze += OnChildSearchFailed;
			activeSearch.SearchCompleted += OnChildSearchStopped;
			activeSearch.SearchCancelled += OnChildSearchStopped;
			activeSearch.SearchStarted += OnSearchStarted;
			FillPluginsList();
			UpdateResultState();
		}
	}
}
