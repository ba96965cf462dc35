using System;

namespace Dranefen.PluginsInterface.Automation
{
    /// <summary>
    /// Provides an interface to the automation variable edit platforms, which provide
    /// automation user edit / recording capabilities.
    /// </summary>
    /// <remarks>Keep this enum in all rule implementations up to date and synchronized
    /// with the platform classes</remarks>
    [Serializable]
    public enum VariableEditPlatforms
    {
        NotDefined = 0,
        TextBox = 1,
        NumericUpDown = 2,
        NumericInteger = 3,
        NumericFloating = 4,
        Values = 5,
        Filename = 6,
        Folder = 7,
        Checkbox = 8,
    }
}
