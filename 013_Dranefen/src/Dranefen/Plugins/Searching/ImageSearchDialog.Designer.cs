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
			this.rBtnAnySize = new RadioButton();
			this.rBtnSize = new RadioButton();
			this.pnlSize = new Panel();
			this.lblWidth = new Label();
			this.cmboxWidthCompareMode = new ComboBox();
			this.nudWidth = new NumericUpDown();
			this.lblHeight = new Label();
			this.cmboxHeightCompareMode = new ComboBox();
			this.nudHeight = new NumericUpDown();
			this.lblPixels = new Label();
			this.grpBxAspect = new GroupBox();
			this.pnlAspect = new Panel();
			this.rBtnAnyAspect = new RadioButton();
			this.rBtnAspectRatio = new RadioButton();
			this.pnlAspectRatio = new Panel();
			this.trackBarAspectRatio = new HorizontalTrackBar();
			this.lblAspectRatioChoices = new Label();
			this.txtCustomRatio = new TextBox();
			this.lblRatioFormat = new Label();
			this.rBtnOrientation = new RadioButton();
			this.pnlOrientation = new Panel();
			this.rBtnPortrait = new RadioButton();
			this.rBtnLandscape = new RadioButton();
			this.grpBxFileFormat = new GroupBox();
			this.rBtnAnyFormat = new RadioButton();
			this.rBtnFormats = new RadioButton();
			this.pnlFormats = new Panel();
			this.cbPrimaryFormat = new CheckBox();
			this.cbSecondaryFormat = new CheckBox();
			this.cbTertiaryFormat = new CheckBox();
			this.cbQuaternaryFormat = new CheckBox();
			this.cbQuinaryFormat = new CheckBox();
			((System.ComponentModel.ISupportInitialize)(this.nudWidth)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.nudHeight)).BeginInit();
			this.SuspendLayout();
			// 
			// grpBxImageSize: image size
			// 
			this.grpBxImageSize.Location = new Point(3, 3);
			this.grpBxImageSize.Name = "grpBxImageSize";
			this.grpBxImageSize.Size = new Size(294, 110);
			this.grpBxImageSize.Text = "Image size";
			this.grpBxImageSize.Controls.Add(this.rBtnAnySize);
			this.grpBxImageSize.Controls.Add(this.rBtnSize);
			this.grpBxImageSize.Controls.Add(this.pnlSize);
			InitializeRadio(this.rBtnAnySize, "rBtnAnySize", "Any size", new Point(8, 18), true);
			InitializeRadio(this.rBtnSize, "rBtnSize", "Size:", new Point(8, 38), false);
			this.rBtnAnySize.CheckedChanged += this.SizeChoice_CheckedChanged;
			this.rBtnSize.CheckedChanged += this.SizeChoice_CheckedChanged;
			this.pnlSize.Enabled = false;
			this.pnlSize.Location = new Point(24, 56);
			this.pnlSize.Name = "pnlSize";
			this.pnlSize.Size = new Size(266, 50);
			this.pnlSize.Controls.Add(this.lblWidth);
			this.pnlSize.Controls.Add(this.cmboxWidthCompareMode);
			this.pnlSize.Controls.Add(this.nudWidth);
			this.pnlSize.Controls.Add(this.lblHeight);
			this.pnlSize.Controls.Add(this.cmboxHeightCompareMode);
			this.pnlSize.Controls.Add(this.nudHeight);
			this.pnlSize.Controls.Add(this.lblPixels);
			InitializeLabel(this.lblWidth, "lblWidth", "Width", new Point(0, 4));
			InitializeCompareBox(this.cmboxWidthCompareMode, "cmboxWidthCompareMode", new Point(50, 0));
			this.cmboxWidthCompareMode.SelectedIndexChanged += this.WidthCompareModeChanged;
			InitializeSize(this.nudWidth, "nudWidth", new Point(140, 0));
			InitializeLabel(this.lblHeight, "lblHeight", "Height", new Point(0, 28));
			InitializeCompareBox(this.cmboxHeightCompareMode, "cmboxHeightCompareMode", new Point(50, 24));
			this.cmboxHeightCompareMode.SelectedIndexChanged += this.HeightCompareModeChanged;
			InitializeSize(this.nudHeight, "nudHeight", new Point(140, 24));
			InitializeLabel(this.lblPixels, "lblPixels", "pixels", new Point(215, 28));
			// 
			// grpBxAspect: aspect ratio or orientation
			// 
			this.grpBxAspect.Location = new Point(3, 117);
			this.grpBxAspect.Name = "grpBxAspect";
			this.grpBxAspect.Size = new Size(294, 160);
			this.grpBxAspect.Text = "Aspect";
			this.grpBxAspect.Controls.Add(this.pnlAspect);
			this.pnlAspect.Location = new Point(4, 16);
			this.pnlAspect.Name = "pnlAspect";
			this.pnlAspect.Size = new Size(286, 140);
			this.pnlAspect.Controls.Add(this.rBtnAnyAspect);
			this.pnlAspect.Controls.Add(this.rBtnAspectRatio);
			this.pnlAspect.Controls.Add(this.pnlAspectRatio);
			this.pnlAspect.Controls.Add(this.rBtnOrientation);
			this.pnlAspect.Controls.Add(this.pnlOrientation);
			InitializeRadio(this.rBtnAnyAspect, "rBtnAnyAspect", "Any aspect", new Point(4, 2), true);
			this.rBtnAnyAspect.CheckedChanged += this.OptionsChanged;
			InitializeRadio(this.rBtnAspectRatio, "rBtnAspectRatio", "Aspect ratio:", new Point(4, 22), false);
			this.rBtnAspectRatio.CheckedChanged += this.rBtnAspectRatio_CheckedChanged;
			this.pnlAspectRatio.Enabled = false;
			this.pnlAspectRatio.Location = new Point(20, 40);
			this.pnlAspectRatio.Name = "pnlAspectRatio";
			this.pnlAspectRatio.Size = new Size(262, 50);
			this.pnlAspectRatio.Controls.Add(this.trackBarAspectRatio);
			this.pnlAspectRatio.Controls.Add(this.lblAspectRatioChoices);
			this.pnlAspectRatio.Controls.Add(this.txtCustomRatio);
			this.pnlAspectRatio.Controls.Add(this.lblRatioFormat);
			this.trackBarAspectRatio.Location = new Point(0, 0);
			this.trackBarAspectRatio.Name = "trackBarAspectRatio";
			this.trackBarAspectRatio.Size = new Size(160, 26);
			this.trackBarAspectRatio.Minimum = 0;
			this.trackBarAspectRatio.Maximum = 3;
			this.trackBarAspectRatio.Value = 1;
			this.trackBarAspectRatio.ValueChanged += this.trackBarAspectRatio_ValueChanged;
			InitializeLabel(this.lblAspectRatioChoices, "lblAspectRatioChoices", "square, standard, wide, custom", new Point(0, 30));
			this.txtCustomRatio.Enabled = false;
			this.txtCustomRatio.Location = new Point(170, 2);
			this.txtCustomRatio.Name = "txtCustomRatio";
			this.txtCustomRatio.Size = new Size(50, 20);
			this.txtCustomRatio.Text = TextUtils.DecodeBase64("MgA6ADEA");
			this.txtCustomRatio.TextChanged += this.txtCustomRatio_TextChanged;
			InitializeLabel(this.lblRatioFormat, "lblRatioFormat", "(w:h)", new Point(224, 5));
			InitializeRadio(this.rBtnOrientation, "rBtnOrientation", "Orientation:", new Point(4, 94), false);
			this.rBtnOrientation.CheckedChanged += this.rBtnOrientation_CheckedChanged;
			this.pnlOrientation.Enabled = false;
			this.pnlOrientation.Location = new Point(20, 112);
			this.pnlOrientation.Name = "pnlOrientation";
			this.pnlOrientation.Size = new Size(262, 24);
			this.pnlOrientation.Controls.Add(this.rBtnPortrait);
			this.pnlOrientation.Controls.Add(this.rBtnLandscape);
			InitializeRadio(this.rBtnPortrait, "rBtnPortrait", "Portrait", new Point(0, 2), false);
			InitializeRadio(this.rBtnLandscape, "rBtnLandscape", "Landscape", new Point(120, 2), true);
			this.rBtnPortrait.CheckedChanged += this.OrientationChanged;
			this.rBtnLandscape.CheckedChanged += this.OrientationChanged;
			// 
			// grpBxFileFormat: file formats (each check box shows the extension the provider matches for it)
			// 
			this.grpBxFileFormat.Location = new Point(3, 281);
			this.grpBxFileFormat.Name = "grpBxFileFormat";
			this.grpBxFileFormat.Size = new Size(294, 110);
			this.grpBxFileFormat.Text = "File format";
			this.grpBxFileFormat.Controls.Add(this.rBtnAnyFormat);
			this.grpBxFileFormat.Controls.Add(this.rBtnFormats);
			this.grpBxFileFormat.Controls.Add(this.pnlFormats);
			InitializeRadio(this.rBtnAnyFormat, "rBtnAnyFormat", "Any format", new Point(8, 18), true);
			InitializeRadio(this.rBtnFormats, "rBtnFormats", "Formats:", new Point(8, 38), false);
			this.rBtnAnyFormat.CheckedChanged += this.FormatChoice_CheckedChanged;
			this.rBtnFormats.CheckedChanged += this.FormatChoice_CheckedChanged;
			this.pnlFormats.Enabled = false;
			this.pnlFormats.Location = new Point(24, 56);
			this.pnlFormats.Name = "pnlFormats";
			this.pnlFormats.Size = new Size(266, 50);
			this.pnlFormats.Controls.Add(this.cbPrimaryFormat);
			this.pnlFormats.Controls.Add(this.cbSecondaryFormat);
			this.pnlFormats.Controls.Add(this.cbTertiaryFormat);
			this.pnlFormats.Controls.Add(this.cbQuaternaryFormat);
			this.pnlFormats.Controls.Add(this.cbQuinaryFormat);
			InitializeCheck(this.cbPrimaryFormat, "cbPrimaryFormat", TextUtils.DecodeBase64("SgBQAEUARwA="), new Point(0, 0), true);
			InitializeCheck(this.cbSecondaryFormat, "cbSecondaryFormat", TextUtils.DecodeBase64("VABJAEYARgA="), new Point(88, 0), false);
			InitializeCheck(this.cbTertiaryFormat, "cbTertiaryFormat", TextUtils.DecodeBase64("RwBJAEYA"), new Point(176, 0), false);
			InitializeCheck(this.cbQuaternaryFormat, "cbQuaternaryFormat", TextUtils.DecodeBase64("QgBNAFAA"), new Point(0, 24), false);
			InitializeCheck(this.cbQuinaryFormat, "cbQuinaryFormat", TextUtils.DecodeBase64("UABOAEcA"), new Point(88, 24), false);
			// 
			// ImageSearchDialog
			// 
			this.AutoScaleDimensions = new SizeF(6F, 13F);
			this.AutoScaleMode = AutoScaleMode.Font;
			this.Controls.Add(this.grpBxImageSize);
			this.Controls.Add(this.grpBxAspect);
			this.Controls.Add(this.grpBxFileFormat);
			this.Name = "ImageSearchDialog";
			this.Size = new Size(300, 395);
			((System.ComponentModel.ISupportInitialize)(this.nudWidth)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.nudHeight)).EndInit();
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
			check.CheckedChanged += this.cbFormat_CheckedChanged;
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
