/*
 * A Windows Forms text box that accepts only numbers within Minimum and Maximum, as whole numbers
 * or, when AllowFloatingPoint is set, with fractions. Typed keys and pastes are screened by
 * building the text they would produce with GetNewString and testing it with IsValid, which also
 * stores any accepted number in _value. Arrow keys and the mouse wheel step Value, and its setter
 * rewrites Text. OnValidating fills in empty or partial text and cancels the focus change when the
 * text is still out of range.
 */
using System;
using System.ComponentModel;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using System.Globalization;

namespace Dranefen.Automation
{
    public sealed class NumericTextBox : TextBox
    {
        /// <summary>
        /// Defaults to whole numbers from 0 to 100, with steps of 1 for the wheel and 0.1 for the
        /// arrows.
        /// </summary>
        public NumericTextBox() : this(false)
        { }

        public NumericTextBox(bool allowFloatingPoint)
        {
            _allowFloatingPoint = allowFloatingPoint;
        }

        public NumericTextBox(bool allowFloatingPoint, double minimum, double maximum)
        {
            _allowFloatingPoint = allowFloatingPoint;
            _minimum = minimum;
            _maximum = maximum;
        }

        private bool _pastePerformed = false;
        private bool _allowFloatingPoint = false;

        [DefaultValue(false)]
        public bool AllowFloatingPoint
        {
            get { return _allowFloatingPoint; }
            set { _allowFloatingPoint = value; }
        }

        private double _minimum = 0.0;

        [DefaultValue(0)]
        public double Minimum
        {
            get { return _minimum; }
            set { _minimum = value; }
        }

        private double _maximum = 100.0;

        [DefaultValue(100)]
        public double Maximum
        {
            get { return _maximum; }
            set { _maximum = value; }
        }

        private double _largeChnage = 1.0;

        public double LargeChnage
        {
            get { return _largeChnage; }
            set { _largeChnage = value; }
        }

        private double _smallChange = 0.1;

        public double SmallChange
        {
            get { return _smallChange; }
            set { _smallChange = value; }
        }


        /// <summary>
        /// IsValid overwrites this whenever it accepts a string, so it follows typed text as well
        /// as values set here.
        /// </summary>
        private double _value = 0.0;

        public double Value
        {
            get { return _value; }
            set
            {
                // Out-of-range or unchanged values are ignored, which stops the steps at the
                // bounds: with Maximum 100 and Value 100, Up gives 100.1 and nothing changes.
                if (_value != value && value >= _minimum && value <= _maximum) 
                {
                    _value = value;
                    Text = _value.ToString();
                }
            }
        }

       
		/// <summary>
		/// Hidden from the designer and the Properties window, so the number is set through Value.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false),EditorBrowsable(EditorBrowsableState.Never)]
		public override string Text
        {
            get { return base.Text; }
            set { base.Text = value; }
        }
        
        const int WM_PASTE = 770;

        protected override void WndProc(ref Message m)
        {
            // A paste is swallowed before base handling when the text it would produce fails
            // IsValid. Non-string clipboard data gives null, which GetNewString turns into the
            // current text.
            if (m.Msg == WM_PASTE)
            {
                IDataObject iData = Clipboard.GetDataObject();
                string strText = (string)iData.GetData(typeof(string));

                string temp = GetNewString(strText);

                if (!IsValid(temp))
                {
                    m.Result = IntPtr.Zero;
                    return;
                }
            }
            base.WndProc(ref m);
        }

        /// <summary>
        ///  Validates the key pressed to see if it is valid.
        /// </summary>
        protected override void OnKeyPress(KeyPressEventArgs e)
        {
            // Ctrl combinations pass unchecked here because pastes are screened in WndProc.
            if (!_pastePerformed && Control.ModifierKeys != Keys.Control)
            {
                if (char.IsControl(e.KeyChar))
                {
                    //control keys are sufficent.
                }
                else
                {
                    //case when text is selected. The new character replaces the selected text
                    //and the resulting string is validated.
                    string newText = GetNewString(e.KeyChar.ToString());
                    // A key is refused only if the result is invalid and also not a start toward a
                    // positive Minimum: with Minimum 10, "5" is kept so that "50" can follow.
                    if (!IsValid(newText) && !IsBelowPositiveMinimum(newText))
                    {
                        e.Handled = true;
                    }
                }
            }
            base.OnKeyPress(e);
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            switch (e.KeyCode)
            {
                case Keys.Up: 
                    Value = Value + _smallChange;
                    break;
                case Keys.Down: 
                    Value = Value - _smallChange;
                    break;
            }
            base.OnKeyDown(e);
        }

        /// <summary>
        /// Checks for negative sign, if entered correctly, else disallow the focus change.
        /// Checks for empty value.
        /// </summary>
        protected override void OnValidating(CancelEventArgs e)
        {
            base.OnValidating(e);

            if (_pastePerformed)
                return;

            string decimalSeparator = CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator;
            string negativeSign = CultureInfo.CurrentCulture.NumberFormat.NegativeSign;

            // While this flag is set, a nested validation returns at once and OnKeyPress skips its
            // checks.
            _pastePerformed = true;

            //empty text, a lone decimal separator or a lone '-' sign is replaced by a valid number
            if (Text.Length == 0 || Text == decimalSeparator || Text == negativeSign)
            {
                // A Minimum of -5 gives "0", and a Minimum of 10 gives "10".
                this.Text = Math.Max(0.0, _minimum).ToString();
            }

            // Text that is still out of range, such as "3" with Minimum 10, cancels validation and
            // keeps the focus here.
            e.Cancel = !IsValid(Text);

            _pastePerformed = false;
        }

        protected override void OnMouseWheel(MouseEventArgs e)
        {
            // Only the sign of Delta counts, so each wheel event moves by one LargeChnage: Value 5
            // with Delta 120 becomes 6, and with Delta -240 becomes 4.
            double offset = Value + _largeChnage*(e.Delta > 0 ? 1 : -1);
            Value = offset;
            base.OnMouseWheel(e);
        }

        private string GetNewString(string text)
        {
            if (string.IsNullOrEmpty(text))
                return Text;

            // Text "123" with SelectionStart 1, SelectionLength 1 and input "9" gives "193".
            string remaining = Text.Remove(SelectionStart, SelectionLength);
            return remaining.Insert(SelectionStart, text);
        }

        /// <summary>
        /// True for a partly typed number between zero and a positive Minimum; the final range is
        /// checked in OnValidating.
        /// </summary>
        private bool IsBelowPositiveMinimum(string str)
        {
            if (_minimum <= 0)
                return false;

            double x;
            if (_allowFloatingPoint)
            {
                if (!double.TryParse(str, out x))
                    return false;
            }
            else
            {
                long y;
                if (!long.TryParse(str, out y))
                    return false;
                x = y;
            }
            return x >= 0 && x < _minimum;
        }

        private bool IsValid(string str)
        {
            // Empty text is valid and resets the stored value to 0, even when 0 is outside the
            // range.
            if (string.IsNullOrEmpty(str))
            {
                _value = 0.0;
                return true;
            }

            string decimalSeparator = CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator;
            string negativeSign = CultureInfo.CurrentCulture.NumberFormat.NegativeSign;
            // A lone negative sign is allowed only when Minimum is below zero, so "-" can be typed
            // before the digits.
            if (str == negativeSign && _minimum < 0)
            {
                _value = 0;
                return true;
            }

            try
            {
                if (_allowFloatingPoint)
                {
                    if (str == decimalSeparator)
                    {
                        _value = 0.0;
                        return true;
                    }

                    // Parsing uses the current culture, like the separator and sign checks above.
                    // Bad format or overflow throws, and the catch returns false.
                    double x = double.Parse(str);
                    if (x >= _minimum && x <= _maximum)
                    {
                        _value = x;
                        return true;
                    }
                    return false;
                }

                // In whole-number mode a decimal separator makes long.Parse throw, so such text is
                // rejected.
                long y = long.Parse(str);
                if (y >= _minimum && y <= _maximum)
                {
                    _value = y;
                    return true;
                }
                return false;
            }
            catch (System.Exception)
            {
                return false;
            }
        }
    }
}
