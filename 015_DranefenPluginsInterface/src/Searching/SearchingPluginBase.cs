namespace Dranefen.PluginsInterface.Searching
{
    /// <summary>
    /// Derive from this class to create a custom Dranefen searching plugin.
    /// </summary>
    public abstract class SearchingPluginBase : PluginBase
    {
        /// <summary>
        /// Gets the cost description for using this plugin.
        /// </summary>
        /// <value>The analysis cost.</value>
        public abstract SearchCost Cost {get;}

        /// <summary>
        /// Initializes a new instance of the <see cref="SearchingPluginBase" /> class.
        /// </summary>
        /// <param name="configuration">The configuration of this plugin.</param>
        public SearchingPluginBase(StateEnabledPluginConfugration configuration)
            : base(configuration)
        {
        }

        /// <summary>
        /// Creates a search dialog for this plugin.
        /// </summary>
        /// <returns>A search dialog, which can be used for your own searching provider.</returns>
        public abstract BaseSearchDialog CreateSearchDialog();

        /// <summary>
        /// Performs the primary analysis on the file.
        /// </summary>
        /// <param name="file">The examined file.</param>
        /// <param name="searchParams">The searching parameters.</param>
        /// <param name="providerParams">The parameters, which were specified for this plugin in the search dialog.</param>
        /// <returns><c>True</c> if the file matched the filter, false if not.</returns>
        public abstract bool AnalyzeFile(ExaminedFile file, SearchParameters searchParams, ProviderParameters providerParams);
    }
}
