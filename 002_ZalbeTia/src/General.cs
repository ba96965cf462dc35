using System.Drawing;
using System.Windows.Forms;

namespace ZalbeTia {
	/// <summary>Contains various general methods for managing user interface.</summary>
	public static class General {

		/// <summary>Opens control's context menu on location <c>(0, control.Height)</c></summary>
		/// <param name="control">Control owning the context menu</param>
        /// <param name="menu">Context menu to open</param>
        public static void OpenControlContextMenu(Control control, ContextMenuStrip menu) {
            // Places the menu's top-left corner at the control's bottom-left corner, with no
            // menu-relative shift or padding.
            OpenControlContextMenu(control, menu, 0, 1, 0, 0, 0, 0);
        }

		/// <summary>Opens control's context menu on location <c>(controlX * control.Width, controlY * control.Height)</c></summary>
		/// <param name="control">Control owning the context menu</param>
		/// <param name="menu">Context menu to open</param>
		/// <param name="controlX">X-coordinates of the location to display the context menu relative to the control's width</param>
		/// <param name="controlY">Y-coordinates of the location to display the context menu relative to the control's height</param>
		public static void OpenControlContextMenu(Control control, ContextMenuStrip menu, float controlX, float controlY) {
            // The fractions need not lie in 0..1; for example controlY = 1 puts the menu just
            // below the control and negative values move it left or up.
            OpenControlContextMenu(control, menu, controlX, controlY, 0, 0, 0, 0);
        }

		/// <summary>Opens control's context menu on location <c>(controlX * control.Width + menuX * menu.Width, controlY * control.Height + menuY * menu.Height)</c></summary>
		/// <param name="control">Control owning the context menu</param>
		/// <param name="menu">Context menu to open</param>
		/// <param name="controlX">X-coordinates of the location to display the context menu relative to the control's width</param>
		/// <param name="controlY">Y-coordinates of the location to display the context menu relative to the control's height</param>
		/// <param name="menuX">X-coordinates of the location to display the context menu relative to the context menu's width</param>
		/// <param name="menuY">Y-coordinates of the location to display the context menu relative to the context menu's height</param>
		public static void OpenControlContextMenu(Control control, ContextMenuStrip menu, float controlX, float controlY, float menuX, float menuY) {
            // A menuX or menuY of -1 shifts the menu by its full width or height, which lets it
            // open to the left of or above the anchor point.
            OpenControlContextMenu(control, menu, controlX, controlY, menuX, menuY, 0, 0);
        }

		/// <summary>Runtime method. Opens control's context menu on location <c>(controlX * control.Width + menuX * menu.Width + xPadding, controlY * control.Height + menuY * menu.Height + yPadding)</c>.</summary>
		/// <param name="control">Control owning the context menu.</param>
		/// <param name="menu">Context menu to open.</param>
		/// <param name="controlX">X-coordinates of the location to display the context menu relative to the control's width.</param>
		/// <param name="controlY">Y-coordinates of the location to display the context menu relative to the control's height.</param>
		/// <param name="menuX">X-coordinates of the location to display the context menu relative to the context menu's width.</param>
		/// <param name="menuY">Y-coordinates of the location to display the context menu relative to the context menu's height.</param>
		/// <param name="xPadding">The padding applied to the display location on the X-axis.</param>
		/// <param name="yPadding">The padding applied to the display location on the Y-axis.</param>
		/// <remarks><para>If the control is placed inside a Dranefen' container such as <see cref="SkinnedForm"/>, it will calculate the points relative to the container panel. </para>
		/// <para>Nothing is shown when the control has no parent.</para>
		/// </remarks>
		public static void OpenControlContextMenu(Control control, ContextMenuStrip menu, float controlX, float controlY, float menuX, float menuY, int xPadding, int yPadding) {
            // With no parent there is nothing to position against, so the menu is not shown at
            // all.
            if (control.Parent == null)
                return;
            // Stays empty unless the direct parent is a SkinnedForm, so the container offset below
            // adds nothing in that case.
            Rectangle relativeFrame = Rectangle.Empty;
            if(control.Parent is SkinnedForm) {
                SkinnedForm skinnedForm = control.Parent as SkinnedForm;
                relativeFrame = skinnedForm.GetContainerPanelRectangle();
            }
            // The base point is already in screen coordinates even though the name says it is
            // relative to the parent, so menu.Show receives screen coordinates.
            var pointRelativeToParent = control.PointToScreen(Point.Empty);
            // The fractional offsets are truncated toward zero; for a 75 pixel wide control and
            // controlX = 0.5 the result is 37, not 38.
            pointRelativeToParent.X += (int)(control.Width * controlX);
            pointRelativeToParent.Y += (int)(control.Height * controlY);

            // The menu's current size is read before it is shown, so it can differ from the size
            // the menu has once it opens.
            pointRelativeToParent.X += (int)(menu.Width * menuX);
            pointRelativeToParent.Y += (int)(menu.Height * menuY);
            pointRelativeToParent.X += xPadding;
            pointRelativeToParent.Y += yPadding;

            // Adds the container panel's offset on top of the screen point when the parent is a
            // SkinnedForm.
            pointRelativeToParent.X += relativeFrame.X;
            pointRelativeToParent.Y += relativeFrame.Y;

            // Subtracts half of the non-client border; for Width 80 and ClientRectangle.Width 76
            // the point moves 2 pixels left.
            pointRelativeToParent.X -= (control.Width - control.ClientRectangle.Width) / 2;
            pointRelativeToParent.Y -= (control.Height - control.ClientRectangle.Height) / 2;
            menu.Show(pointRelativeToParent);
        }
    }
}
