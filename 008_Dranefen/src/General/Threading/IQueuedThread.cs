/*
 * Exposes a queued item's underlying thread together with its queue state.
 */
using System.Threading;
 
namespace Dranefen.General.Threading
{
	public interface IQueuedThread
	{
		Thread Instance
		{
			get;
		}
		QueuedThreadState State
		{
			get;
		}
	}
}
