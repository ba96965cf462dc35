/*
 * Extends a plugin configuration with a dialog state that is kept as a string-array parameter
 * named DialogState. LoadDefaults sets an empty array as that parameter's default, and the
 * property converts between DialogState and strings on every read and write.
 */
using Dranefen.General;

namespace Dranefen.PluginsInterface
{
    public class StateEnabledPluginConfugration : PluginConfiguration
    {
        public StateEnabledPluginConfugration(string settingsFilename) : base(settingsFilename)
        {
        }

        public override void LoadDefaults()
        {
            base.LoadDefaults();
            Parameters.SetDefaultParameter("DialogState", new string[0]);
        }

        public DialogState DialogState
        {
            get
            {
                // Changes to a returned state reach the stored parameter only through the setter,
                // which converts the state back to strings.
                string[] state = Parameters.GetParameterValues("DialogState");

                return DialogState.FromStateString(state);
            }

            set
            {
                string[] s = DialogState.ToStateString(value);
                Parameters.SetParameter("DialogState",s);
            }
        }

    }
}
