using System.Collections;
using System.Collections.Generic;

namespace Dranefen.FlickrServices.Caching
{
	/// <summary>
	/// The cache items held in memory, oldest first. Adding an item also writes its file to the
	/// cache folder; removing one only drops it from memory.
	/// </summary>
	internal sealed class CacheBuffer : IEnumerable
	{
		private string folder;
		private List<CacheItem> items = new List<CacheItem>();

		public CacheBuffer(string folder)
		{
			this.folder = folder;
		}

		public int Count
		{
			get { return items.Count; }
		}

		/// <summary>
		/// Adds the item; an item with the same key is replaced only when asked to.
		/// Returns whether the item was added.
		/// </summary>
		public bool Add(CacheItem item, bool replace)
		{
			CacheItem existing = Find(item.GetKey());
			if (existing != null)
			{
				if (!replace)
					return false;
				items.Remove(existing);
			}

			item.Save();
			items.Add(item);
			return true;
		}

		/// <summary>
		/// Drops the buffered item with the item's key (an item read again from its file stands
		/// for the same entry).
		/// </summary>
		public bool Remove(CacheItem item)
		{
			return items.Remove(Find(item.GetKey()));
		}

		public void RemoveAt(int index)
		{
			items.RemoveAt(index);
		}

		public CacheItem GetAt(int index)
		{
			return items[index];
		}

		public CacheItem Find(string key)
		{
			return items.Find(delegate(CacheItem item) { return item.GetKey() == key; });
		}

		public bool Contains(string key)
		{
			return Find(key) != null;
		}

		public void Clear()
		{
			items.Clear();
		}

		public IEnumerator GetEnumerator()
		{
			return items.GetEnumerator();
		}
	}
}
