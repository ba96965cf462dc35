namespace Dranefen.Editor.Events {

    using Dranefen.PluginsInterface.Filtering;
    
    // Summary:
    // Provides data for a request to apply a filtering plugin.
    internal sealed class FilteringPluginEventArgs : System.EventArgs {
        
        private Dranefen.PluginsInterface.Filtering.FilteringPluginBase m_plugin;
        
        // Summary:
        // This events args ctor.
        // 
        // Parameters:
        // plugin:
        //     The filtering plugin.
        public FilteringPluginEventArgs(Dranefen.PluginsInterface.Filtering.FilteringPluginBase plugin) {
            m_plugin = plugin;
        }
        
        // Summary:
        // Gets the filtering plugin.
        public Dranefen.PluginsInterface.Filtering.FilteringPluginBase GetPlugin() {
            return m_plugin;
        }
    }
}
