namespace Dranefen.Modes
{
	/// <summary>
	/// Unassigned ViewMode fields and variables default to None, value zero.
	/// </summary>
	internal enum ViewMode
	{
		None,
		Canceled,
		Continued
	}
}
