using System;

namespace ZalbeTia
{
    /// <summary>
    /// Units of measurement.
    /// </summary>
    public enum Units : int
    {
        /// <summary>
        /// Misspelled member name is kept as is; renaming it changes the public name and any parsed
        /// text. As the first member it is the default value 0.
        /// </summary>
        unknwon,
        inches,
        cm,
        mm,
        points,
        picas
    }

    /// <summary>
    /// Used to help determine what dialog result is returned when the dialog is closed.
    /// </summary>
    public enum DialogResultType : int
    {
        /// <summary>
        /// Not Set
        /// </summary>
        None,
        /// <summary>
        /// OK
        /// </summary>
        OK,
        /// <summary>
        /// OK To All Items
        /// </summary>
        OKAll,
        /// <summary>
        /// Cancelled
        /// </summary>
        Cancel,
        /// <summary>
        /// Cancelled all Items
        /// </summary>
        CancelAll,
        /// <summary>
        /// Operation Aborted
        /// </summary>
        Abort,
        /// <summary>
        /// Abort all Items
        /// </summary>
        AbortAll,
        /// <summary>
        /// Retry the Operation
        /// </summary>
        Retry,
        /// <summary>
        /// Retry all Items
        /// </summary>
        RetryAll,
        /// <summary>
        /// Ignore this dialog
        /// </summary>
        Ignore,
        /// <summary>
        /// Ignore all dialogs
        /// </summary>
        IgnoreAll,
        /// <summary>
        /// Yes
        /// </summary>
        Yes,
        /// <summary>
        /// Yes to all
        /// </summary>
        YesToAll,
        /// <summary>
        /// No
        /// </summary>
        No,
        /// <summary>
        /// No To All
        /// </summary>
        NoToAll
    }

    /// <summary>
    /// Expanded Version of the boolean 
    /// </summary>
    public enum ExpandedBoolean
    {
        /// <summary>
        /// True is 0, so a default-initialized ExpandedBoolean reads True, not Default.
        /// </summary>
        True,
        False,
        Default
    }

    /// <summary>
    /// These are the two directions the messages can be stepped through.
    /// </summary>
    public enum MessageSteps
    {
        Previous,
        Next
    }

    /// <summary>
    /// Three step skin system
    /// </summary>
    public enum SkinType
    {
        /// <summary>
        /// Default is 0, so an unset SkinType field starts as Default.
        /// </summary>
        Default,
        Inherit,
        Custom
    }

    /// <summary>
    /// Tile wrapping mode used for filling out a region with an image. 
    /// </summary>
    public enum TextureWrapMode
    {
        Tile,
        Stretch,
        None
    }

    /// <summary>
    /// Values are sequential, not bit flags, so states cannot be combined with bitwise OR.
    /// </summary>
    public enum ControlStates
    {
        /// <summary>
        /// Active is 0 and is therefore the default state, not Normal.
        /// </summary>
        Active = 0x00,
        Disabled = 0x01,
        Focused = 0x02,
        Hover = 0x03,
        Normal = 0x04,
        Pushed = 0x05,
    }

    /// <summary>
    /// Values rise in loading order; code comparing states numerically relies on this order
    /// staying.
    /// </summary>
    public enum NodeLoadingState
    {
        Unloaded = 0x00,
        MetaOnly = 0x01,
        ClosestChildrenLoaded = 0x02,
        StartedLoadingChildren = 0x03,
        Full = 0x04,
    }

    /// <summary>
    /// Sequential values, not flags; MultipleRange is its own value, not Range combined with
    /// Multiple.
    /// </summary>
    public enum SelectionTypes
    {
        /// <summary>
        /// Single is 0 and is the default; None is the last value, not the zero one.
        /// </summary>
        Single = 0x00,
        Range = 0x01,
        Multiple = 0x02,
        MultipleRange = 0x03,
        None = 0x04,
    }

    public enum GraphicTreeViewAction
    {
        /// <summary>
        /// Unknown is 0, the value of an unassigned action.
        /// </summary>
        Unknown,
        Collapse,
        Expand,
        Select,
        Deselect,
        ContextMenuStripShow,
    }
}
