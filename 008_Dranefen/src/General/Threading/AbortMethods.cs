namespace Dranefen.General.Threading
{
	/// <summary>
	/// The zero default is the Aggresive method. Every method drops the waiting items; they differ in what
	/// happens to the running ones: Aggresive aborts their threads, Soft sets their state's Abort flag for the
	/// method to stop by itself, AbortWaitingThreads lets them finish.
	/// </summary>
	public enum AbortMethods
	{
		Aggresive = 0,
		Soft = 1,
		AbortWaitingThreads = 2
	}
}
