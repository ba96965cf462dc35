using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Windows.Forms;
using SlimDX;
using SlimDX.Direct3D9;
using Dranefen.General;
using Dranefen.General.Threading;
using Cameras;

namespace Dranefen.Showroom
{
	/// <summary>
	/// The core of the showroom: resources, device reset, texture loading, the drawing of the
	/// thumbnails and overlays, picking, dragging, and the mouse events with the item under the
	/// cursor.
	/// </summary>
	public partial class ShowroomBase : Control, ITextureManager
	{
		private volatile bool loadingTextures;

		/// <summary>
		/// The queue Dispose aborts first: the one that loads the thumbnail textures.
		/// </summary>
		private ThreadQueueManager threadQueueManager
		{
			get { return textureLoadQueue; }
		}

		/// <summary>
		/// BoardsSelectionChanged keeps its subscribers here; OnBoardsSelectionChanged raises them.
		/// </summary>
		private EventHandler boardsSelectionChangedSubscribers
		{
			get { return boardsSelectionChangedHandler; }
			set { boardsSelectionChangedHandler = value; }
		}

		/// <summary>
		/// Raised by RaiseRefreshRequested.
		/// </summary>
		public event EventHandler RefreshRequested;

		#region Resources and device

		/// <summary>
		/// Builds the room with its camera and opening animation and the lasso's texture, and lets
		/// the idle command build the preview of the thumbnail under the cursor.
		/// </summary>
		private void CreateResources()
		{
			SetupRoom();

			using (Bitmap bitmap = new Bitmap(1, 1))
			{
				bitmap.SetPixel(0, 0, Color.White);
				borderTexture = LoadTextureFromImage(bitmap, ImageFormat.Png, 1, Format.A8R8G8B8);
			}

			IdleCommand.Interval = thumbnailInitDelay;
			IdleCommand.Update += ResetFade;
		}

		/// <summary>
		/// Fits the boards to the control.
		/// </summary>
		private void LoadContent()
		{
			FitBoardsAspectRatio();
		}

		/// <summary>
		/// Resets the device with the present parameters, then sets the render states again.
		/// </summary>
		private void ResetDevice()
		{
			if (graphicsDevice == null)
				return;

			lock (renderLock2)
			{
				if (sprite != null)
					sprite.OnLostDevice();
				graphicsDevice.Reset(presentParameters);
				if (sprite != null)
					sprite.OnResetDevice();
				ConfigureRenderStates();
			}
			needsDeviceReset = false;
			UpdateScene();
		}

		private void RefreshView()
		{
			Invalidate();
			UpdateScene();
		}

		internal Texture LoadTextureFromImage(Bitmap bitmap, ImageFormat format)
		{
			return LoadTextureFromImage(bitmap, format, 0, format.Guid == ImageFormat.Jpeg.Guid ? Format.R8G8B8 : Format.A8R8G8B8);
		}

		/// <summary>
		/// Makes a texture of the bitmap by way of an in-memory image of the given format; none
		/// when there is no bitmap.
		/// </summary>
		internal Texture LoadTextureFromImage(Bitmap bitmap, ImageFormat format, int levels, Format textureFormat)
		{
			if (bitmap == null)
				return null;

			using (MemoryStream stream = new MemoryStream())
			{
				bitmap.Save(stream, format);
				stream.Position = 0;
				return Texture.FromStream(graphicsDevice, stream, 0, 0, levels, Usage.None, textureFormat, Pool.Managed, Filter.None, Filter.None, 0);
			}
		}

		#endregion

		#region Texture loading

		/// <summary>
		/// Hands the thumbnails that wait for a texture (LoadTextureAsync) to the loading queue,
		/// one run at a time.
		/// </summary>
		private void LoadUntexturedThumbnails()
		{
			// The flag is set and cleared under the lock the loader takes the list under, so a
			// thumbnail added while the loader finishes starts a new run.
			lock (renderLock)
			{
				if (loadingTextures || untexturedThumbnails.Count == 0)
					return;
				loadingTextures = true;
			}
			textureLoadQueue.EnqueueThread(LoadTexturesFromThreadState);
		}

		/// <summary>
		/// Loads the waiting thumbnails' textures in order, reporting start, progress (percent) and
		/// completion on the control's thread. A thumbnail whose loading was aborted meanwhile is
		/// dropped from the list unloaded.
		/// </summary>
		private void LoadTexturesFromThreadState(QueuedThreadState state)
		{
			int loaded = 0;
			bool emptied = false;
			RaiseOnControlThread(delegate { OnStartingLoadingTextures(this, EventArgs.Empty); });
			try
			{
				while (!state.Abort)
				{
					int waiting;
					lock (renderLock)
					{
						waiting = untexturedThumbnails.Count;
						if (waiting == 0)
						{
							loadingTextures = false;
							emptied = true;
							break;
						}

						Thumbnail thumbnail = untexturedThumbnails[0];
						untexturedThumbnails.Remove(ref thumbnail);
						if (thumbnail.TextureLoadingState == Thumbnail.TextureLoadingStates.Started
							&& thumbnail.ThumbnailCollection.Contains(thumbnail))
						{
							lock (loadLock)
								thumbnail.LoadTexture();
						}
					}

					loaded++;
					ProgressEventArgs progress = new ProgressEventArgs(loaded * 100f / (loaded + waiting - 1));
					RaiseOnControlThread(delegate { OnLoadingTexturesProgressChanged(this, progress); });
				}
			}
			finally
			{
				if (!emptied)
					lock (renderLock)
						loadingTextures = false;
			}
			RaiseOnControlThread(delegate { OnCompletingLoadingTexture(this, EventArgs.Empty); });
		}

		private void RaiseOnControlThread(MethodInvoker raise)
		{
			if (IsHandleCreated && !IsDisposed)
				BeginInvoke(raise);
		}

		#endregion

		#region Drawing

		/// <summary>
		/// Draws a thumbnail as a thin box with its picture on the front; dragged thumbnails are
		/// already in world space, the others in their board's. A thumbnail without a texture, or
		/// whose texture is of another quality than its size now asks for (Unloaded), has it loaded;
		/// meanwhile it shows what it has, or the shadow texture. Selection and hover are drawn over
		/// the front.
		/// </summary>
		private void DrawThumbnail(Thumbnail thumbnail)
		{
			Matrix world = thumbnail.Dragged ? thumbnail.WorldMatrix : thumbnail.WorldMatrix * thumbnail.Board.WorldMatrix;
			short alpha = thumbnail.Alpha;

			Texture texture;
			lock (loadLock)
				texture = thumbnail.Texture;
			if (thumbnail.TextureLoadingState == Thumbnail.TextureLoadingStates.Unloaded)
			{
				lock (renderLock)
					thumbnail.LoadTextureAsync();
				LoadUntexturedThumbnails();
			}
			if (texture == null || texture.Disposed)
				texture = shadowTexture;

			if (pixelShaderSupported)
			{
				effect.SetValue(Utilities.FromBase64Unicode("VwBvAHIAbABkAA=="), world);
				effect.SetValue(Utilities.FromBase64Unicode("QQBsAHAAaABhAA=="), (int)alpha);
			}
			else
			{
				Material material = new Material();
				material.Ambient = new Color4(Color.FromArgb(alpha, Color.Black));
				material.Specular = new Color4(Color.FromArgb(alpha, Color.White));
				material.Diffuse = new Color4(Color.FromArgb(alpha, Color.White));
				graphicsDevice.Material = material;
				graphicsDevice.SetTransform(TransformState.World, world);
			}

			SetDrawTexture(texture);
			graphicsDevice.DrawPrimitives(PrimitiveType.TriangleList, 0, 2);

			SetDrawTexture(null);
			graphicsDevice.DrawPrimitives(PrimitiveType.TriangleList, 6, 8);
			graphicsDevice.DrawPrimitives(PrimitiveType.TriangleList, 30, 2);

			if (thumbnail.Selected)
			{
				SetDrawTexture(borderTexture2);
				graphicsDevice.DrawPrimitives(PrimitiveType.TriangleList, 0, 2);
			}
			if (thumbnail == CurrentThumbnail)
			{
				SetDrawTexture(highlightTexture);
				graphicsDevice.DrawPrimitives(PrimitiveType.TriangleList, 0, 2);
			}
		}

		private void SetDrawTexture(Texture texture)
		{
			if (pixelShaderSupported)
			{
				effect.SetValue("Textured", texture != null);
				if (texture != null)
					effect.SetValue(Utilities.FromBase64Unicode("QwBvAGwAbwByAGUAZABUAGUAeAB0AHUAcgBlAA=="), texture);
				effect.CommitChanges();
			}
			else
			{
				graphicsDevice.SetTexture(0, texture);
			}
		}

		/// <summary>
		/// Draws the lasso: a faint fill with a one-pixel border.
		/// </summary>
		private void DrawSelectionBorder()
		{
			Rectangle r = LassoRectangle;
			if (!IsLassoing2 || borderTexture == null || r.Width == 0 || r.Height == 0)
				return;

			sprite.Begin(SpriteFlags.AlphaBlend);
			DrawSpriteRectangle(r, Color.FromArgb(48, Color.White));
			DrawSpriteRectangle(new Rectangle(r.Left, r.Top, r.Width, 1), Color.White);
			DrawSpriteRectangle(new Rectangle(r.Left, r.Bottom - 1, r.Width, 1), Color.White);
			DrawSpriteRectangle(new Rectangle(r.Left, r.Top, 1, r.Height), Color.White);
			DrawSpriteRectangle(new Rectangle(r.Right - 1, r.Top, 1, r.Height), Color.White);
			sprite.Transform = Matrix.Identity;
			sprite.End();
		}

		private void DrawSpriteRectangle(Rectangle r, Color color)
		{
			sprite.Transform = Matrix.Scaling(r.Width, r.Height, 1f) * Matrix.Translation(r.X, r.Y, 0f);
			sprite.Draw(borderTexture, new Vector3(), new Vector3(), new Color4(color.ToArgb()));
		}

		/// <summary>
		/// With the device diagnostics on, shows the count of loaded textures and the free texture
		/// memory in the top left corner.
		/// </summary>
		private void DrawMemoryStats()
		{
			if (!debuggerAttached)
				return;

			string text = string.Format("{0} / {1} MB", Textures.Count, graphicsDevice.AvailableTextureMemory / (1024 * 1024));
			Texture texture;
			using (Bitmap bitmap = new Bitmap(160, 20))
			{
				using (Graphics graphics = Graphics.FromImage(bitmap))
				{
					graphics.Clear(Color.FromArgb(128, Color.Black));
					graphics.DrawString(text, Font, Brushes.White, 2, 2);
				}
				texture = LoadTextureFromImage(bitmap, ImageFormat.Png, 1, Format.A8R8G8B8);
			}

			sprite.Begin(SpriteFlags.AlphaBlend);
			sprite.Draw(texture, new Vector3(), new Vector3(4, 4, 0), new Color4(Color.White));
			sprite.End();
			Memory.DisposeObject(texture);
		}

		/// <summary>
		/// Lets the Drawing2D subscribers draw over the presented frame.
		/// </summary>
		private void Draw2D()
		{
			if (paintHandler == null || !IsHandleCreated)
				return;

			using (Graphics graphics = CreateGraphics())
				RaiseDrawing2D(this, new PaintEventArgs(graphics, ClientRectangle));
		}

		#endregion

		#region Picking

		/// <summary>
		/// Hit test at a point of the control: the nearest thumbnail or board under it, or none.
		/// Dragged thumbnails are left out, so a drop finds what lies under them.
		/// </summary>
		public ItemEventArgs Pick(Point point)
		{
			return new ItemEventArgs(PickItem(point), null);
		}

		private Item PickItem(Point point)
		{
			Room room = scene == null ? null : scene.GetCurrentRoom();
			if (!isInitialized || room == null || ClientSize.Width == 0 || ClientSize.Height == 0
				|| room.Cameras.CurrentCamera.ViewMatrix.M44 == 0f)
				return null;

			Vector3 origin, direction;
			GetPickRay(point, out origin, out direction);

			Item nearest = null;
			float nearestDistance = float.MaxValue;
			Matrix boardSize = Matrix.Scaling(Boards.BoardWidth, Boards.BoardHeight, Boards.BoardDepth);
			for (int i = 0; i < Boards.Count; i++)
			{
				Board board = Boards[i];
				if (board.Alpha <= 0 || !room.Items.IsItemInList(board))
					continue;

				if (HitBox(boardSize * board.WorldMatrix, origin, direction, ref nearestDistance))
					nearest = board;

				for (int t = 0; t < board.Thumbnails.Count; t++)
				{
					Thumbnail thumbnail = board.Thumbnails[t];
					if (thumbnail.Alpha > 0 && !thumbnail.Dragged
						&& HitBox(thumbnail.WorldMatrix * board.WorldMatrix, origin, direction, ref nearestDistance))
						nearest = thumbnail;
				}
			}
			return nearest;
		}

		/// <summary>
		/// The ray under a point of the control, from the near plane towards the far plane.
		/// </summary>
		private void GetPickRay(Point point, out Vector3 origin, out Vector3 direction)
		{
			Camera camera = CurrentCamera;
			Matrix inverse = Matrix.Invert(camera.ViewMatrix * camera.ProjectionMatrix);
			float x = 2f * point.X / ClientSize.Width - 1f;
			float y = 1f - 2f * point.Y / ClientSize.Height;
			origin = Unproject(new Vector3(x, y, 0f), inverse);
			direction = Unproject(new Vector3(x, y, 1f), inverse) - origin;
		}

		private static Vector3 Unproject(Vector3 vector, Matrix inverse)
		{
			Vector4 v = Vector3.Transform(vector, inverse);
			return new Vector3(v.X / v.W, v.Y / v.W, v.Z / v.W);
		}

		/// <summary>
		/// Ray against the unit box (-0.5 to 0.5 on each axis, as the vertex buffer's box) placed by
		/// world. Distances count in lengths of direction, alike for every box, so the nearest hit
		/// wins; an item never placed (zero matrix) is not hit.
		/// </summary>
		private static bool HitBox(Matrix world, Vector3 origin, Vector3 direction, ref float distance)
		{
			if (world.M44 == 0f)
				return false;

			Matrix inverse = Matrix.Invert(world);
			Vector4 start = Vector3.Transform(origin, inverse);
			Vector4 end = Vector3.Transform(origin + direction, inverse);
			float[] from = { start.X, start.Y, start.Z };
			float[] delta = { end.X - start.X, end.Y - start.Y, end.Z - start.Z };

			float near = 0f, far = float.MaxValue;
			for (int axis = 0; axis < 3; axis++)
			{
				if (Math.Abs(delta[axis]) < 1e-12f)
				{
					if (from[axis] < -0.5f || from[axis] > 0.5f)
						return false;
					continue;
				}
				float t1 = (-0.5f - from[axis]) / delta[axis];
				float t2 = (0.5f - from[axis]) / delta[axis];
				if (t1 > t2)
				{
					float t = t1; t1 = t2; t2 = t;
				}
				if (t1 > near)
					near = t1;
				if (t2 < far)
					far = t2;
				if (near > far)
					return false;
			}

			if (near >= distance)
				return false;
			distance = near;
			return true;
		}

		#endregion

		#region Dragging

		/// <summary>
		/// Lifts a thumbnail off its board: its placement goes into world space and the frame loop
		/// leaves it to the mouse until the drag stops.
		/// </summary>
		public void StartDrag(Thumbnail thumbnail)
		{
			if (thumbnail == null || thumbnail.Dragged)
				return;

			Board board = thumbnail.Board;
			lock (renderLock)
			{
				Vector4 position = Vector3.Transform(thumbnail.Position, board.WorldMatrix);
				thumbnail.Position = new Vector3(position.X, position.Y, position.Z);
				thumbnail.Rotation = thumbnail.Rotation + board.Rotation;
				thumbnail.Dragged = true;
				thumbnail.SetWorldMatrix();
				draggedThumbnails.Add(ref thumbnail);
			}
			ChangeThumbnail(null);
			UpdateScene();
		}

		/// <summary>
		/// Puts a dragged thumbnail back into its board's space and animates it to its cell.
		/// </summary>
		public void StopDrag(Thumbnail thumbnail)
		{
			if (thumbnail == null || !thumbnail.Dragged)
				return;

			Board board = thumbnail.Board;
			lock (renderLock)
			{
				Vector4 position = Vector3.Transform(thumbnail.Position, Matrix.Invert(board.WorldMatrix));
				thumbnail.Position = new Vector3(position.X, position.Y, position.Z);
				thumbnail.Rotation = thumbnail.Rotation - board.Rotation;
				thumbnail.Dragged = false;
				thumbnail.SetWorldMatrix();
				draggedThumbnails.Remove(ref thumbnail);
			}
			if (thumbnail.ThumbnailCollection.Contains(thumbnail))
				thumbnail.Reposition();
			UpdateScene();
		}

		public void StopDrag()
		{
			ReferencedThumbnailCollection dragged = new ReferencedThumbnailCollection(draggedThumbnails);
			foreach (Thumbnail thumbnail in dragged)
				StopDrag(thumbnail);
		}

		/// <summary>
		/// Moves the dragged thumbnails under the cursor, on the plane through the camera target
		/// that faces the camera, a little before it and fanned out one after the other.
		/// </summary>
		private void MoveDraggedItems(Point point)
		{
			Camera camera = CurrentCamera;
			Vector3 view = camera.Target - camera.Position;
			Vector3 origin, direction;
			GetPickRay(point, out origin, out direction);

			float facing = Dot(view, direction);
			if (facing == 0f)
				return;
			Vector3 onPlane = origin + (Dot(view, camera.Target - origin) / facing) * direction;
			Vector3 towardsCamera = (-1f / (float)Math.Sqrt(Dot(view, view))) * view;
			float yaw = (float)Math.Atan2(-view.X, -view.Z);

			lock (renderLock)
			{
				for (int i = 0; i < draggedThumbnails.Count; i++)
				{
					Thumbnail thumbnail = draggedThumbnails[i];
					thumbnail.Position = onPlane + (1f + 0.05f * i) * towardsCamera + new Vector3(0.15f * i, -0.15f * i, 0f);
					thumbnail.Rotation = new Vector3(yaw, 0f, 0f);
					thumbnail.SetWorldMatrix();
				}
			}
			UpdateScene();
		}

		private static float Dot(Vector3 a, Vector3 b)
		{
			return a.X * b.X + a.Y * b.Y + a.Z * b.Z;
		}

		#endregion

		#region Mouse

		protected override void OnMouseDown(MouseEventArgs e)
		{
			base.OnMouseDown(e);
			Focus();
			OnMouseDown(this, new ItemEventArgs(PickItem(e.Location), e));
		}

		/// <summary>
		/// Stretches the lasso, moves the dragged thumbnails, or else follows the thumbnail under
		/// the cursor with the preview card.
		/// </summary>
		protected override void OnMouseMove(MouseEventArgs e)
		{
			base.OnMouseMove(e);
			ItemEventArgs args = new ItemEventArgs(PickItem(e.Location), e);
			if (IsLassoing2)
				UpdateLassoRectangle(e);

			OnMouseMove(this, args);

			if (IsDragging)
			{
				MoveDraggedItems(e.Location);
			}
			else if (!IsLassoing2)
			{
				hoverBoardIndex = e.X + 16;
				dragStartIndex = e.Y + 16;
				ChangeThumbnail(args.Item as Thumbnail);
				if (CurrentThumbnail != null)
					UpdateScene();
			}
		}

		/// <summary>
		/// A right button released (not ending a drag) opens the context menu of what is under the
		/// cursor.
		/// </summary>
		protected override void OnMouseUp(MouseEventArgs e)
		{
			base.OnMouseUp(e);
			ItemEventArgs args = new ItemEventArgs(PickItem(e.Location), e);
			bool dragging = IsDragging;
			OnMouseUp(this, args);
			if (e.Button == MouseButtons.Right && !dragging)
				ShowContextMenu(args.Item, e);
		}

		protected override void OnMouseClick(MouseEventArgs e)
		{
			base.OnMouseClick(e);
			OnMouseClick(this, new ItemEventArgs(PickItem(e.Location), e));
		}

		protected override void OnMouseDoubleClick(MouseEventArgs e)
		{
			base.OnMouseDoubleClick(e);
			OnMouseDoubleClick(this, new ItemEventArgs(PickItem(e.Location), e));
		}

		protected override void OnMouseWheel(MouseEventArgs e)
		{
			base.OnMouseWheel(e);
			OnMouseWheel(this, new ItemEventArgs(PickItem(e.Location), e));
		}

		/// <summary>
		/// Raises the showing event of the general, board or thumbnail menu and shows the menu
		/// unless a handler cancels.
		/// </summary>
		private void ShowContextMenu(Item item, MouseEventArgs e)
		{
			ContextItemEventArgs args = new ContextItemEventArgs(item, e);
			ShowroomMenuStrip menu;
			if (item == null)
			{
				RaiseGeneralContextShowing(this, args);
				menu = generalMenu;
			}
			else if (item.Type == ItemTypes.Board)
			{
				RaiseBoardContextShowing(this, args);
				menu = boardMenu;
			}
			else
			{
				RaiseThumbnailContextShowing(this, args);
				menu = thumbnailMenu;
			}

			if (args.Cancel || menu == null)
				return;
			menu.ClickedItem = item;
			menu.General = item == null;
			menu.Show(this, e.Location);
		}

		protected virtual void OnMouseClick(object sender, ItemEventArgs e)
		{
			ItemEventHandler handler = mouseClickHandler;
			if (handler != null)
				handler(sender, e);
		}

		protected virtual void OnMouseDoubleClick(object sender, ItemEventArgs e)
		{
			ItemEventHandler handler = mouseDoubleClickHandler;
			if (handler != null)
				handler(sender, e);
		}

		protected virtual void OnMouseDown(object sender, ItemEventArgs e)
		{
			ItemEventHandler handler = mouseDownHandler;
			if (handler != null)
				handler(sender, e);
		}

		protected virtual void OnMouseUp(object sender, ItemEventArgs e)
		{
			ItemEventHandler handler = mouseUpHandler;
			if (handler != null)
				handler(sender, e);
		}

		protected virtual void OnMouseMove(object sender, ItemEventArgs e)
		{
			ItemEventHandler handler = mouseMoveHandler;
			if (handler != null)
				handler(sender, e);
		}

		protected virtual void OnMouseWheel(object sender, ItemEventArgs e)
		{
			ItemEventHandler handler = mouseWheelHandler;
			if (handler != null)
				handler(sender, e);
		}

		#endregion
	}
}
