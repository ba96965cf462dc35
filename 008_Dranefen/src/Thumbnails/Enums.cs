namespace Dranefen.Thumbnails
{
	public enum ThumbnailFitTypes
	{
		StretchToFit = 0,
		FitWithoutStretch = 1,
		// Image will fit in within the aspect ratio of the containing Size structure
		ProportionalFit = 2,
		NoResize = 3
	}
	/// <summary>
	/// The values are passed to the JPEG encoder as quality percentages from 10 to 100.
	/// </summary>
	public enum ThumbnailQuality
	{
		VeryLow = 10,
		Low = 30,
		Normal = 60,
		High = 90,
		VeryHigh = 100
	}
	/// <summary>
	/// The values are pixel edge lengths, for example Normal means 128. Unknown is zero.
	/// </summary>
	public enum ThumbnailSize
	{
		Unknown = 0,
		VeryLow = 32,
		Low = 64,
		Normal = 128,
		High = 256,
		VeryHigh = 512
	}
	public enum HorizontalAlignmentTypes
	{
		Left,
		Center,
		Right
	}
	public enum VerticalAlignmentTypes
	{
		Top,
		Center,
		Bottom
	}
}
