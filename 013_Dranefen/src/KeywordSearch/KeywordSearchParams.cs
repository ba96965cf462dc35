/*
 * Groups the keyword criteria as ProviderParameters: a contains text, a FileSizeParams size filter
 * and a LookAtDateParams date filter. Each is stored as passed, without checks, and returned
 * unchanged.
 */
using Dranefen.PluginsInterface.Searching;

namespace KeywordSearch
{
	sealed class KeywordSearchParams : ProviderParameters
	{
		private string contains;
		private FileSizing.FileSizeParams fileSize;
		private LookAtDates.LookAtDateParams dateFilter;

		public KeywordSearchParams(string contains, FileSizing.FileSizeParams sizeParams, LookAtDates.LookAtDateParams dateParams)
		{
			this.contains = contains;
			this.fileSize = sizeParams;
			this.dateFilter = dateParams;
		}

		public string Contains()
		{
			return this.contains;
		}

		public FileSizing.FileSizeParams FileSize()
		{
			return this.fileSize;
		}

		public LookAtDates.LookAtDateParams DateFilter()
		{
			return this.dateFilter;
		}
	}
}
