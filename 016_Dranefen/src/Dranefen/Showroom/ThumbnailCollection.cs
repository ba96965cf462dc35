using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Threading;

using Dranefen.General;
using Bindings;
using Cameras;

namespace Dranefen.Showroom
{
	#region ThumbnailCollection class
	/// <summary>
	/// Represents a collection of Thumbnail objects.
	/// </summary>
	public sealed class ThumbnailCollection : CollectionBase, IDisposable
	{
		#region Private fields
		private Board container;
		private bool suspendReposition;
		private bool suspendAnimation;
		#endregion

		#region Internal fields
		internal bool NotifyOnDeselect = true;
		#endregion

		#region Constructor
		/// <summary>
		/// Initializes a new ThumbnailCollection instance.
		/// </summary>
		/// <param name="container">The Board object that generates this collection.</param>
		public ThumbnailCollection(Board container)
		{
			this.container = container;
		}
		#endregion

		#region Board / BoardCollection / Showroom properties
		/// <summary>
		/// Gets the Board object that contains this ThumbnailCollection object.
		/// </summary>
		public Board Board
		{
			get { return container; }
		}

		/// <summary>
		/// Gets the BoardCollection object that contains this ThumbnailCollection object.
		/// </summary>
		public BoardCollection BoardCollection
		{
			get { return this.Board.BoardCollection; }
		}

		/// <summary>
		/// Gets the Showroom object that contains the Board.
		/// </summary>
		public ShowroomBase Showroom
		{
			get { return this.Board.Showroom; }
		}
		#endregion

		#region Scene (internal)
		[System.Runtime.CompilerServices.SpecialName]
		internal Room GetScene() { return this.Board.GetScene(); }
		#endregion

		#region Items property
		/// <summary>
		/// Gets or sets the Thumbnail at the specified index.
		/// </summary>
		public Thumbnail this[int index]
		{
			get { return (Thumbnail)List[index]; }
			set { List[index] = value; }
		}
		#endregion

		#region Reposition / Animation suspension methods
		/// <summary>
		/// Prevents the thumbnail repositioning.
		/// </summary>
		public void SuspendReposition()
		{
			suspendReposition = true;
		}

		/// <summary>
		/// Resumes the thumbnail repositioning. (without performing repositioning right away)
		/// </summary>
		public void ResumeReposition()
		{
			ResumeReposition(false);
		}

		/// <summary>
		/// Resumes the thumbnail repositioning.
		/// </summary>
		/// <param name="performReposition">Specifies whether the repositioning will be performed right away.</param>
		public void ResumeReposition(bool performReposition)
		{
			suspendReposition = false;
			if (performReposition)
				Reposition();
		}

		/// <summary>
		/// Gets a value indicating whether the thumbnail animation is suspended for this Board.
		/// </summary>
		public bool AnimationSuspended
		{
			get { return suspendAnimation; }
		}

		/// <summary>
		/// Freezes the thumbnails' current position, and maintains their position until the animation is resumed with ResumeAnimation() method.
		/// </summary>
		public void SuspendAnimation()
		{
			suspendAnimation = true;
		}

		/// <summary>
		/// Resumes the animation of the thumbnails.
		/// </summary>
		public void ResumeAnimation()
		{
			suspendAnimation = false;
		}
		#endregion

		#region Add methods
		/// <overloads>Adds a Thumbnail object to the list.</overloads>
		/// <summary>
		/// Adds a Thumbnail object to the list.
		/// </summary>
		/// <param name="thumbnail">A Thumbnail object.</param>
		public void Add(Thumbnail thumbnail)
		{
			Add(thumbnail, false, false, -1, true);
		}

		/// <summary>
		/// Adds a Thumbnail object to the list.
		/// </summary>
		/// <param name="thumbnail">A Thumbnail object.</param>
		/// <param name="index">Index position of the object.</param>
		public void Add(Thumbnail thumbnail, int index)
		{
			Add(thumbnail, false, false, index, true);
		}

		/// <summary>
		/// Adds a Thumbnail object to the list.
		/// </summary>
		/// <param name="thumbnail">A Thumbnail object.</param>
		/// <param name="loadTexture">Specifies to load the texture of this image.</param>
		/// <param name="asyncTextureLoading">Specifies to load the texture of this image asynchronously.</param>
		public void Add(Thumbnail thumbnail, bool loadTexture, bool asyncTextureLoading)
		{
			Add(thumbnail, loadTexture, asyncTextureLoading, -1, true);
		}

		/// <summary>
		/// Adds a Thumbnail object to the list.
		/// </summary>
		/// <param name="thumbnail">A Thumbnail object.</param>
		/// <param name="loadTexture">Specifies to load the texture of this image.</param>
		/// <param name="asyncTextureLoading">Specifies to load the texture of this image asynchronously.</param>
		/// <param name="index">Index position of the object, or -1 to append it.</param>
		/// <param name="addToFileList">Specifies to add this image to the list of image files in the Showroom object.</param>
		public void Add(Thumbnail thumbnail, bool loadTexture, bool asyncTextureLoading, int index, bool addToFileList)
		{
			// The whole mutation runs under the showroom render lock so the renderer never sees
			// the list and the scene items out of step; the count-changed event is raised after
			// the lock is released, so handlers run without holding it.
			Monitor.Enter(Showroom.renderLock);
			try
			{
				if (index == -1)
					List.Add(thumbnail);
				else
					List.Insert(index, thumbnail);
				// The thumbnail is added to the scene as well as to this list; Remove takes it out
				// of both, and the two must be kept paired.
				this.GetScene().Items.Add(thumbnail);
				if (loadTexture)
					if (asyncTextureLoading)
						thumbnail.LoadTextureAsync();
					else
						thumbnail.LoadTexture();

				// An appended thumbnail only has to place itself, but an insert shifts every later
				// thumbnail, so the range from the insert point to the end is laid out again. For
				// example, inserting at 2 into five items repositions indexes 2 to 5 of the six.
				if (!suspendReposition)
					if (index == -1)
						thumbnail.Reposition();
					else
						Reposition(index, Count);
				if (addToFileList)
				{
					// The shared file list holds each path at most once, even when several
					// thumbnails show the same file.
					if (!Showroom.FileList.Contains(thumbnail.Info.FullName))
						Showroom.FileList.Add(thumbnail.Info.FullName);
				}
				else
					thumbnail.AddedToFileList = false;
			}
			finally
			{
				Monitor.Exit(Showroom.renderLock);
			}

			Showroom.OnThumbnailsCountChanged(this.Showroom, new BoardEventArgs(Board));
		}
		#endregion

		#region Remove method
		/// <summary>
		/// Removes a Thumbnail object from the list.
		/// </summary>
		/// <param name="thumbnail">A Thumbnail object.</param>
		public void Remove(Thumbnail thumbnail)
		{
			Monitor.Enter(Showroom.renderLock);
			try
			{
				List.IndexOf(thumbnail);
				List.Remove(thumbnail);
				this.GetScene().Items.Remove(thumbnail);
				thumbnail.UnloadTexture();
				// Deselect notifications are switched off while the removed thumbnail is
				// deselected, so no selection-change work is done for an item that is leaving, and
				// then switched back on for ordinary deselects.
				NotifyOnDeselect = false;
				thumbnail.Deselect();
				NotifyOnDeselect = true;
				// The path is removed from the shared file list even if another thumbnail still
				// shows the same file, because Add keeps only one entry per path.
				Showroom.FileList.Remove(thumbnail.Info.FullName);
			}
			finally
			{
				Monitor.Exit(Showroom.renderLock);
			}

			// Layout runs after the lock is released, so the remaining thumbnails close the gap;
			// it does nothing while reposition is suspended.
			Reposition();
			Showroom.OnThumbnailsCountChanged(Showroom, new BoardEventArgs(Board));
		}
		#endregion

		#region Reposition methods
		/// <summary>
		/// Rearranges the position of all the thumbnails according to the layout of the board for which this collection belongs.
		/// </summary>
		/// <remarks>This method also can be used in order to update the position of the thumbnails after an animation is completed or any related settings have been changed.</remarks>
		public void RepositionWithoutAnimation()
		{
			// Animation is suspended around the call so every thumbnail jumps straight to its
			// place; the previous animation state is not restored, so it is always resumed
			// afterwards.
			SuspendAnimation();
			Reposition();
			ResumeAnimation();
		}

		/// <overloads>Rearranges the position of all the thumbnails according to the layout of the board for which this collection belongs.</overloads>
		/// <summary>
		/// Rearranges the position of all the thumbnails according to the layout of the board for which this collection belongs.
		/// </summary>
		public void Reposition()
		{
			Reposition(false, 0, this.Count);
		}

		/// <summary>
		/// Rearranges the position of all the thumbnails according to the layout of the board for which this collection belongs.
		/// </summary>
		/// <param name="threeSteps">Specifies all the thumbnails should be grouped and hidden temporarily before being resumed to new layout.</param>
		public void Reposition(bool threeSteps)
		{
			Reposition(threeSteps, 0, this.Count);
		}

		/// <summary>
		/// Rearranges the position of all the thumbnails according to the layout of the board for which this collection belongs.
		/// </summary>
		/// <param name="startIndex">The index of the first thumbnail to reposition.</param>
		/// <param name="endIndex">The index of the last thumbnail to reposition.</param>
		public void Reposition(int startIndex, int endIndex)
		{
			Reposition(false, startIndex, endIndex);
		}

		/// <summary>
		/// Rearranges the position of all the thumbnails according to the layout of the board for which this collection belongs.
		/// </summary>
		/// <param name="threeSteps">Specifies all the thumbnails should be grouped and hidden temporarily before being resumed to new layout.</param>
		/// <param name="startIndex">The index of the first thumbnail to reposition.</param>
		/// <param name="endIndex">The index of the last thumbnail to reposition.</param>
		public void Reposition(bool threeSteps, int startIndex, int endIndex)
		{
			// While suspended, the call does nothing and no later catch-up happens unless
			// ResumeReposition(true) or Reposition is called.
			if (suspendReposition)
				return;

			// endIndex is exclusive and clamped to Count, so callers may pass Count or more to
			// mean "through the end".
			if (endIndex > Count)
				endIndex = Count;

			// Rows and columns are worked out before targets are computed, since the targets
			// depend on them, and again afterwards.
			Board.AutoRowsColumns();
			// Any running thumbnail animation is cleared first, so new targets do not mix with old
			// ones.
			Board.ClearThumbnailsAnimation();

			if (suspendAnimation)
				for (int i = startIndex; i < endIndex; i++)
					this[i].Reposition(false);
			else
			{
				// Key times are offsets from the scene's current position. For example, with
				// position 1000 and AnimationDuration 400, the hide step lands at 1200 and the
				// final layout at 1400.
				int animTime = GetScene().Position;
				ItemSelector position = new ItemSelector(animTime), positionHide = null;
				if (threeSteps)
					positionHide = new ItemSelector(animTime + this.BoardCollection.AnimationDuration / 2);
				ItemSelector next = new ItemSelector(animTime + this.BoardCollection.AnimationDuration);
				for (int i = startIndex; i < endIndex; i++)
					this[i].ComputeLayoutTargets(ref position, ref positionHide, ref next);

				// The selectors are written in time order, with the hide step only when threeSteps
				// is set.
				GetScene().Slots.w(position);
				if (threeSteps)
					GetScene().Slots.w(positionHide);
				GetScene().Slots.w(next);
			}

			Board.AutoRowsColumns();
			Showroom.UpdateScene();
		}
		#endregion

		#region IndexOf method
		/// <summary>
		/// Returns the zero-based position of a specified value in the list.
		/// </summary>
		/// <param name="thumbnail">A Thumbnail object.</param>
		/// <returns>The zero-based position of the specified value in the list. If the value is not found, the index returned is -1.</returns>
		public int IndexOf(Thumbnail thumbnail)
		{
			return List.IndexOf(thumbnail);
		}
		#endregion

		#region Contains method
		/// <summary>
		/// Determines whether an element is in the list.
		/// </summary>
		/// <param name="thumbnail">A Thumbnail object.</param>
		/// <returns>True if the value is found in the list, otherwise false.</returns>
		public bool Contains(Thumbnail thumbnail)
		{
			return (List.IndexOf(thumbnail) != -1);
		}
		#endregion

		#region Selection methods / property
		/// <summary>
		/// Selects all the Thumbnail objects in this collection.
		/// </summary>
		public void SelectAll()
		{
			// The scene is refreshed once after all thumbnails change, rather than once per
			// thumbnail.
			foreach (Thumbnail thumb in this)
				thumb.Select();
			Showroom.UpdateScene();
		}

		/// <summary>
		/// Deselects all the Thumbnail objects in this collection.
		/// </summary>
		public void ClearSelection()
		{
			for (int i = 0; i < Count; i++)
				this[i].Deselect();
			Showroom.UpdateScene();
		}

		/// <summary>
		/// Determines whether this collection contains selected thumbnails.
		/// </summary>
		/// <returns>True if this collection contains selected thumbnails, otherwise false.</returns>
		public bool ContainsSelectedThumbnails()
		{
			// This scans the whole list even after a selected thumbnail is found; an empty
			// collection returns false.
			bool selected = false;
			foreach (Thumbnail thumb in this)
				if (thumb.Selected)
					selected = true;
			return selected;
		}

		/// <summary>
		/// Returns the selected Thumbnail objects in this collection.
		/// </summary>
		/// <returns>A ReferencedThumbnailCollection object containing the selected Thumbnail objects.</returns>
		public ReferencedThumbnailCollection GetSelectedThumbnails()
		{
			ReferencedThumbnailCollection selected = new ReferencedThumbnailCollection();
			foreach (Thumbnail thumb in this)
				if (thumb.Selected)
				{
					Thumbnail selectedThumb = thumb;
					// A local copy is passed by ref, so the loop variable itself is never passed.
					selected.Add(ref selectedThumb);
				}
			return selected;
		}
		#endregion

		#region GetPaths method
		/// <summary>
		/// Returns the paths of the images in this list.
		/// </summary>
		/// <returns>A List of String objects.</returns>
		public List<string> GetPaths()
		{
			// Paths come back in collection order, one per thumbnail, so duplicates appear as
			// often as the thumbnails do.
			List<string> paths = new List<string>(Count);
			for (int i = 0; i < Count; i++)
				paths.Add(this[i].Info.FullName);
			return paths;
		}
		#endregion

		#region LoadFromFileList and LoadRecentlyOpenedImages methods
		/// <summary>
		/// Loads the images in the specified path.
		/// </summary>
		/// <param name="path">The path of the directory that contains the images to load.</param>
		/// <param name="searchPattern">The search pattern of the files to load.</param>
		public void LoadFromFileList(string path, string searchPattern)
		{
			// Layout is suspended while many thumbnails are added, so each Add skips its own
			// reposition. Note that ResumeReposition(false) does not lay them out afterwards, so
			// the caller must call Reposition.
			SuspendReposition();
			try
			{
				// Directory.GetFiles throws for a missing or invalid path. If an exception
				// escapes, reposition is still resumed, because the resume call is in a
				// finally.
				string[] files = Directory.GetFiles(path, searchPattern);
				for (int i = 0; i < files.Length; i++)
				{
					Thumbnail thumb = new Thumbnail(this, files[i].ToString());
					Add(thumb);
				}
			}
			catch { throw; }
			finally { ResumeReposition(); }
		}

		/// <overloads>Loads the images in the specified path.</overloads>
		/// <summary>
		/// Loads the images in the specified path for each of the search patterns.
		/// </summary>
		/// <param name="path">The path of the directory that contains the images to load.</param>
		/// <param name="searchPatterns">The search patterns of the files to load.</param>
		public void LoadFromFileList(string path, string[] searchPatterns)
		{
			// Each pattern is loaded separately, so a file matching two patterns is added twice as
			// thumbnails, while its path appears only once in the file list.
			foreach (string searchPattern in searchPatterns)
				LoadFromFileList(path, searchPattern);
		}
		#endregion

		#region OnClear override
		/// <summary>
		/// Performs additional custom processes when clearing the contents of the CollectionBase.
		/// </summary>
		protected override void OnClear()
		{
			// Textures are unloaded, and the thumbnails leave the scene and the file list, before
			// the base clear empties the list, while they can still be reached.
			Monitor.Enter(Showroom.renderLock);
			try
			{
				foreach (Thumbnail thumb in this)
				{
					thumb.UnloadTexture();
					this.GetScene().Items.Remove(thumb);
					if (thumb.AddedToFileList)
						Showroom.FileList.Remove(thumb.Info.FullName);
				}
			}
			finally
			{
				Monitor.Exit(Showroom.renderLock);
			}
			base.OnClear();
		}

		/// <summary>
		/// Performs additional custom processes after clearing the contents of the CollectionBase.
		/// </summary>
		protected override void OnClearComplete()
		{
			base.OnClearComplete();
			Showroom.OnThumbnailsCountChanged(this.Showroom, new BoardEventArgs(Board));
		}
		#endregion

		#region IDisposable Members
		/// <summary>
		/// Releases all unmanaged resources used by this collection.
		/// </summary>
		public void Dispose()
		{
			// Only the thumbnails are disposed; the list itself keeps its references.
			foreach (Thumbnail thumb in this)
				Memory.DisposeObject(thumb);
		}
		#endregion
	}
	#endregion

	#region ThumbnailEventArgs class
	/// <summary>
	/// Provides data for the ThumbnailsDictionary class.
	/// </summary>
	public sealed class ThumbnailEventArgs : EventArgs
	{
		#region Private fields
		private Thumbnail thumbnail;
		#endregion

		#region Constructor
		/// <summary>
		/// Initializes a new ThumbnailEventArgs instance.
		/// </summary>
		/// <param name="thumbnail">A Thumbnail object.</param>
		public ThumbnailEventArgs(Thumbnail thumbnail)
		{
			this.thumbnail = thumbnail;
		}
		#endregion

		#region Thumbnail property
		/// <summary>
		/// Gets the Thumbnail object of this instance.
		/// </summary>
		public Thumbnail Thumbnail
		{
			get { return thumbnail; }
		}
		#endregion
	}
	#endregion

	#region ThumbnailsDictionary class
	/// <summary>
	/// Represents a <see cref="Dictionary<TKey,TValue>"/> of Thumbnail objects for fast indexing.
	/// </summary>
	/// <remarks>The key value indexing is only accessible from internal classes.</remarks>
	public sealed class ThumbnailsDictionary : IUpdatableThumbnailsDictionary
	{
		#region Private fields
		/// <summary>
		/// A path maps to a list because more than one thumbnail can show the same file.
		/// </summary>
		private Dictionary<string, List<Thumbnail>> dictionary = new Dictionary<string, List<Thumbnail>>();
		#endregion

		#region GetThumbnailsCount method
		/// <summary>
		/// Returns the total number of Thumbnail objects held in this dictionary.
		/// </summary>
		public int GetThumbnailsCount()
		{
			int thumbnailsCount = 0;
			foreach (KeyValuePair<string, List<Thumbnail>> pair in dictionary)
				thumbnailsCount += pair.Value.Count;
			return thumbnailsCount;
		}
		#endregion

		#region GetThumbnail method
		/// <summary>
		/// Returns the matching Thumbnail object(s) of the specified path.
		/// </summary>
		/// <param name="path">The path to search for.</param>
		/// <returns>The list of Thumbnail objects with the same path.</returns>
		public List<Thumbnail> GetThumbnail(string path)
		{
			// This returns null, not an empty list, when the path is absent; the returned list is
			// the dictionary's own.
			if (dictionary.ContainsKey(path))
				return dictionary[path];
			else
				return null;
		}
		#endregion

		#region ContainsPath method
		/// <summary>
		/// Determines whether the ThumbnailsDictionary contains a Thumbnail object by the the specified path.
		/// </summary>
		/// <param name="path">The path to search for.</param>
		/// <returns>Returns true if any Thumbnail object by the path specified is found under this dictionary, otherwise false.</returns>
		public bool ContainsPath(string path)
		{
			return dictionary.ContainsKey(path);
		}
		#endregion

		#region Add method
		// This is internal because it will be called by other event handler when adding a Thumbnail to ThumbnailCollection.
		void IUpdatableThumbnailsDictionary.Add(Thumbnail thumbnail)
		{
			string path = thumbnail.Info.FullName;
			// The list for a path is created on the first thumbnail with that path.
			if (!dictionary.ContainsKey(path))
				dictionary.Add(path, new List<Thumbnail>());
			try
			{
				dictionary[path].Add(thumbnail);
			}
			catch (Exception ex)
			{
				throw ex;
			}
		}
		#endregion

		#region Remove method
		// This is internal because it will be called by other event handler when removing a Thumbnail to ThumbnailCollection.
		void IUpdatableThumbnailsDictionary.Remove(Thumbnail thumbnail)
		{
			string path = thumbnail.Info.FullName;
			if (dictionary.ContainsKey(path))
			{
				List<Thumbnail> thumbs = dictionary[path];
				// When the last thumbnail for a path goes, the key is dropped, so ContainsPath and
				// GetThumbnail never see an empty list. A count of one drops the key whichever
				// thumbnail is passed.
				if (thumbs.Count == 1)
					dictionary.Remove(path);
				else
					dictionary[path].Remove(thumbnail);
			}
		}
		#endregion

		#region Clear method
		// This is internal because it will be called by other event handler when clearing Thumbnails from ThumbnailCollection.
		void IUpdatableThumbnailsDictionary.Clear(Thumbnail thumbnail)
		{
			// The argument is ignored; every path is cleared.
			dictionary.Clear();
		}
		#endregion
	}
	#endregion

	#region ThumbnailsDropEventArgs class
	/// <summary>
	/// Provides data for the ThumbnailsDragDrop event.
	/// </summary>
	public sealed class ThumbnailsDropEventArgs : EventArgs
	{
		#region Private fields
		private Board destinationBoard;
		private Thumbnail destinationThumbnail;
		private ReferencedThumbnailCollection draggedItems;
		#endregion

		#region Constructors
		/// <summary>
		/// Initializes a new ThumbnailsDropEventArgs instance.
		/// </summary>
		/// <param name="destinationBoard">Specifies the Board object the sources have been dragged to.</param>
		/// <param name="draggedItems">Specifies the collection of the images that have been dragged.</param>
		public ThumbnailsDropEventArgs(Board destinationBoard, ReferencedThumbnailCollection draggedItems)
		{
			this.destinationBoard = destinationBoard;
			this.draggedItems = draggedItems;
		}

		/// <summary>
		/// Initializes a new ThumbnailsDropEventArgs instance.
		/// </summary>
		/// <param name="destinationBoard">Specifies the Board object the sources have been dragged to.</param>
		/// <param name="destinationThumbnail">Specifies the Thumbnail object as the destination.</param>
		/// <param name="draggedItems">Specifies the collection of the images that have been dragged.</param>
		public ThumbnailsDropEventArgs(Board destinationBoard, Thumbnail destinationThumbnail, ReferencedThumbnailCollection draggedItems) : this(destinationBoard, draggedItems)
		{
			// Without this constructor the destination thumbnail is null, meaning the items were
			// dropped on the board itself.
			this.destinationThumbnail = destinationThumbnail;
		}
		#endregion

		#region DestinationBoard / DestinationThumbnail / DraggedItems properties
		/// <summary>
		/// Gets the Board object the images have been dragged to.
		/// </summary>
		public Board DestinationBoard
		{
			get { return destinationBoard; }
		}

		/// <summary>
		/// Gets the Thumbnail object the images have been dragged to.
		/// </summary>
		public Thumbnail DestinationThumbnail
		{
			get { return destinationThumbnail; }
		}

		/// <summary>
		/// Gets the collection of the images that have been dragged.
		/// </summary>
		public ReferencedThumbnailCollection DraggedItems
		{
			get { return draggedItems; }
		}
		#endregion
	}
	#endregion
}
