namespace Dranefen.PluginServices
{
    /// <summary>
    /// Defines the interface for a plugin controller
    /// collection (PluginControllers).
    /// </summary>
    public interface IPluginControllersCollection
    {
        /// <summary>
        /// The overload without a path uses a default location chosen by the implementation.
        /// </summary>
        void LoadPluginsFromPath();

        void LoadPluginsFromPath(string path);

        void LoadPluginFromFile(string filename);
    }
}
