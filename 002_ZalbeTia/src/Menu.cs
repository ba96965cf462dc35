using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using ZalbeTia.Design;

namespace ZalbeTia
{
	/// <summary>
	/// A menu bar of MenuItems. Each first-level item opens a panel of its child items (Items of the item);
	/// the items are laid out in a row (Top, Bottom) or a column (Left, Right).
	/// </summary>
	[Designer(typeof(MenuDesigner))]
	public class Menu : Control
	{
		/// <summary>Where the menu sits, and so where its panels open.</summary>
		public enum LayoutStyles
		{
			Top,
			Bottom,
			Left,
			Right
		}

		/// <summary>The arrows drawn on items that open a panel.</summary>
		public sealed class ArrowImages
		{
			public Bitmap Up = Dranefen.Skin.Skin.Skin_Graphics_ControlHider_Up;
			public Bitmap Down = Dranefen.Skin.Skin.Skin_Graphics_ControlHider_Down;
			public Bitmap Left = Dranefen.Skin.Skin.Skin_Graphics_ControlHider_Left;
			public Bitmap Right = Dranefen.Skin.Skin.Skin_Graphics_ControlHider_Right;
		}

		private readonly ArrowImages arrows = new ArrowImages();
		private readonly Timer closeTimer = new Timer();
		private LayoutStyles itemsLayoutStyle = LayoutStyles.Top;
		private int groupSpacing = 2;
		private int defaultItemWidth = 100;
		private int defaultSpacingBetween = 0;
		private int defaultSpacingLeft = 0;
		private int defaultSpacingRight = 0;
		private int defaultSpacingVertical = 0;
		private ExpandedBoolean openOnHover = ExpandedBoolean.False;
		private ExpandedBoolean effectsEnabled = ExpandedBoolean.Default;
		private bool allowFirstLevelPushState;
		private Color baseColor = Color.Empty;
		private string firstLevelDefaultSkinPath = "Skin_Data_MenuFirstLevel";
		private string menuItemDefaultSkinPath = "Skin_Data_MenuItem";
		private string panelDefaultSkinPath = "Skin_Data_MenuPanel";

		public Menu()
		{
			SetStyle(ControlStyles.SupportsTransparentBackColor | ControlStyles.ResizeRedraw, true);
			closeTimer.Interval = 500;
			closeTimer.Tick += new EventHandler(CloseTimer_Tick);
		}

		#region Properties

		[DefaultValue(LayoutStyles.Top)]
		public LayoutStyles ItemsLayoutStyle
		{
			get { return itemsLayoutStyle; }
			set { itemsLayoutStyle = value; PerformLayout(); }
		}

		[Browsable(false)]
		public ArrowImages Arrows
		{
			get { return arrows; }
		}

		/// <summary>Distance between an item and the panel it opens.</summary>
		[DefaultValue(2)]
		public int GroupSpacing
		{
			get { return groupSpacing; }
			set { groupSpacing = value; }
		}

		/// <summary>Time from the mouse leaving the items until their panels close.</summary>
		[DefaultValue(500)]
		public int CloseInterval
		{
			get { return closeTimer.Interval; }
			set { closeTimer.Interval = Math.Max(1, value); }
		}

		[Browsable(false)]
		public Timer CloseTimer
		{
			get { return closeTimer; }
		}

		[DefaultValue(100)]
		public int DefaultItemWidth
		{
			get { return defaultItemWidth; }
			set { defaultItemWidth = value; }
		}

		[DefaultValue(0)]
		public int DefaultSpacingBetween
		{
			get { return defaultSpacingBetween; }
			set { defaultSpacingBetween = value; PerformLayout(); }
		}

		[DefaultValue(0)]
		public int DefaultSpacingLeft
		{
			get { return defaultSpacingLeft; }
			set { defaultSpacingLeft = value; }
		}

		[DefaultValue(0)]
		public int DefaultSpacingRight
		{
			get { return defaultSpacingRight; }
			set { defaultSpacingRight = value; }
		}

		[DefaultValue(0)]
		public int DefaultSpacingVertical
		{
			get { return defaultSpacingVertical; }
			set { defaultSpacingVertical = value; }
		}

		[DefaultValue(ExpandedBoolean.False)]
		public ExpandedBoolean OpenOnHover
		{
			get { return openOnHover; }
			set { openOnHover = value; }
		}

		[DefaultValue(ExpandedBoolean.Default)]
		public ExpandedBoolean EffectsEnabled
		{
			get { return effectsEnabled; }
			set { effectsEnabled = value; }
		}

		/// <summary>Whether a first-level item stays pushed once released.</summary>
		[DefaultValue(false)]
		public bool AllowFirstLevelPushState
		{
			get { return allowFirstLevelPushState; }
			set { allowFirstLevelPushState = value; }
		}

		public Color BaseColor
		{
			get { return baseColor; }
			set { baseColor = value; Invalidate(true); }
		}

		[DefaultValue("Skin_Data_MenuFirstLevel")]
		public string FirstLevelDefaultSkinPath
		{
			get { return firstLevelDefaultSkinPath; }
			set { firstLevelDefaultSkinPath = value; }
		}

		[DefaultValue("Skin_Data_MenuItem")]
		public string MenuItemDefaultSkinPath
		{
			get { return menuItemDefaultSkinPath; }
			set { menuItemDefaultSkinPath = value; }
		}

		[DefaultValue("Skin_Data_MenuPanel")]
		public string PanelDefaultSkinPath
		{
			get { return panelDefaultSkinPath; }
			set { panelDefaultSkinPath = value; }
		}

		/// <summary>The first-level items.</summary>
		[Editor(typeof(Editors.MenuItemCollectionEditor), typeof(System.Drawing.Design.UITypeEditor))]
		public Control.ControlCollection Items
		{
			get { return Controls; }
		}

		#endregion

		/// <summary>Closes the panels of every item.</summary>
		public void CloseMenuItems()
		{
			closeTimer.Stop();
			foreach (Control control in Controls)
				if (control is MenuItem)
					((MenuItem)control).CloseMenu();
		}

		/// <summary>Closes the panels of every first-level item but one.</summary>
		public void CloseMenuItems(MenuItem openMenuItem)
		{
			foreach (Control control in Controls)
				if (control is MenuItem && control != openMenuItem)
					((MenuItem)control).CloseMenu();
		}

		/// <summary>
		/// Hands every item the list of its child items (ControlHandles) and hides the children until their
		/// panel opens.
		/// </summary>
		public void FillMenuItems()
		{
			foreach (Control control in Controls)
				if (control is MenuItem)
					Fill((MenuItem)control);
			PerformLayout();
		}

		private static void Fill(MenuItem item)
		{
			List<IntPtr> handles = new List<IntPtr>();
			foreach (Control control in item.Controls)
			{
				if (control is MenuItem)
				{
					handles.Add(control.Handle);
					control.Visible = false;
					Fill((MenuItem)control);
				}
			}
			if (handles.Count > 0 || !item.MenuOpen)
				item.ControlHandles = handles.ToArray();
		}

		/// <summary>Gives every first-level item the width of the widest.</summary>
		public void MakeSameSize()
		{
			int width = 0;
			foreach (Control control in Controls)
				if (control is MenuItem)
					width = Math.Max(width, control.Width);
			foreach (Control control in Controls)
				if (control is MenuItem)
					control.Width = width;
			PerformLayout();
		}

		private void CloseTimer_Tick(object sender, EventArgs e)
		{
			CloseMenuItems();
		}

		protected override void OnHandleCreated(EventArgs e)
		{
			base.OnHandleCreated(e);
			FillMenuItems();
		}

		protected override void OnControlAdded(ControlEventArgs e)
		{
			base.OnControlAdded(e);
			if (IsHandleCreated)
				FillMenuItems();
		}

		protected override void OnLayout(LayoutEventArgs levent)
		{
			// First-level items stand in a row (Top, Bottom) or a column (Left, Right).
			int position = 0;
			foreach (Control control in Controls)
			{
				if (!(control is MenuItem) || !control.Visible)
					continue;
				if (itemsLayoutStyle == LayoutStyles.Top || itemsLayoutStyle == LayoutStyles.Bottom)
				{
					control.Location = new Point(position, 0);
					position += control.Width + defaultSpacingBetween;
				}
				else
				{
					control.Location = new Point(0, position);
					position += control.Height + defaultSpacingBetween;
				}
			}
			base.OnLayout(levent);
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
				closeTimer.Dispose();
			base.Dispose(disposing);
		}
	}
}
