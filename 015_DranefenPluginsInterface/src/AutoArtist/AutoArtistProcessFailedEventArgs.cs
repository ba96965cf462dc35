using System;
using System.Drawing;

namespace Dranefen.PluginsInterface.AutoArtist
{
    /// <summary>
    /// Provides data for the <see cref="PluginsManager.AutoArtistRenderingFailed"/> event.
    /// </summary>
    public sealed class AutoArtistProcessFailedEventArgs : AutoArtistProcessEventArgs
    {
        /// <summary>
        /// Kept alongside the inherited result, so a failed rendering can still pass on whatever
        /// bitmap was produced before the error.
        /// </summary>
        private Exception exception;

        /// <summary>
        /// Creates a new <see cref="AutoArtistProcessFailedEventArgs"/>.
        /// </summary>
        /// <param name="exception">The occurred exception.</param>
        /// <param name="result">The result of the (failed) template rendering.</param>
        public AutoArtistProcessFailedEventArgs(Exception exception, Bitmap result)
            : base(result)
        {
            // Stored as given with no null check; handlers of the failure event should not assume
            // an exception is present.
            this.exception = exception;
        }

        /// <summary>
        /// The occurred exception.
        /// </summary>
        public Exception Exception
        {
            get
            {
                return exception;
            }
        }
    }
}
