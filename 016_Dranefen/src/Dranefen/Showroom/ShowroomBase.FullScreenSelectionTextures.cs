/*
 * Adds three features to the showroom control: moving a given control into a borderless, maximized
 * modal form and back, tracking a drag rectangle and changing the selection of the thumbnails
 * under it, and a reference-counted texture table keyed by int behind ITextureManager.
 * EnterFullScreen saves the control's parent, dock and child index before moving it, and
 * ExitFullScreen restores them. Closing the form also leads to ExitFullScreen. A loaded texture
 * entry starts with a count of one, UpdateTextureCount adds references, UnloadTexture disposes the
 * entry when its count drops to zero, and RemoveTexture releases it at once.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using SD = SlimDX;

#region CLIP:USING

using SlimDX.Direct3D9;
using SlimDX.DXGI;

using Dranefen;
using Dranefen.General;

#endregion CLIP END

namespace Dranefen.Showroom
{
	public partial class ShowroomBase : Control, ITextureManager
	{
		#region CLIP:FULLSCREENMODE

		public void EnterFullScreen(Control control)
		{
			// A second call would overwrite the saved parent, dock and index, so it throws
			// instead.
			if (IsFullScreen2)
			{
				throw new Exception("The control is already in full screen mode.");
			}

			FullScreenControl = control;

			FullScreenForm = new Form();
			FullScreenForm.FormBorderStyle = FormBorderStyle.None;
			FullScreenForm.WindowState = FormWindowState.Maximized;
			FullScreenForm.ControlBox = false;
			FullScreenForm.MinimizeBox = false;
			FullScreenForm.MaximizeBox = false;
			FullScreenForm.ShowInTaskbar = false;
			FullScreenForm.BackColor = BackColor;

			FullScreenForm.FormClosing += HandleFormClosing;

			// Memorize current states.
			ParentBeforeFullScreen = FullScreenControl.Parent;
			DockBeforeFullScreen = FullScreenControl.Dock;
			// The index lets ExitFullScreen put the control back at the same position among its
			// siblings. The control must have a parent here.
			IndexBeforeFullScreen =
				FullScreenControl.Parent.Controls.IndexOf(FullScreenControl);

			// Move.
			FullScreenControl.Parent.Controls.Remove(FullScreenControl);
			FullScreenForm.Controls.Add(FullScreenControl);

			// Dock.
			FullScreenControl.Dock = DockStyle.Fill;

			IsFullScreen2 = true;
			OnFullScreenModeChanged(this, EventArgs.Empty);

			// This is blocking process.
			FullScreenForm.ShowDialog();

			return;
		}

		/// <summary>
		/// Closing the form by the user still restores the control. When ExitFullScreen closes the
		/// form itself, the flag is already false, so this does nothing.
		/// </summary>
		private void HandleFormClosing(object sender,	FormClosingEventArgs e)
		{
			if (IsFullScreen2)
			{
				ExitFullScreen();
			}
		}

		public void ExitFullScreen()
		{
			if (!IsFullScreen2)
			{
				return;
			}

			// The flag is cleared before FullScreenForm.Close, so the FormClosing handler raised
			// by Close does not run this method again.
			IsFullScreen2 = false;

			FullScreenForm.Controls.Remove(FullScreenControl);
			// Layout is suspended while the control is re-added, docked and reordered, and then it
			// runs once.
			ParentBeforeFullScreen.SuspendLayout();
			ParentBeforeFullScreen.Controls.Add(FullScreenControl);
			FullScreenControl.Dock = DockBeforeFullScreen;
			ParentBeforeFullScreen.Controls.SetChildIndex(FullScreenControl, IndexBeforeFullScreen);
			ParentBeforeFullScreen.ResumeLayout();
			ParentBeforeFullScreen.PerformLayout();
			FullScreenForm.Close();

			OnFullScreenModeChanged(this, EventArgs.Empty);
		}

		#endregion CLIP END

		#region CLIP:LASSO

		// Dragging started at this point.
		public void StartLassoing(Point startPoint)
		{
			LassoStart = startPoint;
			// The rectangle stays empty until the first mouse move updates it.
			LassoRectangle = default(Rectangle);

			IsLassoing2 = true;
		}

		public Rectangle StopLassoing()
		{
			// Redraws with lassoing off and returns the last rectangle, which is empty if the
			// mouse never moved.
			IsLassoing2 = false;
			UpdateScene();
			return LassoRectangle;
		}

		private void UpdateLassoRectangle(MouseEventArgs e)
		{
			// Keeps the size non-negative whatever the drag direction: a start of (50,40) and a
			// mouse at (20,70) give location (20,40) and size 30x30.
			int x = LassoStart.X < e.X ? LassoStart.X : e.X;
			int y = LassoStart.Y < e.Y ? LassoStart.Y : e.Y;
			Point point = new Point(x, y);
			int width = Math.Abs(e.X - LassoStart.X);
			int height = Math.Abs(e.Y - LassoStart.Y);
			Size size = new Size(width, height);
			LassoRectangle = new Rectangle(point, size);

			UpdateScene();
		}

		#endregion CLIP END


		#region CLIP:THUMBNAIL_SELECTION

		/// <summary>
		/// The label texture belongs to the previous thumbnail, so it is disposed. The idle command
		/// restarts only when a thumbnail is current and idle mode is on.
		/// </summary>
		private void ChangeThumbnail(Thumbnail thumbnail)
		{
			if (CurrentThumbnail == thumbnail)
			{
				return;
			}

			CurrentThumbnail = thumbnail;

			if (labelTexture != null)
			{
				if (!labelTexture.Disposed)
				{
					Memory.DisposeObject(labelTexture);
				}
			}

			if (CurrentThumbnail != null && IsIdleEnabled)
			{
				IdleCommand.Touch();
			}
			else
			{
				IdleCommand.Stop();
			}

			UpdateScene();
		}

		public void SelectThumbnailsInRectangle(Rectangle screenRectangle,
			bool notOperation)
		{
			Rectangle rect = screenRectangle;
			bool select = true;
			bool notOp = notOperation;
			ApplyThumbnailSelection(rect, select, notOp);
			return;
		}

		public void DeselectThumbnailsInRectangle(Rectangle screenRectangle)
		{
			Rectangle rect = screenRectangle;
			bool select = false;
			bool notOp = false;
			ApplyThumbnailSelection(rect, select, notOp);
			return;
		}

		private void ApplyThumbnailSelection(
			Rectangle	rectangle,
			bool		select,
			bool		notOp)
		{
			Rectangle rect = rectangle;

			// It's better to avoid picking at the same item twice.
			List<Thumbnail> pickedThumbnailes = new List<Thumbnail>();

			int x = rect.Left;
			// Picks on a 10-pixel grid from the top-left corner, so a 25x15 rectangle at (0,0)
			// samples x 0, 10, 20 and y 0, 10. An empty rectangle samples nothing, and items
			// smaller than the step can fall between samples.
			while (x < rect.Right)
			{
				int y = rect.Top;
				while (y < rect.Bottom)
				{
					int realX = x;
					if (realX > rect.Right)
					{
						realX = rect.Right;
					}

					int realY = y;
					if (realY > rect.Bottom)
					{
						realY = rect.Bottom;
					}

					ItemEventArgs itemArgs = Pick(new Point(realX, realY));
					Item item = itemArgs.Item;
					if (item != null && item.Type == ItemTypes.Thumbnail)
					{
						Thumbnail thumbnail = item as Thumbnail;
						// A thumbnail hit at several sample points is changed once. Without this
						// check, the not-operation would flip it back and forth.
						if (!pickedThumbnailes.Contains(thumbnail))
						{
							// With notOp, each thumbnail that is hit flips its state and select is
							// ignored.
							if (notOp)
							{
								if (thumbnail.Selected)
								{
									thumbnail.Deselect();
								}
								else
								{
									thumbnail.Select();
								}
							}
							else
							{
								if (select)
								{
									thumbnail.Select();
								}
								else
								{
									thumbnail.Deselect();
								}
							}
							pickedThumbnailes.Add(thumbnail);
						}
					}

					y += 10;
				}

				x += 10;
			}
		}

		public bool ContainsKey(int key)
		{
			return Textures.ContainsKey(key);
		}

		#region ITextureManager メンバ

		void ITextureManager.UpdateTextureCount(int key)
		{
			// a thumbnail whose texture is not loaded yet holds no key (as in the members below)
			lock (SyncRoot)
				if (ContainsKey(key))
					Textures[key].ReferenceCount++;
		}

		void ITextureManager.LoadTexture(
			int				key,
			Texture			texture,
			SizeF			aspectRatio)
		{
			// Key 0 and null or disposed textures are ignored. Dictionary.Add throws if the key is
			// already loaded.
			if (key == 0 || texture == null || texture.Disposed)
			{
				return;
			}

			lock (SyncRoot)
				Textures.Add(key, new BoardEntry(texture, 1, aspectRatio));
		}

		void ITextureManager.UnloadTexture(int key)
		{
			// The textures are loaded on another thread: they change under SyncRoot only.
			lock (SyncRoot)
			{
			if (key == 0 || !Textures.ContainsKey(key))
			{
				return;
			}

			// Only if it's the one and only one.
			BoardEntry entry = Textures[key];
			// The texture is disposed only when the last reference is unloaded.
			entry.ReferenceCount--;
			if (entry.ReferenceCount == 0)
			{
				ReleaseTexture(key, entry);
			}
			}
		}

		SizeF ITextureManager.GetAspectRatio(int key)
		{
			if (key == 0 || !Textures.ContainsKey(key))
			{
				// SizeF.Empty means no texture is loaded for the key.
				return SizeF.Empty;
			}

			BoardEntry entry = Textures[key];
			return entry.GetAspectRatio();
		}

		void ITextureManager.RemoveTexture(int key)
		{
			if (key == 0 || !Textures.ContainsKey(key))
			{
				return;
			}

			BoardEntry entry = Textures[key];
			// Releases the entry whatever its reference count.
			ReleaseTexture(key, entry);
		}

		Texture ITextureManager.GetTexture(int key)
		{
			lock (SyncRoot)
			if (ContainsKey(key))
			{
				BoardEntry entry = Textures[key];
				return entry.GetTexture();
			}
			else
			{
				return null;
			}
		}

		#endregion
		private void ReleaseTexture(int key, BoardEntry entry)
		{
			// SyncRoot may already be held by UnloadTexture; Monitor locks are re-entrant on the
			// same thread. The texture is disposed before its entry is removed.
			lock (SyncRoot)
			{
				Memory.DisposeObject(entry.GetTexture());
				entry = null;
				bool removed = Textures.Remove(key);
			}
		}

		#endregion CLIP END

		/// <summary>
		/// Pairs a texture with its aspect ratio and a holder count; only ReferenceCount changes
		/// after construction.
		/// </summary>
		private sealed class BoardEntry
		{
			private Texture texture;
			private SizeF aspectRatio;
			internal int ReferenceCount;

			public BoardEntry(Texture texture, int count, SizeF aspectRatio)
			{
				this.texture = texture;
				ReferenceCount = count;
				this.aspectRatio = aspectRatio;
			}

			public Texture GetTexture()
			{
				return texture;
			}

			public SizeF GetAspectRatio()
			{
				return aspectRatio;
			}
		}

		#region CLIP:SIZE

		public enum ImagePreviewSizes : int
		{
			/// <summary>
			/// 128
			/// </summary>
			Small = 128,

			/// <summary>
			/// 256
			/// </summary>
			Normal = 256,

			/// <summary>
			/// 512
			/// </summary>
			Large = 512
		}

		#endregion CLIP END
	}
}
