namespace Dranefen.PluginsInterface.Filtering
{
    /// <summary>
    /// Represents a configuration of a filtering plugin.
    /// </summary>
    public class FilterConfiguration : StateEnabledPluginConfugration
    {
        /// <param name="filterName">The name of the filter.</param>
        public FilterConfiguration(string filterName)
            : base(string.Format("Filtering\\{0}", filterName))
        {
        }
    }
}
