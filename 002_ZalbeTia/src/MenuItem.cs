using System;
using System.Drawing;
using System.Windows.Forms;
using ZalbeTia.Editors;
using ZalbeTia.Design;
using System.ComponentModel;
using System.Xml.XPath;
using System.Drawing.Imaging;

namespace ZalbeTia
{
	/// <summary>
	/// Member of a ZalbeTia.Menu control.
	/// </summary>
	[Designer(typeof(MenuItemDesigner))]
	[ToolboxItem(false)]
	public sealed class MenuItem : Button
	{
		private Menu menu;
		private MenuItem parentMenuItem;
		private int itemsWidth = 0;
		private int spacingVertical = 0;
		private int spacingBetween = 0;
		private int spacingLeft = 0;
		private int spacingRight = 0;
		private ExpandedBoolean openOnHover = ExpandedBoolean.Default;
		private int closeInterval = 500;
		private bool inheritSpacing = true;
		private Panel panel = new Panel();
		private string shortcutKeyDisplayString = string.Empty;
		private bool menuOpen = false;

		/// <summary>
		/// An array of handles of MenuItems associated with this MenuItem.
		/// </summary>
		public IntPtr[] ControlHandles = new IntPtr[0];

		/// <summary>
		/// Creates and initializes a new instace of the ZalbeTia.MenuItem class.
		/// </summary>
		public MenuItem()
		{
			panel.SkinType = SkinType.Custom;
		}

		#region Skin

		/// <summary>
		/// Returns the default skin path of the control, taken from the Menu when the MenuItem belongs to one.
		/// </summary>
		protected override string DefaultSkinPath
		{
			get
			{
				if (this.Menu != null)
				{
					// Nested items use the menu-item skin. Items placed directly on the Menu use
					// the first-level skin.
					if (ParentMenuItem != null)
						return this.Menu.MenuItemDefaultSkinPath;
					return this.Menu.FirstLevelDefaultSkinPath;
				}
				return base.DefaultSkinPath;
			}
		}

		#endregion

		#region Misc properties

		/// <summary>
		/// Gets or sets a value indicating the distance between the MenuItem and its subsequent MenuItem.
		/// </summary>
		[DefaultValue(0)]
		public int SpacingVertical
		{
			get
			{
				// With InheritSpacing on, the parent item's value wins over the Menu default. The
				// local field is used only when neither exists or inheritance is off. The same
				// rule applies to the other Spacing properties.
				if (this.InheritSpacing)
				{
					if (ParentMenuItem != null)
						return ParentMenuItem.SpacingVertical;
					if (this.Menu != null)
						return this.Menu.DefaultSpacingVertical;
				}
				return spacingVertical;
			}
			set
			{
				spacingVertical = value;
			}
		}
		/// <summary>
		/// Gets or sets a value indicating the distance between child MenuItems.
		/// </summary>
		[DefaultValue(0)]
		public int SpacingBetween
		{
			get
			{
				if (this.InheritSpacing)
				{
					if (ParentMenuItem != null)
						return ParentMenuItem.SpacingBetween;
					if (this.Menu != null)
						return this.Menu.DefaultSpacingBetween;
				}
				return spacingBetween;
			}
			set
			{
				spacingBetween = value;
			}
		}
		/// <summary>
		/// Gets or sets a value indicating the distance between the left border of the MenuItem and the left border of its child MenuItems.
		/// </summary>
		[DefaultValue(0)]
		public int SpacingLeft
		{
			get
			{
				if (this.InheritSpacing)
				{
					if (ParentMenuItem != null)
						return ParentMenuItem.SpacingLeft;
					if (this.Menu != null)
						return this.Menu.DefaultSpacingLeft;
				}
				return spacingLeft;
			}
			set
			{
				spacingLeft = value;
			}
		}
		/// <summary>
		/// Gets or sets a value indicating the distance between the right border of the MenuItem and the right border of its child MenuItems.
		/// </summary>
		[DefaultValue(0)]
		public int SpacingRight
		{
			get
			{
				if (this.InheritSpacing)
				{
					if (ParentMenuItem != null)
						return ParentMenuItem.SpacingRight;
					if (this.Menu != null)
						return this.Menu.DefaultSpacingRight;
				}
				return spacingRight;
			}
			set
			{
				spacingRight = value;
			}
		}

		/// <summary>
		/// Gets the collection of controls associated with the MenuItem.
		/// </summary>
		[Editor(typeof(MenuItemCollectionEditor), typeof(System.Drawing.Design.UITypeEditor))]
		public Control.ControlCollection Items
		{
			get
			{
				return this.Controls;
			}
		}

		/// <summary>
		/// Gets the Menu this MenuItem belongs to.
		/// </summary>
		[Browsable(false)]
		public Menu Menu
		{
			get
			{
				return this.menu;
			}
		}
		/// <summary>
		/// Gets the MenuItem the current MenuItem comes from.
		/// </summary>
		[Browsable(false)]
		public MenuItem ParentMenuItem
		{
			get
			{
				return parentMenuItem;
			}
		}

		/// <summary>
		/// Gets a value indicating the behaviour of the MenuItem's openning.
		/// </summary>
		[Browsable(false)]
		[DefaultValue(typeof(ExpandedBoolean), "True")]
		public ExpandedBoolean OpenOnHover
		{
			get
			{
				if (this.Menu != null)
					return this.Menu.OpenOnHover;
				return openOnHover;
			}
		}
		/// <summary>
		/// Gets a value indicating the distance from the end of mouse-hovering until the close process starts.
		/// </summary>
		[Browsable(true)]
		public int CloseInterval
		{
			get
			{
				if (this.Menu != null)
					return this.Menu.CloseInterval;
				return closeInterval;
			}
		}
		/// <summary>
		/// Gets or sets a value indicating the width of the child MenuItems.
		/// </summary>
		[DefaultValue(100)]
		public int ItemsWidth
		{
			get
			{
				// Zero or a negative width falls back to the Menu's DefaultItemWidth. Without a
				// Menu, the raw field is returned even when it is 0.
				if (itemsWidth > 0 || this.Menu == null)
					return itemsWidth;
				return this.Menu.DefaultItemWidth;
			}
			set
			{
				itemsWidth = value;
			}
		}

		/// <summary>
		/// Gets or sets a value indicating whether the MenuItem inherit the spacing from its parent MenuItem or its Menu.
		/// </summary>
		[DefaultValue(true)]
		public bool InheritSpacing
		{
			get
			{
				return inheritSpacing;
			}
			set
			{
				inheritSpacing = value;
			}
		}
		/// <summary>
		/// Gets a value indicating if the push state of the control is enabled or not.
		/// </summary>
		[Browsable(false)]
		public override bool EnablePushState
		{
			get
			{
				// Only first-level items can stay pushed, and only when the Menu allows it.
				if (this.Parent is Menu)
					return this.Menu.AllowFirstLevelPushState;
				return false;
			}
		}
		/// <summary>
		/// Gets or sets the alignment of the text on the MenuItem.
		/// </summary>
		public override ContentAlignment TextAlign
		{
			get
			{
				// The Right layout mirrors text to the right edge. Every other layout aligns left,
				// whatever value was set.
				if (this.Menu != null)
					switch (this.Menu.ItemsLayoutStyle)
					{
						case Menu.LayoutStyles.Right: return ContentAlignment.MiddleRight;
						default: return ContentAlignment.MiddleLeft;
					}
				return base.TextAlign;
			}
			set
			{
				ContentAlignment ca = value;
				base.TextAlign = ca;
			}
		}
		/// <summary>
		/// Gets or sets the alignment of the image on the MenuItem.
		/// </summary>
		public override StringAlignment ImageAlignment
		{
			get
			{
				if (this.Menu != null)
					switch (this.Menu.ItemsLayoutStyle)
					{
						case Menu.LayoutStyles.Right: return StringAlignment.Far;
						default: return StringAlignment.Near;
					}
				return base.ImageAlignment;
			}
			set
			{
				StringAlignment sa = value;
				base.ImageAlignment = sa;
			}
		}
		/// <summary>
		/// Gets or sets the string that defines the shortcut value of the MenuItem.
		/// </summary>
		[DefaultValue("")]
		public string ShortcutKeyDisplayString
		{
			get
			{
				return shortcutKeyDisplayString;
			}
			set
			{
				shortcutKeyDisplayString = value;
				this.Invalidate();
			}
		}
		/// <summary>
		/// Gets a value indicating if the effects of the MenuItem are enabled.
		/// </summary>
		[Browsable(false)]
		public override ExpandedBoolean EffectsEnabled
		{
			get
			{
				if (this.Menu != null)
					return this.Menu.EffectsEnabled;
				return ExpandedBoolean.Default;
			}
		}

		/// <summary>
		/// Gets or sets the base color of the control.
		/// <para>You can specify the type of the base color by setting the "BaseColorType" property.</para>
		/// </summary>
		public override Color BaseColor
		{
			get
			{
				if (BaseColorType == SkinType.Inherit && this.Menu != null)
					return this.Menu.BaseColor;
				return base.BaseColor;
			}
			set
			{
				Color c = value;
				base.BaseColor = c;
			}
		}
		/// <summary>
		/// Gets or sets the foreground color of the control.
		/// <para>You can specify the type of the base color by setting the "BaseColorType" property.</para>
		/// </summary>
		public override Color ForeColor
		{
			get
			{
				if (BaseColorType == SkinType.Inherit && this.Menu != null)
					return this.Menu.ForeColor;
				return base.ForeColor;
			}
			set
			{
				Color c = value;
				base.ForeColor = c;
			}
		}

		public bool MenuOpen
		{
			get
			{
				return menuOpen;
			}
		}

		#endregion

		#region Protected methods

		/// <summary>
		/// Raises the ZalbeTia.MenuItem.ParentChanged event and reacts to changing the parent.
		/// </summary>
		protected override void OnParentChanged(EventArgs e)
		{
			if (this.Parent is Menu)
			{
				// The panel takes the Menu's panel skin and base color as soon as this item is
				// placed on the Menu.
				menu = (Menu)this.Parent;
				if (panel != null)
				{
					panel.SkinPath = this.Menu.PanelDefaultSkinPath;
					panel.BaseColorType = SkinType.Custom;
					panel.BaseColor = this.Menu.BaseColor;
				}
			}
			else if (this.Parent is MenuItem)
			{
				parentMenuItem = (MenuItem)this.Parent;
				// A nested item takes its Menu from its parent item. The Menu is null when the
				// parent is not yet attached to a Menu.
				this.menu = parentMenuItem.Menu;
				if (panel != null)
				{
					if (this.Menu != null)
					{
						panel.SkinPath = this.Menu.PanelDefaultSkinPath;
						panel.BaseColorType = SkinType.Custom;
						panel.BaseColor = this.Menu.BaseColor;
					}
				}
			}
			// Re-applies alignment because TextAlign depends on the Menu found above.
			this.ApplyTextAlign(this.TextAlign, this.TextFormat);
			base.OnParentChanged(e);
		}

		private void closeTimer_Tick(object sender, EventArgs e)
		{
			this.StartCloseTimer();
		}
		private void closeTimer_Stop(object sender, EventArgs e)
		{
			this.StopCloseTimer();
		}

		private void closeTimer_Start(object sender, EventArgs e)
		{

		}

		/// <summary>
		/// Raises the ZalbeTia.MenuItem.MouseLeave event and reacts to the mouse leaving the control.
		/// </summary>
		protected override void OnMouseLeave(EventArgs e)
		{
			StartCloseTimer();
			base.OnMouseLeave(e);
		}
		/// <summary>
		/// Raises the ZalbeTia.MenuItem.MouseEnter event and reacts to the mouse entering the control.
		/// </summary>
		protected override void OnMouseEnter(EventArgs e)
		{
			this.StopCloseTimer();
			if (this.OpenOnHover == ExpandedBoolean.True) this.OpenMenu();
			base.OnMouseEnter(e);
		}

		/// <summary>
		/// Raises the ZalbeTia.MenuItem.MouseClick event and reacts to the mouse pressing the mouse button.
		/// </summary>
		protected override void OnMouseClick(MouseEventArgs e)
		{
			switch (e.Button)
			{
				case MouseButtons.Left:
					{
						// A first-level item toggles its panel. A nested item with children only
						// opens its panel. A nested item with no children closes the whole menu,
						// acting as a command.
						if (this.ParentMenuItem == null)
						{
							if (this.MenuOpen)
								this.CloseMenu();
							else
								this.OpenMenu();
						}
						else
						{
							if (this.ControlHandles.Length > 0)
							{
								if (!this.MenuOpen)
									this.OpenMenu();
							}
							else
								this.Menu.CloseMenuItems();
						}
						break;
					}
			}

			base.OnMouseClick(e);
		}

		protected override void OnControlRemoved(ControlEventArgs e)
		{
			this.Invalidate();
			base.OnControlRemoved(e);
		}

		/// <summary>
		/// Raises the ZalbeTia.MenuItem.Paint event, draws the arrow and the shortcut.
		/// </summary>
		protected override void OnPaint(PaintEventArgs pevent)
		{
			base.OnPaint(pevent);

			// ---> Draw arrow <---
			int count = this.ControlHandles.Length;
			// At design time, children stay in Controls and ControlHandles may not be filled, so
			// the Controls count decides whether to draw an arrow.
			if (this.DesignMode)
			{
				count = this.Controls.Count;
			}
			if (this.Menu != null)
			{
				if (count > 0)
				{
					Bitmap image;
					// The arrow points where the child panel opens. First-level items in the Top
					// and Bottom layouts point down and up. Nested items point sideways.
					switch (this.Menu.ItemsLayoutStyle)
					{
						case Menu.LayoutStyles.Top:
							if (this.Parent is Menu)
								image = this.Menu.Arrows.Down;
							else
								image = this.Menu.Arrows.Right;
							break;
						case Menu.LayoutStyles.Bottom:
							if (this.Parent is Menu)
								image = this.Menu.Arrows.Up;
							else
								image = this.Menu.Arrows.Right;
							break;
						case Menu.LayoutStyles.Left:
							image = this.Menu.Arrows.Right;
							break;
						default:
							image = this.Menu.Arrows.Left;
							break;
					}
					switch (this.Menu.ItemsLayoutStyle)
					{
						case Menu.LayoutStyles.Top:
						case Menu.LayoutStyles.Bottom:
						case Menu.LayoutStyles.Left:
						{
							if (this.Enabled)
								pevent.Graphics.DrawImageUnscaled(image, this.ClientSize.Width - image.Width, (this.ClientSize.Height - image.Height) / 2);
							else
							{
								ImageAttributes imageAttributes = new ImageAttributes();

								ColorMatrix matrix = new ColorMatrix();
								// Matrix33 is the alpha scale, so a disabled arrow is drawn at
								// half opacity.
								matrix.Matrix33 = 0.5f;

								imageAttributes.SetColorMatrix(
									matrix,
									ColorMatrixFlag.Default,
									ColorAdjustType.Bitmap);
								pevent.Graphics.DrawImage(image, 
									new Rectangle(new Point(this.ClientSize.Width - image.Width, (this.ClientSize.Height - image.Height) / 2), image.Size),
									0,
									0,
									image.Width,
									image.Height,
									GraphicsUnit.Pixel,
									imageAttributes);
							}
							break;
						}
						default:
							if (this.Enabled)
								pevent.Graphics.DrawImageUnscaled(image, 0, (this.ClientSize.Height - image.Height) / 2);
							else
							{
								ImageAttributes imageAttributes = new ImageAttributes();

								ColorMatrix matrix = new ColorMatrix();
								matrix.Matrix33 = 0.5f;

								imageAttributes.SetColorMatrix(
									matrix,
									ColorMatrixFlag.Default,
									ColorAdjustType.Bitmap);
								pevent.Graphics.DrawImage(image, 
									new Rectangle(new Point(0, (this.ClientSize.Height - image.Height) / 2), image.Size),
									0,
									0,
									image.Width,
									image.Height,
									GraphicsUnit.Pixel,
									imageAttributes);
							}
							break;
					}
				}
			#region Shortcut

			string shortcut = this.shortcutKeyDisplayString;
			if (!string.IsNullOrEmpty(shortcut))
			{
				StringFormat shortcutSF = new StringFormat(this.TextFormat);
				
				// The shortcut is aligned opposite the item text, so left-aligned text puts the
				// shortcut on the right.
				switch (this.TextFormat.Alignment)
				{
					case StringAlignment.Far:
						shortcutSF.Alignment = StringAlignment.Near;
						break;
					case StringAlignment.Near:
						shortcutSF.Alignment = StringAlignment.Far;
						break;
					case StringAlignment.Center:
						shortcutSF.Alignment = StringAlignment.Center;
						break;
				}

				// Reserves the arrow's width, so the shortcut does not overlap the arrow drawn
				// above.
				Rectangle SCInflate = this.ClientRectangle;
				if (count > 0)
				{
					switch (this.Menu.ItemsLayoutStyle)
					{
						case Menu.LayoutStyles.Top:
							SCInflate.Width -= this.Menu.Arrows.Down.Width;
							break;
						case Menu.LayoutStyles.Bottom:
							SCInflate.Width -= this.Menu.Arrows.Up.Width;
							break;
						case Menu.LayoutStyles.Left:
							SCInflate.Width -= this.Menu.Arrows.Right.Width;
							break;
						case Menu.LayoutStyles.Right:
							SCInflate.X += this.Menu.Arrows.Left.Width;
							SCInflate.Width -= this.Menu.Arrows.Left.Width;
							break;
					}
				}

				base.DrawText(shortcut, pevent, SCInflate, this.ForeColor, this.Font, shortcutSF);
			}

			#endregion

			}
		}

		/// <summary>
		/// Opens the child MenuItems.
		/// </summary>
		public void OpenMenu()
		{
			#region Variables

			// Positions the child panel relative to the top-level control, then stacks the entries
			// listed in ControlHandles inside it. The order of steps matters. Paddings are read
			// before the panel is moved, siblings are closed before this panel is shown, and items
			// are reparented into the panel before its size is set.
			int top = 0,
				left = 0,
				paddingUp = 0,
				paddingLeft = 0,
				paddingDown = 0,
				paddingRight = 0,
				ctrlUp = 0,
				ctrlLeft = 0,
				ctrlDown = 0;

			MenuItem item = this;

			#endregion

			#region Paddings

			// The panel's client rectangle gives the skin border on each side. For example, a
			// panel 120 wide whose client area runs from 4 to 116 has paddingLeft 4 and
			// paddingRight 4.
			Rectangle panelRect = item.panel.GetClientRectangle();
			Rectangle itemRect = item.GetClientRectangle();

			paddingUp = panelRect.Top;
			paddingLeft = panelRect.Left;
			paddingDown = item.panel.Height - panelRect.Bottom;
			paddingRight = item.panel.Width - panelRect.Right;

			ctrlUp = itemRect.Top;

			ctrlLeft = itemRect.Left;

			ctrlDown = this.Height - itemRect.Bottom;

            #endregion

            // Converts this item's screen position into coordinates of the top-level control,
            // because the panel is parented to that control below. An item at screen (300,200) in
            // a form whose client origin is at (250,120) gives pFinal (50,80).
            Point p = this.PointToScreen(Point.Empty);
			Point fP = this.TopLevelControl.PointToScreen(Point.Empty);
			Point pFinal = new Point(p.X - fP.X, p.Y - fP.Y);
			Rectangle itemRectWithCtrl = new Rectangle(pFinal, this.Size);

			// A first-level item closes every open panel of the Menu. A nested item closes only
			// its siblings, so the chain of ancestor panels stays open.
			if (this.Parent is Menu)
				this.Menu.CloseMenuItems();
			else
				this.CloseSiblings(this);

			switch (this.Menu.ItemsLayoutStyle)
			{
				case Menu.LayoutStyles.Top:
					{
						if (this.ParentMenuItem != null)
						{
							// Nested panels open beside the parent panel and level with this item.
							// Parent.Top is the panel's offset and this.Top is the item's offset
							// inside it.
							top = this.Parent.Top + this.Top + this.SpacingVertical;
							left = this.Parent.Right + this.SpacingLeft + this.ParentMenuItem.SpacingRight;
						}
						else
						{
							// In the Top layout, a first-level item drops its panel below itself,
							// separated by GroupSpacing. The left edge is shifted by the panel and
							// item borders so the child entries line up with the item.
							top = itemRectWithCtrl.Bottom + this.Menu.GroupSpacing;
							left = itemRectWithCtrl.Left + this.SpacingLeft - paddingLeft - ctrlLeft;
						}
						break;
					}
				case Menu.LayoutStyles.Left:
					{
						if (this.ParentMenuItem != null)
						{
							top = this.Parent.Top + this.Top + this.SpacingVertical;
							left = this.Parent.Right + this.SpacingLeft + this.ParentMenuItem.SpacingRight;
						}
						else
						{
							top = itemRectWithCtrl.Top - paddingUp + this.SpacingVertical - ctrlUp;
							left = itemRectWithCtrl.Right + this.Menu.GroupSpacing + this.SpacingLeft;
						}
						break;
					}
				case Menu.LayoutStyles.Right:
					{
						if (this.ParentMenuItem != null)
						{
							top = this.Parent.Top + this.Top + this.SpacingVertical;
							// In the Right layout, panels open to the left. The left edge is the
							// parent's left minus the full panel width (ItemsWidth plus both
							// paddings) and the spacings.
							left = this.Parent.Left - paddingLeft - paddingRight - this.ItemsWidth - this.ParentMenuItem.SpacingLeft - this.SpacingRight;
						}
						else
						{
							top = itemRectWithCtrl.Top - paddingUp + this.SpacingVertical - ctrlUp;
							left = itemRectWithCtrl.Left - ctrlLeft - paddingLeft - paddingRight - this.ItemsWidth - this.SpacingLeft - this.Menu.GroupSpacing;
						}
						break;
					}
				case Menu.LayoutStyles.Bottom:
					{
						if (this.ParentMenuItem != null)
						{
							top = this.Parent.Top + this.Top + this.SpacingVertical;
							left = this.Parent.Right + this.SpacingLeft + this.ParentMenuItem.SpacingRight;
						}
						else
						{
							// In the Bottom layout, this is only the provisional top. After
							// sizing, the panel is moved up by the stacked height so that it grows
							// upward from the item.
							top = itemRectWithCtrl.Top - this.Menu.GroupSpacing - paddingUp - paddingDown - ctrlUp - ctrlDown;
							left = itemRectWithCtrl.Left + this.SpacingLeft - ctrlLeft;
						}
						break;
					}
			}

			if (ControlHandles.Length > 0)
			{
				// The panel is attached to the top-level control so it can float over other
				// controls. This happens only when there are children. From here, top is reused as
				// the running y offset inside the panel.
				this.panel.Parent = this.TopLevelControl;
				this.panel.Location = new Point(left, top);
				this.panel.BringToFront();
				top = 0;
			}
			#region Expected height / ControlHandles

			for (int i = 0; i < ControlHandles.Length; i++)
			{
				// Every handle is assumed to belong to a live MenuItem. A handle that no longer
				// resolves makes the cast yield null, and the next line throws.
				MenuItem mItem = (MenuItem)Control.FromHandle(ControlHandles[i]);
				MenuItem menuItem = mItem;
				menuItem.Location = new Point(0, top);
				// Each child takes this item's height and ItemsWidth. With Height 24 and
				// SpacingBetween 2, three children sit at y = 0, 26 and 52, and top ends at 78.
				menuItem.Height = this.Height;
				top += mItem.Height + this.SpacingBetween;
				menuItem.Width = this.ItemsWidth;
				// Setting Parent moves the child out of this item's Controls into the panel.
				// CloseMenu moves it back.
				menuItem.Parent = this.panel;
				mItem.BringToFront();
				mItem.Visible = true;
			}
			

			#endregion

			// The height is the stacked total minus the item's top border, taken as an absolute
			// value. With no children, top is still the value computed by the layout switch, not a
			// stacked height.
			this.panel.SetClientSize(new Size(this.ItemsWidth, Math.Abs(top - ctrlUp)));

			if (parentMenuItem == null && this.Menu.ItemsLayoutStyle == Menu.LayoutStyles.Bottom)
			{
				MenuItem mItem = this;
				// Shifts the Bottom-layout first-level panel upward by the stacked content height.
				// For example, a provisional top of 300 with top 78 gives a final top of 222.
				mItem.panel.Top = mItem.panel.Top - top;
			}
			MenuItem menuItem2 = this;
			menuItem2.panel.Visible = true;
			menuItem2.menuOpen = true;
		}
		/// <summary>
		/// Closes the child MenuItems.
		/// </summary>
		public void CloseMenu()
		{
			// Hides the panel and detaches it, then closes every descendant recursively before
			// returning each child to this item. This keeps the children in Items and ready to be
			// reparented on the next OpenMenu.
			this.panel.Visible = false;
			this.panel.Parent = null;
			for (int i = 0; i < ControlHandles.Length; i++)
			{
				MenuItem item = (MenuItem)Control.FromHandle(this.ControlHandles[i]);
				item.CloseMenu();
				item.Visible = false;
				item.Parent = this;
			}
			this.menuOpen = false;
		}

		/// <summary>
		/// Close the other MenuItems in the same level of this MenuItem. If there's no parent MenuItem, close the other MenuItems of the Menu.
		/// </summary>
		public void CloseSiblings()
		{
			// Closes every child of the parent, including this item itself.
			if (parentMenuItem != null)
				foreach (IntPtr ptr in parentMenuItem.ControlHandles)
					((MenuItem)Control.FromHandle(ptr)).CloseMenu();
			else
				this.Menu.CloseMenuItems(this);
		}
		/// <summary>
		/// Close the other MenuItems in the same level of this MenuItem, except one. If there's no parent MenuItem, close the other MenuItems of the Menu.
		/// </summary>
		/// <param name="openMenuItem">The ZalbeTia.MenuItem that gonna be excepted.</param>
		public void CloseSiblings(MenuItem openMenuItem)
		{
			if (parentMenuItem != null)
			{
				foreach (IntPtr item in parentMenuItem.ControlHandles)
					if ((IntPtr)item != openMenuItem.Handle)
						((MenuItem)Control.FromHandle(item)).CloseMenu();
			}
			else
				this.Menu.CloseMenuItems(this);
		}

		/// <summary>
		/// Starts the close process of the child MenuItems.
		/// </summary>
		private void StartCloseTimer()
		{
			if (this.Menu != null)
				this.Menu.CloseTimer.Start();
		}
		/// <summary>
		/// Stops the close process of the child MenuItems.
		/// </summary>
		private void StopCloseTimer()
		{
			if (this.Menu != null)
				this.Menu.CloseTimer.Stop();
		}

		#region DrawText (Shortcut)

		protected override void DrawText(string text, PaintEventArgs pevent, Rectangle location, Color textColor, Font font)
		{
			if (this.Menu != null)
			{
				int count = this.ControlHandles.Length;
				if (this.DesignMode)
				{
					count = this.Controls.Count;
				}
				if (count > 0)
				{
					// Narrows the text area by the arrow width on the side where the arrow is
					// drawn. In the Right layout, the area also starts after the arrow.
					switch (this.Menu.ItemsLayoutStyle)
					{
						case Menu.LayoutStyles.Top:
							location.Width = location.Width - this.Menu.Arrows.Down.Width;
							break;
						case Menu.LayoutStyles.Bottom:
							location.Width = location.Width - this.Menu.Arrows.Up.Width;
							break;
						case Menu.LayoutStyles.Left:
							location.Width = location.Width - this.Menu.Arrows.Right.Width;
							break;
						default:
							location.X = location.X + this.Menu.Arrows.Left.Width;
							location.Width = location.Width - this.Menu.Arrows.Left.Width;
							break;
					}
				}
			}
			base.DrawText(text, pevent, location, textColor, font);
		}

		#endregion

		#region Keyboard events

		protected override void OnKeyUp(KeyEventArgs e)
		{
			if (this.ParentMenuItem != null)
			{
				// This is -1 if this handle is missing from the parent's list. In that case, the
				// Up branch treats the item as the first entry.
				int iThis = Array.IndexOf<IntPtr>(this.ParentMenuItem.ControlHandles, this.Handle);

				// Up and Down are swapped in the Bottom layout because its panel grows upward. The
				// first entry then closes the panel and returns focus to the first-level parent.
				if (((this.Menu.ItemsLayoutStyle == Menu.LayoutStyles.Top ||
					this.Menu.ItemsLayoutStyle == Menu.LayoutStyles.Left ||
					this.Menu.ItemsLayoutStyle == Menu.LayoutStyles.Right) && e.KeyCode == Keys.Up) ||
					(this.Menu.ItemsLayoutStyle == Menu.LayoutStyles.Bottom && e.KeyCode == Keys.Down))
				{
					if (iThis - 1 >= 0)
					{
						MenuItem mItem = (MenuItem)Control.FromHandle(ParentMenuItem.ControlHandles[iThis - 1]);
						mItem.Focus();
					}
					else if (this.ParentMenuItem.Parent is Menu)
					{
						this.ParentMenuItem.CloseMenu();
						ParentMenuItem.Focus();
					}
				}

				if (((this.Menu.ItemsLayoutStyle == Menu.LayoutStyles.Top ||
					this.Menu.ItemsLayoutStyle == Menu.LayoutStyles.Left ||
					this.Menu.ItemsLayoutStyle == Menu.LayoutStyles.Right) && e.KeyCode == Keys.Down) ||
					(this.Menu.ItemsLayoutStyle == Menu.LayoutStyles.Bottom && e.KeyCode == Keys.Up))
				{
					if (iThis + 1 < this.ParentMenuItem.ControlHandles.Length)
						((MenuItem)Control.FromHandle(this.ParentMenuItem.ControlHandles[iThis + 1])).Focus();
				}

				switch (e.KeyCode)
				{
					case Keys.Left:
						{
							// In the Right layout, Left opens further and Right goes back. Other
							// layouts use the opposite keys.
							if (this.Menu.ItemsLayoutStyle == Menu.LayoutStyles.Right)
								this.OpenMenu();
							else
							{
								this.ParentMenuItem.CloseMenu();
								ParentMenuItem.Focus();
							}
							break;
						}
					case Keys.Right:
						{
							if (this.Menu.ItemsLayoutStyle == Menu.LayoutStyles.Right)
							{
								this.ParentMenuItem.CloseMenu();
								ParentMenuItem.Focus();
							}
							else
								this.OpenMenu();
							break;
						}
				}
			}
			else if (this.Parent is Menu)
			{
				switch (this.Menu.ItemsLayoutStyle)
				{
					case Menu.LayoutStyles.Top:
					case Menu.LayoutStyles.Bottom:
						switch (e.KeyCode)
						{
							case Keys.Left:
								// Moves focus among first-level items, wrapping at the ends.
								this.Menu.SelectNextControl(this, false, true, false, false);
								break;
							case Keys.Right:
								this.Menu.SelectNextControl(this, true, true, false, false);
								break;
							case Keys.Down:
								if (this.Menu.ItemsLayoutStyle == Menu.LayoutStyles.Top)
									this.OpenMenu();
								break;
							case Keys.Up:
								if (this.Menu.ItemsLayoutStyle == Menu.LayoutStyles.Bottom)
									this.OpenMenu();
								break;
						}
						break;
					default:
						switch (e.KeyCode)
						{
							case Keys.Up:
								this.Menu.SelectNextControl(this, false, true, false, false);
								break;
							case Keys.Down:
								this.Menu.SelectNextControl(this, true, true, false, false);
								break;
							case Keys.Left:
								if (this.Menu.ItemsLayoutStyle == Menu.LayoutStyles.Right)
									OpenMenu();
								break;
							case Keys.Right:
								if (this.Menu.ItemsLayoutStyle == Menu.LayoutStyles.Left)
									OpenMenu();
								break;
						}
						break;
				}
			}
			base.OnKeyUp(e);
		}

		#endregion

		protected override void ButtonReleased()
		{
			if (this.EnablePushState)
			{
				this.cs = ControlStates.Pushed;
				this.Pushed = true;
				// Pushing one first-level item releases every other item on the Menu, so at most
				// one stays pushed.
				foreach (MenuItem item in this.Menu.Items)
				{
					if (item != this)
					{
						item.cs = ControlStates.Normal;
						item.Pushed = false;
						item.Invalidate();
					}
				}
			}
			else
			{
				base.ButtonReleased();
			}
			return;
		}

		#endregion
	}
}
