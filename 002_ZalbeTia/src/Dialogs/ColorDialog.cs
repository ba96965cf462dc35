/*
 * Implements a color-picking dialog whose tabs offer RGB sliders, HSV sliders, a grid of system
 * colors and a grid of the other named colors, plus an ARGB hex text box. All edits funnel through
 * the Color property, which stores the value, keeps the hue/saturation/brightness fields in step
 * and calls SetColorForControls to push the color back into the visible tab. SetColorForControls
 * clears __ExecuteColorChanging while it writes to controls, and every change handler returns
 * early while that flag is false, so programmatic updates do not feed back into Color. The
 * constructor must build the color dictionaries before the grids are filled, because each
 * dictionary value is later used as a row index.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;

namespace ZalbeTia.Dialogs
{
    public sealed partial class ColorDialog : SkinnedForm
    {
        #region Controls
        private System.ComponentModel.IContainer components;
        private TabbedPanelsHost tabbedPanelsHost1;
        private HostedPanel Panel_RGB;
        private HostedPanel Panel_HSV;
        private HostedPanel Panel_Web_NameArray;
        private HostedPanel Panel_ColorTable;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Panel panel2;
        private Button button1;
        private Button button2;
        private ColorPicker pictureBox_Blue;
        private ColorPicker pictureBox_Green;
        private ColorPicker pictureBox_Red;
        private System.Windows.Forms.DataGridView dataGridView_Color_ColorTable;
        private System.Windows.Forms.DataGridViewTextBoxColumn column_ColorTable_Name;
        private System.Windows.Forms.DataGridViewImageColumn column_ColorTable_Color;
        private System.Windows.Forms.DataGridView dataGridView_Color_NameArray;
        private System.Windows.Forms.DataGridViewTextBoxColumn column_NameArray_Name;
        private System.Windows.Forms.DataGridViewImageColumn column_NameArray_Color;
        private System.Windows.Forms.NumericUpDown numericUpDown_RGB_Red;
        private System.Windows.Forms.NumericUpDown numericUpDown_RGB_Blue;
        private System.Windows.Forms.NumericUpDown numericUpDown_Green;
        private System.Windows.Forms.NumericUpDown numericUpDown_Transparency_Web;
        private ColorPicker pictureBox_Transparency;
        private System.Windows.Forms.NumericUpDown numericUpDown_HSV_Hue;
        private ColorPicker pictureBox_HSV_Hue;
        private ColorPicker pictureBox_Brightness;
        private ColorPicker pictureBox_Saturation;
        private System.Windows.Forms.NumericUpDown numericUpDown_HSV_Transparency;
        private System.Windows.Forms.NumericUpDown numericUpDown_Brightness;
        private System.Windows.Forms.NumericUpDown numericUpDown_Saturation;
        private ColorPicker pictureBox_HSV_Transparency;
        private Panel panel3;
        private Panel panel4;
        private Panel panel_Transparency_RGB;
        private Panel panel5;
        private Panel panel_Transparency_HSV;
        private Panel panel6;
        private Panel panel7;
        private Panel panel8;
        private System.Windows.Forms.TextBox textBox_ColorInfo;
        private SimplePanel simplePanel_Color;
        private SimplePanel simplePanel2;
        private System.Windows.Forms.Label label1;
        #endregion

        #region Properties

        /// <summary>
        /// Hue in degrees as last computed by ConvertColorToHSV or entered on the HSV tab; the HSV
        /// tab handlers keep it in 0–359.
        /// </summary>
        public float Hue
        {
            get { return hue; }
        }
        /// <summary>
        /// Saturation as a fraction; the HSV tab shows it times 100, so 0.456 is displayed as 46.
        /// </summary>
        public float Saturation
        {
            get { return saturation; }
        }
        public float Brightness
        {
            get { return brightness; }
        }
        public Color Color
        {
            get { return color; }
            set
            {
                // Alpha is forced to 255 only when transparency is off and the RGB or HSV tab is
                // showing; colors chosen from the two named-color grids keep their own alpha.
                if (!AllowColorTransparency && whichPanelIsSelected != TabPanelOnChange.Panel_ColorTable && whichPanelIsSelected != TabPanelOnChange.Panel_Web_NameArray)
                    color = Color.FromArgb(255, value);
                else
                    color = value;
                // On the HSV tab the stored hue, saturation and brightness are the values the user
                // is editing, so they are not replaced by values recomputed from the byte RGB
                // channels.
                if (whichPanelIsSelected != TabPanelOnChange.Panel_HSV)
                    ConvertColorToHSV();

                // Pushes the new value into the controls of the current tab; the handlers stay
                // inert during this because SetColorForControls clears __ExecuteColorChanging.
                SetColorForControls(color);
            }
        }
        /// <summary>
        /// Shows or hides the alpha slider and number box on both the RGB and HSV tabs.
        /// </summary>
        public bool AllowColorTransparency
        {
            get { return allowColorTransparency; }
            set
            {
                allowColorTransparency = value;
                panel_Transparency_RGB.Visible = value;
                numericUpDown_Transparency_Web.Visible = value;
                panel_Transparency_HSV.Visible = value;
                numericUpDown_HSV_Transparency.Visible = value;
                // Goes through the Color property rather than the field so the controls are
                // refreshed with the now opaque value.
                if (!value)
                    Color = Color.FromArgb(255, color);
            }
        }

        #endregion

        #region Constructor & Destructor
        public ColorDialog()
        {
            // InitializeDrawing has to run before DrawRectangleForImage, which needs the swatch
            // size and border pen it creates.
            InitializeComponent();
            InitializeDrawing();

            // The dictionaries must be filled before the grids, since their values become the row
            // indexes used to select a matching row.
            ReadColors();
            DrawRectangleForImage(dataGridView_Color_ColorTable, kTable);
            DrawRectangleForImage(dataGridView_Color_NameArray, wTable);

            // The color field starts as Color.Empty, so the first refresh shows "0" in the hex
            // box.
            SetColorForDataGridWithCurrentColor();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }
        #endregion
        #region Colors - HSV
        /// <summary>
        /// Kept separately from color so the HSV tab can hold values that do not survive a round
        /// trip through byte RGB channels.
        /// </summary>
        private float hue, saturation, brightness;
        private Color color;

        private enum TabPanelOnChange
        {
            Panel_RGB,
            Panel_HSV,
            Panel_ColorTable,
            Panel_Web_NameArray,
            Panel_None
        }

        /// <summary>
        /// Maps the host's selected panel to the enum; any panel other than the four listed yields
        /// Panel_None, for which SetColorForControls updates only the preview and hex box.
        /// </summary>
        private TabPanelOnChange whichPanelIsSelected
        {
            get
            {
                if (tabbedPanelsHost1.SelectedPanel == Panel_HSV)
                    return TabPanelOnChange.Panel_HSV;
                else if (tabbedPanelsHost1.SelectedPanel == Panel_RGB)
                    return TabPanelOnChange.Panel_RGB;
                else if (tabbedPanelsHost1.SelectedPanel == Panel_ColorTable)
                    return TabPanelOnChange.Panel_ColorTable;
                else if (tabbedPanelsHost1.SelectedPanel == Panel_Web_NameArray)
                    return TabPanelOnChange.Panel_Web_NameArray;
                else
                    return TabPanelOnChange.Panel_None;
            }
        }
        private void ConvertColorToHSV()
        {
            Dranefen.General.Imaging.RGBtoHSV(color.R, color.G, color.B, out hue, out saturation, out brightness);
        }

        /// <summary>
        /// Integer overload that widens its arguments and forwards to the float version.
        /// </summary>
        public static Color FromHSV(byte alpha, int hue, int saturation, int brightness)
        {
            return FromHSV(alpha, (float)hue, (float)saturation, (float)brightness);
        }

        /// <summary>
        /// The dialog passes hue in degrees and saturation and brightness as fractions from 0 to 1,
        /// and keeps the alpha as given.
        /// </summary>
        public static Color FromHSV(byte alpha, float hue, float saturation, float brightness)
        {
            byte red = 0;
            byte green = 0;
            byte blue = 0;
            Dranefen.General.Imaging.HSVtoRGB(hue, saturation, brightness, out red, out green, out blue);
            return Color.FromArgb(alpha, red, green, blue);
        }
        #endregion

        private bool allowColorTransparency = true;

        #region Size
        private Size size_of_block_color;
        #endregion

        #region Pen
        private Pen pen;

        #endregion

        private void InitializeDrawing()
        {
            // Each grid swatch is a 20 by 20 bitmap.
            size_of_block_color = new Size(20, 20);
            // Used as the one-pixel black border around every swatch.
            pen = new Pen(Color.Black);
        }

        /// <summary>
        /// Set to false while SetColorForControls writes to controls; each change handler acts only
        /// when it is true.
        /// </summary>
        private bool __ExecuteColorChanging = false;
        /// <summary>
        /// Stays false until either the first selection change or SetColorForControls finds a match
        /// in the table; a selection change seen while it is false is cleared rather than applied.
        /// </summary>
        private bool _colorTableSelectionEnabled;
        private bool _nameArraySelectionEnabled;

        #region Dictinaries
        /// <summary>
        /// Named colors that are not system colors, mapped to their grid row index.
        /// </summary>
        private Dictionary<Color, int> wTable = new Dictionary<Color, int>();
        /// <summary>
        /// System colors, mapped to their grid row index.
        /// </summary>
        private Dictionary<Color, int> kTable = new Dictionary<Color, int>();

        private void ReadColors()
        {
            Type colorEnum = typeof(KnownColor);
            string[] names = Enum.GetNames(colorEnum);
            // Holds the system colors so they can be excluded from the named-color table.
            List<Color> includedNames = new List<Color>();

            // Select standard colors from managed colors.
            foreach (System.Reflection.PropertyInfo colorProperty in typeof(SystemColors).GetProperties())
                includedNames.Add(Color.FromName(colorProperty.Name));

            // Counts only the added colors, so each value equals the row position that
            // DrawRectangleForImage will give the entry.
            int i = 0;
            // Select colors
            foreach (string name in names)
            {
                Color color = Color.FromName(name);
                if (!includedNames.Contains(color)) // system colors are listed separately, so they are skipped here.
                    wTable.Add(color, i++);
            }

            i = 0;
            // Select Managed elements
            foreach (System.Reflection.PropertyInfo colorProperty in typeof(SystemColors).GetProperties())
            {
                // Select property
                string propertyName = colorProperty.Name;
                System.Reflection.PropertyInfo selectedPropertyInfoColor = colorProperty;

                Color color = Color.FromName(propertyName);
                // Every property of SystemColors is added here, with i restarted at 0 so the
                // indexes match rows of the system-color grid.
                kTable.Add(color, i++);
            }
        }

        /// <summary>
        /// Adds one row per dictionary entry in enumeration order, holding the known-color name in
        /// cell 0 and a swatch bitmap in cell 1; the selection handlers later parse that name back
        /// into a KnownColor.
        /// </summary>
        private void DrawRectangleForImage(DataGridView dataGridToFill, Dictionary<Color, int> dataToRead)
        {
            foreach (var color in dataToRead)
            {
                Color _color = color.Key;
                string colorName = _color.ToKnownColor().ToString();
                int size_of_block_color_width = size_of_block_color.Width;

                Bitmap image = new Bitmap(size_of_block_color_width, size_of_block_color.Height);
                using (Graphics g = Graphics.FromImage(image))
                {
                    // Fill the surface with the Solid Brush
                    g.FillRectangle(new SolidBrush(_color), new Rectangle(new Point(), size_of_block_color));
                    // Draw Rectangle
                    g.DrawRectangle(pen, new Rectangle(new Point(0, 0), new Size(size_of_block_color_width - 1, size_of_block_color.Height - 1)));

                    dataGridToFill.Rows.Add(colorName, image);
                }
            }
        }
        #endregion

        /// <summary>
        /// Refreshes all controls from the current Color; used on tab changes and to restore the
        /// hex box after invalid input.
        /// </summary>
        private void SetColorForDataGridWithCurrentColor()
        {
            SetColorForControls(Color);
        }

        private void SetColorForControls(Color color)
        {
            // Turned off first so that setting the number boxes, pickers and hex text does not
            // trigger handlers that would assign Color again.
            __ExecuteColorChanging = false;
            this.color = color;

            switch (whichPanelIsSelected)
            {
                case TabPanelOnChange.Panel_RGB:
                    {
                        #region RGB
                        // Maps a channel byte to a slider position; R = 128 on a 256-pixel picker
                        // gives 128 / 255 ≈ 0.502, so x = 128.
                        float rectArroundRGB = (float)color.R / 255;
                        pictureBox_Red.PickColor(new Point((int)(rectArroundRGB * pictureBox_Red.Width), 0));
                        numericUpDown_RGB_Red.Value = color.R;

                        pictureBox_Green.PickColor(new Point((int)((float)color.G / 255 * pictureBox_Red.Width), 0));
                        numericUpDown_Green.Value = color.G;

                        // Blue

                        float rectArroundBlue = (float)color.B / 255;
                        pictureBox_Blue.PickColor(new Point((int)(rectArroundBlue * pictureBox_Red.Width), 0));
                        numericUpDown_RGB_Blue.Value = (decimal)color.B;

                        pictureBox_Transparency.PickColor(new Point((int)((float)color.A / 255 * pictureBox_Transparency.Width), 0));
                        numericUpDown_Transparency_Web.Value = (decimal)color.A;
                        #endregion

                        break;
                    }
                case TabPanelOnChange.Panel_HSV: // HSV
                    {
                        #region HSV
                        // HSV - Hue
                        int _hsb_hue = (int)Math.Round(hue);
                        int _hsb_brightness = (int)Math.Round(brightness * 100);
                        int _hsb_saturation = (int)Math.Round(saturation * 100);

                        numericUpDown_HSV_Hue.Value = _hsb_hue;
                        // The rounded hue in degrees is used directly as the x position on the hue
                        // picker.
                        pictureBox_HSV_Hue.PickedLocation = new Point(_hsb_hue, 0);

                        // Saturation
                        pictureBox_Saturation.PickedLocation = new Point((int)(saturation * pictureBox_Saturation.Width), 0);
                        // Regenerates the saturation gradient for the current hue and brightness,
                        // so the strip reflects the other two components.
                        pictureBox_Saturation.SetColorSaturationPalette(hue, brightness);
                        numericUpDown_Saturation.Value = (decimal)_hsb_saturation;

                        // Brightness
                        pictureBox_Brightness.PickedLocation = new Point((int)Math.Round(brightness * pictureBox_Brightness.Width), 0);
                        // Likewise regenerates the brightness gradient for the current hue and
                        // saturation.
                        pictureBox_Brightness.SetColorBrightnessPalette(hue, saturation);
                        numericUpDown_Brightness.Value = Convert.ToDecimal(_hsb_brightness);

                        // Transparency
                        pictureBox_HSV_Transparency.PickColor(new Point((int)Math.Round((float)color.A / 255 * pictureBox_HSV_Transparency.Width), 0));
                        numericUpDown_HSV_Transparency.Value = (decimal)color.A;
                        #endregion

                        break;
                    }
                case TabPanelOnChange.Panel_ColorTable:
                    {
                        // Setting the flag first makes the selection change raised by setting
                        // CurrentCell count as a real selection; it is not applied as a new color
                        // because __ExecuteColorChanging is still false.
                        if (kTable.ContainsKey(color))
                        {
                            _colorTableSelectionEnabled = true;
                            DataGridViewRow row = dataGridView_Color_ColorTable.Rows[kTable[color]];
                            dataGridView_Color_ColorTable.CurrentCell = row.Cells[1];
                        }
                        else
                            dataGridView_Color_ColorTable.CurrentCell = null; // user's color

                        break;
                    }
                case TabPanelOnChange.Panel_Web_NameArray: // name array
                    {
                        if (wTable.ContainsKey(color))
                        {
                            _nameArraySelectionEnabled = true;
                            DataGridViewRow row = dataGridView_Color_NameArray.Rows[wTable[color]];
                            dataGridView_Color_NameArray.CurrentCell = row.Cells[1];
                        }
                        else
                            dataGridView_Color_NameArray.CurrentCell = null;
                        break;
                    }
                default:
                    break;
            }

            simplePanel_Color.BackColor = color;

            // Shows the color as eight hex digits in A, R, G, B order; opaque A = 255, R = 0, G =
            // 128, B = 255 gives "FF0080FF".
            if (color != Color.Empty)
                textBox_ColorInfo.Text = string.Format("{0:X2}{1:X2}{2:X2}{3:X2}", color.A, color.R, color.G, color.B);
            else
                textBox_ColorInfo.Text = "0";

            // Keeps the HSV fields in step with the new color except while the HSV tab owns them.
            if (whichPanelIsSelected != TabPanelOnChange.Panel_HSV)
                ConvertColorToHSV();

            // Re-enabled last, after every control has been updated.
            __ExecuteColorChanging = true;
        }

        #region SelectedPanel

        /// <summary>
        /// Switching tabs redraws the newly shown tab from the current color.
        /// </summary>
        void HostedPanel_PanelChanged(object sender, PanelsHost.HostedPanelEventArgs e)
        {
            SetColorForDataGridWithCurrentColor();
        }
        #endregion

        #region Changing color
        #region SelectionChanged
        private void dataGridView_Color_ColorTable_SelectionChanged(object sender, EventArgs e)
        {
            // The first selection change while the flag is false is undone, with
            // __ExecuteColorChanging held off during ClearSelection so the resulting event does
            // nothing, and then restored.
            if (!_colorTableSelectionEnabled)
            {
                _colorTableSelectionEnabled = true;
                bool executeColorChanging = __ExecuteColorChanging;
                __ExecuteColorChanging = false;
                dataGridView_Color_ColorTable.ClearSelection();
                __ExecuteColorChanging = executeColorChanging;
                return;
            }

            if (__ExecuteColorChanging)
            {
                Type type = typeof(KnownColor);
                // Cell 0 holds the KnownColor name written by DrawRectangleForImage, so parsing it
                // recovers the exact known color.
                object @enum = Enum.Parse(type, (string)dataGridView_Color_ColorTable.SelectedRows[0].Cells[0].Value);
                KnownColor knownColor = (KnownColor)@enum;
                Color = Color.FromKnownColor(knownColor);
            }
        }

        private void dataGridView_Color_NameArray_SelectionChanged(object sender, EventArgs e)
        {
            // Same first-selection handling as the system-color grid, using this grid's own flag.
            if (!_nameArraySelectionEnabled)
            {
                _nameArraySelectionEnabled = true;
                bool executeColorChanging = __ExecuteColorChanging;
                __ExecuteColorChanging = false;
                dataGridView_Color_NameArray.ClearSelection();
                __ExecuteColorChanging = executeColorChanging;
                return;
            }

            if (__ExecuteColorChanging)
            {
                Type type = typeof(KnownColor);
                object @enum = Enum.Parse(type, (string)dataGridView_Color_NameArray.SelectedRows[0].Cells[0].Value);
                KnownColor knownColor = (KnownColor)@enum;
                Color = Color.FromKnownColor(knownColor);
            }
        }
        #endregion
        #region RGB
        /// <summary>
        /// Recomputes only the red channel from the slider position and keeps the other channels.
        /// </summary>
        private void pictureBox_Red_ColorPicked(object sender, EventArgs e)
        {
            if (__ExecuteColorChanging)
            {
                int x = pictureBox_Red.PickedLocation.X;

                int a = color.A;
                int blue = color.B;
                // Scales x over Width − 1 so the rightmost pixel gives 255; x = 100 on a 201-pixel
                // picker gives 100 / 200 × 255 = 127.5, rounded to 128.
                int rgb_red = (int)Math.Round(x / (float)(pictureBox_Red.Width - 1) * 255);
                int rgb_green = color.G;
                Color = Color.FromArgb(a, rgb_red, rgb_green, blue);
            }
        }

        private void pictureBox_Green_ColorPicked(object sender, EventArgs e)
        {
            if (__ExecuteColorChanging)
            {
                int a = color.A;
                int r = color.R;
                // Same scaling as the red slider, applied to green.
                int x = (int)Math.Round(pictureBox_Green.PickedLocation.X / (float)(pictureBox_Green.Width - 1) * 255);
                int b = color.B;
                Color = Color.FromArgb(a, r, x, b);
            }
        }

        private void pictureBox_Blue_ColorPicked(object sender, EventArgs e)
        {
            if (__ExecuteColorChanging)
            {
                int a = color.A;
                int r = color.R;
                int g = color.G;
                int x = (int)Math.Round((float)pictureBox_Blue.PickedLocation.X / (pictureBox_Blue.Width - 1) * 255);
                Color = Color.FromArgb(a, r, g, x);
            }
        }

        private void pictureBox_Transparency_ColorPicked(object sender, EventArgs e)
        {
            if (__ExecuteColorChanging)
            {
                // Alpha from the slider, scaled like the color channels.
                int x = (int)Math.Round((float)pictureBox_Transparency.PickedLocation.X / (pictureBox_Transparency.Width - 1) * 255);
                int r = color.R;
                int g = color.G;
                int blue = color.B;
                Color = Color.FromArgb((int)x, r, g, blue);
            }
        }

        /// <summary>
        /// Changes only alpha and keeps R, G and B.
        /// </summary>
        private void numericUpDown_Transparency_Web_ValueChanged(object sender, EventArgs e)
        {
            if (__ExecuteColorChanging)
            {
                int transparency = (int)numericUpDown_Transparency_Web.Value;
                int red = color.R;
                int green = color.G;
                int blue = color.B;
                Color = Color.FromArgb(transparency, red, green, blue);
            }
        }

        private void numericUpDown_RGB_Red_ValueChanged(object sender, EventArgs e)
        {
            if (__ExecuteColorChanging)
            {
                int transparency = color.A;
                int red = (int)numericUpDown_RGB_Red.Value;
                int green = color.G;
                int blue = color.B;
                Color = Color.FromArgb(transparency, red, green, blue);
            }
        }

        private void numericUpDown_Green_ValueChanged(object sender, EventArgs e)
        {
            if (__ExecuteColorChanging)
            {
                int transparency = color.A;
                int red = color.R;
                int green = (int)numericUpDown_Green.Value;
                int blue = color.B;
                Color = Color.FromArgb(transparency, red, green, blue);
            }
        }

        private void numericUpDown_RGB_Blue_ValueChanged(object sender, EventArgs e)
        {
            if (__ExecuteColorChanging)
            {
                int transparency = color.A;
                int red = color.R;
                int green = color.G;
                int blue = (int)numericUpDown_RGB_Blue.Value;
                Color = Color.FromArgb(transparency, red, green, blue);
            }
        }
        #endregion

        #region HSV
        #region Set HUE
        /// <summary>
        /// Each HSV handler updates one stored component and rebuilds Color from all three with the
        /// current alpha; because the HSV tab is showing, the setter does not overwrite them from
        /// RGB.
        /// </summary>
        private void numericUpDown_HSV_Hue_ValueChanged(object sender, EventArgs e)
        {
            if (__ExecuteColorChanging)
            {
                hue = (float)numericUpDown_HSV_Hue.Value;
                Color = FromHSV(color.A, hue, saturation, brightness);
            }
        }

        private void pictureBox_HSV_Hue_ColorPicked(object sender, EventArgs e)
        {
            if (__ExecuteColorChanging)
            {
                // Maps x over Width − 1 onto 0–359 degrees; x = 50 on a 101-pixel picker gives
                // 179.5.
                hue = pictureBox_HSV_Hue.PickedLocation.X / (float)(pictureBox_HSV_Hue.Width - 1) * 359;
                Color = FromHSV(color.A, hue, saturation, brightness);
            }
        }
        #endregion

        #region SetBrightness
        private void numericUpDown_Brightness_ValueChanged(object sender, EventArgs e)
        {
            if (__ExecuteColorChanging)
            {
                // The number box holds a percentage, so 75 becomes 0.75.
                brightness = (float)numericUpDown_Brightness.Value / 100;
                Color = FromHSV(color.A, hue, saturation, brightness);
            }
        }

        private void pictureBox_Brightness_ColorPicked(object sender, EventArgs e)
        {
            if (__ExecuteColorChanging)
            {
                // Brightness as the fraction of the picker width.
                brightness = (float)pictureBox_Brightness.PickedLocation.X / pictureBox_Brightness.Width;
                Color = FromHSV(color.A, hue, saturation, brightness);
            }
        }
        #endregion
        #region SetSaturation
        private void numericUpDown_Saturation_ValueChanged(object sender, EventArgs e)
        {
            if (__ExecuteColorChanging)
            {
                saturation = (float)numericUpDown_Saturation.Value / 100;
                Color = FromHSV(color.A, hue, saturation, brightness);
            }
        }

        private void pictureBox_Saturation_ColorPicked(object sender, EventArgs e)
        {
            if (__ExecuteColorChanging)
            {
                int x = pictureBox_Saturation.PickedLocation.X;

                // Saturation as the fraction of the picker width.
                saturation = x / (float)pictureBox_Saturation.Width;
                Color = FromHSV(color.A, hue, saturation, brightness);
            }
        }
        #endregion

        #region SetTransparency
        private void numericUpDown_HSV_Transparency_ValueChanged(object sender, EventArgs e)
        {
            if (__ExecuteColorChanging)
            {
                // Alpha is taken from the box and hue, saturation and brightness from the stored
                // fields.
                byte alpha = (byte)numericUpDown_HSV_Transparency.Value;
                Color = FromHSV(alpha, hue, saturation, brightness);
            }
        }

        private void pictureBox_HSV_Transparency_ColorPicked(object sender, EventArgs e)
        {
            if (__ExecuteColorChanging)
            {
                // Scaled over Width − 1 and truncated by the byte cast, so the rightmost pixel
                // gives 255.
                byte alpha = (byte)(pictureBox_HSV_Transparency.PickedLocation.X / (float)(pictureBox_HSV_Transparency.Width - 1) * 255);
                Color = FromHSV(alpha, hue, saturation, brightness);
            }
        }
        #endregion
        #endregion

        #region HTML
        /// <summary>
        /// Applies the text as soon as it reaches eight characters; shorter text is left alone
        /// while typing.
        /// </summary>
        private void textBox_ColorInfo_TextChanged(object sender, EventArgs e)
        {
            if (__ExecuteColorChanging)
            {
                string data = textBox_ColorInfo.Text;

                try
                {
                    if (data.Length == 8)
                    {
                        // HexNumber parsing accepts all eight digits even when the high bit is
                        // set, giving a negative int that FromArgb reads as alpha, red, green,
                        // blue bytes; "FF0080FF" becomes opaque R = 0, G = 128, B = 255.
                        Color = Color.FromArgb(int.Parse(data, System.Globalization.NumberStyles.HexNumber));
                    }
                    else if (data.Length > 8)
                    {
                        // Over-long text is replaced by the current color's hex form.
                        SetColorForDataGridWithCurrentColor();
                    }
                }
                catch { }
            }
        }

        /// <summary>
        /// On leaving the box, eight characters are parsed into the color field; any other length
        /// or a parse failure falls through to the catch, which redraws the controls and so
        /// rewrites the box from the current color.
        /// </summary>
        private void textBox_ColorInfo_Leave(object sender, EventArgs e)
        {
            if (__ExecuteColorChanging)
            {
                try
                {
                    string value = textBox_ColorInfo.Text;
                    if (value.Length == 8)
                        color = Color.FromArgb(int.Parse(value, System.Globalization.NumberStyles.HexNumber));
                    else
                        throw new Exception();
                }
                catch
                {
                    SetColorForDataGridWithCurrentColor();
                }
            }
        }
        #endregion
        #endregion
    }
}
