namespace Dranefen.PluginsInterface.Filtering
{
    /// <summary>
    /// Provides an interface to a ProcessedPartDetail instance.
    /// </summary>
    public interface IProcessedPartDetails
    {
        /// <summary>
        /// Identification that can be used to seperate the sub parts from each other.
        /// </summary>
        int ID { get; }
        /// <summary>
        /// Amount of completed pixels. Used to calculate progression. Should add up to a total value per part.
        /// </summary>
        long CompletedPixels { get; set; }
        /// <summary>
        /// Top edge coordinates
        /// </summary>
        int[] PartTop { get; }
        /// <summary>
        /// Bottom edge coordinates
        /// </summary>
        int[] PartBottom { get; }

    }
}
