using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;

using Dranefen.General;
using Dranefen.General.Threading;

namespace ZalbeTia
{
	public sealed partial class FolderTreeView
	{
		public FolderTreeView()
		{
			roots = new List<RootFolderTreeNode>();
			queuemanager = new ThreadQueueManager(1);
			setQueueBefore = new OnIdleUpdateList<FolderTreeNode>();
			setQueueBefore.Update += new EventHandler(FolderTreeView_StartedLoadingChildren);
		}

		/// <summary>
		/// Draws the first images of the folder into the preview, count of them in a square grid
		/// (1, 4 or 9). The preview becomes null when no file of the folder could be drawn.
		/// </summary>
		private void BuildFolderView(FileDetailsCollection files, ref Bitmap image, int count)
		{
			int columns = Math.Max(1, (int)Math.Round(Math.Sqrt(count)));
			int cell = image.Width / columns;
			int drawn = 0;

			using (Graphics g = Graphics.FromImage(image))
			{
				g.Clear(Color.Transparent);
				g.InterpolationMode = InterpolationMode.HighQualityBilinear;

				foreach (string file in files.ToArray())
				{
					if (drawn >= count)
						break;
					try
					{
						using (Image source = Image.FromFile(file))
						{
							float scale = Math.Min((float)(cell - 2) / source.Width, (float)(cell - 2) / source.Height);
							Size fit = new Size(Math.Max(1, (int)(source.Width * scale)), Math.Max(1, (int)(source.Height * scale)));
							Rectangle cellBounds = new Rectangle((drawn % columns) * cell, (drawn / columns) * cell, cell, cell);
							g.DrawImage(source, cellBounds.X + (cell - fit.Width) / 2, cellBounds.Y + (cell - fit.Height) / 2, fit.Width, fit.Height);
						}
						drawn++;
					}
					catch (Exception)
					{
						// Not an image that can be read: the next file takes its place.
					}
				}
			}

			if (drawn == 0)
			{
				image.Dispose();
				image = null;
			}
		}
	}
}
