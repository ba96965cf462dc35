using System;
using System.Drawing;
using Dranefen.Thumbnails;

namespace Dranefen.BatchProcessor
{
    /// <summary>
    /// Type of resizing in operation
    /// </summary>
    public enum ResizeMode
    {
        /// <summary>
        /// Undefined comes first so that an unset field defaults to the error value.
        /// </summary>
        Undefined,  // Undefined, error
        Fixed,      // Fixed resizing (ie to 800x600)
        Relative    // Relative resizing (ie increase by X%)
    }

    /// <summary>
    /// Type of batch operation
    /// </summary>
    public enum AutoFixType
    {
        /// <summary>
        /// NotDefined comes first so that an unset field defaults to the error value.
        /// </summary>
        NotDefined,     // Undefined, error
        Brightness,     // Used to increase/decrease brightness
        Levels,         // Used to adjust midtones/shadows
        RemoveNoise     // Used to remove objectionable noise
    }

	/// <summary>
	/// Built-in batch action for resizing
	/// </summary>
	public sealed class ResizeBatchAction : IBatchAction
	{
        #region Private objects
        
        /// <summary>
        /// Batch operation name
        /// </summary>
        private string m_Title = "Not Defined";

        /// <summary>
        /// Type of resize operation
        /// </summary>
        private ResizeMode m_ResizeMode;

        /// <summary>
        /// Fixed new width
        /// </summary>
        private int m_NewWidth;

        /// <summary>
        /// Fixed new height
        /// </summary>
        private int m_NewHeight;

        /// <summary>
        /// Ratio to increase width by (x)
        /// </summary>
        private float m_WidthRatio;

        /// <summary>
        /// Ratio to increase height by (y)
        /// </summary>
        private float m_HeightRatio;
        #endregion

        /// <summary>
        /// Create batch action from fixed width/height
        /// </summary>
        /// <param name="newWidth"></param>
        /// <param name="newHeight"></param>
        public ResizeBatchAction(int newWidth, int newHeight)
		{
            m_Title = string.Format("Fit image size to {0}x{1}",
                newWidth, newHeight);
            m_ResizeMode = ResizeMode.Fixed;
            m_NewHeight = newHeight;
            m_NewWidth = newWidth;
		}

        /// <summary>
        /// Create batch action from ratio increasing width/height
        /// individually
        /// </summary>
        /// <param name="widthRatio"></param>
        /// <param name="heightRatio"></param>
        public ResizeBatchAction(float widthRatio, float heightRatio)
        {
            m_Title = string.Format("Mutiply image width by {0:F2} and height by {1:F2}",
                widthRatio, heightRatio);
            m_ResizeMode = ResizeMode.Relative;
            m_WidthRatio = widthRatio;
            m_HeightRatio = heightRatio;
		}

        /// <summary>
        /// Create batch action from a ratio increasing width/height
        /// together
        /// </summary>
        /// <param name="ratio"></param>
        public ResizeBatchAction(float ratio)
        {
            // The percentage is truncated. For example, 0.5 gives "Reduce image size by 50%", 2.0
            // gives "Increase image size by 100%", and 0.333 gives 66%.
            m_Title = string.Format("{0} image size by {1}%",
				ratio < 1.0 ? "Reduce" : "Increase",
                Math.Abs((int)((ratio - 1.0) * 100.0)));
            m_ResizeMode = ResizeMode.Relative;
            m_WidthRatio = ratio;
            m_HeightRatio = ratio;
		}

        /// <summary>
        /// Batch action name
        /// </summary>
        public string Title
		{
			get
			{
				return m_Title;
			}
		}

        /// <summary>
        /// Resize referenced image
        /// </summary>
        /// <param name="sourceImage"></param>
		public void ProcessImage(ref Bitmap sourceImage)
		{
            switch (m_ResizeMode)
            {
                case ResizeMode.Relative:
                    // Calculate absolute size from relative size
                    m_NewWidth = (int)(sourceImage.Width * m_WidthRatio);
                    m_NewHeight = (int)(sourceImage.Height * m_HeightRatio);
                    break;
            }

            // Force absolute values into valid ranges
            m_NewWidth = Math.Min(Math.Max(m_NewWidth, 1), 10000);
            m_NewHeight = Math.Min(Math.Max(m_NewHeight, 1), 10000);

            // Calculate new size
            Size newImageSize = new Size(m_NewWidth, m_NewHeight);
			ThumbnailAttributes attributes = new ThumbnailAttributes(newImageSize,
				ThumbnailFitTypes.StretchToFit);
			// Empty regions are turned off so the output has exactly the requested size without
			// padding.
			attributes.LeaveEmptyRegions = false;

			// Create a new image of this size and return it to the caller's reference
			sourceImage = ThumbnailCreator.FromImage(sourceImage,
				attributes);
        }
    }
}
