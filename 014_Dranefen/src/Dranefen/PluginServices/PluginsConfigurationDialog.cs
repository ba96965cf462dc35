/*
 * Builds a form holding one checked list of the plugin controllers of the chosen kinds, each
 * checked when its controller is enabled. Toggling an item writes the new state straight back to
 * that controller's Enabled.
 */
using System.Collections;
using System.Windows.Forms;

namespace Dranefen.PluginServices
{
    /// <summary>
    /// Lists the plugins of the chosen kinds; a checked plugin is enabled.
    /// </summary>
    public class PluginsConfigurationDialog : Form
    {
        private CheckedListBox pluginsList;

        public PluginsConfigurationDialog(bool showAutomation, bool showFiltering, bool showSearching)
        {
            pluginsList = new CheckedListBox();
            pluginsList.Dock = DockStyle.Fill;
            // One click toggles the check box instead of first selecting the item.
            pluginsList.CheckOnClick = true;
            if (showAutomation)
                AddPlugins(PluginsManager.AutomationPlugins);
            if (showFiltering)
                AddPlugins(PluginsManager.FilteringPlugins);
            if (showSearching)
                AddPlugins(PluginsManager.SearchingPlugins);
            pluginsList.ItemCheck += pluginsList_ItemCheck;
            Controls.Add(pluginsList);
        }

        private void AddPlugins(IEnumerable controllers)
        {
            // The second argument sets each item's first check state from the controller's
            // Enabled.
            foreach (BasePluginController controller in controllers)
                pluginsList.Items.Add(new PluginItem(controller), controller.Enabled);
        }

        /// <summary>
        /// ItemCheck is raised before the state changes, so NewValue, not the item's current state,
        /// is written.
        /// </summary>
        private void pluginsList_ItemCheck(object sender, ItemCheckEventArgs e)
        {
            ((PluginItem)pluginsList.Items[e.Index]).Controller.Enabled = e.NewValue == CheckState.Checked;
        }

        private sealed class PluginItem
        {
            public readonly BasePluginController Controller;

            public PluginItem(BasePluginController controller)
            {
                Controller = controller;
            }

            /// <summary>
            /// The list shows an item by this text, the plugin instance's name.
            /// </summary>
            public override string ToString()
            {
                return Controller.BaseInstance.Name;
            }
        }
    }
}
