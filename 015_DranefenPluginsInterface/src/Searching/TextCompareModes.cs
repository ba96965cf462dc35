namespace Dranefen.PluginsInterface.Searching
{
    /// <summary>
    /// Determines the search method. Different types of compare modes will lead to different kind of results.
    /// </summary>
    public enum TextCompareModes
    {
        /// <summary>
        /// Only returns items whose text is exactly the same as the specified text. (default)
        /// </summary>
        Equals = 0,
        /// <summary>
        /// Returns all items that contain this text somewhere at any position.
        /// </summary>
        Contains = 1,

    }
}
