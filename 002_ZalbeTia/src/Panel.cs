/*
 * Draws a skin-based panel whose skin path and base color come from the containing SkinnedForm's
 * design when set to inherit, and from built-in defaults otherwise. The background color is taken
 * from one pixel of the current skin's center image and cached in panelDefaultBackColor; the cache
 * is refilled after skin data is read and whenever the enabled state changes. Non-client painting
 * fills the corner square where both scroll bars meet. Hit testing rebuilds the scroll bar strips
 * from the skin's border piece sizes, so that the frame drawn by the skin does not throw off
 * scroll bar clicks.
 */
using System;
using Dranefen.General;

namespace ZalbeTia
{
	using System.Drawing;
	using System.Drawing.Drawing2D;
	using System.ComponentModel;
	using System.Windows.Forms;
    using System.Xml;
    using ZalbeTia.Design;



    /// <summary>
    /// Represents Windows panel control which can be displayed by current skin.
    /// </summary>
	[ToolboxItem(true)]
    [Designer(typeof(PanelDesigner))]
    public class Panel : BaseControl
	{
        /// <summary>
        /// Built-in skin path, used when no inherited path applies; it matches the DefaultValue on
        /// SkinPath.
        /// </summary>
        private string defaultGuiPath = "Skin_Data_Panel";
        /// <summary>
        /// Cached background color; Color.Empty means not yet computed, so the BackColor getter
        /// fills it on demand.
        /// </summary>
        private Color panelDefaultBackColor;

        /// <summary>
        /// Initializes a new instance of the GUI Panel class.
        /// </summary>
        public Panel() : base()
        {
            // A panel draws no caption of its own and is skipped by Tab navigation.
            this.ShowText = false;
            this.TabStop = false;
        }

     	#region Overrided Properties
        /// <summary>
        /// Gets path to GUI assembly resource.
        /// </summary>
        protected override string DefaultSkinPath
        {
            get
            {
                // The form's panel path is used only when inheriting, the form is a SkinnedForm
                // and the path is non-empty; an empty path falls through to the built-in default.
                if (SkinType == SkinType.Inherit && FindForm() is SkinnedForm)
                {
                    SkinnedForm form = (SkinnedForm) FindForm();
                    if (!string.IsNullOrEmpty(form.SkinDesign.Panel.Path))
                        return form.SkinDesign.Panel.Path;
                }

                return defaultGuiPath;
            }
        }

        /// <summary>
        /// Returns default base background color (Color.Empty).
        /// </summary>
        protected override Color DefaultBaseColor
        {
            get
            {
                // Color.Empty on the form's design means no inherited color, so the base default
                // is used.
                if (BaseColorType == SkinType.Inherit && FindForm() is SkinnedForm)
                {
                    SkinnedForm form = (SkinnedForm)FindForm();
                    if (form.SkinDesign.Panel.BaseColor != Color.Empty)
                        return form.SkinDesign.Panel.BaseColor;
                }

                return base.DefaultBaseColor;
            }
        }

        /// <summary>
        /// Obsolete - Panel can not be in a pushed state
        /// </summary>
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Bindable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public override bool Pushed
        {
            set { base.Pushed = value; }
            get { return base.Pushed;  }
        }

        /// <summary>
        /// Skin definition path
        /// </summary>
        [DefaultValue("Skin_Data_Panel")]
        public override string SkinPath
        {
            set { base.SkinPath = value; }
            get { return base.SkinPath; }
        }

        /// <summary>
        /// Specifies whether the control is scrollable
        /// </summary>
        [Bindable(true)]
        [Browsable(true)]
        [EditorBrowsable(EditorBrowsableState.Always)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public override bool AutoScroll
        {
            get
            {
                return base.AutoScroll;
            }
            set
            {
                base.AutoScroll = value;
            }
        }



        /// <summary>
        /// Gets or sets the background color of the panel
        /// </summary>
        public override Color BackColor
        {
            get
            {
                // Assigning Color.Empty clears the cache, so the next read samples the skin again.
                if (this.panelDefaultBackColor == Color.Empty)
                    panelDefaultBackColor = GetPanelBackColor();

                return panelDefaultBackColor;
            }
            set
            {
                panelDefaultBackColor = value;
                this.Invalidate();
            }
        }
        #endregion



        /// <summary>
        /// Used internally - do not use it!
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        protected override void ReadTypeData(XmlNode typeData)
        {
            base.ReadTypeData(typeData);
            // Newly read skin data can replace the center image, so the cached color is sampled
            // again here.
            this.panelDefaultBackColor = GetPanelBackColor();
        }



        /// <summary>
        /// Clears the background
        /// </summary>
        /// <param name="pevent">The event data</param>
        protected override void ClearNonClientBackground(PaintEventArgs pevent)
        {
            // The frame area is cleared with the parent's color so it blends into the container;
            // without a parent the base default color is used.
            if (this.Parent != null)
                base.ClearNonClientBackground(pevent, this.Parent.BackColor);
            else
                base.ClearNonClientBackground(pevent);
        }


        protected override void OnControlAdded(ControlEventArgs e)
        {
            base.OnControlAdded(e);
        }



        /// <summary>
        /// Gets background color of the panel (from the top-left pixel in center image)
        /// </summary>
        /// <returns>Background color of the panel</returns>
        public Color GetPanelBackColor()
        {
            // A disabled panel samples only the disabled center image; if that image is null it
            // falls back to base.BackColor and never uses the normal image.
            if (!this.Enabled)
            {
                if (this.CurrentStructure.Disabled.Center != null)
                    return this.CurrentStructure.Disabled.Center.GetPixel(1, 1);
            }
            else
            {
                if (this.CurrentStructure.Normal.Center != null)
                    return this.CurrentStructure.Normal.Center.GetPixel(1, 1);
            }


            return base.BackColor;
        }
    


        /// <summary>
        /// Refreshes the background color when the enabled state changes.
        /// </summary>
        /// <param name="e">The event data</param>
        protected override void OnEnabledChanged(EventArgs e)
        {
            base.OnEnabledChanged(e);
            this.panelDefaultBackColor = GetPanelBackColor();
        }



        /// <summary>
        /// Occurs when the control is non-client painted
        /// </summary>
        /// <param name="pevent">The event parameters</param>
        protected override void OnNonClientPaint(PaintEventArgs pevent)
        {
            if (this.VScroll && this.HScroll)
            {
                Graphics g = pevent.Graphics;
                // Filled only when both bars show, because only then does an empty square appear
                // between them.
                SolidBrush brush = new SolidBrush(this.GetPanelBackColor());

                // The square sits inside the right and bottom border pieces; for example Width
                // 200, right border 4 and bar width 17 give x = 179.
                int x = this.Width - this.CurrentStructure.Normal.Right.Width - SystemInformation.VerticalScrollBarWidth;
                int y = this.Height - this.CurrentStructure.Normal.Bottom.Height - SystemInformation.HorizontalScrollBarHeight;
                Point road = new Point(x, y);
                Size s = new Size(SystemInformation.VerticalScrollBarWidth, SystemInformation.HorizontalScrollBarHeight);
                g.FillRectangle(brush, new Rectangle(road, s));
            }

            base.OnNonClientPaint(pevent);
        }



        protected override void OnWMNonClientHitTest(ref Message m)
        {
            // The Point(int) constructor splits LParam into screen X (low 16 bits) and Y (high 16
            // bits).
            Point p = new Point((int)m.LParam);
            Rectangle r;

            // Horizontal strip: starts after the left border, lies just above the bottom border,
            // is one bar high, and spans the width between the left and right borders.
            Point rLocation = new Point(this.CurrentStructure.Normal.Left.Width, this.Height - SystemInformation.HorizontalScrollBarHeight - this.CurrentStructure.Normal.Bottom.Height);
            Size rSize = new Size(this.Width - this.CurrentStructure.Normal.Left.Width - this.CurrentStructure.Normal.Right.Width, SystemInformation.HorizontalScrollBarHeight);
            r = new Rectangle(rLocation, rSize);
            // Both strips are converted to screen coordinates, then moved up and left by the size
            // of the top-left frame piece so that they line up with the skinned frame.
            r.Location = this.PointToScreen(r.Location);
            r.X = r.X - this.CurrentStructure.Normal.TopLeft.Width;
            r.Y = r.Y - this.CurrentStructure.Normal.TopLeft.Height;

            // Vertical strip: lies just inside the right border, one bar wide, and runs between
            // the top-right and bottom-right pieces.
            Point xLocation = new Point(this.Width - this.CurrentStructure.Normal.Right.Width - SystemInformation.VerticalScrollBarWidth, this.CurrentStructure.Normal.TopRight.Height);
            Size xSize = new Size(SystemInformation.VerticalScrollBarWidth, this.Height - this.CurrentStructure.Normal.TopRight.Height - this.CurrentStructure.Normal.BottomRight.Height);
            Rectangle x = new Rectangle(xLocation, xSize);
            x.Location = this.PointToScreen(x.Location);
            x.X = x.X - this.CurrentStructure.Normal.TopLeft.Width;
            x.Y = x.Y - this.CurrentStructure.Normal.TopLeft.Height;

            if (this.HScroll && this.VScroll)
            {
                // With both bars visible, the horizontal strip moves left and the vertical strip
                // moves up by one bar thickness.
                r.X = r.X - SystemInformation.VerticalScrollBarWidth;
                x.Y = x.Y - SystemInformation.HorizontalScrollBarHeight;
            }


            // A scroll bar result of 6 or 7 that is already in the message is reset to client (1),
            // so only the strips computed here mark scroll bar hits.
            if (m.Result == (IntPtr)6 || m.Result == (IntPtr)7)
                m.Result = (IntPtr)1;

            // The horizontal strip is tested first, so a point inside both strips reports 6.
            if (Geometry.IsPointInRectangle(p, r))
                m.Result = (IntPtr)6;
            else if (Geometry.IsPointInRectangle(p, x))
                m.Result = (IntPtr)7;
        }
	}
}
