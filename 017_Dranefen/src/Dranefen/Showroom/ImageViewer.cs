using System;
using System.Collections.Generic;
using System.Drawing;

namespace Dranefen.Showroom
{
	public sealed partial class ImageViewer
	{
		public ImageViewer() {
			InitializeComponent();
			_imageFIles = new List<string>();
			SetupPens();
			RestoreViewSettings();
		}

		/// <summary>
		/// Puts back the view settings that OnClosing saves: window size and state, image tracker,
		/// actual size and the next/previous previews.
		/// </summary>
		private void RestoreViewSettings() {
			Size = new Size(ShowroomPanel.Configuration.ViewWindowWidth, ShowroomPanel.Configuration.ViewWindowHeight);
			_windowSize = Size;
			WindowState = ShowroomPanel.Configuration.ViewWindowState;
			imageTrackerToolStripMenuItem.Checked = ShowImageTracker = ShowroomPanel.Configuration.ViewShowImageTracker;
			ShowActualSize = ShowroomPanel.Configuration.ViewShowActualSize;
			viewerPreviewToolStripMenuItem.Checked = ShowroomPanel.Configuration.ViewDisplayNextPrevious;
		}
	}
}
