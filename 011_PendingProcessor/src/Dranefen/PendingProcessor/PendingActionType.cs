namespace Dranefen.PendingProcessor
{
	/// <summary>
	/// What a PendingFileAction of PendingActions.xml does with its file (parsed by name).
	/// </summary>
	public enum PendingActionType
	{
		Copy,
		Delete
	}
}
