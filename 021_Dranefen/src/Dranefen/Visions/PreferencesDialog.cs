/*
 * Builds a tabbed preferences dialog from the given configurations and saves them when OK is
 * pressed. Each configuration that has a panel gets a tab holding that panel, and the file
 * associations tab is always appended last. OK saves every configuration, then the file
 * associations, and closes with DialogResult.OK.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Dranefen.General;
using Dranefen.GlobalConfiguration;
using ZalbeTia;

namespace Dranefen.Visions
{
	/// <summary>
	/// The preferences: one page per configuration panel, and the file associations. OK saves them all.
	/// </summary>
	public partial class PreferencesDialog : SkinnedForm
	{
		private readonly List<Configuration> configurations = new List<Configuration>();

		public PreferencesDialog(IEnumerable<Configuration> configurations)
		{
			InitializeComponent();
			foreach (Configuration configuration in configurations)
			{
				ConfigurationPanel panel = configuration.ConfigurationPanel;
				// Added before the null check, so a configuration without a panel gets no tab but
				// is still saved on OK.
				this.configurations.Add(configuration);
				if (panel == null)
					continue;
				panel.Dock = DockStyle.Fill;
				panel.UpdateConfigurationPanel();
				TabPage page = new TabPage(panel.Title);
				page.ToolTipText = panel.Description;
				page.Controls.Add(panel);
				pagesTabControl.TabPages.Add(page);
			}
			pagesTabControl.TabPages.Add(fileAssociationsPage);
		}

		private void OnOkButtonClick(object sender, EventArgs e)
		{
			foreach (Configuration configuration in configurations)
				configuration.SaveConfiguration();
			fileAssociationsSettings.SaveSettings();
			DialogResult = DialogResult.OK;
			Close();
		}
	}
}
