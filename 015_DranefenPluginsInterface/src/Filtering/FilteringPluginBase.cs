namespace Dranefen.PluginsInterface.Filtering
{
    /// <summary>
    /// Derive from this class to create a filtering plugin. A filter processor calls
    /// <see cref="PreProcess"/> once, <see cref="Process"/> for each part of the image (from
    /// several threads) and then <see cref="PostProcess"/>.
    /// </summary>
    public abstract class FilteringPluginBase : PluginBase
    {
        public FilteringPluginBase(FilterConfiguration configuration)
            : base(configuration)
        {
        }

        /// <summary>
        /// Gets a value indicating whether the plugin is offered in the filter galleries.
        /// </summary>
        public virtual bool Browsable { get { return true; } }

        public abstract FilterTypes Type { get; }

        public abstract string Category { get; }

        public abstract PreviewImageTypes PreviewImageType { get; }

        /// <summary>
        /// Gets the parameters the gallery preview is filtered with.
        /// </summary>
        public abstract FilterParameters PreviewParameters { get; }

        public abstract FilterSettingsEditor CreateSettingsDialog();

        public virtual void PreProcess(Surface source, Surface target, FilterParameters parameters, ProcessArguments processArgs)
        {
        }

        public virtual void PostProcess(Surface source, Surface target, FilterParameters parameters, ProcessArguments processArgs)
        {
        }

        /// <summary>
        /// Processes the rows <see cref="IProcessedPartDetails.PartTop"/> to <see cref="IProcessedPartDetails.PartBottom"/>
        /// of each bound, reading <paramref name="source"/> and writing <paramref name="target"/>.
        /// </summary>
        public abstract void Process(Surface source, Surface target, FilterParameters parameters, ProcessArguments processArgs, IProcessedPartDetails partData);
    }
}
