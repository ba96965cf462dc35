using System;

using Dranefen.General;
using Dranefen.ImageIO;
using Dranefen.ImageIO.Filtering;
using Dranefen.Plugins.Filtering;
using Dranefen.PluginsInterface.Filtering;

namespace Dranefen.BatchProcessor
{
	/// <summary>
	/// Levels and brightness batch action
	/// </summary>
	public sealed class AutoFixBatchAction : IBatchAction
	{
		/// <summary>
		/// Internal variables
		/// </summary>
		private string m_Title;			// Batch action name title
		private AutoFixType m_FixType;	// Fix type set in constructor

		/// <summary>
		/// Create from parameters
		/// </summary>
		/// <param name="fixType">Type of automatic fix to perform</param>
		public AutoFixBatchAction(AutoFixType fixType)
		{
			// The title is set once from the fix type. NotDefined or any other value leaves it
			// null.
			m_FixType = fixType;

			switch (m_FixType)
			{
				case AutoFixType.Brightness:
					m_Title = "Fix Brightness";
					break;
				case AutoFixType.Levels:
					m_Title = "Fix Levels";
					break;
				case AutoFixType.RemoveNoise:
					m_Title = "Remove Noise";
					break;
				default:
					break;
			}
		}

		/// <summary>
		/// Name of batch action
		/// </summary>
		public string Title
		{
			get
			{
				return m_Title;
			}
		}
	
		/// <summary>
		/// Modify image
		/// </summary>
		/// <param name="sourceImage">Source image</param>
		public void ProcessImage(ref System.Drawing.Bitmap sourceImage)
		{
			// Create a new filter processor to perform the batch action on
			FilterProcessor processor = new FilterProcessor(sourceImage);
			// The thread count comes from the application configuration rather than being fixed
			// here.
			processor.TotalThreads = MainApplication.Configuration.TotalThreads;
			processor.EnableMultiThreadingOnWait = true;

			// Apply filter to source
			switch (m_FixType)
			{
				case AutoFixType.Brightness:
					processor.Apply(new AutoBrightnessFilter(), new AutoBrightnessParameters(0.2575f), true);
					break;
				case AutoFixType.Levels:
					processor.Apply(new AutoLevelsFilter(), new AutoLevelsParameters(102, 32), true);
					break;
				case AutoFixType.RemoveNoise:
					// Noise removal is applied with no parameter object.
					processor.Apply(new RemoveNoiseFilter(), null, true);
					break;
			}

			// Clean up memory
			processor = null;
		}
	}
}
