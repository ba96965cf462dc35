using System;
using System.Windows.Forms;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Drawing;
using System.Runtime.CompilerServices;
using Dranefen.General;
using Dranefen.General.Threading;
using Dranefen.Thumbnails;
using SlimDX;
using SlimDX.Direct3D9;
using SlimDX.Windows;

namespace Dranefen.Showroom
	{
	/// <summary>
	/// Base showroom control to draw the Showroom
	/// </summary>
	public partial class ShowroomBase : Control, ITextureManager
		{

		#region Events
		/// <summary>
		/// Called when a board is removed from the showroom
		/// </summary>
		public event BoardEventEventHandler BoardRemoved
			{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add { boardMovedHandler=(BoardEventEventHandler)Delegate.Combine(boardMovedHandler, value); }
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove { boardMovedHandler=(BoardEventEventHandler)Delegate.Remove(boardMovedHandler, value); }
			}
		/// <summary>
		/// Called when the formation is changed.
		/// </summary>
		public event EventHandler FormationChanged
			{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add { formationChangedHandler=(EventHandler)Delegate.Combine(formationChangedHandler, value); }
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove { formationChangedHandler=(EventHandler)Delegate.Remove(formationChangedHandler, value); }
			}
		/// <summary>
		/// Called when the formation rotates, using the <see cref="Repositioner"/>.
		/// </summary>
		public event EventHandler FormationRepositioned
			{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add { formationRepositionedHandler=(EventHandler)Delegate.Combine(formationRepositionedHandler, value); }
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove { formationRepositionedHandler=(EventHandler)Delegate.Remove(formationRepositionedHandler, value); }
			}
		/// <summary>
		/// Called when the formation rotates, changing the current level..
		/// </summary>
		public event EventHandler FormationRotated
			{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add { disposedHandler=(EventHandler)Delegate.Combine(disposedHandler, value); }
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove { disposedHandler=(EventHandler)Delegate.Remove(disposedHandler, value); }
			}
		/// <summary>
		/// Called when the board list is cleared.
		/// </summary>
		public event EventHandler BoardsCleared
			{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add { boardsClearedHandler=(EventHandler)Delegate.Combine(boardsClearedHandler, value); }
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove { boardsClearedHandler=(EventHandler)Delegate.Remove(boardsClearedHandler, value); }
			}
		/// <summary>
		/// Called when the board moves to the state of "cleaning", so its disposable objects can be cleared.
		/// </summary>
		public event BoardStateEventHandler BoardStateCleaning
			{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add { boardStateCleaningHandler=(BoardStateEventHandler)Delegate.Combine(boardStateCleaningHandler, value); }
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove { boardStateCleaningHandler=(BoardStateEventHandler)Delegate.Remove(boardStateCleaningHandler, value); }
			}
		/// <summary>
		/// Called when the full screen mode has changed.
		/// </summary>
		public event EventHandler FullScreenModeChanged
			{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add { fullScreenModeChangedHandler=(EventHandler)Delegate.Combine(fullScreenModeChangedHandler, value); }
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove { fullScreenModeChangedHandler=(EventHandler)Delegate.Remove(fullScreenModeChangedHandler, value); }
			}
		/// <summary>
		/// Called when the count of thumbnails in the <see cref="BoardList"/> changes.
		/// </summary>
		/// <remarks>The event handler should call the <see cref="BoardList"/>.<see cref="Dranefen.Boards.BoardList.GetThumbnailsCount">GetThumbnailsCount</see> method to know an update of the count.</remarks>
		public event BoardEventEventHandler ThumbnailsCountChanged
			{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add { boardHoverHandler=(BoardEventEventHandler)Delegate.Combine(boardHoverHandler, value); }
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove { boardHoverHandler=(BoardEventEventHandler)Delegate.Remove(boardHoverHandler, value); }
			}
		/// <summary>
		/// Called when the count of thumbnails in the <see cref="BoardList"/> changed within the current level.
		/// </summary>
		/// <remarks>The event handler should call the <see cref="BoardList"/>.<see cref="Dranefen.Boards.BoardList.GetThumbnailsCountInLevel">GetThumbnailsCountInLevel</see> method to know an update of the count.</remarks>
		public event BoardEventEventHandler ThumbnailsInLevelCountChanged
			{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add { boardClickHandler=(BoardEventEventHandler)Delegate.Combine(boardClickHandler, value); }
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove { boardClickHandler=(BoardEventEventHandler)Delegate.Remove(boardClickHandler, value); }
			}
		/// <summary>
		/// Called when the current level changes.
		/// </summary>
		public event BoardEventEventHandler ThumbnailsLevelChanged
			{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add { boardDoubleClickHandler=(BoardEventEventHandler)Delegate.Combine(boardDoubleClickHandler, value); }
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove { boardDoubleClickHandler=(BoardEventEventHandler)Delegate.Remove(boardDoubleClickHandler, value); }
			}

		#region On...

		/// <summary>
		/// Called when textures start loading.
		/// </summary>
		protected internal virtual void OnStartingLoadingTextures(Object sender, EventArgs e) {
			EventHandler eh=startingLoadingTexturesHandler;
			if(eh!=null)
				{
				eh(sender, e);
				}
			}


		/// <summary>
		/// Called when a texture finishes loading.
		/// </summary>
		protected internal virtual void OnCompletingLoadingTexture(Object sender, EventArgs e) {
			EventHandler eh=completingLoadingTextureHandler;
			if(eh!=null)
				{
				eh(sender, e);
				}
			}


		/// <summary>
		/// Called when the texture loading progress changes.
		/// </summary>
		protected internal virtual void OnLoadingTexturesProgressChanged(Object sender, ProgressEventArgs e) {
			ProgressEventHandler eh=loadingTexturesProgressChangedHandler;
			if(eh!=null)
				{
				eh(sender, e);
				}
			}


		/// <summary>
		/// Called when the focus changes
		/// </summary>
		protected internal virtual void OnFocusChanged(Object sender, BoardEventArgs e) {
			BoardEventEventHandler eh=focusChangedHandler;
			if(eh!=null)
				{
				eh(sender, e);
				}
			}

		/// <summary>
		/// Called when a board is added to the showroom
		/// </summary>
		protected internal virtual void OnBoardAdded(Object sender, BoardEventArgs e) {
			BoardEventEventHandler eh=boardAddedHandler;
			if(eh!=null)
				{
				eh(sender, e);
				}
			}



		/// <summary>
		/// Called when a board is removed from the showroom
		/// </summary>
		protected internal virtual void OnBoardRemoved(Object sender, BoardEventArgs e)
			{
			BoardEventEventHandler eh=boardMovedHandler;
			if(eh!=null)
				{
				eh(sender, e);
				}
			}

		/// <summary>
		/// Called when the formation is changed.
		/// </summary>
		protected internal virtual void OnFormationChanged(Object sender, EventArgs e)
			{
			EventHandler eh=formationChangedHandler;
			if(eh!=null)
				{
				eh(sender, e);
				}
			}

		/// <summary>
		/// Called when the formation rotates, using the <see cref="Repositioner"/>.
		/// </summary>
		protected internal virtual void OnFormationRepositioned(Object sender, EventArgs e)
			{
			EventHandler eh=formationRepositionedHandler;
			if(eh!=null)
				{
				eh(sender, e);
				}
			}

		/// <summary>
		/// Called when the formation rotates, changing the current level..
		/// </summary>
		protected internal virtual void OnFormationRotated(Object sender, EventArgs e)
			{
			EventHandler eh=disposedHandler;
			if(eh!=null)
				{
				eh(sender, e);
				}
			}

		/// <summary>
		/// Called when the selection changes
		/// </summary>
		protected internal virtual void OnThumbnailsSelectionChanged(Object sender, EventArgs e)
			{
			EventHandler eh=thumbnailsSelectionChangedHandler;
			if(eh!=null)
				{
				eh(sender, e);
				}
			}

		/// <summary>
		/// Called when the selection changes
		/// </summary>
		protected internal virtual void OnBoardsSelectionChanged(Object sender, EventArgs e)
			{
			EventHandler eh=boardsSelectionChangedHandler;
			if(eh!=null)
				{
				eh(sender, e);
				}
			}

		/// <summary>
		/// Called when the board list is cleared.
		/// </summary>
		protected internal virtual void OnBoardCleared(Object sender, EventArgs e)
			{
			EventHandler eh=boardsClearedHandler;
			if(eh!=null)
				{
				eh(sender, e);
				}
			}


		/// <summary>
		/// Called when the board <see cref="BoardState"/> changes.
		/// </summary>
		protected internal virtual void OnBoardStateCleaning(Object sender, BoardStateEventArgs e)
			{
			BoardStateEventHandler eh=boardStateCleaningHandler;
			if(eh!=null)
				{
				eh(sender, e);
				}
			}

		/// <summary>
		/// Called when the count of thumbnails in the <see cref="BoardList"/> changes.
		/// </summary>
		protected internal virtual void OnThumbnailsCountChanged(Object sender, BoardEventArgs e)
			{
			BoardEventEventHandler eh=boardHoverHandler;
			if(eh!=null)
				{
				eh(sender, e);
				}
			}

		/// <summary>
		/// Called when the full screen mode has changed.
		/// </summary>
		protected internal virtual void OnFullScreenModeChanged(Object sender, EventArgs e)
			{
			EventHandler eh=fullScreenModeChangedHandler;
			if(eh!=null)
				{
				eh(sender, e);
				}
			}


		/// <summary>
		/// Called when the level has changed.
		/// </summary>
		protected internal virtual void OnThumbnailsLevelChanged(Object sender, BoardEventArgs e)
			{
			BoardEventEventHandler eh=boardDoubleClickHandler;
			if(eh!=null)
				{
				eh(sender, e);
				}
			}

		/// <summary>
		/// Called when the count of thumbnails in the <see cref="BoardList"/> changed within the current level.
		/// </summary>
		protected internal virtual void OnThumbnailsInLevelCountChanged(Object sender, BoardEventArgs e)
			{
			BoardEventEventHandler eh=boardClickHandler;
			if(eh!=null)
				{
				eh(sender, e);
				}
			}
		#endregion // On...
		#endregion


		/// <summary>
		/// Restarts the preview fade from fully transparent and rebuilds the preview texture for
		/// the current thumbnail, so the new card fades in from zero.
		/// </summary>
		private void ResetFade(Object sender, EventArgs e) {
			fadeAlpha=0;

			RenderPreviewTexture(CurrentThumbnail);
			}

		/// <summary>
		/// Draws the preview of the selected thumbnail
		/// </summary>
		private void DrawSelectedThumbnail()
			{
			// While a preview texture is being rebuilt, the old one may be disposed or replaced,
			// so drawing is skipped until RenderPreviewTexture finishes.
			if(isRenderingPreview)
				return;

			if(CurrentThumbnail==null || this.IsAnimating)
				return;

			// The card is placed at hoverBoardIndex and dragStartIndex and pulled back inside the
			// control when it would overflow. For example, with a width of 800, a card width of
			// 300 and x at 600, x becomes 500. If the card is wider than the control, x can go
			// negative.
			int x=hoverBoardIndex;
			if((x+clientSize.Width)>this.Width)
				x=this.Width-clientSize.Width;

			int y=dragStartIndex;
			if((y+clientSize.Height)>this.Height)
				y=this.Height-clientSize.Height;

			sprite.Begin( SpriteFlags.AlphaBlend);

			// The texture may have been disposed by a rebuild, so it is drawn only while it is
			// still live. Begin and End still run as a pair either way.
			if(labelTexture!=null && ! labelTexture.Disposed) 
				{
				sprite.Draw(labelTexture, new Vector3(), new Vector3(x, y, 0), new Color4(System.Drawing.Color.FromArgb(fadeAlpha, 255,255,255).ToArgb()) );
				}
		
			sprite.End();

            // Each drawn frame raises alpha by 25, so a fade from 0 reaches the 255 cap after 11
            // frames (25 × 11 = 275, clamped to 255).
            fadeAlpha += 25;
            if (fadeAlpha > 255)
            {
                fadeAlpha = 255;
            }
            else // If still animating, update it
            {
                // Another frame is requested only while the fade is still rising. Once alpha is
                // clamped at 255 the card stays opaque and stops driving redraws.
                UpdateScene();
            }

        }


		#region Threaded

		/// <summary>
		/// Thread-queue entry point. The first queued parameter is expected to be the Thumbnail
		/// whose preview is built.
		/// </summary>
		private void BuildPreviewFromThreadState(QueuedThreadState parameter) {
			RenderPreviewTexture(parameter.Parameters[0] as Thumbnail);
			}

		/// <summary>
		/// Renders the preview texture of the given thumbnail
		/// </summary>
		private void RenderPreviewTexture(Thumbnail value) {

			// This flag keeps DrawSelectedThumbnail from using the texture while it is being
			// replaced. It is reset only at the end of this method, so an exception before that
			// point leaves previews suppressed.
			isRenderingPreview=true;

			MemoryStream s=new MemoryStream();


			// The preview is requested as a square of previewSize, fitted to height. The final
			// card size comes from the returned bitmap, not from this request.
			Size size=new Size( (int) previewSize, (int)previewSize );
			Padding pad=new Padding();
			pad.Right=12;
			// The same 12-pixel margin is used on every side. It places the title and info text,
			// and it is the frame that gets shaded later.
			pad.Left=pad.Top=pad.Bottom=12;

			ThumbnailAttributes attr=new ThumbnailAttributes();
			attr.Size=size;
			attr.FitType=ThumbnailFitTypes.ProportionalFit;
			attr.LeaveEmptyRegions=false;

			String tpath=value.Info.FullName;
			Size tsize=size;
			ThumbnailData data=ThumbnailsManager.GetThumbnail(tpath, tsize);
			Bitmap bmp=ThumbnailCreator.FromFile(data.ThumbnailPath, attr, true);
			
			size=bmp.Size;
			Graphics graphics=Graphics.FromImage(bmp);

			try {
				int height;

				// Render
				System.Drawing.Font tInfoFont=new System.Drawing.Font(Utilities.FromBase64Unicode("QwBlAG4AdAB1AHIAeQAgAEcAbwB0AGgAaQBjAA=="), 12.0f, FontStyle.Bold);

				System.Drawing.Font infoFont=new System.Drawing.Font(Utilities.FromBase64Unicode("VgBlAHIAZABuAGEA"), 8.0f);

				String tText=value.Info.Name;

				// The arguments are the short creation date, the full path and the size in whole
				// kilobytes. Integer division truncates, so a 1,500-byte file shows as 1.
				String text=string.Format(Utilities.FromBase64Unicode("UwBpAHoAZQA6ACAAewAyAH0ASwBCAA0ACgBEAGEAdABlACAAQwByAGUAYQB0AGUAZAA6ACAAewAwAH0ADQAKAHsAMQB9AA=="),
					value.Info.CreationTime.ToShortDateString(),
					value.Info.FullName, 
					value.Info.Length / 1024);


				Graphics g=graphics;
				String t=tText;
				System.Drawing.Font f=tInfoFont;
				SizeF sz;
				float hInfo;
			
				// Height of the title
				sz=g.MeasureString(t, f);
				hInfo=sz.Height;

				// Height of the information text
				sz = graphics.MeasureString(text, infoFont);
				// The info block height is truncated to whole pixels so the block sits on an
				// integer row above the bottom padding.
				float hFet = (int)sz.Height;

				graphics.TextRenderingHint = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;

				// Render
				#region Render title and size

				StringFormat sft=new StringFormat();
				sft.Trimming=StringTrimming.EllipsisCharacter;

				// One extra pixel is added to the measured title height so the glyphs are not
				// clipped by the layout rectangle.
				height=(int) hInfo+1;
				// Text
				RectangleF trect=new RectangleF(pad.Left, pad.Top, size.Width-pad.Horizontal, height);
				g.DrawString(tText, tInfoFont, new SolidBrush( Color.Black ), trect, sft );

				// The black text is drawn first and the white copy is drawn one pixel up and to
				// the left, giving the white text a dark drop edge. Swapping the order would hide
				// the white text.
				trect.X -= 1;
				trect.Y -= 1;
				g.DrawString(tText, tInfoFont, new SolidBrush( Color.White ), trect, sft );
				#endregion


				// Information
				RectangleF irect=new RectangleF(pad.Left, size.Height-pad.Bottom-hFet, size.Width-pad.Horizontal, hFet);
				g.DrawString(text, infoFont, new SolidBrush(Color.Black), irect, sft);
				irect.X -= 1;
				irect.Y -= 1;
				g.DrawString(text, infoFont, new SolidBrush(Color.White), irect, sft );

				// Create the region
				Rectangle regionBounds=new Rectangle( new Point(0,0), size);

				Region region=new Region(regionBounds);
				// Excluding the inner rectangle leaves only the 12-pixel border, which is then
				// washed with translucent white to form the frame.
				region.Exclude( new Rectangle(pad.Left, pad.Top, size.Width-pad.Horizontal, size.Height-pad.Vertical) );

				// Render a shadow
				graphics.FillRegion( new SolidBrush(Color.FromArgb(100, Color.White)), region );
				// DrawRectangle covers width+1 by height+1 pixels, so shrinking by one keeps the
				// outline inside the bitmap.
				regionBounds.Width-=1;
				regionBounds.Height-=1;
				graphics.DrawRectangle( new Pen(Color.FromArgb(200, Color.Black), 1), regionBounds );


				}
			finally {
				if(graphics!=null)
					graphics.Dispose();
				}

			#region Create the sprite


			MemoryStream ms=s;
			// The bitmap is saved as BMP into memory and rewound, because Texture.FromStream reads
			// from the stream's current position.
			bmp.Save(ms, System.Drawing.Imaging.ImageFormat.Bmp);

			s.Position=0;

			// The previous texture is released before it is replaced, so each rebuild does not
			// leave a managed-pool texture behind.
			if(labelTexture!=null)
				{
				if(!labelTexture.Disposed)
					{
					labelTexture.Dispose();
					}

				labelTexture=null;
				}

            // clientSize must match the new bitmap before drawing resumes, because
            // DrawSelectedThumbnail clamps the card position with it.
            clientSize = size;
            labelTexture = Texture.FromStream(graphicsDevice, s, bmp.Width, bmp.Height, 1, Usage.None, Format.R8G8B8, Pool.Managed, Filter.None, Filter.None, 0);
            s.Dispose();
            s = null;

            attr = null;

            bmp.Dispose();
            bmp = null;

            // The busy flag is cleared only after the new texture is assigned, and a redraw is
            // then requested so the new card appears.
            isRenderingPreview = false;

            UpdateScene();
            #endregion // The Sprite

        }
		#endregion //Threaded
		}
	}
