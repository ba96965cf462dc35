using System.Collections.Generic;

namespace Dranefen.PluginsInterface
{
    /// <summary>
    /// Holds the used settings of a dialog: control names with their values.
    /// </summary>
    public sealed class DialogState
    {
        private Dictionary<string, string> controlStates = new Dictionary<string, string>();

        public void AddControlState(string name, string value)
        {
            controlStates[name] = value;
        }

        public string GetControlState(string name, string defaultValue)
        {
            string value;
            return controlStates.TryGetValue(name, out value) ? value : defaultValue;
        }

        /// <summary>
        /// Reads a state stored by <see cref="ToStateString"/> (name and value in turn).
        /// </summary>
        public static DialogState FromStateString(string[] state)
        {
            DialogState result = new DialogState();
            for (int i = 0; i + 1 < state.Length; i += 2)
                result.AddControlState(state[i], state[i + 1]);
            return result;
        }

        /// <summary>
        /// Stores a state as a list of its control names, each followed by its value.
        /// </summary>
        public static string[] ToStateString(DialogState state)
        {
            List<string> result = new List<string>();
            if (state != null)
            {
                foreach (KeyValuePair<string, string> pair in state.controlStates)
                {
                    result.Add(pair.Key);
                    result.Add(pair.Value);
                }
            }
            return result.ToArray();
        }
    }
}
