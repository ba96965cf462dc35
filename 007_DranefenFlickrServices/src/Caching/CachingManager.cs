/*
 * Keeps a two-tier cache of service responses: item files in one folder, tracked by a
 * key-to-file-name table, plus a buffer of loaded items, with a running byte total for each tier
 * checked against configurable limits. A call index maps call keys to call details holding a
 * random call id. An item stamped with an id stops being valid once the index holds a different
 * id, or none, for its key. The constructor loads the index from an XML file and rebuilds the
 * table by scanning the folder, and Save writes the index back. Add, Contains and Remove keep
 * table, buffer and totals in step, and trim a tier whenever its total passes its limit.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel.Design;

using System.Web;
using System.IO;
using System.Security.Cryptography;
using System.Xml.Serialization;

using Dranefen.FlickrServices;

namespace Dranefen.FlickrServices.Caching
{
    internal sealed class CachingManager : Dranefen.FlickrServices.ICachingManager
    {
        private string cacheFolder;

        /// <summary>
        /// Name of the XML file in the cache folder that holds the serialized call index.
        /// </summary>
        private readonly string indexFileName = EncodedStrings.Decode("YwBhAGwAbABpAG4AZABlAHgALgB4AG0AbAA=");
        /// <summary>
        /// Add silently skips items smaller than this many bytes; with the default, a 999-byte item
        /// is never stored.
        /// </summary>
        private long minimumItemSize = 1000;
        /// <summary>
        /// Sum of the file lengths of buffered items. It is measured from files on disk, not from
        /// the items in memory.
        /// </summary>
        private long totalBufferSize;
        private long maximumBufferSize = 10000000;
        /// <summary>
        /// Sum of the file lengths of every entry in cachedFiles.
        /// </summary>
        private long totalFolderSize;
        private long maximumFolderSize = 1000000000;
        /// <summary>
        /// Maps a cache key to its file name, relative to cacheFolder.
        /// </summary>
        private Hashtable cachedFiles = new Hashtable();
        private CacheBuffer buffer;
        /// <summary>
        /// Maps a call key to the call details whose CallID stamped items must match to stay valid.
        /// </summary>
        private CallDetailsIndex callIndex = new CallDetailsIndex();

        public CachingManager(string cachingFolder)
        {
            buffer = new CacheBuffer(cachingFolder);
            cacheFolder = cachingFolder;

            // A newly created folder has no index and no files, so the early return skips loading
            // and trimming.
            if (!Directory.Exists(cacheFolder))
            {
                Directory.CreateDirectory(cacheFolder);
                return;
            }

            string file = Path.Combine(cacheFolder, indexFileName);
            // Without an index file the folder is not scanned, so cachedFiles stays empty and
            // totalFolderSize stays zero even if item files exist.
            if (File.Exists(file))
            {
                FileStream fileStream = null;
                try
                {
                    fileStream = new FileStream(file, FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
                    XmlSerializer xmlSerializer = new XmlSerializer(typeof(CallDetailsIndex));
                    this.callIndex = (CallDetailsIndex)xmlSerializer.Deserialize(fileStream);
                    string[] files = Directory.GetFiles(cacheFolder, EncodedStrings.Decode("ZgBsAGkAYwBrAHIAYwBhAGMAaABlAF8AKgAuAGQAYQB0AA=="), SearchOption.TopDirectoryOnly);
                    if (files != null)
                    {
                        foreach (string filePath in files)
                        {
                            string key = null;
                            string fileName = Path.GetFileName(filePath);
                            try
                            {
                                // Drops the prefix plus one more character, then every occurrence
                                // of the extension; for a prefix of n characters the first n+1 are
                                // cut. A name too short for Remove throws, and the key becomes
                                // null so the file is skipped.
                                key = fileName.Remove(0, CacheUtility.FilePrefix.Length + 1).Replace(CacheUtility.FileExtension, null);
                            }
                            catch
                            {
                                key = null;
                            }

                            if (key != null && File.Exists(filePath))
                            {
                                // For a key already seen, this file is deleted and the earlier key
                                // is dropped from the table, leaving neither tracked.
                                if (!string.IsNullOrEmpty(key) && cachedFiles.ContainsKey(key))
                                {
                                    File.Delete(filePath);
                                    cachedFiles.Remove(key);
                                }
                                else
                                {
                                    FileInfo fileInfo = new FileInfo(filePath);
                                    cachedFiles.Add(key, fileName);
                                    this.totalFolderSize += fileInfo.Length;
                                }
                            }
                        }
                    }
                }
                catch
                {
                    // Any failure while reading the index or scanning resets the index and deletes
                    // the item files, since their stamped call ids could no longer be matched.
                    this.callIndex = new CallDetailsIndex();
                    string[] cacheFiles = Directory.GetFiles(cacheFolder, EncodedStrings.Decode("ZgBsAGkAYwBrAHIAYwBhAGMAaABlAF8AKgAuAGQAYQB0AA=="), SearchOption.TopDirectoryOnly);
                    foreach (string path in cacheFiles)
                    {
                        try
                        {
                            File.Delete(path);
                        }
                        catch
                        {
                        }
                    }
                }
                finally
                {
                    if (fileStream != null)
                    {
                        fileStream.Close();
                    }

                    fileStream = null;
                }
            }

            // Applies the current limits to the totals just rebuilt from the folder.
            TrimBuffer();
            TrimFolder();
        }

        /// <summary>
        /// Writes the index when the object is finalized, so it is saved even if Save is never
        /// called.
        /// </summary>
        ~CachingManager()
        {
            this.Save();
        }

        public void Save()
        {
            FileStream fileStream = null;
            try
            {
                string indexPath = Path.Combine(this.cacheFolder, this.indexFileName);
                if (File.Exists(indexPath))
                {
                    // The old index is deleted first so a failure below leaves no stale index
                    // behind.
                    File.Delete(indexPath);
                }

                fileStream = new FileStream(indexPath, FileMode.Create, FileAccess.Write, FileShare.ReadWrite);
                new XmlSerializer(typeof(CallDetailsIndex)).Serialize(fileStream, this.callIndex);
                fileStream.Close();
            }
            catch
            {
                // Any failure while writing closes the stream and wipes the whole cache through
                // Clear, so files never outlive the index that validates them.
                if (fileStream != null)
                {
                    fileStream.Close();
                }

                this.Clear();
            }
        }

        public int TotalCachedItems
        {
            get { return this.buffer.Count; }
        }

        public long MaximumCacheFolderSize
        {
            get { return this.maximumFolderSize; }
        }

        public long TotalCacheFolderSize
        {
            get { return this.totalFolderSize; }
        }

        public long MaximumCacheBufferSize
        {
            get { return this.maximumBufferSize; }
        }

        public long TotalCacheBufferSize
        {
            get { return this.totalBufferSize; }
        }

        public long MinimumCacheItemSize
        {
            get { return this.minimumItemSize; }
        }

        /// <summary>
        /// Empties the call index, the table and the buffer, deletes the files matching the decoded
        /// pattern, and zeroes both byte totals.
        /// </summary>
        public void Clear()
        {
            this.callIndex.GetCalls().Clear();
            this.cachedFiles.Clear();
            this.buffer.Clear();
            string[] files = Directory.GetFiles(this.cacheFolder, EncodedStrings.Decode("KgAuACoA"));
            if (files != null)
            {
                foreach (string path in files)
                {
                    if (File.Exists(path))
                    {
                        File.Delete(path);
                    }
                }
            }

            this.totalFolderSize = 0L;
            this.totalBufferSize = 0L;
        }

        /// <summary>
        /// Scans the item files on disk rather than the table, so files unknown to the table are
        /// also checked. Items that fail to load are left in place.
        /// </summary>
        public void Flush()
        {
            string[] files = Directory.GetFiles(this.cacheFolder, EncodedStrings.Decode("ZgBsAGkAYwBrAHIAYwBhAGMAaABlAF8AKgAuAGQAYQB0AA=="));
            if (files != null)
            {
                foreach (string filePath in files)
                {
                    if (File.Exists(filePath))
                    {
                        CacheItem cacheItem = CacheItem.Load(filePath);
                        if (cacheItem != null)
                        {
                            if (cacheItem.GetCallKey() != null)
                            {
                                string itemCallId = cacheItem.GetCallId();
                                Dictionary<string, CallDetails> calls = this.callIndex.GetCalls();
                                CallDetails callDetails = calls.ContainsKey(cacheItem.GetCallKey()) ? calls[cacheItem.GetCallKey()] : null;
                                // A stamped item is removed when its call key is gone from the
                                // index or maps to a different id. The continue prevents a second
                                // Remove by the expiry check.
                                if (callDetails == null || itemCallId != callDetails.CallID)
                                {
                                    this.Remove(cacheItem);
                                    continue;
                                }
                            }

                            // A lifetime of TimeSpan.MaxValue marks an item that never expires.
                            if (cacheItem.GetLifetime() != TimeSpan.MaxValue && DateTime.Now > cacheItem.GetExpiration())
                            {
                                this.Remove(cacheItem);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// The buffer is searched first, one item at a time, and a hit is answered by IsValid
        /// without touching the file. A miss falls back to the table, and a valid item from disk is
        /// promoted into the buffer.
        /// </summary>
        public bool Contains(string request, string callKey)
        {
            string key = CacheUtility.CreateKey(request);
            if (buffer != null)
            {
                if (buffer.Count > 0)
                {
                    foreach (CacheItem bufferedItem in buffer)
                    {
                        if (bufferedItem.GetKey() == key)
                        {
                            return this.IsValid(bufferedItem, callKey);
                        }
                    }
                }
            }

            if (this.cachedFiles.ContainsKey(key))
            {
                string path = Path.Combine(this.cacheFolder, (string)this.cachedFiles[key]);
                if (File.Exists(path))
                {
                    CacheItem cachedItem = CacheItem.Load(path);
                    if (cachedItem != null)
                    {
                        if (this.IsValid(cachedItem, callKey))
                        {
                            FileInfo fileInfo = new FileInfo(path);
                            // The promoted item's file length is added to the buffer total, which
                            // may push it over its limit and trigger the trim below.
                            buffer.Add(cachedItem, false);
                            this.totalBufferSize += fileInfo.Length;
                            if (this.totalBufferSize > maximumBufferSize)
                            {
                                TrimBuffer();
                            }

                            return true;
                        }
                    }
                    else
                    {
                        // A file that no longer loads is dropped from both the table and the disk.
                        cachedFiles.Remove(key);
                        File.Delete(path);
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Items outside the range from minimumItemSize to maximumBufferSize are ignored without
        /// error, because an item larger than the whole buffer could never fit.
        /// </summary>
        public void Add(CacheItem cacheItem, bool replace, string callKey)
        {
            if (cacheItem.GetSize() < this.minimumItemSize)
            {
                return;
            }

            if (cacheItem.GetSize() > this.maximumBufferSize)
            {
                return;
            }

            if (callKey != null)
            {
                string callId;
                // The first item for a call key creates a 16-character random id; later items
                // reuse it, so one RemoveCallDetails invalidates all of them together.
                if (!this.callIndex.GetCalls().ContainsKey(callKey))
                {
                    callId = CacheUtility.CreateRandomString(16);
                    this.callIndex.GetCalls().Add(callKey, new CallDetails(callId, DateTime.Now));
                }
                else
                {
                    callId = this.callIndex.GetCalls()[callKey].CallID;
                }

                cacheItem.SetCall(callKey, callId);
            }

            // The item's file is written over an entry of the same key, whose size comes off.
            FileInfo replacedFile = new FileInfo(Path.Combine(this.cacheFolder, cacheItem.GetFileName()));
            // Measured before buffer.Add, while the old file still has its old length.
            long replacedLength = this.cachedFiles.ContainsKey(cacheItem.GetKey()) && replacedFile.Exists ? replacedFile.Length : 0L;
            // Checked before the add, because afterwards the new item would always be found.
            bool replacedBuffered = buffer.Contains(cacheItem.GetKey());
            // Table and totals change only when the buffer accepts the item.
            if (buffer.Add(cacheItem, replace))
            {
                if (this.cachedFiles.ContainsKey(cacheItem.GetKey()))
                {
                    this.cachedFiles.Remove(cacheItem.GetKey());
                    this.totalFolderSize -= replacedLength;
                    if (replacedBuffered)
                        this.totalBufferSize -= replacedLength;
                }

                this.cachedFiles.Add(cacheItem.GetKey(), cacheItem.GetFileName());
                string path = Path.Combine(this.cacheFolder, cacheItem.GetFileName());
                FileInfo fileInfo = new FileInfo(path);
                // The new file length is read after the add. Replacing a 2000-byte file with a
                // 3000-byte one gives a net gain of 1000 in the folder total; the buffer total
                // loses the 2000 only if the old item was buffered.
                this.totalFolderSize += fileInfo.Length;
                this.totalBufferSize += fileInfo.Length;
            }

            if (this.totalBufferSize > maximumBufferSize)
            {
                TrimBuffer();
            }

            if (this.totalFolderSize > this.maximumFolderSize)
            {
                TrimFolder();
            }
        }

        /// <summary>
        /// Leaves the call index untouched; only the item's buffer entry, file and byte counts go.
        /// </summary>
        public void Remove(CacheItem cacheItem)
        {
            if (buffer.Remove(cacheItem))
            {
                // Read before the file is deleted below, because FileInfo.Length throws for a
                // missing file.
                string bufferedPath = Path.Combine(this.cacheFolder, cacheItem.GetFileName());
                FileInfo fileInfo = new FileInfo(bufferedPath);
                this.totalBufferSize -= fileInfo.Length;
            }

            if (this.cachedFiles.ContainsKey(cacheItem.GetKey()))
            {
                string cachedPath = Path.Combine(this.cacheFolder, (string)this.cachedFiles[cacheItem.GetKey()]);
                if (File.Exists(cachedPath))
                {
                    FileInfo cachedFileInfo = new FileInfo(cachedPath);
                    this.totalFolderSize -= cachedFileInfo.Length;
                    File.Delete(cachedPath);
                }

                this.cachedFiles.Remove(cacheItem.GetKey());
            }
        }

        /// <summary>
        /// Returns null when no details are stored for the call and argument.
        /// </summary>
        public CallDetails GetCallDetails(ServiceCall call, string argument)
        {
            string key = this.CreateCallKey(call, argument);
            Dictionary<string, CallDetails> calls = this.callIndex.GetCalls();

            CallDetails result;
            if (calls.ContainsKey(key))
            {
                result = calls[key];
            }
            else
            {
                result = null;
            }

            return result;
        }

        public CacheItem GetBufferedItem(string key)
        {
            return buffer.Find(key);
        }

        public string CreateCallKey(ServiceCall call, string argument)
        {
            // A null or empty argument is replaced by a fixed value, so such calls share one key.
            if (string.IsNullOrEmpty(argument))
            {
                argument = EncodedStrings.Decode("bgBvAG4AZQA=");
            }

            // The decoded format combines call.ToString() with the argument to form the key.
            string format = EncodedStrings.Decode("ewAwAH0AXwB7ADEAfQA=");
            return string.Format(format, call.ToString(), argument);
        }

        /// <summary>
        /// After this, every item stamped with the key fails IsValid and is removed on its next
        /// Contains or Flush.
        /// </summary>
        public void RemoveCallDetails(ServiceCall call, string argument)
        {
            string key = this.CreateCallKey(call, argument);
            Dictionary<string, CallDetails> calls = this.callIndex.GetCalls();
            if (calls.ContainsKey(key))
            {
                calls.Remove(key);
            }
        }

        /// <summary>
        /// Sizes under 100000 bytes throw. The buffer limit is lowered to match when it is larger,
        /// so the buffer never exceeds the folder: a folder size of 500000 with the default buffer
        /// sets both limits to 500000.
        /// </summary>
        public void SetCacheFolderSize(long size)
        {
            if (size < 100000L)
            {
                throw new ArgumentOutOfRangeException(size.ToString(), EncodedStrings.Decode("UwBpAHoAZQAgAGMAYQBuACcAdAAgAGIAZQAgAGwAZQBzAHMAIAB0AGgAYQBuACAAMQAwADAALAAwADAAMAAgAGIAeQB0AGUAcwAgACgAMQAwADAASwBCACkALgA="));
            }

            if (size < this.maximumBufferSize)
            {
                this.maximumBufferSize = size;
                this.TrimBuffer();
            }

            this.maximumFolderSize = size;
            this.TrimFolder();
        }

        /// <summary>
        /// Raising the buffer limit above the folder limit raises the folder limit with it: a
        /// buffer size of 2000000000 against the default folder limit sets both to 2000000000.
        /// </summary>
        public void SetCacheBufferSize(long size)
        {
            if (size < 100000L)
            {
                throw new ArgumentOutOfRangeException(size.ToString(), EncodedStrings.Decode("UwBpAHoAZQAgAGMAYQBuACcAdAAgAGIAZQAgAGwAZQBzAHMAIAB0AGgAYQBuACAAMQAwADAALAAwADAAMAAgAGIAeQB0AGUAcwAgACgAMQAwADAASwBCACkALgA="));
            }

            if (size > this.maximumFolderSize)
            {
                this.maximumFolderSize = size;
                this.TrimFolder();
            }

            this.maximumBufferSize = size;
            this.TrimBuffer();
        }

        public void SetMinimumCacheItemSize(long size)
        {
            if (size < 0L)
            {
                string s = EncodedStrings.Decode("bQBpAG4AaQBtAHUAbQBDAGEAYwBoAGUASQB0AGUAbQBTAGkAegBlAEkAbgBCAHkAdABlAHMA");
                throw new ArgumentOutOfRangeException(s, EncodedStrings.Decode("TQBpAG4AaQBtAHUAbQAgAHMAaQB6AGUAIABjAGEAbgAnAHQAIABiAGUAIABsAGUAcwBzACAAdABoAGEAbgAgADAAIABiAHkAdABlAHMALgA="));
            }

            // Only a higher minimum purges stored files smaller than it; a lower one just updates
            // the value and keeps existing items.
            if (size > this.minimumItemSize)
            {
                this.minimumItemSize = size;
                RemoveSmallItems();
            }

            this.minimumItemSize = size;
        }

        /// <summary>
        /// Evicts from position 0 until the total fits or the buffer is empty; files stay on disk.
        /// With a total of 10000500, the default limit and a 600-byte first item, one eviction
        /// leaves 9999900.
        /// </summary>
        private void TrimBuffer()
        {
            while (buffer.Count > 0 && totalBufferSize > maximumBufferSize)
            {
                string path = Path.Combine(this.cacheFolder, this.buffer.GetAt(0).GetFileName());
                FileInfo fileInfo = new FileInfo(path);
                this.totalBufferSize -= fileInfo.Length;
                this.buffer.RemoveAt(0);
            }
        }

        /// <summary>
        /// Walks the table in Hashtable order, which follows no age or use, deleting files and
        /// their buffered copies until the folder total fits. Keys are removed after the loop
        /// because a Hashtable cannot change while it is enumerated, and the removed-count bound
        /// stops the walk once every entry has been visited.
        /// </summary>
        private void TrimFolder()
        {
            IDictionaryEnumerator enumerator = this.cachedFiles.GetEnumerator();
            ArrayList removedKeys = new ArrayList();
            enumerator.Reset();
            enumerator.MoveNext();
            while (removedKeys.Count < this.cachedFiles.Count && this.totalFolderSize > this.maximumFolderSize)
            {
                string key = (string)enumerator.Key;
                string path = Path.Combine(this.cacheFolder, (string)enumerator.Value);
                FileInfo fileInfo = new FileInfo(path);
                if (buffer.Contains(key))
                {
                    CacheItem cacheItem = buffer.Find(key);
                    this.totalBufferSize -= fileInfo.Length;
                    buffer.Remove(cacheItem);
                }

                this.totalFolderSize -= fileInfo.Length;
                removedKeys.Add(key);
                File.Delete(path);
                enumerator.MoveNext();
            }

            foreach (string key in removedKeys)
            {
                this.cachedFiles.Remove(key);
            }
        }

        /// <summary>
        /// Compares actual file lengths, not item sizes, against the minimum, and defers table
        /// removals for the same enumeration reason as TrimFolder.
        /// </summary>
        private void RemoveSmallItems()
        {
            IDictionaryEnumerator enumerator = this.cachedFiles.GetEnumerator();
            ArrayList removedKeys = new ArrayList();
            enumerator.Reset();
            while (enumerator.MoveNext())
            {
                string key = (string)enumerator.Key;
                string path = Path.Combine(this.cacheFolder, (string)enumerator.Value);
                FileInfo fileInfo = new FileInfo(path);
                if (fileInfo.Length < this.minimumItemSize)
                {
                    if (buffer.Contains(key))
                    {
                        CacheItem cacheItem = buffer.Find(key);
                        this.totalBufferSize -= fileInfo.Length;
                        this.buffer.Remove(cacheItem);
                    }

                    this.totalFolderSize -= fileInfo.Length;
                    removedKeys.Add(key);
                    File.Delete(path);
                }
            }

            foreach (string key in removedKeys)
            {
                this.cachedFiles.Remove(key);
            }
        }

        #region ICachingManager

        CallDetails ICachingManager.GetCallDetails(ServiceCall call, string argument) { return this.GetCallDetails(call, argument); }

        void ICachingManager.RemoveCallDetails(ServiceCall call, string argument) { this.RemoveCallDetails(call, argument); }

        string ICachingManager.CreateCallKey(ServiceCall call, string argument) { return this.CreateCallKey(call, argument); }

        void ICachingManager.Add(CacheItem cacheItem, bool replace, string callKey) { this.Add(cacheItem, replace, callKey); }

        bool ICachingManager.Contains(string request, string callKey) { return this.Contains(request, callKey); }

        /// <summary>
        /// Turns the request into a key with CacheUtility.CreateKey, as Contains does.
        /// </summary>
        CacheItem ICachingManager.FindBufferedItem(string request) { return this.GetBufferedItem(CacheUtility.CreateKey(request)); }

        void ICachingManager.Remove(CacheItem cacheItem) { this.Remove(cacheItem); }

        #endregion

        /// <summary>
        /// The second argument is the call key looked up in the index. An empty one makes every
        /// item valid without an expiry check.
        /// </summary>
        private bool IsValid(CacheItem callInformation, string callID)
        {
            if (string.IsNullOrEmpty(callID))
            {
                return true;
            }

            Dictionary<string, CallDetails> calls = this.callIndex.GetCalls();
            CallDetails callDetails = calls.ContainsKey(callID) ? calls[callID] : null;
            string currentCallId = (callDetails != null) ? callDetails.CallID : null;
            if (callInformation.GetCallId() == currentCallId &&
                (callInformation.GetLifetime() == TimeSpan.MaxValue || DateTime.Now <= callInformation.GetExpiration()))
            {
                return true;
            }

            // An invalid item is removed from both buffer and disk as a side effect, so a false
            // result also evicts it.
            this.Remove(callInformation);
            return false;
        }
    }
}
