using System.Windows.Forms;
using Dranefen.PluginServices.Automation;
using Dranefen.PluginServices.Filtering;
using Dranefen.PluginServices.Searching;

namespace Dranefen.PluginServices
{
    /// <summary>
    /// Plugins manager
    /// </summary>
    /// <remarks>
    /// Implements the loading of the automation, filtering
    /// and searching plugins.
    /// </remarks>
    public static class PluginsManager
    {
        /// <summary>
        /// Each collection stays null until its property is first read, so nothing is loaded from
        /// disk until needed.
        /// </summary>
        static private AutomationPluginControllers mAutomationPlugins;
        static private FilteringPluginControllers mFilteringPlugins;
        static private SearchingPluginControllers mSearchingPlugins;

        /// <summary>
        /// This property encapsulates the loading of plugins in the
        /// PluginServices add in.
        /// </summary>
        static public AutomationPluginControllers AutomationPlugins
        {
            get
            {
                // The check and the load are not locked, so two threads reading this at once could
                // each load the plugins.
                if (mAutomationPlugins == null)
                {
                    mAutomationPlugins = new AutomationPluginControllers();
                    // Sorting happens after loading so the collection is ordered by display name
                    // from the first read.
                    mAutomationPlugins.LoadPluginsFromPath();
                    mAutomationPlugins.SortByName();
                }
                return mAutomationPlugins;
            }
        }

        /// <summary>
        /// This property encapsulates the loading of plugins in the
        /// PluginServices add in.
        /// </summary>
        static public FilteringPluginControllers FilteringPlugins
        {
            get
            {
                if (mFilteringPlugins == null)
                {
                    mFilteringPlugins = new FilteringPluginControllers();
                    mFilteringPlugins.LoadPluginsFromPath();
                    mFilteringPlugins.SortByName();
                }
                return mFilteringPlugins;
            }
        }

        /// <summary>
        /// This property encapsulates the loading of plugins in the
        /// PluginServices add in.
        /// </summary>
        static public SearchingPluginControllers SearchingPlugins
        {
            get
            {
                if (mSearchingPlugins == null)
                {
                    mSearchingPlugins = new SearchingPluginControllers();
                    mSearchingPlugins.LoadPluginsFromPath();
                    mSearchingPlugins.SortByName();
                }
                return mSearchingPlugins;
            }
        }

        /// <summary>
        /// Initializes all plugins.
        /// </summary>
        /// <remarks>
        /// This must be called after all plugins are
        /// loaded from the file system.
        /// </remarks>
        static public void InitializeAllPlugins()
        {
            // These fields are only set by the properties above; if any property has not been read
            // yet, this throws a NullReferenceException.
            mAutomationPlugins.InitializeAll();
            mFilteringPlugins.InitializeAll();
            mSearchingPlugins.InitializeAll();
        }

        /// <summary>
        /// Disposes all plugins.
        /// </summary>
        static public void DisposeAllPlugins()
        {
            // As with initialization, all three properties must have been read first, or the null
            // field throws here.
            mAutomationPlugins.DisposeAll();
            mFilteringPlugins.DisposeAll();
            mSearchingPlugins.DisposeAll();
        }

        /// <summary>
        /// Creates the configuration dialog
        /// </summary>
        static public PluginsConfigurationDialog CreateConfigurationDialog(
            bool showAutomation, bool showFiltering, bool showSearching)
        {
            // Each call builds a new dialog; the flags choose which of the three plugin kinds it
            // shows.
            return new PluginsConfigurationDialog(
                showAutomation, showFiltering, showSearching);
        }
    }
}
