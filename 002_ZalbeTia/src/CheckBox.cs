/*
 * Provides a skinned check box that keeps a boolean Checked and a three-value CheckState in step,
 * and paints the checked or indeterminate images over the base control's output. When its skin or
 * base colour is set to Inherit and it sits on a SkinnedForm, it takes the skin path and base
 * colour from that form's design and otherwise falls back to fixed defaults. ReadTypeData fills
 * two image structures from child XML nodes and then forces a base-colour tint. Clicking cycles
 * the state and raises CheckStateChanged and CheckedChanged before the base Click event.
 */
using System;
using System.ComponentModel;
using System.Xml;
using System.Windows.Forms;
using System.Drawing;

namespace ZalbeTia
{
    [ToolboxItem(true)]
    [DefaultEvent("CheckedChanged")]
    public sealed class CheckBox : BaseControl
    {
        public delegate void CheckedChangedHandler(object sender, EventArgs e);
        public delegate void CheckStateChangedHandler(object sender, EventArgs e);

        /// <summary>
        /// Holds the Base, Normal and Disabled layers drawn for the Checked state;
        /// ReadSolidImageData fills it from skin XML.
        /// </summary>
        private SolidImageStructure structureChecked = new SolidImageStructure();
        /// <summary>
        /// Same three layers for the Indeterminate state.
        /// </summary>
        private SolidImageStructure structureInderteminate = new SolidImageStructure();

        /// <summary>
        /// Fallback skin path, used whenever no inherited path is available.
        /// </summary>
        private string defaultSkinPath = c.w("R3JhcGhpY3MvR3Vp");
        /// <summary>
        /// Uses the form's path only when SkinType is Inherit, the control is on a SkinnedForm and
        /// that path is non-empty. FindForm returns null when the control has no form, so the is
        /// test fails and the fallback applies.
        /// </summary>
        protected override string DefaultSkinPath
        {
            get
            {
                if (SkinType == SkinType.Inherit && FindForm() is SkinnedForm)
                {
                    SkinnedForm form = (SkinnedForm)FindForm();
                    string path = form.SkinDesign.CheckBox.Path;
                    if (string.IsNullOrEmpty(path))
                        return defaultSkinPath;
                    else
                        return form.SkinDesign.CheckBox.Path;
                }
                else
                {
                    return defaultSkinPath;
                }
            }
        }

        /// <summary>
        /// Color.Empty on the form's design means no colour was set, so the base class default is
        /// used instead.
        /// </summary>
        protected override Color DefaultBaseColor
        {
            get
            {
                if (BaseColorType == SkinType.Inherit && FindForm() is SkinnedForm)
                {
                    SkinnedForm form = (SkinnedForm)FindForm();
                    if (form.SkinDesign.CheckBox.BaseColor != Color.Empty)
                        return form.SkinDesign.CheckBox.BaseColor;
                    else
                        return base.DefaultBaseColor;
                }
                else
                {
                    return base.DefaultBaseColor;
                }
            }
        }
        
        public CheckBox()
        {
            ShowText = false;
        }

        private bool _threeState = false;
        /// <summary>
        /// Turning ThreeState off while Indeterminate changes the field straight to Checked, so
        /// CheckStateChanged is not raised for that change.
        /// </summary>
        public bool ThreeState
        {
            get
            {
                return _threeState;
            }
            set
            {
                _threeState = value;
                if (!value && CheckState == CheckState.Indeterminate)
                    _checkState = CheckState.Checked;
                this.Invalidate();
            }
        }
        
        private bool _checked = false;
        /// <summary>
        /// False always forces Unchecked. True moves Unchecked to Checked but leaves Indeterminate
        /// as it is. CheckedChanged is raised on every set, even when the value is unchanged, and
        /// CheckStateChanged is not raised here.
        /// </summary>
        public bool Checked
        {
            get
            {
                return _checked;
            }
            set
            {
                _checked = value;
                if (!_checked && CheckState != CheckState.Unchecked)
                    _checkState = CheckState.Unchecked;
                if (_checked)
                {
                    if (CheckState == CheckState.Unchecked)
                        _checkState = CheckState.Checked;
                }
                this.Invalidate();
                OnCheckedChanged(this, EventArgs.Empty);
            }
        }

        private CheckState _checkState = CheckState.Unchecked;
        /// <summary>
        /// Any state other than Unchecked sets _checked. Indeterminate also switches _threeState on
        /// so that clicks can reach that state again. Only CheckStateChanged is raised.
        /// </summary>
        public CheckState CheckState
        {
            get
            {
                return _checkState;
            }
            set
            {
                _checkState = value;
                if (_checkState != CheckState.Unchecked && !_checked)
                    _checked = true;
                if (_checkState == CheckState.Indeterminate)
                    if (!ThreeState)
                        _threeState = true;
                if (_checkState == CheckState.Unchecked && _checked)
                    _checked = false;
                this.Invalidate();
                OnCheckStateChanged(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Setting true snaps the height at once. Setting false leaves the current height.
        /// </summary>
        private bool _autoSize = true;
        [DefaultValue(true)]
        public override bool AutoSize
        {
            get
            {
                return _autoSize;
            }
            set
            {
                _autoSize = value;
                if (value)
                    _SetupLayout();
            }
        }

        /// <summary>
        /// The text rectangle starts after the box image. For example, a Center width of 16 on a
        /// 100-pixel control gives x 16 and width 84. Unchecked falls to default and draws no
        /// overlay. Base is drawn before Normal or Disabled so those layers sit over the tint.
        /// </summary>
        protected override void OnPaint(PaintEventArgs pevent)
        {
            base.OnPaint(pevent);
            int left = CurrentStructure.Normal.Center.Width;
            Rectangle R = new Rectangle(left, 0, this.ClientRectangle.Width - CurrentStructure.Normal.Center.Width, this.Height);
            DrawText(pevent, R);
            switch (CheckState)
            {
                default:
                    break;
                case CheckState.Checked:
                    if (UseBaseColor)
                        pevent.Graphics.DrawImageUnscaled(structureChecked.Base, new Point(0, 0));
                    if (this.Enabled)
                        pevent.Graphics.DrawImageUnscaled(structureChecked.Normal, new Point(0, 0));
                    else
                        pevent.Graphics.DrawImageUnscaled(structureChecked.Disabled, new Point(0, 0));
                    break;
                case CheckState.Indeterminate:
                    if (UseBaseColor)
                        pevent.Graphics.DrawImageUnscaled(structureInderteminate.Base, new Point(0, 0));
                    if (this.Enabled)
                        pevent.Graphics.DrawImageUnscaled(structureInderteminate.Normal, new Point(0, 0));
                    else
                        pevent.Graphics.DrawImageUnscaled(structureInderteminate.Disabled, new Point(0, 0));
                    break;
            }
        }

        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
            _SetupLayout();
        }

        /// <summary>
        /// Does nothing until the initial skin has loaded, because the height comes from the skin's
        /// Center image.
        /// </summary>
        private void _SetupLayout()
        {
            if (InitialSkinLoaded)
            {
                if (AutoSize)
                {
                    this.Height = this.CurrentStructure.Normal.Center.Height;
                }
            }
        }

        /// <summary>
        /// Cycles Unchecked to Checked, Checked to Indeterminate when ThreeState is on or else to
        /// Unchecked, and Indeterminate to Unchecked. Setting Checked after CheckState changes no
        /// state but raises CheckedChanged. base.OnClick runs last so Click handlers see the new
        /// state.
        /// </summary>
        protected override void OnClick(EventArgs e)
        {
            switch (CheckState)
            {
                case CheckState.Checked:
                    if (ThreeState)
                        CheckState = CheckState.Indeterminate;
                    else
                    {
                        CheckState = CheckState.Unchecked;
                        Checked = false;
                    }
                    break;
                case CheckState.Indeterminate:
                    CheckState = CheckState.Unchecked;
                    Checked = false;
                    break;
                case CheckState.Unchecked:
                    CheckState = CheckState.Checked;
                    Checked = true;
                    break;
            }
            this.Invalidate();
            base.OnClick(e);
        }
        
        /// <summary>
        /// Node names that match neither string are ignored. The forced tint makes both Base layers
        /// match BaseColor right after loading.
        /// </summary>
        protected override void ReadTypeData(XmlNode typeData)
        {
            foreach (XmlNode N in typeData.ChildNodes)
            {
                switch (N.Name)
                {
                    case string name when name == c.w("YwBoAGUAYwBrAGUAZAA="):
                        ReadSolidImageData(N, structureChecked);
                        break;
                    case string name when name == c.w("aQBuAGQAZQB0AGUAcgBtAGkAbgBhAHQAZQA="):
                        ReadSolidImageData(N, structureInderteminate);
                        break;
                }
            }
            ApplyBaseColor(true);
        }

        protected override void ApplyBaseColor(bool force)
        {
            // Re-tints only when checked images exist and the colour differs from the one last
            // applied, unless forced. The base class is then called with false, so it applies its
            // own test.
            if ((structureChecked.Normal != null && BaseColor != CurrentlyLoadedBaseColor) || force)
            {
                ApplyColorToBase(structureChecked.Base, BaseColor);
                ApplyColorToBase(structureInderteminate.Base, BaseColor);
            }
            base.ApplyBaseColor(false);
        }
        
        public event CheckedChangedHandler CheckedChanged;
        /// <summary>
        /// Handlers run synchronously, and the null check skips the call when nothing is
        /// subscribed.
        /// </summary>
        private void OnCheckedChanged(object sender, EventArgs e)
        {
            if (CheckedChanged != null)
                CheckedChanged(sender, e);
        }
        
        public event CheckStateChangedHandler CheckStateChanged;
        private void OnCheckStateChanged(object sender, EventArgs e)
        {
            if (CheckStateChanged != null)
                CheckStateChanged(sender, e);
        }
    } //End of class
} //End of namespace
