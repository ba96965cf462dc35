using Dranefen.PluginsInterface;


namespace Dranefen.Showroom
{
    /// <summary>
    /// Enumeration of possible values for the type of request in a quick edit pipe
    /// </summary>
    public enum QuickEditActions
    {
        /// <summary>
        /// Values are explicit so each action keeps a fixed number if members are reordered or
        /// stored.
        /// </summary>
        RotateClockwise = 0,
        RotateCounterclockwise = 1,
        FlipHorizontally = 2,
        FlipVertically = 3,
        ResizeTo800x600 = 4,
        ResizeTo1024x768 = 5,
        ResizeTo1920x1440 = 6,
        /// <summary>
        /// IncreaseBy100 and ReduceBy50 name no unit; the enum only identifies the request.
        /// </summary>
        IncreaseBy100 = 7,
        ReduceBy50 = 8,
        FixBrightness = 9,
        FixLevels = 10,
        RemoveNoise = 11
    }
}
