namespace Dranefen.PluginsInterface.Searching
{
    /// <summary>
    /// Represents an instance of the searching provider.
    /// </summary>
    public sealed class ProviderInstance
    {
        /// <summary>
        /// Gets the plugin.
        /// </summary>
        /// <value>The source plugin.</value>
        public SearchingPluginBase Plugin
        {
            get
            {
                return this.plugin;
            }
        }

        /// <summary>
        /// The plugin
        /// </summary>
        private readonly SearchingPluginBase plugin;

        /// <summary>
        /// Gets the parameters.
        /// </summary>
        /// <value>The parameters.</value>
        public ProviderParameters Parameters
        {
            get
            {
                return this.parameters;
            }
        }

        /// <summary>
        /// Gets the priority of the instance: the search runs the cheapest plugins first.
        /// </summary>
        public SearchCost Priority
        {
            get
            {
                return this.plugin.Cost;
            }
        }

        /// <summary>
        /// The parameters
        /// </summary>
        private readonly ProviderParameters parameters;

        /// <summary>
        /// Initializes a new instance of the <see cref="ProviderInstance"/> class.
        /// </summary>
        /// <param name="plugin">The source searching plugin.</param>
        /// <param name="parameters">The parameters.</param>
        public ProviderInstance(SearchingPluginBase plugin, ProviderParameters parameters)
        {
            this.plugin = plugin;
            this.parameters = parameters;
        }
    }
}
