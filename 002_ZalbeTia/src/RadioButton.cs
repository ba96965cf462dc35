/*
 * A skinned radio button that draws a tick image to the left of its text and keeps only one
 * RadioButton per parent container checked. Skin images come from XML type data: a "Checked" node
 * fills the solid image set, which is recolored with the base color and drawn only while the
 * button is checked. Clicks and the Up and Down keys set Checked. Setting it to true unchecks
 * sibling radio buttons and raises CheckedChanged. The default skin path and base color can come
 * from an enclosing SkinnedForm when their type is Inherit.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Xml;

namespace ZalbeTia
{
    [ToolboxItem(true)]
    [DefaultEvent("CheckedChanged")]
    public sealed partial class RadioButton : BaseControl
    {
        #region Declarations

        private string _DefaultSkinPath = "";   // Path (file name) of default skin data XML-file for this type of control (no path specified here - simply the file name!)
        private bool _Checked = false;          // Indicates if this item is currently checked (selected)
        /// <summary>
        /// Base, normal and disabled images of the tick; filled by ReadTypeData, recolored by
        /// ApplyBaseColor and released in Dispose.
        /// </summary>
        private SolidImageStructure StructureSolid = new SolidImageStructure();

        #endregion Declarations

        #region Constructor, Destructor

        public RadioButton()
        {
            ShowText = false;
        }

        #endregion Constructor, Destructor

        #region Properties

        protected override string DefaultSkinPath
        {
            get
            {
                // With Inherit, an enclosing SkinnedForm's radio button path wins when it is
                // non-empty; otherwise, and for every other skin type, the control's own path is
                // used.
                switch (SkinType)
                {
                    case SkinType.Inherit:
                        if (FindForm() is SkinnedForm)      // Is the parent form a skinned form
                        {
                            // Check if you need to use a default skin
                            string df = ((SkinnedForm)FindForm()).SkinDesign.RadioButton.Path;
                            if (!string.IsNullOrEmpty(df)) return df;
                        }
                        break;
                    default:
                        return _DefaultSkinPath;
                }
                return _DefaultSkinPath;
            }
        }

        protected override Color DefaultBaseColor
        {
            get
            {
                // Only Inherit consults the SkinnedForm, and a Color.Empty there falls back to the
                // base default.
                switch (BaseColorType)
                {
                    case SkinType.Inherit:
                        if (FindForm() is SkinnedForm)                              // Is the parent form a skinned form
                        {
                            // Check if you need to use a specially defined color
                            Color df = ((SkinnedForm)FindForm()).SkinDesign.RadioButton.BaseColor;
                            if (df != Color.Empty) return df;
                        }
                        break;
                }
                return base.DefaultBaseColor;
            }
        }

        public bool Checked
        {
            get { return _Checked; }
            set
            {
                // The event fires on every assignment, even when the value does not change.
                _Checked = value;

                // Set all to false, if any
                if ((Parent != null) && (_Checked))
                {
                    // Siblings are set to false, so their setters skip this loop and the recursion
                    // stops after one level. With A, B and C in one panel, B.Checked = true raises
                    // CheckedChanged on A and C before B.
                    foreach (Control c in Parent.Controls)
                    {
                        if (c is RadioButton)
                        {
                            RadioButton rb = (RadioButton)c;
                            if (rb != this) rb.Checked = false;
                        }
                    }
                }

                Invalidate();
                OnCheckedChanged(this, EventArgs.Empty);
            }
        }

        #endregion Properties

        #region Paint

        /// <summary>
        /// The text rectangle starts at the tick image's width and spans the rest of the client
        /// width. The tick layers are drawn at the origin, base color first, then the normal or
        /// disabled image on top.
        /// </summary>
        protected override void OnPaint(PaintEventArgs pevent)
        {
            base.OnPaint(pevent);

            // Setup the paint area for the control text
            var pt = new Rectangle(
                CurrentStructure.Normal.Center.Width,
                0,
                (ClientRectangle.Width - CurrentStructure.Normal.Center.Width),
                CurrentStructure.Normal.Center.Height);

            // Paint the control text
            DrawText(pevent, pt);

            // Paint the tick image
            if (!Checked)
                return;

            // Paint the base color image if required
            if (UseBaseColor)
                pevent.Graphics.DrawImageUnscaled(StructureSolid.Base, new Point());

            // If this control is enabled - choose image to paint as normal or disabled image
            if (Enabled)
                pevent.Graphics.DrawImageUnscaled(StructureSolid.Normal, new Point());
            else
                pevent.Graphics.DrawImageUnscaled(StructureSolid.Disabled, new Point());
        }

        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);

            // Before the first skin load the image sizes are not usable, so resizing is left
            // alone. After it, the height is locked to the tick image height.
            if (!InitialSkinLoaded) return;

            // Adjust height to match background image height
            Height = CurrentStructure.Normal.Center.Height;
        }

        #endregion Paint

        #region Events

        protected override void OnClick(EventArgs e)
        {
            // Clicking an already checked button still raises CheckedChanged through the setter.
            Checked = true;
            Invalidate();

            base.OnClick(e);
        }

        #endregion Events

        #region ReadTypeData

        /// <summary>
        /// Only the "Checked" child is read; other nodes are ignored. The forced recolor applies
        /// the current base color to the freshly loaded base image.
        /// </summary>
        protected override void ReadTypeData(XmlNode typeData)
        {
            XmlNode child = typeData.FirstChild;
            while (child != null)
            {
                switch (child.Name)
                {
                    case "Checked":
                        ReadSolidImageData(child, StructureSolid);
                        ApplyBaseColor(true);
                        break;
                }
                child = child.NextSibling;
            }
        }

        #endregion ReadTypeData

        #region OnKeyDown

        protected override void OnKeyDown(KeyEventArgs e)
        {
            switch (e.KeyCode)
            {
                // Scans from the next higher child index upward. The first other RadioButton found
                // is checked, which unchecks this one through its setter, and is focused. The
                // return then skips base handling; with no match, the key falls through to
                // base.OnKeyDown.
                case Keys.Up:   // - check the radiobutton above and uncheck this one
                    for (int a = (Parent.Controls.GetChildIndex(this) + 1); a < Parent.Controls.Count; a++)
                    {
                        if (!(Parent.Controls[a] is RadioButton) || (Parent.Controls[a] == this)) continue;
                        ((RadioButton)Parent.Controls[a]).Checked = true;
                        ((RadioButton)Parent.Controls[a]).Focus();
                        return;
                    }
                    break;
                case Keys.Down: // - check the radiobutton below and uncheck this one
                    // Starts at this control's own index, which the check below skips, and walks
                    // down to index 0.
                    for (int a = Parent.Controls.GetChildIndex(this); a >= 0; a--)
                    {
                        if (!(Parent.Controls[a] is RadioButton) || (Parent.Controls[a] == this)) continue;
                        ((RadioButton)Parent.Controls[a]).Checked = true;
                        ((RadioButton)Parent.Controls[a]).Focus();
                        return;
                    }
                    break;
            }

            base.OnKeyDown(e);
        }

        #endregion OnKeyDown

        #region ApplyBaseColor

        protected override void ApplyBaseColor(bool force)
        {
            // Recolors the base image when a normal image is loaded and the color differs from the
            // one last applied, or whenever forced. Base handling then runs without forcing.
            if (((StructureSolid.Normal != null) && (BaseColor != CurrentlyLoadedBaseColor)) || (force))
                ApplyColorToBase(StructureSolid.Base, BaseColor);

            base.ApplyBaseColor(false);
        }

        #endregion ApplyBaseColor

        #region Dispose

        protected override void Dispose(bool disposing)
        {
            if (disposing)  // Indicates that this was called by calling Dispose
            {
                if (StructureSolid != null)
                {
                    StructureSolid.Dispose();
                }
            }

            base.Dispose(disposing);
        }

        #endregion Dispose

        #region Custom events

        /// <summary>
        /// Reuses the CheckBox handler type, so subscribers share one signature for both controls.
        /// </summary>
        public event CheckBox.CheckedChangedHandler CheckedChanged;

        private void OnCheckedChanged(object sender, EventArgs e)
        {
            if (CheckedChanged != null)
                CheckedChanged(sender, e);
        }

        #endregion Custom events
    }
}
