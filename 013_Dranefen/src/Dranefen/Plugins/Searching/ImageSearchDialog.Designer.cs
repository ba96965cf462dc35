using System.Drawing;
using System.Windows.Forms;
using ZalbeTia;
using CheckBox = ZalbeTia.CheckBox;
using GroupBox = ZalbeTia.GroupBox;
using RadioButton = ZalbeTia.RadioButton;
using Panel = System.Windows.Forms.Panel;
using Label = System.Windows.Forms.Label;

namespace Dranefen.Plugins.Searching
{
	partial class ImageSearchDialog
	{
		/// <summary>
		/// Three groups: image size (any, or width and height each compared with a value), aspect
		/// (any, a ratio, or an orientation) and file format (any, or the checked formats).
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.grpBxImageSize = new GroupBox();
			this.rBtnTrtConPttIn = new RadioButton();
			this.rBtnTrtConNone = new RadioButton();
			this.pnlRes1 = new Panel();
			this.lblTGCompMode = new Label();
			this.cmboxTGCompMode = new ComboBox();
			this.nudTGContrast = new NumericUpDown();
			this.label4 = new Label();
			this.cmboxPrTrtPT = new ComboBox();
			this.nudTGCompPT = new NumericUpDown();
			this.label5 = new Label();
			this.grpBxTGGS = new GroupBox();
			this.pnlTargGS = new Panel();
			this.rBtnTrtConPttOut = new RadioButton();
			this.rBtnSprConExact = new RadioButton();
			this.pnlSprCon = new Panel();
			this.trackBarSpecCon = new HorizontalTrackBar();
			this.label6 = new Label();
			this.txtTGCompos = new TextBox();
			this.label7 = new Label();
			this.rBtnSprConApproximate = new RadioButton();
			this.pnlTmbl = new Panel();
			this.rBtnTrtConRGB = new RadioButton();
			this.rBtnTrtConGS = new RadioButton();
			this.grpBxTGRGB = new GroupBox();
			this.rBtnTrtConBWInv = new RadioButton();
			this.rBtnTrtConBW = new RadioButton();
			this.pnlTrtConRGB = new Panel();
			this.cbTGGreenness = new CheckBox();
			this.cbTGRedness = new CheckBox();
			this.cbTGIntensity = new CheckBox();
			this.cbTGBrightness = new CheckBox();
			this.cbTGContrast = new CheckBox();
			((System.ComponentModel.ISupportInitialize)(this.nudTGContrast)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.nudTGCompPT)).BeginInit();
			this.SuspendLayout();
			// 
			// grpBxImageSize: image size
			// 
			this.grpBxImageSize.Location = new Point(3, 3);
			this.grpBxImageSize.Name = "grpBxImageSize";
			this.grpBxImageSize.Size = new Size(294, 110);
			this.grpBxImageSize.Text = "Image size";
			this.grpBxImageSize.Controls.Add(this.rBtnTrtConPttIn);
			this.grpBxImageSize.Controls.Add(this.rBtnTrtConNone);
			this.grpBxImageSize.Controls.Add(this.pnlRes1);
			InitializeRadio(this.rBtnTrtConPttIn, "rBtnTrtConPttIn", "Any size", new Point(8, 18), true);
			InitializeRadio(this.rBtnTrtConNone, "rBtnTrtConNone", "Size:", new Point(8, 38), false);
			this.rBtnTrtConPttIn.CheckedChanged += this.EnablePreTreat_CheckedChanged;
			this.rBtnTrtConNone.CheckedChanged += this.EnablePreTreat_CheckedChanged;
			this.pnlRes1.Enabled = false;
			this.pnlRes1.Location = new Point(24, 56);
			this.pnlRes1.Name = "pnlRes1";
			this.pnlRes1.Size = new Size(266, 50);
			this.pnlRes1.Controls.Add(this.lblTGCompMode);
			this.pnlRes1.Controls.Add(this.cmboxTGCompMode);
			this.pnlRes1.Controls.Add(this.nudTGContrast);
			this.pnlRes1.Controls.Add(this.label4);
			this.pnlRes1.Controls.Add(this.cmboxPrTrtPT);
			this.pnlRes1.Controls.Add(this.nudTGCompPT);
			this.pnlRes1.Controls.Add(this.label5);
			InitializeLabel(this.lblTGCompMode, "lblTGCompMode", "Width", new Point(0, 4));
			InitializeCompareBox(this.cmboxTGCompMode, "cmboxTGCompMode", new Point(50, 0));
			this.cmboxTGCompMode.SelectedIndexChanged += this.CompCtChanged;
			InitializeSize(this.nudTGContrast, "nudTGContrast", new Point(140, 0));
			InitializeLabel(this.label4, "label4", "Height", new Point(0, 28));
			InitializeCompareBox(this.cmboxPrTrtPT, "cmboxPrTrtPT", new Point(50, 24));
			this.cmboxPrTrtPT.SelectedIndexChanged += this.CompPTChanged;
			InitializeSize(this.nudTGCompPT, "nudTGCompPT", new Point(140, 24));
			InitializeLabel(this.label5, "label5", "pixels", new Point(215, 28));
			// 
			// grpBxTGGS: aspect ratio or orientation
			// 
			this.grpBxTGGS.Location = new Point(3, 117);
			this.grpBxTGGS.Name = "grpBxTGGS";
			this.grpBxTGGS.Size = new Size(294, 160);
			this.grpBxTGGS.Text = "Aspect";
			this.grpBxTGGS.Controls.Add(this.pnlTargGS);
			this.pnlTargGS.Location = new Point(4, 16);
			this.pnlTargGS.Name = "pnlTargGS";
			this.pnlTargGS.Size = new Size(286, 140);
			this.pnlTargGS.Controls.Add(this.rBtnTrtConPttOut);
			this.pnlTargGS.Controls.Add(this.rBtnSprConExact);
			this.pnlTargGS.Controls.Add(this.pnlSprCon);
			this.pnlTargGS.Controls.Add(this.rBtnSprConApproximate);
			this.pnlTargGS.Controls.Add(this.pnlTmbl);
			InitializeRadio(this.rBtnTrtConPttOut, "rBtnTrtConPttOut", "Any aspect", new Point(4, 2), true);
			this.rBtnTrtConPttOut.CheckedChanged += this.OptionsChanged;
			InitializeRadio(this.rBtnSprConExact, "rBtnSprConExact", "Aspect ratio:", new Point(4, 22), false);
			this.rBtnSprConExact.CheckedChanged += this.rBtnSprConExact_CheckedChanged;
			this.pnlSprCon.Enabled = false;
			this.pnlSprCon.Location = new Point(20, 40);
			this.pnlSprCon.Name = "pnlSprCon";
			this.pnlSprCon.Size = new Size(262, 50);
			this.pnlSprCon.Controls.Add(this.trackBarSpecCon);
			this.pnlSprCon.Controls.Add(this.label6);
			this.pnlSprCon.Controls.Add(this.txtTGCompos);
			this.pnlSprCon.Controls.Add(this.label7);
			this.trackBarSpecCon.Location = new Point(0, 0);
			this.trackBarSpecCon.Name = "trackBarSpecCon";
			this.trackBarSpecCon.Size = new Size(160, 26);
			this.trackBarSpecCon.Minimum = 0;
			this.trackBarSpecCon.Maximum = 3;
			this.trackBarSpecCon.Value = 1;
			this.trackBarSpecCon.ValueChanged += this.trackBarSpecCon_ValueChanged;
			InitializeLabel(this.label6, "label6", "square, standard, wide, custom", new Point(0, 30));
			this.txtTGCompos.Enabled = false;
			this.txtTGCompos.Location = new Point(170, 2);
			this.txtTGCompos.Name = "txtTGCompos";
			this.txtTGCompos.Size = new Size(50, 20);
			this.txtTGCompos.Text = TextUtils.DecodeBase64("MgA6ADEA");
			this.txtTGCompos.TextChanged += this.txtTGCompos_TextChanged;
			InitializeLabel(this.label7, "label7", "(w:h)", new Point(224, 5));
			InitializeRadio(this.rBtnSprConApproximate, "rBtnSprConApproximate", "Orientation:", new Point(4, 94), false);
			this.rBtnSprConApproximate.CheckedChanged += this.UseColorBasedCon_CheckedChanged;
			this.pnlTmbl.Enabled = false;
			this.pnlTmbl.Location = new Point(20, 112);
			this.pnlTmbl.Name = "pnlTmbl";
			this.pnlTmbl.Size = new Size(262, 24);
			this.pnlTmbl.Controls.Add(this.rBtnTrtConRGB);
			this.pnlTmbl.Controls.Add(this.rBtnTrtConGS);
			InitializeRadio(this.rBtnTrtConRGB, "rBtnTrtConRGB", "Portrait", new Point(0, 2), false);
			InitializeRadio(this.rBtnTrtConGS, "rBtnTrtConGS", "Landscape", new Point(120, 2), true);
			this.rBtnTrtConRGB.CheckedChanged += this.IncludeSettingsChanged;
			this.rBtnTrtConGS.CheckedChanged += this.IncludeSettingsChanged;
			// 
			// grpBxTGRGB: file formats (each check box shows the extension the provider matches for it)
			// 
			this.grpBxTGRGB.Location = new Point(3, 281);
			this.grpBxTGRGB.Name = "grpBxTGRGB";
			this.grpBxTGRGB.Size = new Size(294, 110);
			this.grpBxTGRGB.Text = "File format";
			this.grpBxTGRGB.Controls.Add(this.rBtnTrtConBWInv);
			this.grpBxTGRGB.Controls.Add(this.rBtnTrtConBW);
			this.grpBxTGRGB.Controls.Add(this.pnlTrtConRGB);
			InitializeRadio(this.rBtnTrtConBWInv, "rBtnTrtConBWInv", "Any format", new Point(8, 18), true);
			InitializeRadio(this.rBtnTrtConBW, "rBtnTrtConBW", "Formats:", new Point(8, 38), false);
			this.rBtnTrtConBWInv.CheckedChanged += this.rBtnTgtTrtConPttImg_CheckedChanged;
			this.rBtnTrtConBW.CheckedChanged += this.rBtnTgtTrtConPttImg_CheckedChanged;
			this.pnlTrtConRGB.Enabled = false;
			this.pnlTrtConRGB.Location = new Point(24, 56);
			this.pnlTrtConRGB.Name = "pnlTrtConRGB";
			this.pnlTrtConRGB.Size = new Size(266, 50);
			this.pnlTrtConRGB.Controls.Add(this.cbTGGreenness);
			this.pnlTrtConRGB.Controls.Add(this.cbTGRedness);
			this.pnlTrtConRGB.Controls.Add(this.cbTGIntensity);
			this.pnlTrtConRGB.Controls.Add(this.cbTGBrightness);
			this.pnlTrtConRGB.Controls.Add(this.cbTGContrast);
			InitializeCheck(this.cbTGGreenness, "cbTGGreenness", TextUtils.DecodeBase64("SgBQAEUARwA="), new Point(0, 0), true);
			InitializeCheck(this.cbTGRedness, "cbTGRedness", TextUtils.DecodeBase64("VABJAEYARgA="), new Point(88, 0), false);
			InitializeCheck(this.cbTGIntensity, "cbTGIntensity", TextUtils.DecodeBase64("RwBJAEYA"), new Point(176, 0), false);
			InitializeCheck(this.cbTGBrightness, "cbTGBrightness", TextUtils.DecodeBase64("QgBNAFAA"), new Point(0, 24), false);
			InitializeCheck(this.cbTGContrast, "cbTGContrast", TextUtils.DecodeBase64("UABOAEcA"), new Point(88, 24), false);
			// 
			// ImageSearchDialog
			// 
			this.AutoScaleDimensions = new SizeF(6F, 13F);
			this.AutoScaleMode = AutoScaleMode.Font;
			this.Controls.Add(this.grpBxImageSize);
			this.Controls.Add(this.grpBxTGGS);
			this.Controls.Add(this.grpBxTGRGB);
			this.Name = "ImageSearchDialog";
			this.Size = new Size(300, 395);
			((System.ComponentModel.ISupportInitialize)(this.nudTGContrast)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.nudTGCompPT)).EndInit();
			this.ResumeLayout(false);
		}

		private static void InitializeRadio(RadioButton radio, string name, string text, Point location, bool isChecked)
		{
			radio.Location = location;
			radio.Name = name;
			radio.Size = new Size(110, 18);
			radio.Text = text;
			radio.Checked = isChecked;
		}

		private void InitializeCheck(CheckBox check, string name, string text, Point location, bool isChecked)
		{
			check.Location = location;
			check.Name = name;
			check.Size = new Size(84, 18);
			check.Text = text;
			check.Checked = isChecked;
			check.CheckedChanged += this.chkOnlyStrong_CheckedChanged;
		}

		private static void InitializeLabel(Label label, string name, string text, Point location)
		{
			label.AutoSize = true;
			label.Location = location;
			label.Name = name;
			label.Text = text;
		}

		/// <summary>
		/// The item index is the <see cref="Dranefen.PluginsInterface.Searching.CompareModes"/> value.
		/// </summary>
		private static void InitializeCompareBox(ComboBox box, string name, Point location)
		{
			box.DropDownStyle = ComboBoxStyle.DropDownList;
			box.Items.AddRange(new object[] { "any", "at most", "exactly", "at least" });
			box.Location = location;
			box.Name = name;
			box.Size = new Size(84, 21);
		}

		private void InitializeSize(NumericUpDown size, string name, Point location)
		{
			size.Enabled = false;
			size.Location = location;
			size.Maximum = new decimal(100000);
			size.Minimum = new decimal(1);
			size.Name = name;
			size.Size = new Size(70, 20);
			size.Value = new decimal(50);
			size.ValueChanged += this.SettingsValueChanged;
		}
	}
}
