namespace Dranefen.PluginsInterface.Filtering
{
    /// <summary>
    /// Base class of the parameters a filter plugin is run with.
    /// </summary>
    public abstract class FilterParameters
    {
    }
}
