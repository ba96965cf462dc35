namespace Dranefen.PluginsInterface.Searching {
    /// <summary>
    /// Represents a configuration of a searching provider.
    /// </summary>
    public class SearchingConfiguration : StateEnabledPluginConfugration {


        /// <summary>
        /// Initializes a new instance of the SearchingConfiguration class.
        /// </summary>
        /// <param name="providerName">The name of the searching provider.</param>
        public SearchingConfiguration(string providerName)
            : base (string.Format("Searching\\{0}", providerName)) {
        } // constructor SearchingConfiguration
    } // class SearchingConfiguration
} // namespace Dranefen.PluginsInterface.Searching
