using System;
using System.Drawing;

namespace Dranefen.PluginsInterface.AutoArtist
{
    /// <summary>
    /// Provides data for the <see cref="PluginsManager.AutoArtistRenderingCompleted"/> event.
    /// </summary>
    public class AutoArtistProcessEventArgs : EventArgs
    {
        /// <summary>
        /// Stored once at construction; the class exposes no setter, so handlers can read the
        /// bitmap but not swap it for another.
        /// </summary>
        private Bitmap result;

        /// <summary>
        /// Creates a new <see cref="AutoArtistProcessEventArgs"/>
        /// </summary>
        /// <param name="result">The result of the template rendering.</param>
        public AutoArtistProcessEventArgs(Bitmap result)
        {
            this.result = result;
        }

        /// <summary>
        /// The result of the template rendering.
        /// </summary>
        public Bitmap Result
        {
            get
            {
                return result;
            }
        }
    }
}
