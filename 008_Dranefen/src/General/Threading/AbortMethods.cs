namespace Dranefen.General.Threading
{
	/// <summary>
	/// The zero default is the Aggresive method.
	/// </summary>
	public enum AbortMethods
	{
		Aggresive = 0,
		Soft = 1
	}
}
