using System;

namespace Dranefen.PluginsInterface
{
    /// <summary>
    /// Inherit from this class to create your own plugins.
    /// </summary>
    /// <seealso cref="Dranefen.PluginsInterface.Searching.SearchingPluginBase" />
    public abstract class PluginBase
    {
        /// <summary>
        /// Provides access to the loaded configuration (settings).
        /// </summary>
        private PluginConfiguration configuration;


        /// <summary>
        /// Initializes a new instance of the PluginBase class.
        /// </summary>
        public PluginBase(PluginConfiguration configuration)
        {
            this.configuration = configuration;
        }


        /// <summary>
        /// Gets the configuration of the plugin.
        /// </summary>
        public PluginConfiguration Configuration
        {
            get
            {
                return this.configuration;
            }
        }

        /// <summary>
        /// Gets the plugin GUID
        /// </summary>
        /// <value>The {GUID}.</value>
        public abstract Guid GUID { get;}

        /// <summary>
        /// Gets the plugin name
        /// </summary>
        /// <value>A friendly name of the plugin, such as "File name searcher".</value>
        public abstract string Name { get;}

        /// <summary>
        /// Gets the description for the plugin
        /// </summary>
        /// <value>The description.</value>
        public abstract string Description { get;}

        /// <summary>
        /// Gets the plugin author
        /// </summary>
        /// <value>The name of the plugin's author.</value>
        public abstract string Author { get;}

        /// <summary>
        /// Gets the plugin version
        /// </summary>
        /// <value>The version.</value>
        public abstract Version Version { get; }

        /// <summary>
        /// Gets the release date
        /// </summary>
        /// <value>The release date.</value>
        public abstract DateTime ReleaseDate { get; }

        /// <summary>
        /// Gets the web site, usually the place where the plugin is downloadable.
        /// </summary>
        /// <value>URL.</value>
        public abstract string WebSite { get; }


        /// <summary>
        /// Allows for specific plugin initialization.
        /// </summary>
        public virtual void Initialize()
        {
        }

        /// <summary>
        /// Disposes the plugin and performs specific operations.
        /// </summary>
        public virtual void Dispose()
        {
        }

    } // class PluginBase
} // namespace Dranefen.PluginsInterface
