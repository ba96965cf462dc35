/*
 * Pairs a size, held as a long, with a CompareModes value from the plugin interface. Both are
 * fixed at construction, and nothing checks the size's range or sign.
 */
using System.Windows.Forms;
using Dranefen.PluginsInterface.Searching;

namespace FileSizing
{
	sealed class FileSizeParams
	{
		private long size;
		private Dranefen.PluginsInterface.Searching.CompareModes compareMode;

		public FileSizeParams(long size, Dranefen.PluginsInterface.Searching.CompareModes compareMode)
		{
			this.size = size;
			this.compareMode = compareMode;
		}

		public Dranefen.PluginsInterface.Searching.CompareModes CompareMode()
		{
			return this.compareMode;
		}

		public long Size()
		{
			return this.size;
		}
	}
}
