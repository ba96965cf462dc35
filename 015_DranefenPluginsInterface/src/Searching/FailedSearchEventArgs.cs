using System;


namespace Dranefen.PluginsInterface.Searching
{
    /// <summary>
    /// Represents a failed search event arguments.
    /// </summary>
    public sealed class FailedSearchEventArgs : SearchResultEventArgs
    {
        /// <summary>
        /// Gets the source plugin.
        /// </summary>
        /// <value>
        /// Source plugin, where the exception was thrown.
        /// </value>
        public SearchingPluginBase SourcePlugin
        {
            get
            {
                return this.sourcePlugin;
            }
        }

        /// <summary>
        /// The source plugin
        /// </summary>
        private readonly SearchingPluginBase sourcePlugin;

        /// <summary>
        /// Gets the failure exception.
        /// </summary>
        /// <value>The exception , that was thrown during the analysis.</value>
        public Exception FailureException
        {
            get
            {
                return this.failureException;
            }
        }

        /// <summary>
        /// The failure exception
        /// </summary>
        private readonly Exception failureException;

        /// <summary>
        /// Initializes a new instance of the <see cref="FailedSearchEventArgs" /> class.
        /// </summary>
        /// <param name="sourcePlugin">The source plugin.</param>
        /// <param name="currentFile">The current file.</param>
        /// <param name="failureException">The failure exception.</param>
        public FailedSearchEventArgs(SearchingPluginBase sourcePlugin, ExaminedFile currentFile, Exception failureException)
            : base(currentFile)
        {
            this.sourcePlugin = sourcePlugin;
            this.failureException = failureException;
        }
    }
}
