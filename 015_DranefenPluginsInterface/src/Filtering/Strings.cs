namespace Dranefen.PluginsInterface.Filtering
{
    /// <summary>
    /// Messages of the filtering classes.
    /// </summary>
    internal static class Strings
    {
        internal static string SurfaceDoesntMatch
        {
            get { return "The surfaces have different bounds."; }
        }
    }
}
