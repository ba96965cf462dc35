/*
 * Keeps one recursive FileSystemWatcher per root folder and funnels every create, change, delete
 * and rename under those roots into the single static FileSystemContentChanged event, tagged with
 * the root being watched. Two dictionaries mirror each other: path to watcher for adding and
 * removing, and watcher to path so that an event handler can find its root from the sender. Every
 * public method and both event accessors are marked Synchronized, so as static members they lock
 * on the class's Type object, while watcher events arrive on other threads.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.IO;

namespace Dranefen.General
{
	public static class FileSystemWatchers
	{
		static FileSystemWatchers()
		{
			watchersByPath = new Dictionary<string, FileSystemWatcher>();
			pathsByWatcher = new Dictionary<FileSystemWatcher, string>();
		}

		/// <summary>
		/// Both maps hold the same pairs, and every add and remove changes them together.
		/// </summary>
		private static Dictionary<string, FileSystemWatcher> watchersByPath;
		private static Dictionary<FileSystemWatcher, string> pathsByWatcher;
		private static EventHandler<ContentChangedEventArgs> fileSystemContentChanged;

		public static event EventHandler<ContentChangedEventArgs> FileSystemContentChanged
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add
			{
				fileSystemContentChanged = (EventHandler<ContentChangedEventArgs>)Delegate.Combine(fileSystemContentChanged, value);
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove
			{
				fileSystemContentChanged = (EventHandler<ContentChangedEventArgs>)Delegate.Remove(fileSystemContentChanged, value);
			}
		}

		private static void OnFileSystemContentChanged(object sender, ContentChangedEventArgs e)
		{
			// Copying to a local first means an unsubscribe on another thread between the null
			// check and the call cannot leave a null delegate to invoke.
			EventHandler<ContentChangedEventArgs> handler = fileSystemContentChanged;
			if (handler != null)
			{
				handler(sender, e);
			}
		}

		[MethodImpl(MethodImplOptions.Synchronized)]
		private static bool TryGetWatchedPath(object sender, out string watchedPath)
		{
			// Returns false once the watcher has been removed from the map, so an event from a
			// watcher that has since been removed is dropped rather than raised.
			return pathsByWatcher.TryGetValue((FileSystemWatcher)sender, out watchedPath);
		}

		[MethodImpl(MethodImplOptions.Synchronized)]
		public static void AddWatcher(string path)
		{
			// The folder trees add their roots from their loading threads.
			lock (watchersByPath)
			if (!(watchersByPath.ContainsKey(path)))
			{
				// If the constructor throws, both maps are left unchanged; the watcher is
				// registered in them before events are enabled, so the handlers below always find
				// its root.
				FileSystemWatcher watcher = new FileSystemWatcher(path);
				watchersByPath.Add(path, watcher);
				pathsByWatcher.Add(watcher, path);
				watcher.IncludeSubdirectories = true;
				watcher.NotifyFilter = (NotifyFilters.FileName | NotifyFilters.DirectoryName | NotifyFilters.LastWrite);
				watcher.Created += delegate(object sender, FileSystemEventArgs e)
				{
					string watchedPath;
					if (!TryGetWatchedPath(sender, out watchedPath)) return;
					OnFileSystemContentChanged(sender, new ContentChangedEventArgs(watchedPath, e));
				};
				watcher.Changed += delegate(object sender, FileSystemEventArgs e)
				{
					string watchedPath;
					if (!TryGetWatchedPath(sender, out watchedPath)) return;
					OnFileSystemContentChanged(sender, new ContentChangedEventArgs(watchedPath, e));
				};
				watcher.Deleted += delegate(object sender, FileSystemEventArgs e)
				{
					string watchedPath;
					if (!TryGetWatchedPath(sender, out watchedPath)) return;
					OnFileSystemContentChanged(sender, new ContentChangedEventArgs(watchedPath, e));
				};
				watcher.Renamed += delegate(object sender, RenamedEventArgs e)
				{
					string watchedPath;
					if (!TryGetWatchedPath(sender, out watchedPath)) return;
					OnFileSystemContentChanged(sender, new ContentChangedEventArgs(watchedPath, e));
				};
				watcher.EnableRaisingEvents = true;
			}
		}

		[MethodImpl(MethodImplOptions.Synchronized)]
		public static void RemoveWatcher(string path)
		{
			if (watchersByPath.ContainsKey(path))
			{
				FileSystemWatcher watcher = watchersByPath[path];
				watcher.EnableRaisingEvents = false;
				watcher.Dispose();
				watchersByPath.Remove(path);
				pathsByWatcher.Remove(watcher);
			}
		}

		[MethodImpl(MethodImplOptions.Synchronized)]
		public static void RemoveAllWatchers()
		{
			// The maps are cleared only after the loop, as changing a dictionary while enumerating
			// it throws.
			foreach (KeyValuePair<string, FileSystemWatcher> watcher in watchersByPath)
			{
				watcher.Value.EnableRaisingEvents = false;
				watcher.Value.Dispose();
			}
			watchersByPath.Clear();
			pathsByWatcher.Clear();
		}
	}
}
