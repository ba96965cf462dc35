using System.Drawing;

namespace Dranefen.BatchProcessor
{
    /// <summary>
    /// An operation that can be performed on each image of a batch
    /// </summary>
    public interface IBatchAction
    {
        /// <summary>
        /// Batch action name
        /// </summary>
        string Title
        {
            // Shown in the dialog's current action label and in failure messages.
            get;
        }

        /// <summary>
        /// Perform the operation on the referenced image
        /// </summary>
        /// <param name="sourceImage">Image to perform operation on</param>
        void ProcessImage(ref Bitmap sourceImage);
    }
}
