using System.Reflection;

namespace Dranefen
{
	/// <summary>
	/// Facts about the running program.
	/// </summary>
	internal static class AppInfo
	{
		/// <summary>
		/// The program's version text (the assembly version).
		/// </summary>
		internal static string GetVersion()
		{
			return typeof(AppInfo).Assembly.GetName().Version.ToString();
		}
	}
}
