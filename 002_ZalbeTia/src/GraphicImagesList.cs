/*
 * Holds an ordered list of GraphicImage objects and, unless it was built as a selection list,
 * reports each add, insert, remove and clear to its IGraphicImagesListHolder parent through OnAdd,
 * OnRemove or OnClear after the inner list has changed. Overloads without a reposition argument
 * pass true. Indexing, lookup and enumeration read the inner list directly.
 */
using System;
using System.Collections.Generic;

namespace ZalbeTia
{
	public sealed class GraphicImagesList : IEnumerable<GraphicImage>
	{
		private List<GraphicImage> list = new List<GraphicImage>();
		private IGraphicImagesListHolder parent;
		/// <summary>
		/// When true, changes stay local and the parent is never called, so the same images can be
		/// tracked without triggering the holder's add or remove handling.
		/// </summary>
		private bool isSelection;

		public GraphicImagesList( IGraphicImagesListHolder parent, bool isSelection)
		{
			this.parent = parent;
			this.isSelection = isSelection;
		}

		public GraphicImage this[int index]
		{
			get { return list[index]; }
		}

		public IGraphicImagesListHolder Parent
		{
			get { return parent;  }
		}
		
		public int Count
		{
			get{ return list.Count; }
		}
		
		public int Add( GraphicImage image)
		{
			return Add( image, true);
		}
		
		public int Add( GraphicImage image, bool reposition)
		{
			list.Add( image);
			if( isSelection == false)
				Parent.OnAdd( image, reposition);
		
			// The image was appended, so its index is Count-1; adding to a list of three returns
			// 3.
			return list.Count-1;
		}
		
		public void Insert( int index, GraphicImage image)
		{
			Insert( index, image, true);
		}
		
		public void Insert( int index, GraphicImage image, bool reposition)
		{
			list.Insert( index, image);
			if( isSelection == false)
				Parent.OnAdd( image, reposition);
		}
		
		public void Remove( GraphicImage image)
		{
			Remove( image, true);
		}
		
		public void Remove( GraphicImage image, bool reposition)
		{
			list.Remove( image);
			if( isSelection == false)
				Parent.OnRemove( image, reposition);
		}
		
		public void RemoveAt( int index)
		{
			RemoveAt( index, true);
		}
		
		public void RemoveAt( int index, bool reposition)
		{
			// Read the image before removing it so the parent can be told which image left; a bad
			// index throws here, before the list changes.
			GraphicImage gi = list[index];
			list.RemoveAt( index);
			if( isSelection == false)
				Parent.OnRemove( gi, reposition);
		}
		
		public void Clear()
		{
			list.Clear();
			if( isSelection == false)
				Parent.OnClear();
		}
		
		public int IndexOf( GraphicImage image)
		{
			return list.IndexOf( image);
		}
		
		public bool Contains( GraphicImage image)
		{
			return list.Contains( image);
		}

		#region Enumerator

		public IEnumerator<GraphicImage> GetEnumerator()
		{
			return list.GetEnumerator();
		}
		
		System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
		{
			return list.GetEnumerator();	
		}

		#endregion
	}
}
