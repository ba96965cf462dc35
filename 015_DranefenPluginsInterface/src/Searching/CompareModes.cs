namespace Dranefen.PluginsInterface.Searching
{
    /// <summary>
    /// Determines the search method. Different types of compare modes will lead to different kind of results.
    /// </summary>
    public enum CompareModes
    {
        Unknown = 0,
        /// <summary>
        /// Should search for items LESS or same than the given compare value.
        /// </summary>
        AtMost = 1,
        /// <summary>
        /// Should search for items EQUAL to the given compare value.
        /// </summary>
        Exactly = 2,
        /// <summary>
        /// Should search for items GREATER or same than the given compare value.
        /// </summary>
        AtLeast = 3,

    }
}
