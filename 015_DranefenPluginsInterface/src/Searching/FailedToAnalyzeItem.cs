using System;


namespace Dranefen.PluginsInterface.Searching
{
    /// <summary>
    /// Represents a failed-to-analyze item for the search dialog.
    /// </summary>
    public sealed class FailedToAnalyzeItem
    {
        /// <summary>
        /// Gets the source plugin.
        /// </summary>
        /// <value>The source plugin whose analysis attempt threw an exception.</value>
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
        /// Gets the filename.
        /// </summary>
        /// <value>An ExaminedFile object which was used in a failed attempt to analyze the file.</value>
        public ExaminedFile Filename
        {
            get
            {
                return this.file;
            }
        }

        /// <summary>
        /// The file
        /// </summary>
        private readonly ExaminedFile file;

        /// <summary>
        /// Gets the failure exception.
        /// </summary>
        /// <value>The exception thrown by a certain plugin while analyzing.</value>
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
        /// Initializes a new instance of the <see cref="FailedToAnalyzeItem" /> class.
        /// </summary>
        /// <param name="file">The file.</param>
        /// <param name="sourcePlugin">The source plugin.</param>
        /// <param name="failureException">The failure exception.</param>
        public FailedToAnalyzeItem(ExaminedFile file, SearchingPluginBase sourcePlugin, Exception failureException)
        {
            this.sourcePlugin = sourcePlugin;
            this.file = file;
            this.failureException = failureException;
        }
    }
}
