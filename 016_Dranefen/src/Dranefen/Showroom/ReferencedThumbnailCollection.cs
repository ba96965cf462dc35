/*
 * Typed list of Thumbnail references that can be filled from another such list and can report the
 * full file names of its entries. Copying shares the same Thumbnail objects. Clearing deselects
 * every thumbnail the list held, because OnClear runs while the items are still present.
 */
namespace Dranefen.Showroom
{
    using System;
    using System.Collections;
    using System.Collections.Generic;

    public sealed class ReferencedThumbnailCollection : CollectionBase
    {
        public ReferencedThumbnailCollection()
        {
        }

        /// <summary>
        /// source must be non-null, since CopyFrom reads its Count directly.
        /// </summary>
        public ReferencedThumbnailCollection(ReferencedThumbnailCollection source)
        {
            this.CopyFrom(source);
        }

        public Thumbnail this[int index]
        {
            get { return (Thumbnail) base.List[index]; }
            set { base.List[index] = value; }
        }

        public void Add(ref Thumbnail thumbnail)
        {
            base.List.Add(thumbnail);
        }

        public void Remove(ref Thumbnail thumbnail)
        {
            base.List.Remove(thumbnail);
        }

        public int GetThumbnailIndex(ref Thumbnail thumbnail)
        {
            return base.List.IndexOf(thumbnail);
        }

        public bool IsThumbnailInList(ref Thumbnail thumbnail)
        {
            return (base.List.IndexOf(thumbnail) != -1);
        }

        public void CopyFrom(ReferencedThumbnailCollection source)
        {
            // Clear deselects the current entries first. If source is this same list, it is
            // emptied before the loop reads it, so the result is an empty list.
            this.Clear();
            for (var i = 0; i < source.Count; i++)
            {
                var thumbnail = source[i];
                // A local copy is needed because Add takes a ref parameter and an indexer result
                // cannot be passed by ref.
                this.Add(ref thumbnail);
            }
        }

        public string[] GetFileNames()
        {
            var strArray = new string[base.Count];
            for (var i = 0; i < base.Count; i++)
            {
                // Every entry needs a non-null Info; names come back in list order.
                strArray[i] = this[i].Info.FullName;
            }
            return strArray;
        }

        public List<string> GetFileNamesList()
        {
            // The capacity is preset to Count, so the list does not grow while it is filled.
            var list = new List<string>(base.Count);
            for (var i = 0; i < base.Count; i++)
            {
                list.Add(this[i].Info.FullName);
            }
            return list;
        }

        protected override void OnClear()
        {
            // CollectionBase calls OnClear before it empties its inner list, so this loop still
            // sees every thumbnail.
            foreach (Thumbnail thumbnail in this)
            {
                thumbnail.Selected = false;
            }
        }
    }
}
