namespace Dranefen.General
{
	/// <summary>
	/// The type of transparency to use for this color.
	/// </summary>
	public enum TransparencyMode
	{
		/// <summary>
		/// This color is used a transparency mask, and each pixel and its match (in this color) is left transparent.
		/// </summary>
		ColorKeyTransparent = 0,
		/// <summary>
		/// In this registration all pixels with this color are left as they are.
		/// </summary>
		ColorKeyOpaque = 1
	}

	/// <summary>
	/// The numeric values may be persisted or compared, so keep them stable when adding members.
	/// </summary>
	public enum FileEventType
	{
		None = 0,
		Deleted = 1,
		Changed = 2,
		Moved = 3,
		Copied = 4
	}
}
