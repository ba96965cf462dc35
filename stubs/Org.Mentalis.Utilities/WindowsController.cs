// Stand-in for the outside Org.Mentalis.Utilities library (OS shutdown/restart).
// Only the members PendingProcessor calls. A restart is never performed: the request
// is printed to the standard output instead.
using System;

namespace Org.Mentalis.Utilities
{
	public enum RestartOptions
	{
		Reboot
	}

	public class WindowsController
	{
		public static void ExitWindows(RestartOptions how, bool force)
		{
			Console.WriteLine("WindowsController.ExitWindows({0}, force: {1}): restart not performed (stand-in)", how, force);
		}
	}
}
