using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace ZalbeTia.Dialogs
{
    public sealed partial class ColorDialog
    {
        /// <summary>A slider palette: a horizontal gradient between two colours.</summary>
        private static Bitmap Gradient(Color from, Color to)
        {
            Bitmap bitmap = new Bitmap(256, 22);
            using (Graphics g = Graphics.FromImage(bitmap))
            using (LinearGradientBrush brush = new LinearGradientBrush(new Point(0, 0), new Point(256, 0), from, to))
                g.FillRectangle(brush, 0, 0, 256, 22);
            return bitmap;
        }

        private static ColorPicker Slider(string name, int top, Bitmap palette)
        {
            ColorPicker picker = new ColorPicker();
            picker.Name = name;
            if (palette != null)
                picker.CustomPalette = palette;
            picker.PickerType = ColorPicker.PickerTypes.Line;
            picker.PickerColor = Color.Black;
            picker.PickerShadowColor = Color.White;
            picker.Location = new Point(8, 3);
            picker.Size = new Size(256, 20);
            return picker;
        }

        private static Panel Row(string name, int top, Control picker)
        {
            Panel row = new Panel();
            row.Name = name;
            row.Location = new Point(6, top);
            row.Size = new Size(272, 26);
            row.Controls.Add(picker);
            return row;
        }

        private static NumericUpDown Number(string name, int top, int maximum)
        {
            NumericUpDown number = new NumericUpDown();
            number.Name = name;
            number.Location = new Point(284, top + 2);
            number.Size = new Size(52, 20);
            number.Maximum = maximum;
            return number;
        }

        private static DataGridView ColorGrid(string name, DataGridViewTextBoxColumn nameColumn, DataGridViewImageColumn colorColumn)
        {
            DataGridView grid = new DataGridView();
            grid.Name = name;
            nameColumn.HeaderText = "Name";
            nameColumn.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            nameColumn.ReadOnly = true;
            colorColumn.HeaderText = "Color";
            colorColumn.Width = 50;
            colorColumn.ReadOnly = true;
            grid.Columns.AddRange(new DataGridViewColumn[] { nameColumn, colorColumn });
            grid.AllowUserToAddRows = false;
            grid.AllowUserToDeleteRows = false;
            grid.AllowUserToResizeRows = false;
            grid.RowHeadersVisible = false;
            grid.MultiSelect = false;
            grid.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            grid.BackgroundColor = Color.White;
            grid.Dock = DockStyle.Fill;
            return grid;
        }

        /// <summary>
        /// Designer part: four tabs (RGB sliders, HSV sliders, the system colours, the named colours), a preview
        /// with the ARGB text of the colour, OK and Cancel.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.tabbedPanelsHost1 = new TabbedPanelsHost();
            this.Panel_RGB = new HostedPanel();
            this.Panel_HSV = new HostedPanel();
            this.Panel_ColorTable = new HostedPanel();
            this.Panel_Web_NameArray = new HostedPanel();
            this.panel1 = new System.Windows.Forms.Panel();
            this.panel2 = new System.Windows.Forms.Panel();
            this.button1 = new Button();
            this.button2 = new Button();
            this.simplePanel_Color = new SimplePanel();
            this.simplePanel2 = new SimplePanel();
            this.textBox_ColorInfo = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.column_ColorTable_Name = new DataGridViewTextBoxColumn();
            this.column_ColorTable_Color = new DataGridViewImageColumn();
            this.column_NameArray_Name = new DataGridViewTextBoxColumn();
            this.column_NameArray_Color = new DataGridViewImageColumn();
            ((System.ComponentModel.ISupportInitialize)(this.tabbedPanelsHost1)).BeginInit();
            this.ContainerPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // RGB: red, green, blue and alpha sliders with their numbers
            // 
            this.pictureBox_Red = Slider("pictureBox_Red", 0, Gradient(Color.Black, Color.Red));
            this.pictureBox_Green = Slider("pictureBox_Green", 0, Gradient(Color.Black, Color.Lime));
            this.pictureBox_Blue = Slider("pictureBox_Blue", 0, Gradient(Color.Black, Color.Blue));
            this.pictureBox_Transparency = Slider("pictureBox_Transparency", 0, Gradient(Color.White, Color.Black));
            this.panel3 = Row("panel3", 10, this.pictureBox_Red);
            this.panel4 = Row("panel4", 40, this.pictureBox_Green);
            this.panel5 = Row("panel5", 70, this.pictureBox_Blue);
            this.panel_Transparency_RGB = Row("panel_Transparency_RGB", 100, this.pictureBox_Transparency);
            this.numericUpDown_RGB_Red = Number("numericUpDown_RGB_Red", 10, 255);
            this.numericUpDown_Green = Number("numericUpDown_Green", 40, 255);
            this.numericUpDown_RGB_Blue = Number("numericUpDown_RGB_Blue", 70, 255);
            this.numericUpDown_Transparency_Web = Number("numericUpDown_Transparency_Web", 100, 255);
            this.Panel_RGB.Name = "Panel_RGB";
            this.Panel_RGB.Text = "RGB";
            this.Panel_RGB.Controls.AddRange(new Control[] { this.panel3, this.panel4, this.panel5, this.panel_Transparency_RGB,
                this.numericUpDown_RGB_Red, this.numericUpDown_Green, this.numericUpDown_RGB_Blue, this.numericUpDown_Transparency_Web });
            this.pictureBox_Red.PickedLocationChanged += new ColorPicker.EventHandler(this.pictureBox_Red_ColorPicked);
            this.pictureBox_Green.PickedLocationChanged += new ColorPicker.EventHandler(this.pictureBox_Green_ColorPicked);
            this.pictureBox_Blue.PickedLocationChanged += new ColorPicker.EventHandler(this.pictureBox_Blue_ColorPicked);
            this.pictureBox_Transparency.PickedLocationChanged += new ColorPicker.EventHandler(this.pictureBox_Transparency_ColorPicked);
            this.numericUpDown_RGB_Red.ValueChanged += new System.EventHandler(this.numericUpDown_RGB_Red_ValueChanged);
            this.numericUpDown_Green.ValueChanged += new System.EventHandler(this.numericUpDown_Green_ValueChanged);
            this.numericUpDown_RGB_Blue.ValueChanged += new System.EventHandler(this.numericUpDown_RGB_Blue_ValueChanged);
            this.numericUpDown_Transparency_Web.ValueChanged += new System.EventHandler(this.numericUpDown_Transparency_Web_ValueChanged);
            // 
            // HSV: hue, saturation, brightness and alpha sliders with their numbers
            // 
            this.pictureBox_HSV_Hue = Slider("pictureBox_HSV_Hue", 0, null);
            this.pictureBox_HSV_Hue.Palette = ColorPicker.PaletteTypes.Color;
            this.pictureBox_HSV_Hue.Size = new Size(256, 20);
            this.pictureBox_Saturation = Slider("pictureBox_Saturation", 0, null);
            this.pictureBox_Saturation.Palette = ColorPicker.PaletteTypes.ColorSaturation;
            this.pictureBox_Brightness = Slider("pictureBox_Brightness", 0, null);
            this.pictureBox_Brightness.Palette = ColorPicker.PaletteTypes.ColorBrightness;
            this.pictureBox_HSV_Transparency = Slider("pictureBox_HSV_Transparency", 0, Gradient(Color.White, Color.Black));
            this.panel6 = Row("panel6", 10, this.pictureBox_HSV_Hue);
            this.panel7 = Row("panel7", 40, this.pictureBox_Saturation);
            this.panel8 = Row("panel8", 70, this.pictureBox_Brightness);
            this.panel_Transparency_HSV = Row("panel_Transparency_HSV", 100, this.pictureBox_HSV_Transparency);
            this.numericUpDown_HSV_Hue = Number("numericUpDown_HSV_Hue", 10, 359);
            this.numericUpDown_Saturation = Number("numericUpDown_Saturation", 40, 100);
            this.numericUpDown_Brightness = Number("numericUpDown_Brightness", 70, 100);
            this.numericUpDown_HSV_Transparency = Number("numericUpDown_HSV_Transparency", 100, 255);
            this.Panel_HSV.Name = "Panel_HSV";
            this.Panel_HSV.Text = "HSB";
            this.Panel_HSV.Controls.AddRange(new Control[] { this.panel6, this.panel7, this.panel8, this.panel_Transparency_HSV,
                this.numericUpDown_HSV_Hue, this.numericUpDown_Saturation, this.numericUpDown_Brightness, this.numericUpDown_HSV_Transparency });
            this.pictureBox_HSV_Hue.PickedLocationChanged += new ColorPicker.EventHandler(this.pictureBox_HSV_Hue_ColorPicked);
            this.pictureBox_Saturation.PickedLocationChanged += new ColorPicker.EventHandler(this.pictureBox_Saturation_ColorPicked);
            this.pictureBox_Brightness.PickedLocationChanged += new ColorPicker.EventHandler(this.pictureBox_Brightness_ColorPicked);
            this.pictureBox_HSV_Transparency.PickedLocationChanged += new ColorPicker.EventHandler(this.pictureBox_HSV_Transparency_ColorPicked);
            this.numericUpDown_HSV_Hue.ValueChanged += new System.EventHandler(this.numericUpDown_HSV_Hue_ValueChanged);
            this.numericUpDown_Saturation.ValueChanged += new System.EventHandler(this.numericUpDown_Saturation_ValueChanged);
            this.numericUpDown_Brightness.ValueChanged += new System.EventHandler(this.numericUpDown_Brightness_ValueChanged);
            this.numericUpDown_HSV_Transparency.ValueChanged += new System.EventHandler(this.numericUpDown_HSV_Transparency_ValueChanged);
            // 
            // The system colours and the named colours
            // 
            this.dataGridView_Color_ColorTable = ColorGrid("dataGridView_Color_ColorTable", this.column_ColorTable_Name, this.column_ColorTable_Color);
            this.dataGridView_Color_ColorTable.SelectionChanged += new System.EventHandler(this.dataGridView_Color_ColorTable_SelectionChanged);
            this.Panel_ColorTable.Name = "Panel_ColorTable";
            this.Panel_ColorTable.Text = "System";
            this.Panel_ColorTable.Controls.Add(this.dataGridView_Color_ColorTable);
            this.dataGridView_Color_NameArray = ColorGrid("dataGridView_Color_NameArray", this.column_NameArray_Name, this.column_NameArray_Color);
            this.dataGridView_Color_NameArray.SelectionChanged += new System.EventHandler(this.dataGridView_Color_NameArray_SelectionChanged);
            this.Panel_Web_NameArray.Name = "Panel_Web_NameArray";
            this.Panel_Web_NameArray.Text = "Web";
            this.Panel_Web_NameArray.Controls.Add(this.dataGridView_Color_NameArray);
            // 
            // tabbedPanelsHost1
            // 
            this.tabbedPanelsHost1.Name = "tabbedPanelsHost1";
            this.tabbedPanelsHost1.Dock = DockStyle.Fill;
            this.tabbedPanelsHost1.ItemsSizeMode = TabbedPanelsHost.ItemsSizeModes.Fill;
            this.tabbedPanelsHost1.Controls.Add(this.Panel_RGB);
            this.tabbedPanelsHost1.Controls.Add(this.Panel_HSV);
            this.tabbedPanelsHost1.Controls.Add(this.Panel_ColorTable);
            this.tabbedPanelsHost1.Controls.Add(this.Panel_Web_NameArray);
            this.tabbedPanelsHost1.SelectedPanel = this.Panel_RGB;
            this.tabbedPanelsHost1.SelectedPanelChanged += new System.EventHandler<PanelsHost.HostedPanelEventArgs>(this.HostedPanel_PanelChanged);
            // 
            // panel1: preview, ARGB text, OK and Cancel
            // 
            this.simplePanel_Color.Name = "simplePanel_Color";
            this.simplePanel_Color.Dock = DockStyle.Fill;
            this.simplePanel_Color.Padding = new Padding(1);
            this.simplePanel2.Name = "simplePanel2";
            this.simplePanel2.Location = new Point(8, 6);
            this.simplePanel2.Size = new Size(60, 26);
            this.simplePanel2.Padding = new Padding(2);
            this.simplePanel2.Controls.Add(this.simplePanel_Color);
            this.label1.Name = "label1";
            this.label1.Text = "ARGB";
            this.label1.Location = new Point(74, 11);
            this.label1.Size = new Size(38, 16);
            this.textBox_ColorInfo.Name = "textBox_ColorInfo";
            this.textBox_ColorInfo.Location = new Point(114, 9);
            this.textBox_ColorInfo.Size = new Size(74, 20);
            this.textBox_ColorInfo.MaxLength = 9;
            this.textBox_ColorInfo.TextChanged += new System.EventHandler(this.textBox_ColorInfo_TextChanged);
            this.textBox_ColorInfo.Leave += new System.EventHandler(this.textBox_ColorInfo_Leave);
            this.button1.Name = "button1";
            this.button1.Text = "OK";
            this.button1.DialogResult = DialogResult.OK;
            this.button1.Location = new Point(196, 8);
            this.button1.Size = new Size(70, 23);
            this.button2.Name = "button2";
            this.button2.Text = "Cancel";
            this.button2.DialogResult = DialogResult.Cancel;
            this.button2.Location = new Point(270, 8);
            this.button2.Size = new Size(70, 23);
            this.panel2.Name = "panel2";
            this.panel2.Dock = DockStyle.Fill;
            this.panel2.Controls.AddRange(new Control[] { this.simplePanel2, this.label1, this.textBox_ColorInfo, this.button1, this.button2 });
            this.panel1.Name = "panel1";
            this.panel1.Dock = DockStyle.Bottom;
            this.panel1.Height = 38;
            this.panel1.Controls.Add(this.panel2);
            // 
            // ContainerPanel
            // 
            this.ContainerPanel.Controls.Add(this.tabbedPanelsHost1);
            this.ContainerPanel.Controls.Add(this.panel1);
            // 
            // ColorDialog
            // 
            this.AcceptButton = this.button1;
            this.CancelButton = this.button2;
            this.CanSize = false;
            this.ClientSize = new Size(360, 250);
            this.Name = "ColorDialog";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Color";
            ((System.ComponentModel.ISupportInitialize)(this.tabbedPanelsHost1)).EndInit();
            this.ContainerPanel.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
