/*
 * Turns a native popup window, created with CreateWindowEx, into a designer extender that gives
 * ordinary controls a ToolTipText property. The constructor creates the window and then passes
 * each field default through its property setter. Each setter stores its value and forwards it to
 * the window by message; range-checked setters drop out-of-range values. SetToolTipText adds,
 * updates or removes a control's tool record by marshalling a copy of the shared m_TI template,
 * keeps the text in m_ToolTipData and hooks MouseEnter once per control. ShowToolTip then
 * refreshes that control's bounds on each mouse entry, and Dispose destroys the native window.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Dranefen.General.Windows;
using ZalbeTia.Components;

namespace ZalbeTia.Components
{
    [ProvideProperty("ToolTipText", typeof(Control))]
    public sealed class ToolTip : Component, IExtenderProvider
    {
        private bool m_Enabled;
        private int m_MaxWidth;
        private int m_AutoPopTime;
        private bool m_IsBalloon;
        private string m_Title;
        /// <summary>
        /// Template tool record: SetToolTipText copies it for each control, while ShowToolTip
        /// overwrites it in place with the record read back from the window.
        /// </summary>
        private TTTOOLINFO m_TI;
        /// <summary>
        /// Maps each registered control to its text; having a key is what makes SetToolTipText
        /// treat a control as known.
        /// </summary>
        private Hashtable m_ToolTipData;
        private BalloonIcons m_Icon;
        /// <summary>
        /// Native window created in the constructor and destroyed in Dispose on both the dispose
        /// and finalizer paths.
        /// </summary>
        private IntPtr m_Handle;
        /// <summary>
        /// Scratch unmanaged pointer reused by Title and ShowToolTip, each of which frees it right
        /// after its send.
        /// </summary>
        private IntPtr m_TitlePtr;
        private int m_InitialTime = 100;
        private Color m_BackColor = Color.White;
        private Color m_ForeColor = Color.FromArgb(255, 64, 64, 64);

        
        public ToolTip()
        {
            m_MaxWidth = 300;
            m_AutoPopTime = 5000;
            m_Title = String.Empty;
            m_ToolTipData = new Hashtable();
            m_Enabled = true;
            m_Icon = ToolTip.BalloonIcons.None;

            // CreateFlags is folded into the style only here, so m_IsBalloon affects the window
            // solely at creation.
            this.m_Handle = NativeMethods.CreateWindowEx(0, c.w(""), String.Empty, unchecked((int) 0x80000000u) | CreateFlags | 2 | 1, unchecked((int) 0x80000000u), unchecked((int) 0x80000000u), unchecked((int) 0x80000000u), unchecked((int) 0x80000000u), IntPtr.Zero, 0, 0, 0);
            NativeMethods.SetWindowPos(this.m_Handle, NativeMethods.ToolTipOptions.TOPMOST, 0, 0, 0, 0, 0x13);
            int num = NativeMethods.SendMessage(this.m_Handle, (int) 0x418, (IntPtr) 0, new IntPtr(m_MaxWidth));
            this.m_TI = default(TTTOOLINFO);
            this.m_TI.cbSize = Marshal.SizeOf(typeof(TTTOOLINFO));
            this.m_TI.uFlags = 0x110;
            // Reassigning each field through its setter sends the default to the native window;
            // AutoPopTime is divided first because its setter takes seconds, so 5000 / 1000 = 5 is
            // multiplied back to 5000 ms.
            this.BackColor = this.m_BackColor;
            this.ForeColor = this.m_ForeColor;
            this.InitialTime = this.m_InitialTime;
            this.AutoPopTime = this.m_AutoPopTime / 0x3e8;
            this.MaximumWidth = this.m_MaxWidth;
        }

        private int CreateFlags
        {
            get
            {
                // m_IsBalloon is read only through this property, during window creation.
                if (this.m_IsBalloon)
                {
                    return 0x40;
                }
                return 0;
            }
        }

        [DefaultValue(BalloonIcons.None)]
        public ToolTip.BalloonIcons Icon
        {
            get
            {
                return this.m_Icon;
            }
            set
            {
                // The icon travels with the title in one message, so the current title is re-sent
                // to apply the new icon.
                this.m_Icon = value;
                this.Title = this.m_Title;
            }
        }

        [DefaultValue(300)]
        public int MaximumWidth
        {
            get
            {
                return this.m_MaxWidth;
            }
            set
            {
                // Out-of-range widths are ignored silently: setting 50 leaves the stored 300 and
                // sends nothing.
                if ((value >= 100) && (value <= 2000))
                {
                    this.m_MaxWidth = value;
                    NativeMethods.SendMessage(this.m_Handle, 0x418, (IntPtr) 0, new IntPtr(this.m_MaxWidth));
                }
            }
        }

        [DefaultValue(true)]
        public bool Enabled
        {
            get
            {
                return this.m_Enabled;
            }
            set
            {
                this.m_Enabled = value;
                // Convert.ToInt32 turns the flag into 1 or 0 for the first message parameter.
                NativeMethods.SendMessage(this.m_Handle, 0x401, new IntPtr(Convert.ToInt32(this.m_Enabled)), new IntPtr(0));
            }
        }

        public string Title
        {
            get
            {
                return this.m_Title;
            }
            set
            {
                this.m_Title = value;
                // The title is copied to unmanaged UTF-16 memory only for the duration of the
                // send, with the icon's enum value as the first parameter, and is freed straight
                // after.
                this.m_TitlePtr = Marshal.StringToHGlobalUni(this.m_Title);
                NativeMethods.SendMessage(this.m_Handle, 0x421, (IntPtr) ((long) ((int) this.m_Icon)), this.m_TitlePtr);
                Marshal.FreeHGlobal(this.m_TitlePtr);
            }
        }

        [DefaultValue(5)]
        public int AutoPopTime
        {
            get
            {
                // Stored in milliseconds but exposed in whole seconds; integer division drops any
                // remainder.
                return (this.m_AutoPopTime / 0x3e8);
            }
            set
            {
                // Accepts 1 to 119 seconds: 30 is stored and sent as 30000 ms, while 0 or 120 are
                // ignored.
                if ((value >= 1) && (value < 120))
                {
                    this.m_AutoPopTime = value * 0x3e8;
                    NativeMethods.SendMessage(this.m_Handle, 0x403, (IntPtr) 2, new IntPtr(this.m_AutoPopTime));
                }
            }
        }

        [DefaultValue(100)]
        public int InitialTime
        {
            get
            {
                return this.m_InitialTime;
            }
            set
            {
                // Unlike AutoPopTime, this value is kept and sent unscaled and is limited to 100
                // through 2000; any other value is ignored.
                if ((value >= 100) && (value <= 2000))
                {
                    this.m_InitialTime = value;
                    NativeMethods.SendMessage(this.m_Handle, 0x403, (IntPtr) 3, new IntPtr(this.m_InitialTime));
                }
            }
        }

        [DefaultValue(typeof(Color), "White")]
        public Color BackColor
        {
            get
            {
                return this.m_BackColor;
            }
            set
            {
                this.m_BackColor = value;
                // ColorTranslator.ToWin32 packs the red, green and blue components into an integer
                // and drops alpha.
                NativeMethods.SendMessage(this.m_Handle, 0x413, (IntPtr) ColorTranslator.ToWin32(value), new IntPtr(0));
            }
        }

        [DefaultValue(typeof(Color), "64,64,64")]
        public Color ForeColor
        {
            get
            {
                return this.m_ForeColor;
            }
            set
            {
                this.m_ForeColor = value;
                NativeMethods.SendMessage(this.m_Handle, 0x414, (IntPtr) ColorTranslator.ToWin32(value), new IntPtr(0));
            }
        }

        ~ToolTip()
        {
            // Dispose(false) skips the managed table but still destroys the native window.
            this.Dispose(false);
        }

        public bool CanExtend(object extendee)
        {
            // Forms are excluded, so only child controls get the ToolTipText property.
            if (((extendee is Control) && !(extendee is ToolTip)) && !(extendee is Form))
            {
                return true;
            }
            return false;
        }

        public string GetToolTipText(Control parent)
        {
            // A control that was never registered yields null rather than an empty string.
            if (this.m_ToolTipData.Contains(parent))
            {
                return this.m_ToolTipData[parent].ToString();
            }
            return null;
        }

        /// <summary>
        /// Sets the text shown over the control; an empty or null text removes the control's tip.
        /// </summary>
        public void SetToolTipText(Control control, string text)
        {
            // Checked before any change, so the add, update and remove branches all see the state
            // as it was on entry.
            bool known = this.m_ToolTipData.Contains(control);
            // Working on a copy keeps per-control fields out of m_TI; reading Handle creates the
            // control's window handle if it does not exist yet.
            TTTOOLINFO ti = this.m_TI;
            ti.hwnd = control.Handle;
            ti.uId = control.Handle;
            ti.lpszText = text;
            IntPtr info = Marshal.AllocHGlobal(ti.cbSize);
            try
            {
                // fDeleteOld is false because the freshly allocated block holds no earlier
                // structure to release.
                Marshal.StructureToPtr(ti, info, false);
                if (string.IsNullOrEmpty(text))
                {
                    // Clearing the text of an unregistered control sends nothing, though the
                    // finally block still frees the buffer.
                    if (known)
                    {
                        this.m_ToolTipData.Remove(control);
                        control.MouseEnter -= new EventHandler(this.ShowToolTip);
                        NativeMethods.SendMessage(this.m_Handle, 0x433, (IntPtr)0, info);   // TTM_DELTOOL
                    }
                    return;
                }
                this.m_ToolTipData[control] = text;
                // TTM_UPDATETIPTEXT for a known control, TTM_ADDTOOL for a new one.
                NativeMethods.SendMessage(this.m_Handle, known ? 0x439 : 0x432, (IntPtr)0, info);
                // Subscribing only for new controls keeps repeated text changes from attaching
                // ShowToolTip more than once.
                if (!known)
                    control.MouseEnter += new EventHandler(this.ShowToolTip);
            }
            finally
            {
                // DestroyStructure frees the unmanaged copy of lpszText made by StructureToPtr
                // before the block itself is freed.
                Marshal.DestroyStructure(info, typeof(TTTOOLINFO));
                Marshal.FreeHGlobal(info);
            }
        }

        /// <summary>
        /// On each mouse entry, reads the control's record back from the window, replaces its
        /// bounds with the control's current client rectangle and writes it back, so the tip area
        /// follows any resizing.
        /// </summary>
        private void ShowToolTip(object sender, EventArgs e)
        {
            Control ctrl = sender as Control;
            // Any failure, including a sender that is not a Control, is swallowed so that the
            // mouse-enter event does not throw.
            try
            {
                m_TI.hwnd = ctrl.Handle;
                m_TitlePtr = Marshal.AllocHGlobal(m_TI.cbSize);
                Marshal.StructureToPtr(m_TI, m_TitlePtr, false);
                NativeMethods.SendMessage(m_Handle, 1077, (IntPtr) 0, m_TitlePtr);
                // The read-back record replaces the shared template, so later SetToolTipText calls
                // start from these values.
                m_TI = (TTTOOLINFO)Marshal.PtrToStructure(m_TitlePtr, typeof(TTTOOLINFO));
                m_TI.rcBounds = ((Control)sender).ClientRectangle;
                Marshal.StructureToPtr(m_TI, m_TitlePtr, false);
                NativeMethods.SendMessage(m_Handle, 1078, (IntPtr) 0, m_TitlePtr);
                Marshal.FreeHGlobal(m_TitlePtr);
            }
            catch
            {
            }
        }

        protected override void Dispose(bool disposing)
        {
            // Only the managed table is cleared when disposing; the native window is destroyed on
            // either path.
            if (disposing)
            {
                this.m_ToolTipData.Clear();
                this.m_ToolTipData = null;
            }
            NativeMethods.DestroyWindow(m_Handle);
            base.Dispose(disposing);
        }

        /// <summary>
        /// Fields are marshalled in declaration order into the native record, so cbSize is taken
        /// from Marshal.SizeOf, and lpszText is marshalled as a platform-string copy.
        /// </summary>
        private struct TTTOOLINFO
        {
            public int cbSize;
            public int uFlags;
            public IntPtr hwnd;
            public IntPtr uId;
            public Rectangle rcBounds;
            public IntPtr hinst;
            [MarshalAs(UnmanagedType.LPTStr)]
            public string lpszText;
            public IntPtr lParam;
        }

        /// <summary>
        /// The numeric value, 0 for None up to 3 for Error by declaration order, is sent unchanged
        /// with the title.
        /// </summary>
        public enum BalloonIcons
        {
            None,
            Info,
            Warning,
            Error
        }
    }
}
