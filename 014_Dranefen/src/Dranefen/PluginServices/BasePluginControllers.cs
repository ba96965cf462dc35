using System;
using System.Collections;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using PluginOrdering;

namespace Dranefen.PluginServices
{
    /// <summary>
    /// A collection of plugin controllers: loads the plugin assemblies and wraps every
    /// non-abstract type deriving from the plugin base type in a controller.
    /// </summary>
    public abstract class BasePluginControllers : CollectionBase
    {
        private Type basePluginType;

        protected BasePluginControllers(Type basePluginType)
        {
            this.basePluginType = basePluginType;
        }

        /// <summary>
        /// Raised when the configuration of one of the plugins is saved.
        /// </summary>
        public event EventHandler ConfigurationSaved;

        protected abstract BasePluginController CreateController(Type pluginType);

        /// <summary>
        /// Loads the plugins from the Plugins folder of the program.
        /// </summary>
        public void LoadPluginsFromPath()
        {
            LoadPluginsFromPath(Path.Combine(Application.StartupPath, "Plugins"));
        }

        public void LoadPluginsFromPath(string path)
        {
            if (!Directory.Exists(path))
                return;
            foreach (string file in Directory.GetFiles(path, "*.dll"))
                LoadPluginFromFile(file);
        }

        public void LoadPluginFromFile(string filename)
        {
            Assembly assembly;
            try
            {
                assembly = Assembly.LoadFrom(filename);
            }
            catch (BadImageFormatException)
            {
                // not a .NET assembly
                return;
            }
            Type[] types;
            try
            {
                types = assembly.GetExportedTypes();
            }
            catch (ReflectionTypeLoadException e)
            {
                // some types need assemblies that can't be found: the others can still be used
                types = e.Types;
            }
            foreach (Type type in types)
            {
                if (type == null || type.IsAbstract || !basePluginType.IsAssignableFrom(type))
                    continue;
                BasePluginController controller = CreateController(type);
                controller.ConfigurationSaved += OnControllerConfigurationSaved;
                List.Add(controller);
            }
        }

        public void SortByName()
        {
            InnerList.Sort(new PluginControllerNameComparer());
        }

        public void InitializeAll()
        {
            foreach (BasePluginController controller in List)
                controller.Initialize();
        }

        public virtual void DisposeAll()
        {
            foreach (BasePluginController controller in List)
                controller.Dispose();
        }

        private void OnControllerConfigurationSaved(object sender, EventArgs e)
        {
            if (ConfigurationSaved != null)
                ConfigurationSaved(sender, e);
        }
    }
}
