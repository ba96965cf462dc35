namespace Dranefen.Update
{
	/// <summary>
	/// The folders of the installed application that path tokens expand to.
	/// </summary>
	public sealed class ApplicationLocations
	{
		public string StartupPath;

		public ApplicationLocations(string startupPath) {
			this.StartupPath = startupPath;
		}
	}
}
