namespace Dranefen.Modes
{
	/// <summary>
	/// Unassigned ViewMode fields and variables default to First, value zero.
	/// </summary>
	internal enum ViewMode
	{
		First,
		Second,
		Third
	}
}
