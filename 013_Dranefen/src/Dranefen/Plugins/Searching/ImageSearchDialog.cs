using System;
using System.ComponentModel;
using System.Windows.Forms;
using AspectRatios;
using FileFormats;
using ImageFormats;
using ImageParameters;
using ImageSizing;
using OrientationInfo;
using ZalbeTia;
using Dranefen.PluginsInterface;
using Dranefen.PluginsInterface.Searching;
using CheckBox = ZalbeTia.CheckBox;
using GroupBox = ZalbeTia.GroupBox;
using RadioButton = ZalbeTia.RadioButton;
using Label = System.Windows.Forms.Label;
using Panel = System.Windows.Forms.Panel;

namespace Dranefen.Plugins.Searching
{
	[ToolboxItem(false)]
	public partial class ImageSearchDialog : BaseSearchDialog
	{
		private CompareModes prevCompareModeCt;
		private CompareModes prevCompareModePt;
		private System.ComponentModel.IContainer components;
		private RadioButton rBtnSprConExact;
		private RadioButton rBtnSprConApproximate;
		private HorizontalTrackBar trackBarSpecCon;
		private RadioButton rBtnTrtConRGB;
		private RadioButton rBtnTrtConGS;
		private Panel pnlTargGS;
		private CheckBox cbTGIntensity;
		private CheckBox cbTGBrightness;
		private CheckBox cbTGRedness;
		private CheckBox cbTGGreenness;
		private NumericUpDown nudTGContrast;
		private CheckBox cbTGContrast;
		private Label lblTGCompMode;
		private ComboBox cmboxTGCompMode;
		private Label label6;
		private Label label7;
		private TextBox txtTGCompos;
		private Label label4;
		private ComboBox cmboxPrTrtPT;
		private Label label5;
		private NumericUpDown nudTGCompPT;
		private RadioButton rBtnTrtConBW;
		private RadioButton rBtnTrtConBWInv;
		private RadioButton rBtnTrtConPttOut;
		private RadioButton rBtnTrtConPttIn;
		private RadioButton rBtnTrtConNone;
		private Panel pnlRes1;
		private Panel pnlTmbl;
		private Panel pnlSprCon;
		private Panel pnlTrtConRGB;
		private GroupBox grpBxTGRGB;
		private GroupBox grpBxTGGS;
		private GroupBox grpBxImageSize;
		
		public ImageSearchDialog()
		{
			InitializeComponent();
			
			cmboxTGCompMode.SelectedIndex = 0;
			cmboxPrTrtPT.SelectedIndex = 0;
		}

		public override ProviderParameters Settings
		{
			get { return GetSettings(); }
		}

		public override bool IsSettingsNeutral
		{
			get { return rBtnTrtConPttIn.Checked && rBtnTrtConPttOut.Checked && rBtnTrtConBWInv.Checked; }
		}

		private void CompCtChanged(object sender, EventArgs e)
		{
			nudTGContrast.Enabled = (cmboxTGCompMode.SelectedIndex != 0);
			prevCompareModeCt = (CompareModes)cmboxTGCompMode.SelectedIndex;
			
			InitiateSettingChangedEvent();
		}

		private void CompPTChanged(object sender, EventArgs e)
		{
			nudTGCompPT.Enabled = (cmboxPrTrtPT.SelectedIndex != 0);
			prevCompareModePt = (CompareModes)cmboxPrTrtPT.SelectedIndex;

			InitiateSettingChangedEvent();
		}

		private void EnablePreTreat_CheckedChanged(object sender, EventArgs e)
		{
			pnlRes1.Enabled = rBtnTrtConNone.Checked;
			InitiateSettingChangedEvent();
		}

		private void IncludeSettingsChanged(object sender, EventArgs e)
		{
			InitiateSettingChangedEvent();
		}
		
		private void chkOnlyStrong_CheckedChanged(object sender, EventArgs e)
		{
			InitiateSettingChangedEvent();
		}

		private void UseColorBasedCon_CheckedChanged(object sender, EventArgs e)
		{
			pnlTmbl.Enabled = rBtnSprConApproximate.Checked;
			InitiateSettingChangedEvent();
		}

		private void rBtnSprConExact_CheckedChanged(object sender, EventArgs e)
		{
			pnlSprCon.Enabled = rBtnSprConExact.Checked;
			InitiateSettingChangedEvent();
		}

		private void SettingsValueChanged(object sender, EventArgs e)
		{
			InitiateSettingChangedEvent();
		}

		private void OptionsChanged(object sender, EventArgs e)
		{
			InitiateSettingChangedEvent();
		}

		private void trackBarSpecCon_ValueChanged(object sender, EventArgs e)
		{
			txtTGCompos.Enabled = (trackBarSpecCon.Value == 3);
			InitiateSettingChangedEvent();
		}
		
		private void txtTGCompos_TextChanged(object sender, EventArgs e)
		{
			InitiateSettingChangedEvent();
		}
		
		private void rBtnTgtTrtConPttImg_CheckedChanged(object sender, EventArgs e)
		{
			pnlTrtConRGB.Enabled = rBtnTrtConBW.Checked;
			InitiateSettingChangedEvent();
		}
		
		private ImageSearchParams GetSettings()
		{
			AspectRatio aspectRatio = null;
			OrientationParams orientation = null;
			ImageTypesParams imageTypes = null;
			ImageSizeParams imageSize = null;
			
			if (rBtnTrtConNone.Checked)
				imageSize = new ImageSizeParams(prevCompareModeCt, (int)nudTGContrast.Value, prevCompareModePt, (int)nudTGCompPT.Value);
			
			if (rBtnSprConExact.Checked)
			{
				switch (trackBarSpecCon.Value)
				{
					case 0: aspectRatio = AspectRatio.Square;
						break;
					case 1: aspectRatio = AspectRatio.Standard;
						break;
					case 2: aspectRatio = AspectRatio.Widescreen;
						break;
					case 3: // Defined
						
						float xDimen = 0;
						float yDimen = 0;
						
						string[] textDims = txtTGCompos.Text.Split(TextUtils.DecodeBase64("OgA=").ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
						
						if (textDims != null && textDims.Length == 2)
						{
							// out parameters must be assigned
							// otherwise xDimen or yDimen should be 0
							Single.TryParse(textDims[0], out xDimen);
							Single.TryParse(textDims[1], out yDimen);

							aspectRatio = new AspectRatio(xDimen, yDimen);
						}
						
						break;
				}
			}
			else if (rBtnSprConApproximate.Checked)
			{
				if (rBtnTrtConGS.Checked)
					orientation = new OrientationParams(AspectOrientation.Orientation.Landscape);
				else
					orientation = new OrientationParams(AspectOrientation.Orientation.Portrait);
			}
			
			if (rBtnTrtConBW.Checked)
			{
				ImageFormatFlags formats = ImageFormatFlags.None;
				
				if (cbTGGreenness.Checked)
					formats |= ImageFormatFlags.Primary;
				if (cbTGRedness.Checked)
					formats |= ImageFormatFlags.Secondary;
				if (cbTGBrightness.Checked)
					formats |= ImageFormatFlags.Quaternary;
				if (cbTGIntensity.Checked)
					formats |= ImageFormatFlags.Tertiary;
				if (cbTGContrast.Checked)
					formats |= ImageFormatFlags.Quinary;
				
				imageTypes = new ImageTypesParams(formats);
			}
			
			return new ImageSearchParams(imageSize, aspectRatio, orientation, imageTypes);
		}

		public override void ResetSettings()
		{
			SuspendEvents();
			
			rBtnTrtConPttIn.Checked = true;
			
			cmboxTGCompMode.SelectedIndex = 0;
			cmboxPrTrtPT.SelectedIndex = 0;
			
			nudTGContrast.Value = new decimal(50);
			nudTGCompPT.Value = new decimal(50);
			
			rBtnTrtConPttOut.Checked = true;
			rBtnTrtConGS.Checked = true;
			
			trackBarSpecCon.Value = 1;
			
			txtTGCompos.Text = TextUtils.DecodeBase64("MgA6ADEA");
			
			rBtnTrtConBWInv.Checked = true;

			cbTGBrightness.Checked = cbTGIntensity.Checked = cbTGContrast.Checked = cbTGRedness.Checked = false;
			cbTGGreenness.Checked = true;
			
			ResumeEvents();
		}

		public override bool CanResetSettings
		{
			get { return true; }
		}
		
		public override void LoadState(DialogState state)
		{
			SuspendEvents();
			
			rBtnTrtConPttIn.Checked = bool.Parse(state.GetControlState("rbtnTmblDoesNotMatter", bool.TrueString));
			rBtnTrtConNone.Checked = bool.Parse(state.GetControlState(TextUtils.DecodeBase64("cgBiAFMAaQB6AGUASwBuAG8AdwBuAA=="), bool.FalseString));
			
			nudTGContrast.Value = (decimal)int.Parse(state.GetControlState(TextUtils.DecodeBase64("bgB1AHAAVwBpAGQAdABoAA=="), TextUtils.DecodeBase64("NQAwAA==")));
			nudTGCompPT.Value = (decimal)int.Parse(state.GetControlState("nudTGCompPT", TextUtils.DecodeBase64("NQAwAA==")));
			
			cmboxTGCompMode.SelectedIndex = int.Parse(state.GetControlState(TextUtils.DecodeBase64("YwBtAGIAVwBpAGQAdABoAEMAbwBtAHAAYQByAGkAcwBvAG4A"), TextUtils.DecodeBase64("MAA=")));
			cmboxPrTrtPT.SelectedIndex = int.Parse(state.GetControlState("cmboxPrTrtPT", TextUtils.DecodeBase64("MAA=")));
			
			rBtnTrtConPttOut.Checked = bool.Parse(state.GetControlState(TextUtils.DecodeBase64("cgBiAFIAYQB0AGkAbwBVAG4AawBuAG8AdwBuAA=="), bool.TrueString));
			rBtnSprConApproximate.Checked = bool.Parse(state.GetControlState(TextUtils.DecodeBase64("cgBiAE8AcgBpAGUAbgB0AGEAdABpAG8AbgA="), bool.FalseString));
			
			rBtnTrtConRGB.Checked = bool.Parse(state.GetControlState(TextUtils.DecodeBase64("cgBiAFAAbwByAHQAcgBhAGkAdAA="), bool.TrueString));
			rBtnTrtConGS.Checked = bool.Parse(state.GetControlState(TextUtils.DecodeBase64("cgBiAEwAYQBuAGQAcwBjAGEAcABlAA=="), bool.FalseString));
			rBtnSprConExact.Checked = bool.Parse(state.GetControlState(TextUtils.DecodeBase64("cgBiAEEAcwBwAGUAYwB0AFIAYQB0AGkAbwA="), bool.FalseString));
			
			trackBarSpecCon.Value = int.Parse(state.GetControlState(TextUtils.DecodeBase64("aAB0AGIAQQBzAHAAZQBjAHQAUgBhAHQAaQBvAA=="), TextUtils.DecodeBase64("MQA=")));
			
			txtTGCompos.Text = state.GetControlState(TextUtils.DecodeBase64("dAB4AHQAQwB1AHMAdABvAG0AUgBhAHQAaQBvAA=="), TextUtils.DecodeBase64("MgA6ADEA"));
			
			rBtnTrtConBW.Checked = bool.Parse(state.GetControlState(TextUtils.DecodeBase64("cgBiAEYAbwByAG0AYQB0AEsAbgBvAHcAbgA="), bool.FalseString));
			rBtnTrtConBWInv.Checked = bool.Parse(state.GetControlState(TextUtils.DecodeBase64("cgBiAEYAbwByAG0AYQB0AFUAbgBrAG4AbwB3AG4A"), bool.TrueString));
			
			cbTGIntensity.Checked = bool.Parse(state.GetControlState(TextUtils.DecodeBase64("YwBoAGIARwBJAEYA"), bool.FalseString));
			cbTGBrightness.Checked = bool.Parse(state.GetControlState(TextUtils.DecodeBase64("YwBoAGIAQgBNAFAA"), bool.FalseString));
			cbTGRedness.Checked = bool.Parse(state.GetControlState(TextUtils.DecodeBase64("YwBoAGIAVABJAEYARgA="), bool.FalseString));
			cbTGGreenness.Checked = bool.Parse(state.GetControlState(TextUtils.DecodeBase64("YwBoAGIASgBQAEUARwA="), bool.FalseString));
			cbTGContrast.Checked = bool.Parse(state.GetControlState(TextUtils.DecodeBase64("YwBoAGIAUABOAEcA"), bool.FalseString));
			
			ResumeEvents();
		}

		public override DialogState SaveState()
		{
			DialogState state = new DialogState();
			
			state.AddControlState("rbtnTmblDoesNotMatter", rBtnTrtConPttIn.Checked.ToString());
			state.AddControlState(TextUtils.DecodeBase64("cgBiAFMAaQB6AGUASwBuAG8AdwBuAA=="), rBtnTrtConNone.Checked.ToString());
			
			state.AddControlState(TextUtils.DecodeBase64("bgB1AHAAVwBpAGQAdABoAA=="), nudTGContrast.Value.ToString());
			state.AddControlState("nudTGCompPT", nudTGCompPT.Value.ToString());
			state.AddControlState(TextUtils.DecodeBase64("YwBtAGIAVwBpAGQAdABoAEMAbwBtAHAAYQByAGkAcwBvAG4A"), cmboxTGCompMode.SelectedIndex.ToString());
			state.AddControlState("cmboxPrTrtPT", cmboxPrTrtPT.SelectedIndex.ToString());
			
			state.AddControlState(TextUtils.DecodeBase64("cgBiAFIAYQB0AGkAbwBVAG4AawBuAG8AdwBuAA=="), rBtnTrtConPttOut.Checked.ToString());
			state.AddControlState(TextUtils.DecodeBase64("cgBiAE8AcgBpAGUAbgB0AGEAdABpAG8AbgA="), rBtnSprConApproximate.Checked.ToString());
			
			state.AddControlState(TextUtils.DecodeBase64("cgBiAFAAbwByAHQAcgBhAGkAdAA="), rBtnTrtConRGB.Checked.ToString());
			state.AddControlState(TextUtils.DecodeBase64("cgBiAEwAYQBuAGQAcwBjAGEAcABlAA=="), rBtnTrtConGS.Checked.ToString());
			state.AddControlState(TextUtils.DecodeBase64("cgBiAEEAcwBwAGUAYwB0AFIAYQB0AGkAbwA="), rBtnSprConExact.Checked.ToString());
			
			state.AddControlState(TextUtils.DecodeBase64("aAB0AGIAQQBzAHAAZQBjAHQAUgBhAHQAaQBvAA=="), trackBarSpecCon.Value.ToString());
			
			state.AddControlState(TextUtils.DecodeBase64("dAB4AHQAQwB1AHMAdABvAG0AUgBhAHQAaQBvAA=="), txtTGCompos.Text);

			state.AddControlState(TextUtils.DecodeBase64("cgBiAEYAbwByAG0AYQB0AEsAbgBvAHcAbgA="), rBtnTrtConBW.Checked.ToString());
			state.AddControlState(TextUtils.DecodeBase64("cgBiAEYAbwByAG0AYQB0AFUAbgBrAG4AbwB3AG4A"), rBtnTrtConBWInv.Checked.ToString());
			
			state.AddControlState(TextUtils.DecodeBase64("YwBoAGIARwBJAEYA"), cbTGIntensity.Checked.ToString());
			state.AddControlState(TextUtils.DecodeBase64("YwBoAGIAQgBNAFAA"), cbTGBrightness.Checked.ToString());
			state.AddControlState(TextUtils.DecodeBase64("YwBoAGIAVABJAEYARgA="), cbTGRedness.Checked.ToString());
			state.AddControlState(TextUtils.DecodeBase64("YwBoAGIASgBQAEUARwA="), cbTGGreenness.Checked.ToString());
			state.AddControlState(TextUtils.DecodeBase64("YwBoAGIAUABOAEcA"), cbTGContrast.Checked.ToString());
			
			return state;
		}
		
		#region Component Designer generated code
		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
		#endregion
	}
}
