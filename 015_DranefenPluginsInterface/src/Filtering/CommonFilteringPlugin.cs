namespace Dranefen.PluginsInterface.Filtering
{
    /// <summary>
    /// Base class of the filtering plugins shipped with the program.
    /// </summary>
    public abstract class CommonFilteringPlugin : FilteringPluginBase
    {
        public CommonFilteringPlugin(FilterConfiguration configuration)
            : base(configuration)
        {
        }
    }
}
