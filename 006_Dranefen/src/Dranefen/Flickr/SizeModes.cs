using System;

namespace Dranefen.Flickr
{
    /// <summary>
    /// Flags identifying possible automatic resizing behavior for controls in <see cref="Dranefen.Flickr"/> namespace.
    /// </summary>
    public enum SizeModes
    {
        /// <summary>
        /// Automatic resizing is off
        /// </summary>
        Disabled = 0,

        /// <summary>
        /// Control size changes only to fit inner text with ellipsis
        /// </summary>
        Ellipsis,

        /// <summary>
        /// Control size changes to fit inner text using Bounds property
        /// </summary>
        ResizeControl,
    }
}
