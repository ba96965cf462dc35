/*
 * Runs a file search across worker threads. Files are first loaded from paths and patterns or from
 * a list. BeginSearch then splits that list into contiguous index ranges, one per worker thread.
 * Each worker passes the files in its range through the provider analyzers in priority order and
 * adds matches and analysis failures to shared lists. Progress, match, failure and completion
 * events are raised from the worker threads. The instance lock guards the thread array and the
 * search state, and reloading, clearing, restarting or changing the thread count first stops any
 * running search.
 */
using System;
using System.Collections.Generic;
using System.Threading;

using Dranefen.General;

namespace Dranefen.PluginsInterface.Searching
{
	public sealed class SearchLauncher
	{
#region Private fields

		/// <summary>
		/// Null until files are loaded and again after ClearAll; Loaded and BeginSearch both treat
		/// null as having no files.
		/// </summary>
		List<ExaminedFile> _srcFiles;
		List<ExaminedFile> _matchedFiles = new List<ExaminedFile>();
		List<FailedToAnalyzeItem> _failedToAnalyzeFiles = new List<FailedToAnalyzeItem>();
		List<ProviderInstance> _plugins;
		SearchParameters _searchParams;

		/// <summary>
		/// One entry per worker of the current search, and null when none runs, which is how
		/// CancelSearch and CheckSearchStatus tell whether there is anything to stop or finish.
		/// </summary>
		ThreadParams[] _threads;
		int _threadCount = 1;
		/// <summary>
		/// Shared by all workers and raised with Interlocked.Increment, so the progress count stays
		/// exact across threads.
		/// </summary>
		int _totalFilesAnalyzed;

		bool _searchActive;
		/// <summary>
		/// Workers poll this before each file and between analyzers; it is true only while
		/// CancelSearch waits for the threads to end.
		/// </summary>
		bool _isCancelled;

#endregion

#region Constructors

		public SearchLauncher()
		{
		}

		public SearchLauncher(string[] paths, string[] patterns, bool includeSubFolders)
			: this()
		{
			LoadFiles(paths, patterns, includeSubFolders);
		}

		public SearchLauncher(string path, string[] patterns, bool includeSubFolders)
			: this()
		{
			LoadFiles(path, patterns, includeSubFolders);
		}

		public SearchLauncher(string path, string patterns, bool includeSubFolders)
			: this()
		{
			LoadFiles(path, patterns, includeSubFolders);
		}

		~SearchLauncher()
		{
			CancelSearch(true);
		}

#endregion

#region File loading

		/// <exception cref="ArgumentNullException">
		/// <paramref name="patterns"/> is null.
		/// </exception>  
		public void LoadFiles(string path, string patterns, bool includeSubFolders)
		{
			// Runs of spaces yield no empty patterns, so "*.txt  *.log" becomes the two patterns
			// "*.txt" and "*.log".
			LoadFiles(path, patterns.Split(" ".ToCharArray(), StringSplitOptions.RemoveEmptyEntries), includeSubFolders);
		}
		
		/// <exception cref="ArgumentNullException">
		/// <paramref name="path"/> is null.
		/// <para>OR</para>
		/// <paramref name="patterns"/> is null.
		/// </exception> 
		public void LoadFiles(string path, string[] patterns, bool includeSubFolders)
		{
			ClearAll();
			List<string> files = Files.ListFilesRaw(path, patterns, includeSubFolders ? System.IO.SearchOption.AllDirectories : System.IO.SearchOption.TopDirectoryOnly);

			_srcFiles = new List<ExaminedFile>();
			foreach (string file in files)
				_srcFiles.Add(new ExaminedFile(file));
		}
		
		/// <exception cref="ArgumentNullException">
		/// <paramref name="paths"/> is null.
		/// <para>OR</para>
		/// <paramref name="patterns"/> is null.
		/// </exception> 
		public void LoadFiles(string[] paths, string[] patterns, bool includeSubFolders)
		{
			CancelSearch(true);

			ClearAll();
			List<string> files = new List<string>();
			
			_srcFiles = new List<ExaminedFile>();
			foreach (string path in paths)
			{
				// Null or empty entries are skipped rather than rejected, and the files of the
				// remaining paths are appended in order.
				if (String.IsNullOrEmpty(path))
					continue;
				
				files = Files.ListFilesRaw(path, patterns, includeSubFolders ? System.IO.SearchOption.AllDirectories : System.IO.SearchOption.TopDirectoryOnly);
				
				foreach (string file in files)
				_srcFiles.Add(new ExaminedFile(file));
			}
		}

		public void LoadFiles(List<string> files)
		{
			// The names are taken as given, with no pattern filtering.
			ClearAll();

			_srcFiles = new List<ExaminedFile>();
			foreach (string file in files)
				_srcFiles.Add(new ExaminedFile(file));
		}

#endregion

#region Search

		public void BeginSearch(ProviderInstance providerInstance, SearchParameters searchParams)
		{
			lock(this)
			{
				_plugins = new List<ProviderInstance>();
				_plugins.Add(providerInstance);
	
				// The instance lock is re-entrant, so this call takes it again on the same thread
				// without blocking.
				BeginSearch(_plugins, searchParams);
			}
		}

		public void BeginSearch(List<ProviderInstance> providerInstances, SearchParameters searchParams)
		{
			lock(this)
			{
				CancelSearch(true);
	
				ClearSearchResults();
				
				// With no files loaded the method returns before SearchStarted, so a search on an
				// empty list raises no events at all.
				if (_srcFiles == null || _srcFiles.Count == 0)
					return;
				
				// sort plugins by priority
				//
				providerInstances.Sort(delegate (ProviderInstance pi1, ProviderInstance pi2)
				{
					// The sort is ascending and in place on the caller's list, so analyzers with
					// lower Priority values run first for every file.
					return pi1.Priority.CompareTo(pi2.Priority);
				});
				
				_searchActive = true;
				OnSearchStarted(EventArgs.Empty);
	
				_totalFilesAnalyzed = 0;
				_threads = new ThreadParams[TotalThreads];
				
				_plugins = providerInstances;
				_searchParams = searchParams;
				
				// Worked example: 10 files and 3 threads give a chunk of 3, so the ranges are 0–3,
				// 3–6 and 6–10. With fewer files than threads the chunk is 0, and only the last
				// thread gets files.
				int chunk = _srcFiles.Count / TotalThreads;
				
				for (int threadPos = 0; threadPos < TotalThreads; threadPos++)
				{
					Thread t = new Thread(new ParameterizedThreadStart(startSearchingThread));
					int startIndex = threadPos * chunk;
					// The last thread runs to the end of the list so that the remainder of the
					// integer division is not lost.
					int endIndex = threadPos == _threadCount - 1 ? _srcFiles.Count : (threadPos + 1) * chunk;
					
					_threads[threadPos] = new ThreadParams(t, startIndex, endIndex);
					_threads[threadPos].SearchingThread.Start(_threads[threadPos]);
				}
			}
		}

		public void CancelSearch()
		{
			CancelSearch(true);
		}
		
		public void CancelSearch(bool aggresive)
		{
			lock(this)
			{
				if (_threads != null)
				{
					_isCancelled = true;
	
					foreach (ThreadParams tr in _threads)
					{
						if (aggresive)
							tr.SearchingThread.Abort();

						// A thread that has just finished its range may be waiting for this lock in
						// CheckSearchStatus, so the lock is let go while waiting for it.
						while (!tr.SearchingThread.Join(0))
							Monitor.Wait(this, 10);
					}
	
					// Reset after all workers have ended, so that the next search's workers are
					// not stopped at once.
					_isCancelled = false;
					OnSearchCancelled(EventArgs.Empty);
					
					_searchActive = false;
				}
	
				// Cleared even when no search was running, so a later CheckSearchStatus finds
				// nothing to complete.
				_threads = null;
			}
		}

#endregion

#region Other stuff

		public void ClearAll()
		{
			lock(this)
			{
				CancelSearch(true);
				
				if (_srcFiles != null)
				{
					_srcFiles.Clear();
					
					_srcFiles = null;
				}
				
				_failedToAnalyzeFiles.Clear();
				_matchedFiles.Clear();
			}
		}
		
		public void ClearSearchResults()
		{
			lock(this)
			{
				CancelSearch(true);
	
				_failedToAnalyzeFiles.Clear();
				
				_matchedFiles.Clear();
			}
		}
		
#endregion

#region Private methods

		void startSearchingThread(object parameter)
		{
			ThreadParams searchingThreadParams = parameter as ThreadParams;
			
			for (int totalFilesIndex = searchingThreadParams.StartIndex; totalFilesIndex < searchingThreadParams.EndIndex; totalFilesIndex++)
			{
				// Checked before each file, so a non-aggressive cancel stops a worker at the next
				// file boundary.
				if (_isCancelled)
					return;

				ExaminedFile examinedFile = _srcFiles[totalFilesIndex];
				int pluginIndex = -1;
				
				try
				{
					bool result = true;
					bool decided = false;

					// The decided flag ends the loop as soon as the outcome is decided.
					for (pluginIndex = 0; pluginIndex < _plugins.Count && !decided && !_isCancelled; ++pluginIndex)
					{
						result = _plugins[pluginIndex].Plugin.AnalyzeFile(examinedFile, _searchParams, _plugins[pluginIndex].Parameters);

						// The outcome is settled by the first result that differs from MatchAll.
						// With MatchAll true, the first false result rejects the file. With
						// MatchAll false, the first true result accepts it.
						if (decided = result ^ _searchParams.MatchAll)
							break;
					}

					// With an empty analyzer list the loop never runs, result stays true and the
					// file counts as a match.
					if (result)
					{
						// Several workers add to the same list, so each addition is made under the
						// list's own lock.
						lock (_matchedFiles)
							_matchedFiles.Add(examinedFile);
						OnFoundMatch(new SearchResultEventArgs(examinedFile));
					}
				}
				catch (ThreadAbortException)
				{
					// request for Abort() is normal behaviour, so whe should leave the method
					// without reporting any messages
					//
					return;
				}
				catch (Exception ex)
				{
					// pluginIndex still points at the analyzer that threw, because the loop did
					// not advance past it. A match handler that throws after a loop that ran to
					// its end leaves it one past the last analyzer, whose answer decided.
					pluginIndex = Math.Min(pluginIndex, _plugins.Count - 1);
					lock (_failedToAnalyzeFiles)
						_failedToAnalyzeFiles.Add(new FailedToAnalyzeItem(examinedFile, _plugins[pluginIndex].Plugin, ex));
					OnFailedToAnalyze(new FailedSearchEventArgs(_plugins[pluginIndex].Plugin, examinedFile, ex));
				}
				finally
				{
					// No progress is reported after cancellation. The file is disposed once its
					// analysis ends, whatever the outcome.
					if (!_isCancelled)
						OnFilesAnalyzed(new SearchProgressEventArgs(examinedFile, Interlocked.Increment(ref _totalFilesAnalyzed), _srcFiles.Count));
					
					examinedFile.Dispose();
				}
			}

			// A cancelled worker never marks itself complete, so SearchCompleted is not raised and
			// CancelSearch raises SearchCancelled instead.
			if (_isCancelled)
				return;

			searchingThreadParams.MarkAsComplete();
			CheckSearchStatus();
		}

		void CheckSearchStatus()
		{
			lock(this)
			{
				if (_threads != null)
				{
					bool isAllTasksCompleted = true;
					
					for (int i = 0; i < _threads.Length; i++)
					{
						// The scan stops at the first unfinished worker.
						isAllTasksCompleted = _threads[i].IsSearchComplete();
						
						if (!isAllTasksCompleted)
							break;
					}
					
					if (isAllTasksCompleted)
					{
						// Raised on whichever worker finishes last, while the lock is still held.
						OnSearchCompleted(EventArgs.Empty);
						_searchActive = false;
						// Clearing the array here makes a later CancelSearch do nothing and skip
						// SearchCancelled.
						_threads = null;
					}
				}
			}
		}

#endregion

#region Properties

		public List<ExaminedFile> SourceFiles
		{
			get { return _srcFiles; }
		}
		
		public List<ExaminedFile> MatchedFiles
		{
			get { return _matchedFiles; }
		}
		
		public List<FailedToAnalyzeItem> FailedFiles
		{
			get { return _failedToAnalyzeFiles; }
		}
		
		public int TotalThreads
		{
			get { return _threadCount; }
			set
			{
				CancelSearch(true);
				// The value is clamped to the range 1 to 32, so 0 becomes 1 and 50 becomes 32.
				_threadCount = Math.Min(Math.Max(value, 1), 32);
			}
		}

		public bool Loaded
		{
			get	{ return _srcFiles != null ? _srcFiles.Count > 0 : false; }
		}
		
		public bool Running
		{
			get { return _searchActive; }
		}

#endregion

#region Events

		/// <summary>
		/// This and FoundMatch, FailedToAnalyze and SearchCompleted are raised on worker threads,
		/// not on the thread that called BeginSearch.
		/// </summary>
		public event EventHandler<SearchProgressEventArgs> FileAnalyzed;

		public event EventHandler SearchStarted;

		public event EventHandler SearchCompleted;

		public event EventHandler SearchCancelled;

		public event EventHandler<SearchResultEventArgs> FoundMatch;

		public event EventHandler<FailedSearchEventArgs> FailedToAnalyze;

		void OnFilesAnalyzed(SearchProgressEventArgs e)
		{
			if (FileAnalyzed != null)
				FileAnalyzed(this, e);
		}
		
		void OnSearchStarted(EventArgs e)
		{
			if (SearchStarted != null)
				SearchStarted(this, e);
		}
		
		void OnSearchCompleted(EventArgs e)
		{
			if (SearchCompleted != null)
				SearchCompleted(this, e);
		}
			
		void OnSearchCancelled(EventArgs e)
		{
			if (SearchCancelled != null)
				SearchCancelled(this, e);
		}
		
		void OnFoundMatch(SearchResultEventArgs e)
		{
			if (FoundMatch != null)
				FoundMatch(this, e);
		}
		
		void OnFailedToAnalyze(FailedSearchEventArgs e)
		{
			if (FailedToAnalyze != null)
				FailedToAnalyze(this, e);
		}
		
#endregion

#region ThreadParams class

		/// <summary>
		/// Holds one worker's thread and its half-open range [StartIndex, EndIndex) of source
		/// files. The worker sets the complete flag itself, and CheckSearchStatus reads it under
		/// the lock.
		/// </summary>
		class ThreadParams
		{
			Thread _searchingThread;
			bool _isSearchComplete;
			int _startIndex, _endIndex;
			
			public ThreadParams(Thread searchingThread, int startIndex, int endIndex)
			{
				_searchingThread = searchingThread;
				_startIndex = startIndex;
				_endIndex = endIndex;
			}
			
			public int EndIndex
			{
				get	{ return _endIndex; }
			}
			
			public int StartIndex
			{
				get { return _startIndex; }
			}
			
			public bool IsSearchComplete()
			{
				return _isSearchComplete;
			}
			
			public Thread SearchingThread
			{
				get { return _searchingThread; }
			}
			
			public void MarkAsComplete()
			{
				_isSearchComplete = true;
			}
		}

#endregion
	}
}
