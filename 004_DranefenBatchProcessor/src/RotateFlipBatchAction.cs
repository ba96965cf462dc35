using System;
using System.Drawing;

namespace Dranefen.BatchProcessor
{
	/// <summary>
	/// Built-in batch action for rotating/flipping
	/// </summary>
	public sealed class RotateFlipBatchAction : IBatchAction
	{
        /// <summary>
        /// Batch action name
        /// </summary>
		private string m_Title;

        /// <summary>
        /// Type of rotation in this action
        /// </summary>
		private RotateFlipType m_RotateType;

        /// <summary>
        /// Create from rotate flip type
        /// </summary>
        /// <param name="rotateType"></param>
		public RotateFlipBatchAction(RotateFlipType rotateType)
		{
			// All eight distinct RotateFlipType values are named below. The other enum names share
			// values with these, so the default case is only reached for out-of-range values.
			m_RotateType = rotateType;
			switch (m_RotateType)
			{
				case RotateFlipType.Rotate180FlipNone:
					m_Title = "Rotate 180 Degrees";
					break;
				case RotateFlipType.Rotate270FlipNone:
					m_Title = "Rotate Counterclockwise";
					break;
				case RotateFlipType.Rotate270FlipX:
					m_Title = "Rotate Counterclockwise and Flip Horizontally";
					break;
				case RotateFlipType.Rotate90FlipNone:
					m_Title = "Rotate Clockwise";
					break;
				case RotateFlipType.Rotate90FlipX:
					m_Title = "Rotate Clockwise and Flip Horizontally";
					break;
				case RotateFlipType.RotateNoneFlipNone:
					m_Title = "Do Nothing";
					break;
				case RotateFlipType.RotateNoneFlipX:
					m_Title = "Flip Horizontally";
					break;
				case RotateFlipType.Rotate180FlipX:
					// Rotate180FlipX has the same value as RotateNoneFlipY, which is a vertical
					// flip.
					m_Title = "Flip Vertically";
					break;
				default:
					break;
			}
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
        /// Perform the rotate/flip operation on the image
        /// </summary>
        /// <param name="sourceImage">Image to perform operation on</param>
		public void ProcessImage(ref Bitmap sourceImage)
		{
			// The bitmap is changed in place and the reference stays the same. The 90 and 270
			// degree cases swap width and height.
			sourceImage.RotateFlip(m_RotateType);
		}
	}
}
