using System.Windows.Forms;
using Dranefen.General;

namespace Dranefen.PluginsInterface {
    /// <summary>
    /// Inherit from this class to implement your own configuration.
    /// </summary>
    /// <remarks>
    /// <para>You need to add specific entries here, for example, you may define a new configuration with "control_signature"
    /// parameter, in this case you must add the following code inside of the Configuration class:</para>
    /// <para>
    /// public string ControlSignature
    /// {
    ///     get
    ///     {
    ///         return base.Parameters.GetParameter("searching.controlsignature");
    ///     }
    ///     set
    ///     {
    ///         base.Parameters.SetParameter("searching.controlsignature", value);
    ///     }
    /// }
    /// </para><para>
    /// Note the string constant that represents the parameter; you also need to set the default parameter (if any):
    /// </para><para>
    /// public override void LoadDefaults()
    /// {
    ///     base.LoadDefaults();
    ///     base.Parameters.SetDefaultParameter("searching.controlsignature", false.ToString());
    /// }
    /// </para>
    /// </remarks>
    /// <seealso cref="Dranefen.General.Configuration"/>
    public class PluginConfiguration : Dranefen.General.Configuration {
        
        /// <summary>
        /// Inherit from this class to create a new configuration
        /// </summary>
        /// <param name="settingsFilename">The name of the configuration (filename) that will be used to store the settings</param>
        public PluginConfiguration(string settingsFilename) : base(string.Format("Plugins\\{0}", settingsFilename)) {
        }


        /// <summary>
        /// Loads the default parameters.  Set any custom parameter here:
        /// SetDefaultParameter("configurationSettings", "custom values") for example.
        /// </summary>
        public override void LoadDefaults() {
            base.LoadDefaults();
            base.Parameters.SetDefaultParameter("enabled", bool.TrueString);
        }

        /// <summary>
        /// Gets or sets a value indicating whether a plugin last time was enabled.
        /// </summary>
        /// <value><see langword="true" /> if the value is true; otherwise, <see langword="false" />.</value>
        /// <remarks>
        /// This parameter can control whether your plugin was enabled the last time you run the application.
        /// </remarks>
        public bool Enabled {
            get
            {
                return bool.Parse(base.Parameters.GetParameter("enabled"));
            }
            set
            {
                base.Parameters.SetParameter("enabled", value.ToString());
            }
        }
    }
}
