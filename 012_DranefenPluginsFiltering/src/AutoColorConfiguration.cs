/*
 * A configuration type that only passes a fixed name string to FilterConfiguration.
 */
namespace Dranefen.Plugins.Filtering
{
    using Dranefen.PluginsInterface.Filtering;

    public sealed class AutoColorConfiguration : FilterConfiguration
    {
        public AutoColorConfiguration() : base(Strings.Get("QQB1AHQAbwBDAG8AbABvAHIA"))
        {
        }
    }
}
