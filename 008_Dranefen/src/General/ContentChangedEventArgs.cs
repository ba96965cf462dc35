using System;
using System.IO;

namespace Dranefen.General
{
	/// <summary>
	/// A change seen by one of the FileSystemWatchers: the watched folder and the watcher's own event data
	/// (a RenamedEventArgs for renames).
	/// </summary>
	public class ContentChangedEventArgs : EventArgs
	{
		private readonly string path;
		private readonly FileSystemEventArgs eventArgs;

		public ContentChangedEventArgs(string watchedPath, FileSystemEventArgs e)
		{
			path = watchedPath;
			eventArgs = e;
		}

		public string Path
		{
			get { return path; }
		}

		public FileSystemEventArgs EventArgs
		{
			get { return eventArgs; }
		}
	}
}
