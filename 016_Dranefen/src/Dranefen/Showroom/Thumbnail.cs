/*
 * Represents one image file as a textured item on a showroom board, handling its texture,
 * placement, selection and transfer between boards. Each thumbnail registers itself in the shared
 * AllThumbnails dictionary and reaches its board, showroom and texture manager through its
 * container collection. Textures are keyed by a hash of the file path and a quality level.
 * UpdateQuality picks that level from the on-screen area, and LoadTexture builds or reuses the
 * texture under that key. Layout comes from the thumbnail's index in its collection, which GetCell
 * turns into a column, row and level. Reposition then either applies the layout at once or records
 * keyframes in the scene's animation slots.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.IO;
using System.Drawing;
using SlimDX;
using SlimDX.Direct3D9;
using Dranefen.Thumbnails;
using Dranefen.Showroom.Properties;
using Bindings;
using Animation;
using Items;
using Cameras;

namespace Dranefen.Showroom
{
	public sealed partial class Thumbnail : Item, IDisposable
	{
		new public enum TextureLoadingStates { Unloaded, Started, Loaded, Error }

		/// <summary>
		/// Shared registry of all live thumbnails; constructors and the Info setter add to it, and
		/// Dispose removes from it.
		/// </summary>
		public static ThumbnailsDictionary AllThumbnails = new ThumbnailsDictionary();

		/// <summary>
		/// Gives access to AllThumbnails through its updatable interface, which is the view used
		/// for Add and Remove here.
		/// </summary>
		static IUpdatableThumbnailsDictionary UpdatableThumbnails { get { return AllThumbnails; } }
		
		#region Fields

		string thumbnailPath;

		/// <summary>
		/// Source file of the thumbnail; its FullName feeds the texture keys built in
		/// UpdateTextureCount.
		/// </summary>
		FileInfo info;
		ItemTypes type = ItemTypes.Thumbnail;
		
		Color color = Color.Gray;
		
		/// <summary>
		/// True while the thumbnail sits on the board's visible ThumbnailsLevel, as set by
		/// Reposition and ComputeLayoutTargets.
		/// </summary>
		bool inScene;
		/// <summary>
		/// Default TextureLoadingState is Unloaded
		/// </summary>
		TextureLoadingStates textureLoadingState;

		/// <summary>
		/// Texture-manager key of the texture currently held; 0 after CleanTextureParams.
		/// </summary>
		int textureCount;

		/// <summary>
		/// Container of Thumbnail
		/// </summary>
		ThumbnailCollection container;

		ITextureManager textureManager;
		
		/// <summary>
		/// Thumbnail will loaded in this quality
		/// </summary>
		ThumbnailSize size;

		/// <summary>
		/// Key for the quality most recently chosen by UpdateQuality; 0 means no quality has been
		/// computed yet, which makes LoadTexture call UpdateQuality first.
		/// </summary>
		int valueOfTextureCount;
		/// <summary>
		/// Quality of the loaded texture
		/// </summary>
		ThumbnailSize textureLoadedQuality;

		/// <summary>
		/// Width and height of the loaded bitmap relative to the square texture size; (1,1) until a
		/// texture is loaded and is treated by LoadTexture as "not yet known".
		/// </summary>
		SizeF aspectRatio = new SizeF(1, 1);

		/// <summary>
		/// If you need to remove Thumbnail from collection, but don't want to dispose it.
		/// </summary>
		public bool MarkCut;

		public bool AddedToFileList = true;

		public string Name;

		bool aspectSet = true;

		#endregion
		
		#region ctor

		/// <summary>
		/// Initializes new thumbnail
		/// </summary>
		/// <param name="container"></param>
		/// <param name="path"></param>
		public Thumbnail(ThumbnailCollection container, string path)
		{
			// The container must be assigned first, because Board and therefore Board.Showroom are
			// reached through it.
			this.container = container;
			textureManager = Board.Showroom;
			Scale = new Vector3(1, 1, 0.05f);

			Name = path;

			// New thumbnails start fully transparent until Reposition gives them a visible alpha.
			Alpha = 0;
			info = new FileInfo(path);
			UpdatableThumbnails.Add(this);
		}
		
		/// <summary>
		/// Clones Thumbnail
		/// </summary>
		/// <param name="sourceThumbnail"></param>
		public Thumbnail(Thumbnail sourceThumbnail)
		{
			// Copies every instance field that reflection returns for Thumbnail from the source,
			// including the texture keys, so the clone starts out sharing the source's texture
			// key.
			var fields = typeof(Thumbnail).GetFields(System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic);
			foreach (var field in fields) field.SetValue(this, field.GetValue(sourceThumbnail));

			// The clone is hidden and registered separately, just like a newly created thumbnail.
			Alpha = 0;
			UpdatableThumbnails.Add(this);
		}

		public Thumbnail(ThumbnailCollection container, Thumbnail sourceThumbnail): this(sourceThumbnail)
		{
			// Replaces the copied container so the clone belongs to the target collection instead
			// of the source's.
			this.container = container;
		}

		static Thumbnail()
		{

		}

		#endregion

		#region Properties

		public bool InScene { get { return inScene; } }
		public override ItemTypes Type { get { return type; } }
		public FileInfo Info
		{
			get { return info; }
			set
			{
				// Assigning the same FileInfo instance does nothing; a different file unregisters
				// the thumbnail and unloads its texture, then loads synchronously at the
				// recomputed quality and registers again.
				if (info == value) return;
				Dispose();
				info = value;

				UpdateQuality();

				LoadTexture();

				UpdatableThumbnails.Add(this);
			}
		}

		/// <summary>
		/// Position within the owning collection, which GetCell turns into a grid cell.
		/// </summary>
		public override int Index { get { return ThumbnailCollection.IndexOf(this); } }
		public override Color Color { get { return color; } set { color = value; } }
		/// <summary>
		/// Returns texture
		/// </summary>
		public Texture Texture
		{
			get
			{
				// When the loaded quality no longer matches the wanted size and the thumbnail is
				// visible, the state drops back to Unloaded so a later LoadTextureAsync can queue
				// a reload; the old texture is still returned meanwhile.
				if (textureLoadingState == TextureLoadingStates.Loaded && textureLoadedQuality != size)
				{
					if (inScene) textureLoadingState = TextureLoadingStates.Unloaded;
				}

				if (textureManager.ContainsKey(textureCount))
				{
					return textureManager.GetTexture(textureCount);
				}
				else
				{
					// If the manager no longer holds the key but the state still says Loaded, the
					// parameters are reset so the thumbnail can be loaded again.
					if (textureLoadingState == TextureLoadingStates.Loaded) CleanTextureParams();
					return null;
				}
			}
		}
		public ThumbnailCollection ThumbnailCollection { get { return container; } }
		public ThumbnailSize LoadedTextureQuality { get { return textureLoadedQuality; } }
		public string ThumbnailPath
		{ get { return string.IsNullOrEmpty(thumbnailPath) ? thumbnailPath = ThumbnailsManager.GetThumbnail(Info.FullName, new System.Drawing.Size((int)size, (int)size)).ThumbnailPath : thumbnailPath; } }

		public TextureLoadingStates TextureLoadingState { get { return textureLoadingState; } }
		public Device Device { get { return Board.Device; } }
		public BoardCollection BoardCollection { get { return Board.BoardCollection; } }
		public Board Board { get { return ThumbnailCollection.Board; } }

		internal Room GetBoardHandle()
		{
			return Board.GetScene();
		}

		public ShowroomBase Showroom { get { return container.Showroom; } }

		#endregion

		#region basic functions

		public void Select()
		{
			Thumbnail thumbnail = this;
			Selected = true;
			if (Showroom.SelectedThumbnails.IsThumbnailInList(ref thumbnail)) return;
			Showroom.SelectedThumbnails.Add(ref thumbnail);
			// Both Select and Deselect fire the selection event under the same NotifyOnDeselect
			// flag.
			if (ThumbnailCollection.NotifyOnDeselect) Showroom.OnThumbnailsSelectionChanged(this, EventArgs.Empty);
			Showroom.UpdateScene();
		}
		public void Deselect()
		{
			Thumbnail thumbnail = this;
			Selected = false;
			if (!Showroom.SelectedThumbnails.IsThumbnailInList(ref thumbnail)) return;
			Showroom.SelectedThumbnails.Remove(ref thumbnail);
			if (ThumbnailCollection.NotifyOnDeselect) Showroom.OnThumbnailsSelectionChanged(this, EventArgs.Empty);
			Showroom.UpdateScene();
		}

		public void MoveToBoard(Board board)
		{
			MoveToBoard(board, -1);
		}
		/// <summary>
		/// Moves this Thumbnail to specified Board
		/// </summary>
		/// <param name="board"></param>
		/// <param name="index">Index of Thumbnail</param>
		public void MoveToBoard(Board board, int index)
		{
			// Selection is captured before removal and restored after the thumbnail joins the new
			// board.
			bool selected = Selected;
			ThumbnailCollection.Remove(this);
			UpdateQuality();

			// A dragged thumbnail's Position is mapped straight through the inverse of the target
			// board's world matrix. A resting thumbnail is first mapped through its old board's
			// world matrix, so both branches must run while ThumbnailCollection still points at
			// the old board.
			if (Dragged)
			{
				Vector4 position = Vector3.Transform(Position, Matrix.Invert(board.WorldMatrix));

				Position = new Vector3(position.X, position.Y, position.Z);

				var rotation = Rotation;
				rotation -= board.Rotation;
				Rotation = rotation;
				SetWorldMatrix();

				Thumbnail thumbnail = this;
				thumbnail.Dragged = false;
				var draggedItems = BoardCollection.Showroom.DraggedItems;
				// Dragging ends here, and the thumbnail is taken out of the showroom's
				// dragged-items list.
				draggedItems.Remove(ref thumbnail);
			}
			else
			{
				var tempMatrix = ThumbnailCollection.Board.WorldMatrix * Matrix.Invert(board.WorldMatrix);
				Vector4 position = Vector3.Transform(Position, tempMatrix);

				Position = new Vector3(position.X, position.Y, position.Z);

				var rotation = Rotation;
				rotation += ThumbnailCollection.Board.Rotation - board.Rotation;
				Rotation = rotation;
			}

			// The container is switched before adding, so Index and Board resolve to the new board
			// from here on.
			container = board.Thumbnails;
			board.Thumbnails.Add(this, index);

			if (selected) Select();
		}
		public Thumbnail CopyToBoard(Board board)
		{
			return CopyToBoard(board, -1);
		}
		/// <summary>
		/// Copies Thumbnail to specified Board
		/// </summary>
		/// <param name="board"></param>
		/// <param name="index">Index of Thumbnail</param>
		public Thumbnail CopyToBoard(Board board, int index)
		{
			// The clone gets the target collection as its container, but its geometry is still
			// this thumbnail's until the branches below set it.
			Thumbnail clone = new Thumbnail(board.Thumbnails, this);
			var scale = clone.Scale;
			UpdateQuality(scale);
			// The clone copied textureCount from this thumbnail. The manager's count for that key
			// is updated before the clone calls UnloadTexture on the same key and resets to
			// Unloaded.
			textureManager.UpdateTextureCount(textureCount);
			clone.UpdateQuality(Scale);

			clone.UnloadTexture();

			if (Dragged)
			{
				clone.Position = Position;
				clone.Rotation = Rotation;
				clone.Scale = Scale;

				Vector4 position = Vector3.Transform(clone.Position, Matrix.Invert(board.WorldMatrix));
				clone.Position = new Vector3(position.X, position.Y, position.Z);

				var rotation = clone.Rotation;
				rotation -= board.Rotation;
				clone.Rotation = rotation;
				clone.SetWorldMatrix();

				// Dragging stops on the original, and the clone is left undragged and unselected.
				BoardCollection.Showroom.StopDrag(this);
				clone.Dragged = false;
				clone.Deselect();
			}
			else
			{
				var tempMatrix = ThumbnailCollection.Board.WorldMatrix * Matrix.Invert(board.WorldMatrix);
				Vector4 position = Vector3.Transform(Position, tempMatrix);

				clone.Position = new Vector3(position.X, position.Y, position.Z);

				// The placement is converted from the old board's space into the new board's
				// space, and the board rotation difference is added to the thumbnail's own
				// rotation.
				var rotation = ThumbnailCollection.Board.Rotation - board.Rotation;
				clone.Rotation = rotation + Rotation;
				clone.Scale = Scale;
			}

			clone.Alpha = Alpha;

			board.Thumbnails.Add(clone, index);
			return clone;
		}

		public bool InScreenRectangle(Rectangle screenRectangle)
		{
			var position = Position;

			var viewPort = BoardCollection.Device.Viewport;
			var projectionMatrix = BoardCollection.GetSceneContext().Cameras.CurrentCamera.ProjectionMatrix;
			var viewMatrix = BoardCollection.GetSceneContext().Cameras.CurrentCamera.ViewMatrix;
			var worldMatrix = Board.WorldMatrix;

			// Projects the centre point through the board's world matrix and the current camera
			// onto the viewport. Both axes are tested inclusively, so a point exactly on an edge
			// counts as inside.
			var vector = Vector3.Project(position, viewPort, projectionMatrix, viewMatrix, worldMatrix);

			if (vector.X >= screenRectangle.X && vector.X <= screenRectangle.Right)
				if (vector.Y >= screenRectangle.Y && vector.Y <= screenRectangle.Bottom) return true;

			return false;
		}

		/// <summary>
		/// Width and Height which describes AspectRatio of this Thumbnail
		/// </summary>
		public SizeF AspectRatio { get { if (aspectSet) return aspectRatio; else return new SizeF(1,1); } }
		/// <summary>
		/// Gets or sets value indicating whether this Thumbnail parses AspectRatio on Size or not
		/// </summary>
		public bool ScaleWithAspectRatio { get { return aspectSet; } set { aspectSet = value; } }

		#endregion

		#region Texture

		public void LoadTexture()
		{
			// Makes sure a target key exists before it is looked up.
			if (valueOfTextureCount == 0) UpdateQuality();

			// A still-square ratio forces a relayout after loading, because the real proportions
			// are only known now.
			bool reposition = aspectRatio == new SizeF(1F, 1F);
			SizeF result = SizeF.Empty;
			int ts = (int)size;

			// An existing texture under the target key is reused with its stored aspect ratio;
			// otherwise a bitmap of ts by ts is generated from the file.
			if (textureManager.ContainsKey(valueOfTextureCount))
			{
				textureManager.UpdateTextureCount(valueOfTextureCount);
				result = textureManager.GetAspectRatio(valueOfTextureCount);
			}
			else
			{
				try
				{
					ThumbnailAttributes attributes = new ThumbnailAttributes();

					attributes.Size = new System.Drawing.Size(ts, ts);
					if (aspectSet)
					{
						attributes.FitType = ThumbnailFitTypes.ProportionalFit;
						attributes.LeaveEmptyRegions = false;
						attributes.FastAddPattern(Resources.GetThumbnailPatternBitmap(), new ThumbnailAttributes(attributes.Size, ThumbnailFitTypes.StretchToFit));
					}
					else
					{
						attributes.FitType = ThumbnailFitTypes.StretchToFit;
						attributes.FastAddPattern(Resources.GetThumbnailPatternBitmap(), new ThumbnailAttributes(attributes.Size, ThumbnailFitTypes.StretchToFit));
					}

					// Clears the cached path so ThumbnailPath asks ThumbnailsManager again at the
					// current size.
					thumbnailPath = string.Empty;
					Bitmap bitmap = ThumbnailCreator.FromFile(ThumbnailPath, attributes, true);

					// The longer side becomes 1. For example, a 256 by 144 bitmap with ts = 256
					// gives a ratio of (1, 0.5625).
					if (bitmap.Width > bitmap.Height)
					{
						float x = 1f;
						float y = (float)bitmap.Height / attributes.Size.Height;

						result = new SizeF(x, y);
					}
					else
					{
						float x = (float)bitmap.Width / attributes.Size.Width;
						float y = 1f;

						result = new SizeF(x, y);
					}

					var texture = Showroom.LoadTextureFromImage(bitmap, System.Drawing.Imaging.ImageFormat.Jpeg, 1, Format.R8G8B8);

					bitmap.Dispose(); bitmap = null;
					attributes = null; 

					textureManager.LoadTexture(valueOfTextureCount, texture, result);
				}
				catch
				{
					// Any failure sets the state to Error and returns before the previous texture
					// is unloaded, so textureCount still points at the old texture.
					textureLoadingState = TextureLoadingStates.Error;
					return;
				}
			}

			// The previously held key is released only after the new texture is in place, and then
			// the thumbnail switches to the new key.
			textureManager.UnloadTexture(textureCount);
			textureCount = valueOfTextureCount;
			textureLoadedQuality = size;
			textureLoadingState = TextureLoadingStates.Loaded;

			// A relayout also happens when the measured ratio differs from the one used before,
			// and only if aspect scaling is on.
			if (!reposition) reposition = aspectRatio != result;

			aspectRatio = result;

			if (reposition && aspectSet) Reposition();

			Showroom.UpdateScene();
		}

		/// <summary>
		/// Loads texture to undone queue
		/// </summary>
		public void LoadTextureAsync()
		{
			// Only an Unloaded thumbnail is marked Started and added to the untextured queue, so
			// repeated calls do not add it twice.
			if (TextureLoadingState == TextureLoadingStates.Unloaded)
			{
				textureLoadingState = TextureLoadingStates.Started;
				Thumbnail thumbnail = this;
				Showroom.UntexturedThumbnails.Add(ref thumbnail);
			}
		}
		/// <summary>
		/// Unloads current texture
		/// </summary>
		public void UnloadTexture()
		{
			textureManager.UnloadTexture(textureCount);
			CleanTextureParams();
		}
		/// <summary>
		/// Cleans all texture parameters
		/// </summary>
		public void CleanTextureParams()
		{
			// Zeroing valueOfTextureCount makes the next LoadTexture recompute the quality before
			// loading.
			textureCount = 0;
			textureLoadedQuality = 0;
			valueOfTextureCount = 0;
			size = 0;
			textureLoadingState = TextureLoadingStates.Unloaded;
		}
		/// <summary>
		/// Removes texture of this Thumbnail from Showroom's texture collection
		/// </summary>
		public void RemoveTexture()
		{
			// Removes the keys for all five quality levels of this file, because any of them may
			// have been loaded earlier.
			textureManager.RemoveTexture(UpdateTextureCount(ThumbnailSize.VeryLow));
			textureManager.RemoveTexture(UpdateTextureCount(ThumbnailSize.Low));
			textureManager.RemoveTexture(UpdateTextureCount(ThumbnailSize.Normal));
			textureManager.RemoveTexture(UpdateTextureCount(ThumbnailSize.High));
			textureManager.RemoveTexture(UpdateTextureCount(ThumbnailSize.VeryHigh));

			CleanTextureParams();

			UpdateQuality();

			Showroom.UpdateScene();
		}

		public void AbortTextureLoading()
		{
			// Only a Started load is reset; Loaded and Error keep their state.
			if (textureLoadingState == TextureLoadingStates.Started)
			{
				textureLoadingState = TextureLoadingStates.Unloaded;
			}
		}
		#endregion

		#region more functions

		void UpdateQuality()
		{
			UpdateQuality(Scale);
		}

		void UpdateQuality(Vector3 scale)
		{
			// The scale is divided by the aspect ratio so the area reflects the full square
			// texture. For example, scale (2, 1.5) with ratio (1, 0.5625) gives (2, 2.667), an
			// area of about 5.33, which selects High.
			Vector3 relativeScale = scale;
			if (aspectRatio != new SizeF(1f, 1f))
				relativeScale = new Vector3(scale.X / aspectRatio.Width, scale.Y / aspectRatio.Height, scale.Z);

			float area = relativeScale.X * relativeScale.Y;
			if (area < 0.2) size = ThumbnailSize.VeryLow;
			else if (area < 0.5) size = ThumbnailSize.Low;
			else if (area < 5f) size = ThumbnailSize.Normal;
			else if (area < 20f) size = ThumbnailSize.High;
			else size = ThumbnailSize.VeryHigh;

			valueOfTextureCount = UpdateTextureCount(size);
		}

		int UpdateTextureCount(ThumbnailSize size)
		{
			// The format string combines the file's full name with the numeric size, so each file
			// and quality pair maps to one key.
			string format = Utilities.FromBase64Unicode("ewAwAH0AewAxAH0A");

			string temp = string.Format(format, Info.FullName, (int)size);

			// The key is the string's hash code, so two different pairs can in principle share a
			// key.
			int result = temp.GetHashCode();

			return result;
		}

		Vector3 GetRotation(Thumbnail thumbnail, int column, int row, int level)
		{
			switch (Board.PositioningType)
			{
				case Board.PositioningTypes.Board:
					{
						return new Vector3();
					}
				case Board.PositioningTypes.Circle:
					{
						return new Vector3();
					}
				case Board.PositioningTypes.Cards:
					{
						float x, z;
						{
							// The seed depends only on the cell, so a card keeps the same tilt
							// every time it is laid out.
							System.Random random = new System.Random((column + 1) * (row + 1) * (level + 1));
							x = (float)random.NextDouble();
						}

						// Cards with an even index tilt the opposite way, and cards in the first
						// column get only a tenth of the tilt. The largest angle is PI/20 radians.
						int index = column + row * Board.Rows;
						if (index % 2 == 0) x *= -1;
						if (column == 0) x /= 10f;

						float angle = x * (float)Math.PI / 20f;

						z = -(float)Math.Sin(Board.ThumbnailDepth * 4f / Board.ThumbnailWidth);
						if (column == 0) z = 0;
						// When cards are spaced wider than half their width, each one is turned a
						// quarter turn about Z instead of being tilted in X.
						if (Board.XSpacing > Board.ThumbnailWidth / 2f) return new Vector3(0, 0, angle - (float)Math.PI / 2f);
						else return new Vector3(z, 0, angle);
					}

				default:
					{
						return new Vector3();
					}
			}
		}

		Vector3 GetScale(Thumbnail thumbnail, int column, int row, int level)
		{
			switch (Board.PositioningType)
			{
				case Board.PositioningTypes.Board:
					{
						return new Vector3(Board.ThumbnailWidth, Board.ThumbnailHeight, Board.ThumbnailDepth);
					}
				case Board.PositioningTypes.Circle:
					{
						return new Vector3(Board.ThumbnailWidth, Board.ThumbnailHeight, Board.ThumbnailDepth);
					}
				case Board.PositioningTypes.Cards:
					{
						// Cards are drawn at twice the board's thumbnail dimensions.
						return new Vector3(Board.ThumbnailWidth * 2, Board.ThumbnailHeight * 2, Board.ThumbnailDepth * 2);
					}
				default:
					{
						return new Vector3(Board.ThumbnailWidth, Board.ThumbnailHeight, Board.ThumbnailDepth);
					}
			}
		}

		Vector3 GetInitialRotation(Thumbnail thumbnail, int column, int row, int level)
		{
			switch (Board.PositioningType)
			{
				case Board.PositioningTypes.Board:
					{
						return new Vector3(0, 0, 0);
					}
				case Board.PositioningTypes.Circle:
					{
						return new Vector3(0, 0, 0);
					}
				case Board.PositioningTypes.Cards:
					{
						return new Vector3(0, 0, 0);
					}
				default:
					{
						return new Vector3(0, 0, 0);
					}
			}
		}

		Vector3 GetInitialScale(Thumbnail thumbnail, int column, int row, int level)
		{
			switch (Board.PositioningType)
			{
				case Board.PositioningTypes.Board:
					{
						// The start of an animated board layout is a tenth of the final size.
						float minDecreaseCoefficient; minDecreaseCoefficient = 0.1f;
						return new Vector3(
							Board.ThumbnailWidth * minDecreaseCoefficient,
							Board.ThumbnailHeight * minDecreaseCoefficient,
							Board.ThumbnailDepth * minDecreaseCoefficient);
					}
				case Board.PositioningTypes.Circle:
					{
						return new Vector3(1, 1, 1);
					}
				case Board.PositioningTypes.Cards:
					{
						// Cards start from their current scale.
						return thumbnail.Scale;
					}
				default:
					{
						return new Vector3(1, 1, 1);
					}
			}
		}

		public void Reposition()
		{
			// Animation is used unless the collection has suspended it.
			Reposition(!ThumbnailCollection.AnimationSuspended);
		}
		public void Reposition(bool animate)
		{
			if (Board == null) return;

			if (animate)
			{
				// Two slots are created, one at the scene's current position and one
				// AnimationDuration later. Passing a null middle makes ComputeLayoutTargets record
				// a direct two-keyframe move.
				int timeOfStart = GetBoardHandle().Position;
				ItemSelector pattern1 = new ItemSelector(timeOfStart);
				ItemSelector pattern2 = new ItemSelector(timeOfStart + BoardCollection.AnimationDuration);

				ItemSelector pattern3 = null;
				ComputeLayoutTargets(ref pattern1, ref pattern3, ref pattern2);
				GetBoardHandle().Slots.InsertSorted(pattern1);
				GetBoardHandle().Slots.InsertSorted(pattern2);
			}
			else
			{
				int column;
				int row;
				int level;

				GetCell(out column, out row, out level);

				Vector3 position = GetPosition(this, column, row, level);

				Position = position;

				var rotation = GetRotation(this, column, row, level);

				Rotation = rotation;

				Vector3 scale = GetScale(this, column, row, level);
				scale = ApplyAspectRatio(scale);
				// Quality is recomputed from the new scale before Scale is assigned, because the
				// comparison needs the old value.
				if (scale != Scale) UpdateQuality(scale);
				Scale = scale;

				// Only thumbnails on the board's current ThumbnailsLevel are opaque and counted as
				// in scene.
				if (level == this.Board.ThumbnailsLevel)
				{
					Alpha = MaxAlpha;
					inScene = true;
				}
				else
				{
					Alpha = MinAlpha;
					inScene = false;
				}

				SetWorldMatrix();
			}
		}

		const short MaxAlpha = 255;
		const short MinAlpha = 0;

		internal void ComputeLayoutTargets(ref ItemSelector start, ref ItemSelector middle, ref ItemSelector end)
		{
			Board board = Board;
			if (board == null) return;

			int column, row, level;
			GetCell(out column, out row, out level);

			Vector3 position = GetPosition(this, column, row, level);
			Vector3 rotation = GetRotation(this, column, row, level);

			Vector3 scale = GetScale(this, column, row, level);
			scale = ApplyAspectRatio(scale);
			if (scale != Scale) UpdateQuality(scale);

			// An invisible thumbnail more than one level away from the visible level is snapped to
			// its target without keyframes, since nothing on screen would change.
			if (Alpha == 0 && (level - Board.ThumbnailsLevel > 1 || Board.ThumbnailsLevel - level > 1))
			{
				Position = position;
				Rotation = rotation;
				Scale = scale;
				SetWorldMatrix();
				return;
			}

			short alpha = MaxAlpha;
			if (level != Board.ThumbnailsLevel)
			{
				alpha = MinAlpha;
				inScene = false;
			}
			else inScene = true;

			// Without a middle slot, the start keyframe runs from the current placement straight
			// to the target.
			if (middle == null)
			{
				var target = new Keyframe(this, new Keyframe.Placement2(position, rotation, scale, alpha));
				start.items.AddKey(new Keyframe(this, new Keyframe.Placement2(Position, Rotation, Scale, Alpha), target));
				end.items.AddKey(target);
				return;
			}

			Vector3 initialPosition = GetInitialPosition(this, column, row, level);
			Vector3 initialRotation = GetInitialRotation(this, column, row, level);

			Vector3 initialScale = GetInitialScale(this, column, row, level);
			initialScale = ApplyAspectRatio(initialScale);

			Keyframe finalKeyframe = new Keyframe(this, new Keyframe.Placement2(position, rotation, scale, alpha));
			// With a middle slot, the move goes through the initial placement at zero alpha. For
			// example, on a Board layout the thumbnail first shrinks to a tenth of its size while
			// fading out, then grows to the final keyframe.
			Keyframe middleKeyframe = new Keyframe(this, new Keyframe.Placement2(initialPosition, initialRotation, initialScale, MinAlpha), finalKeyframe);

			middle.items.AddKey(middleKeyframe);

			start.items.AddKey(new Keyframe(this, new Keyframe.Placement2(Position, Rotation, Scale, Alpha), middleKeyframe));
			end.items.AddKey(finalKeyframe);
		}

		public void ClearAnimation()
		{
			throw new Exception(Utilities.FromBase64Unicode("TgBvAHQAIABpAG0AcABsAGUAbQBlAG4AdABlAGQA"));
		}

		Vector3 ApplyAspectRatio(Vector3 scale)
		{
			return ApplyAspectRatio(scale, aspectRatio);
		}

		Vector3 ApplyAspectRatio(Vector3 scale, SizeF ratio)
		{
			// With aspect scaling off, the square scale is used unchanged.
			if (!aspectSet) return scale;
			return new Vector3(scale.X * ratio.Width, scale.Y * ratio.Height, scale.Z);
		}

		void GetCell(out int column, out int row, out int level)
		{
			int index = Index;
			int rows = Board.Rows;
			int columns = Board.Columns;

			// Indices fill a level row by row. For example, index 14 with 4 columns and 3 rows
			// gives column 2, row 0, level 1.
			column = index % columns;
			row = index / columns % rows;
			level = index / (rows * columns);
		}

		public void Dispose()
		{
			// The thumbnail is unregistered and its held texture key is released.
			UpdatableThumbnails.Remove(this);
			UnloadTexture();
		}
		#endregion
	}
}
