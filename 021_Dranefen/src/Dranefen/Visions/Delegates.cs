namespace Dranefen.Visions
{
	/// <summary>
	/// A UI step marshalled to the form's thread.
	/// </summary>
	public delegate void UiAction();

	/// <summary>
	/// Shows a status text (FindPictureFoldersDialog: the folder being searched).
	/// </summary>
	public delegate void StatusTextHandler(string text);
}
