/*
 * A skinned button that shows or hides one target control when clicked. While the target is
 * visible it draws an arrow pointing in the hide direction, and while the target is hidden it
 * points the opposite way. The direction follows the target's Dock edge when the target is docked
 * to a side and otherwise comes from the stored HideDirection. With AutoSize on, the button is
 * fixed at 60 by 12 for Up or Down and 12 by 60 for Left or Right. Assigning Control hooks the
 * target's VisibleChanged event so that each show or hide re-applies the sizing. Text, alignment
 * and push-state properties are pinned to fixed values so that only the arrow is drawn.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using Dranefen.Skin;


namespace ZalbeTia.Controls
{
    public sealed class ControlHider : Button
    {
        /// <summary>
        /// Target whose Visible flag OnClick toggles; while it is null, clicks change nothing.
        /// </summary>
        private Control m_Control;
        private HideDirectionTypes m_HideDirection = HideDirectionTypes.Left;
        /// <summary>
        /// Fallback skin path, used when no inherited form skin supplies one.
        /// </summary>
        private string m_DefaultSkinPath = c.w("UwBrAGkAbgBfAEQAYQB0AGEAXwBDAG8AbgB0AHIAbwBsAEgAaQBkAGUAcgA=");
        /// <summary>
        /// Backs the overridden AutoSize with its own flag, which OnResize reads.
        /// </summary>
        private bool m_AutoSize = true;

        public ControlHider()
        {
        }

        public Control Control
        {
            get
            {
                return this.m_Control;
            }
            set
            {
                // A hider cannot target itself; this check runs before anything is stored.
                if (value == this)
                {
                    string text = "QwBvAG4AdAByAG8AbAAgAGgAaQBkAGUAcgAgAGMAYQBuAG4AbwB0ACAAaABpAGQAZQAgAGkAdABzAGUAbABmAA==";
                    throw new Exception(c.w(text));
                }
                this.m_Control = value;
                if (this.m_Control != null)
                {
                    // Every non-null assignment adds this handler to the new target.
                    this.m_Control.VisibleChanged += new EventHandler(this.ResetOwner);
                }
                // The new target's Dock may change HideDirection, so the size is recomputed and
                // the arrow redrawn.
                this.OnResize(EventArgs.Empty);
                this.Invalidate();
            }
        }

        [DefaultValue(false)]
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public override bool EnablePushState
        {
            get
            {
                // Always false, and the setter discards input, so the button never latches
                // pressed.
                return false;
            }
            set
            {
            }
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        public override bool Pushed
        {
            get
            {
                return base.Pushed;
            }
            set
            {
                base.Pushed = value;
            }
        }

        [Browsable(false)]
        public override Image Image
        {
            get
            {
                // With a target set, the checks below cover all four directions in both visibility
                // states. For example, a target docked Left shows the Left arrow while visible and
                // the Right arrow once hidden.
                if (this.Control != null)
                {
                    if ((this.HideDirection == HideDirectionTypes.Left) && this.Control.Visible)
                    {
                        return Dranefen.Skin.Skin.Skin_Graphics_ControlHider_Left;
                    }
                    if ((this.HideDirection == HideDirectionTypes.Right) && this.Control.Visible)
                    {
                        return Dranefen.Skin.Skin.Skin_Graphics_ControlHider_Right;
                    }
                    if (this.HideDirection == HideDirectionTypes.Left)
                    {
                        if (!this.Control.Visible)
                        {
                            return Dranefen.Skin.Skin.Skin_Graphics_ControlHider_Right;
                        }
                    }
                    if (this.HideDirection == HideDirectionTypes.Right)
                    {
                        if (!this.Control.Visible)
                        {
                            return Dranefen.Skin.Skin.Skin_Graphics_ControlHider_Left;
                        }
                    }
                    if ((this.HideDirection == HideDirectionTypes.Up) && this.Control.Visible)
                    {
                        return Dranefen.Skin.Skin.Skin_Graphics_ControlHider_Up;
                    }
                    if ((this.HideDirection == HideDirectionTypes.Down) && this.Control.Visible)
                    {
                        return Dranefen.Skin.Skin.Skin_Graphics_ControlHider_Down;
                    }
                    if (this.HideDirection == HideDirectionTypes.Up)
                    {
                        if (!this.Control.Visible)
                        {
                            return Dranefen.Skin.Skin.Skin_Graphics_ControlHider_Down;
                        }
                    }
                    if (this.HideDirection == HideDirectionTypes.Down)
                    {
                        if (!this.Control.Visible)
                        {
                            return Dranefen.Skin.Skin.Skin_Graphics_ControlHider_Up;
                        }
                    }
                }
                // Reached only when Control is null; the arrow then points in HideDirection, and
                // null is returned only for a value outside the four members.
                switch (this.HideDirection)
                {
                    case HideDirectionTypes.Up:
                        return Dranefen.Skin.Skin.Skin_Graphics_ControlHider_Up;
                    case HideDirectionTypes.Down:
                        return Dranefen.Skin.Skin.Skin_Graphics_ControlHider_Down;
                    case HideDirectionTypes.Left:
                        return Dranefen.Skin.Skin.Skin_Graphics_ControlHider_Left;
                    case HideDirectionTypes.Right:
                        return Dranefen.Skin.Skin.Skin_Graphics_ControlHider_Right;
                    default:
                        return null;
                }
            }
            // Assignments are discarded because the image is always derived from the direction and
            // the target's visibility.
            set
            {
            }
        }

        [DefaultValue(typeof(HideDirectionTypes), "Left")]
        public HideDirectionTypes HideDirection
        {
            get
            {
                // Dock takes precedence: a target docked Top reports Up even if Left was stored,
                // while Fill or None fall back to the stored value.
                if (this.Control != null)
                {
                    switch (this.Control.Dock)
                    {
                        case DockStyle.Left:
                            return HideDirectionTypes.Left;
                        case DockStyle.Top:
                            return HideDirectionTypes.Up;
                        case DockStyle.Right:
                            return HideDirectionTypes.Right;
                        case DockStyle.Bottom:
                            return HideDirectionTypes.Down;
                    }
                }
                return this.m_HideDirection;
            }
            set
            {
                // The stored value matters only when there is no target or the target is not
                // docked to an edge.
                this.m_HideDirection = value;
            }
        }

        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        [DefaultValue(true)]
        public override StringAlignment ImageAlignment
        {
            get
            {
                return StringAlignment.Center;
            }
            set
            {
            }
        }

        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        [DefaultValue(true)]
        public override ContentAlignment TextAlign
        {
            get
            {
                // The getter is fixed at MiddleCenter, while the setter still passes values to the
                // base.
                return ContentAlignment.MiddleCenter;
            }
            set
            {
                ContentAlignment contentAlignment = value;
                base.TextAlign = contentAlignment;
            }
        }

        [Browsable(false)]
        [DefaultValue(true)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public override string Text
        {
            get
            {
                // Text is always empty and assignments are dropped, so only the arrow is drawn.
                return string.Empty;
            }
            set
            {
            }
        }

        [Browsable(false)]
        [DefaultValue(true)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public override StringTrimming TextTrimming
        {
            get
            {
                return StringTrimming.None;
            }
            set
            {
            }
        }

        [DefaultValue(true)]
        public override bool AutoSize
        {
            get
            {
                return this.m_AutoSize;
            }
            set
            {
                // Re-running OnResize applies the fixed size as soon as AutoSize is turned on.
                this.m_AutoSize = value;
                this.OnResize(EventArgs.Empty);
            }
        }

        protected override void OnResize(EventArgs e)
        {
            // While AutoSize is true, any size set by layout or the designer is replaced by the
            // fixed shape for the current direction; with it off, the size is left as assigned.
            if (this.AutoSize)
            {
                switch (this.HideDirection)
                {
                    // Up and Down give a wide strip of 60 by 12, and Left and Right a tall one of
                    // 12 by 60.
                    case HideDirectionTypes.Up:
                        checked
                        {
                            Size size = new Size(60, 12);
                            this.Size = size;
                            break;
                        }
                    case HideDirectionTypes.Down:
                        checked
                        {
                            Size size = new Size(60, 12);
                            this.Size = size;
                            break;
                        }
                    case HideDirectionTypes.Left:
                        checked
                        {
                            Size size = new Size(12, 60);
                            this.Size = size;
                            break;
                        }
                    case HideDirectionTypes.Right:
                        checked
                        {
                            Size size = new Size(12, 60);
                            this.Size = size;
                            break;
                        }
                }
            }                     
            base.OnResize(e);
        }

        protected override string DefaultSkinPath
        {
            get
            {
                SkinType skinType = this.SkinType;
                // The form's icon-button path is used only when the skin is inherited, the button
                // sits on a SkinnedForm and that path is non-empty.
                if (skinType == SkinType.Inherit && this.FindForm() is SkinnedForm)
                {
                    SkinnedForm form1 = (SkinnedForm)this.FindForm();
                    string path = form1.SkinDesign.IconButton.Path;
                    if (!string.IsNullOrEmpty(path))
                    {
                        return form1.SkinDesign.IconButton.Path;
                    }
                }
                return this.m_DefaultSkinPath;
            }
        }

        /// <summary>
        /// Handler for the target's VisibleChanged event; it re-runs OnResize so the size matches
        /// the direction derived from the target at that moment.
        /// </summary>
        private void ResetOwner(object sender, EventArgs e)
        {
            this.OnResize(EventArgs.Empty);
        }

        protected override void OnClick(EventArgs e)
        {
            // The base handler runs first, and the toggle happens only if IsMouseDown is false at
            // that point.
            base.OnClick(e);
            if ((this.Control != null) && !this.IsMouseDown)
            {
                // Flipping Visible changes the arrow returned by Image and raises VisibleChanged,
                // which reaches ResetOwner.
                this.Control.Visible = !this.Control.Visible;
            }
        }

        /// <summary>
        /// Left is the field default, and a target's edge Dock overrides whichever value is stored.
        /// </summary>
        public enum HideDirectionTypes
        {
            Up,
            Down,
            Left,
            Right
        }
    }
}
