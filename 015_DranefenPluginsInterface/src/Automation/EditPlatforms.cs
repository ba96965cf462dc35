using System;

namespace Dranefen.PluginsInterface.Automation
{
    /// <summary>
    /// Provides an interface to the automation property edit platforms, which provide
    /// automation user edit / recording capabilities.
    /// </summary>
    /// <remarks>Keep this enum in all rule implementations up to date and synchronized
    /// with the edit platform classes</remarks>
    [Serializable]
    public enum EditPlatforms 
    {
        /// <summary>
        /// Returns a not defined platform (remains until update arrives)
        /// </summary>
        NotDefined = 0,
        /// <summary>
        /// Returns the <see cref="TextBoxWithVariablesEditPlatform"/>
        /// </summary>
         TextBoxWithVariables = 1,
         /// <summary>
        /// Returns the <see cref="TextBoxEditPlatform"/>
        /// </summary>
         TextBox = 2,
         /// <summary>
        /// Returns the <see cref="NumericUpDownEditPlatform"/>
        /// </summary>
         NumericUpDown = 3,
         /// <summary>
        /// Returns the <see cref="NumericIntegerEditPlatform"/>
        /// </summary>
         NumericInteger = 4,
         /// <summary>
        /// Returns the <see cref="NumericFloatingEditPlatfom"/>
        /// </summary>
         NumericFloating = 5,
         /// <summary>
        /// Returns the <see cref="ValueEditPlatfom"/>
        /// </summary>
         Values = 6,
         /// <summary>
        /// Returns the <see cref="FileNameEditPlatfom"/>
        /// </summary>
         Filename = 7,
         /// <summary>
        /// Returns the <see cref="FolderEditPlatfom"/>
        /// </summary>
         Folder = 8,
         /// <summary>
        /// Returns the <see cref="CheckBoxEditPlatfom"/>
        /// </summary>
         Checkbox = 9,

    }
}
