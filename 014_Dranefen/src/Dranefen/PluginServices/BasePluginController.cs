using System;
using Dranefen.PluginsInterface;

namespace Dranefen.PluginServices
{
    /// <summary>
    /// Holds a plugin type and creates its single instance on first use.
    /// </summary>
    public abstract class BasePluginController
    {
        private Type pluginType;
        private PluginBase instance;

        protected BasePluginController(Type pluginType)
        {
            this.pluginType = pluginType;
        }

        /// <summary>
        /// Raised when the configuration of the plugin is being saved.
        /// </summary>
        internal event EventHandler ConfigurationSaved;

        public Type PluginType
        {
            get { return pluginType; }
        }

        /// <summary>
        /// Gets the plugin instance; the first read creates it.
        /// </summary>
        public PluginBase BaseInstance
        {
            get
            {
                if (instance == null)
                {
                    instance = CreateInstance();
                    instance.Configuration.SavingConfiguration += OnConfigurationSaving;
                }
                return instance;
            }
        }

        /// <summary>
        /// Gets or sets whether the plugin is enabled (kept in its configuration).
        /// </summary>
        public bool Enabled
        {
            get { return BaseInstance.Configuration.Enabled; }
            set { BaseInstance.Configuration.Enabled = value; }
        }

        protected abstract PluginBase CreateInstance();

        public void Initialize()
        {
            BaseInstance.Initialize();
        }

        public void Dispose()
        {
            if (instance != null)
            {
                instance.Configuration.SavingConfiguration -= OnConfigurationSaving;
                instance.Dispose();
            }
            instance = null;
        }

        private void OnConfigurationSaving(object sender, EventArgs e)
        {
            if (ConfigurationSaved != null)
                ConfigurationSaved(this, e);
        }
    }
}
