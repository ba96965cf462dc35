/*
 * Gives the image search a settings panel with three independent criteria (pixel size, aspect
 * ratio or orientation, file formats) and turns the checked controls into an ImageSearchParams.
 * Every control handler calls InitiateSettingChangedEvent, some after enabling or disabling the
 * panel or field that the choice governs. GetSettings reads the controls fresh on each access of
 * Settings, so nothing is cached between reads. SaveState and LoadState write and read the same
 * set of string keys through DialogState. ResetSettings and LoadState change many controls between
 * SuspendEvents and ResumeEvents.
 */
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
		/// <summary>
		/// Hold the compare-mode combo box indexes cast to CompareModes, and are updated only by
		/// the two compare-mode handlers; before any handler runs, each holds
		/// default(CompareModes), the value of index 0.
		/// </summary>
		private CompareModes widthCompareMode;
		private CompareModes heightCompareMode;
		private System.ComponentModel.IContainer components;
		private RadioButton rBtnAspectRatio;
		private RadioButton rBtnOrientation;
		private HorizontalTrackBar trackBarAspectRatio;
		private RadioButton rBtnPortrait;
		private RadioButton rBtnLandscape;
		private Panel pnlAspect;
		private CheckBox cbTertiaryFormat;
		private CheckBox cbQuaternaryFormat;
		private CheckBox cbSecondaryFormat;
		private CheckBox cbPrimaryFormat;
		private NumericUpDown nudWidth;
		private CheckBox cbQuinaryFormat;
		private Label lblWidth;
		private ComboBox cmboxWidthCompareMode;
		private Label lblAspectRatioChoices;
		private Label lblRatioFormat;
		private TextBox txtCustomRatio;
		private Label lblHeight;
		private ComboBox cmboxHeightCompareMode;
		private Label lblPixels;
		private NumericUpDown nudHeight;
		private RadioButton rBtnFormats;
		private RadioButton rBtnAnyFormat;
		private RadioButton rBtnAnyAspect;
		private RadioButton rBtnAnySize;
		private RadioButton rBtnSize;
		private Panel pnlSize;
		private Panel pnlOrientation;
		private Panel pnlAspectRatio;
		private Panel pnlFormats;
		private GroupBox grpBxFileFormat;
		private GroupBox grpBxAspect;
		private GroupBox grpBxImageSize;
		
		public ImageSearchDialog()
		{
			InitializeComponent();
			
			// Index 0 is the state in which the compare-mode handlers disable the matching numeric
			// field.
			cmboxWidthCompareMode.SelectedIndex = 0;
			cmboxHeightCompareMode.SelectedIndex = 0;
		}

		/// <summary>
		/// Each read builds a new ImageSearchParams from the current control values.
		/// </summary>
		public override ProviderParameters Settings
		{
			get { return GetSettings(); }
		}

		/// <summary>
		/// True only when size, aspect and format are all on their "any" choices, which is when
		/// GetSettings returns all four parts as null.
		/// </summary>
		public override bool IsSettingsNeutral
		{
			get { return rBtnAnySize.Checked && rBtnAnyAspect.Checked && rBtnAnyFormat.Checked; }
		}

		private void WidthCompareModeChanged(object sender, EventArgs e)
		{
			// Index 0 disables the width field, but GetSettings still passes its value whenever
			// the size option is checked.
			nudWidth.Enabled = (cmboxWidthCompareMode.SelectedIndex != 0);
			widthCompareMode = (CompareModes)cmboxWidthCompareMode.SelectedIndex;
			
			InitiateSettingChangedEvent();
		}

		private void HeightCompareModeChanged(object sender, EventArgs e)
		{
			nudHeight.Enabled = (cmboxHeightCompareMode.SelectedIndex != 0);
			heightCompareMode = (CompareModes)cmboxHeightCompareMode.SelectedIndex;

			InitiateSettingChangedEvent();
		}

		/// <summary>
		/// The size panel is usable only while the specific-size radio button is checked.
		/// </summary>
		private void SizeChoice_CheckedChanged(object sender, EventArgs e)
		{
			pnlSize.Enabled = rBtnSize.Checked;
			InitiateSettingChangedEvent();
		}

		private void OrientationChanged(object sender, EventArgs e)
		{
			InitiateSettingChangedEvent();
		}
		
		private void cbFormat_CheckedChanged(object sender, EventArgs e)
		{
			InitiateSettingChangedEvent();
		}

		private void rBtnOrientation_CheckedChanged(object sender, EventArgs e)
		{
			pnlOrientation.Enabled = rBtnOrientation.Checked;
			InitiateSettingChangedEvent();
		}

		private void rBtnAspectRatio_CheckedChanged(object sender, EventArgs e)
		{
			pnlAspectRatio.Enabled = rBtnAspectRatio.Checked;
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

		private void trackBarAspectRatio_ValueChanged(object sender, EventArgs e)
		{
			// Position 3 is the custom-ratio case in GetSettings, so the ratio text box is
			// editable only there; positions 0 to 2 are preset ratios.
			txtCustomRatio.Enabled = (trackBarAspectRatio.Value == 3);
			InitiateSettingChangedEvent();
		}
		
		private void txtCustomRatio_TextChanged(object sender, EventArgs e)
		{
			InitiateSettingChangedEvent();
		}
		
		private void FormatChoice_CheckedChanged(object sender, EventArgs e)
		{
			pnlFormats.Enabled = rBtnFormats.Checked;
			InitiateSettingChangedEvent();
		}
		
		/// <summary>
		/// Sections whose radio button is not checked stay null, so a caller gets null for each
		/// criterion the user left open.
		/// </summary>
		private ImageSearchParams GetSettings()
		{
			AspectRatio aspectRatio = null;
			OrientationParams orientation = null;
			ImageTypesParams imageTypes = null;
			ImageSizeParams imageSize = null;
			
			if (rBtnSize.Checked)
				imageSize = new ImageSizeParams(widthCompareMode, (int)nudWidth.Value, heightCompareMode, (int)nudHeight.Value);
			
			// Aspect ratio and orientation are exclusive: when the aspect-ratio button is checked,
			// orientation stays null whatever the portrait and landscape buttons show.
			if (rBtnAspectRatio.Checked)
			{
				switch (trackBarAspectRatio.Value)
				{
					case 0: aspectRatio = AspectRatio.Square;
						break;
					case 1: aspectRatio = AspectRatio.Standard;
						break;
					case 2: aspectRatio = AspectRatio.Widescreen;
						break;
					// A track bar value other than 0 to 3 matches no case and leaves aspectRatio
					// null.
					case 3: // Defined
						
						float xDimen = 0;
						float yDimen = 0;
						
						// RemoveEmptyEntries drops empty pieces, so leading, trailing or doubled
						// separators do not change the number of parts.
						string[] textDims = txtCustomRatio.Text.Split(TextUtils.DecodeBase64("OgA=").ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
						
						// Any part count other than two leaves aspectRatio null even though the
						// aspect-ratio option is checked; for example, text that splits into "16"
						// and "9" gives AspectRatio(16, 9).
						if (textDims != null && textDims.Length == 2)
						{
							// out parameters must be assigned
							// otherwise xDimen or yDimen should be 0
							Single.TryParse(textDims[0], out xDimen);
							Single.TryParse(textDims[1], out yDimen);

							// A side that fails to parse arrives here as 0, so "abc" and "9"
							// becomes AspectRatio(0, 9).
							aspectRatio = new AspectRatio(xDimen, yDimen);
						}
						
						break;
				}
			}
			else if (rBtnOrientation.Checked)
			{
				// Landscape when its button is checked; in every other case the result is
				// Portrait.
				if (rBtnLandscape.Checked)
					orientation = new OrientationParams(AspectOrientation.Orientation.Landscape);
				else
					orientation = new OrientationParams(AspectOrientation.Orientation.Portrait);
			}
			
			if (rBtnFormats.Checked)
			{
				// Stays None if no box is checked, and an ImageTypesParams is still built from
				// that value.
				ImageFormatFlags formats = ImageFormatFlags.None;
				
				if (cbPrimaryFormat.Checked)
					formats |= ImageFormatFlags.Primary;
				if (cbSecondaryFormat.Checked)
					formats |= ImageFormatFlags.Secondary;
				if (cbQuaternaryFormat.Checked)
					formats |= ImageFormatFlags.Quaternary;
				if (cbTertiaryFormat.Checked)
					formats |= ImageFormatFlags.Tertiary;
				if (cbQuinaryFormat.Checked)
					formats |= ImageFormatFlags.Quinary;
				
				// Checked boxes combine with bitwise OR, so checking the primary and secondary
				// boxes gives Primary | Secondary.
				imageTypes = new ImageTypesParams(formats);
			}
			
			// The order of the arguments is size, aspect ratio, orientation, then file types.
			return new ImageSearchParams(imageSize, aspectRatio, orientation, imageTypes);
		}

		/// <summary>
		/// Puts every control back to the same defaults that LoadState uses when a key is absent:
		/// any size, width and height 50, compare index 0, any aspect, landscape, track bar at 1,
		/// the default ratio text, and any format with only the primary box checked.
		/// </summary>
		public override void ResetSettings()
		{
			// The assignments below run inside SuspendEvents and ResumeEvents, in the same way as
			// LoadState.
			SuspendEvents();
			
			rBtnAnySize.Checked = true;
			
			cmboxWidthCompareMode.SelectedIndex = 0;
			cmboxHeightCompareMode.SelectedIndex = 0;
			
			nudWidth.Value = new decimal(50);
			nudHeight.Value = new decimal(50);
			
			rBtnAnyAspect.Checked = true;
			rBtnLandscape.Checked = true;
			
			trackBarAspectRatio.Value = 1;
			
			// This is the same encoded default that LoadState passes for the custom-ratio key.
			txtCustomRatio.Text = TextUtils.DecodeBase64("MgA6ADEA");
			
			rBtnAnyFormat.Checked = true;

			// The chained assignment clears four boxes in one statement before the primary box is
			// set.
			cbQuaternaryFormat.Checked = cbTertiaryFormat.Checked = cbQuinaryFormat.Checked = cbSecondaryFormat.Checked = false;
			cbPrimaryFormat.Checked = true;
			
			ResumeEvents();
		}

		public override bool CanResetSettings
		{
			get { return true; }
		}
		
		/// <summary>
		/// Each key passed to GetControlState must match the key that SaveState writes, and the
		/// second argument is the fallback text for that control. bool.Parse and int.Parse throw on
		/// stored text that is not a valid bool or integer.
		/// </summary>
		public override void LoadState(DialogState state)
		{
			SuspendEvents();
			
			// These keys are stored as plain text and others as encoded strings; either way,
			// renaming one on only one side leaves saved values unread.
			rBtnAnySize.Checked = bool.Parse(state.GetControlState("rbtnTmblDoesNotMatter", bool.TrueString));
			rBtnSize.Checked = bool.Parse(state.GetControlState(TextUtils.DecodeBase64("cgBiAFMAaQB6AGUASwBuAG8AdwBuAA=="), bool.FalseString));
			
			// The stored text is parsed as an int and then widened to decimal, so the saved value
			// must have no fractional part.
			nudWidth.Value = int.Parse(state.GetControlState(TextUtils.DecodeBase64("bgB1AHAAVwBpAGQAdABoAA=="), TextUtils.DecodeBase64("NQAwAA==")));
			nudHeight.Value = int.Parse(state.GetControlState("nudTGCompPT", TextUtils.DecodeBase64("NQAwAA==")));
			
			cmboxWidthCompareMode.SelectedIndex = int.Parse(state.GetControlState(TextUtils.DecodeBase64("YwBtAGIAVwBpAGQAdABoAEMAbwBtAHAAYQByAGkAcwBvAG4A"), TextUtils.DecodeBase64("MAA=")));
			cmboxHeightCompareMode.SelectedIndex = int.Parse(state.GetControlState("cmboxPrTrtPT", TextUtils.DecodeBase64("MAA=")));
			
			rBtnAnyAspect.Checked = bool.Parse(state.GetControlState(TextUtils.DecodeBase64("cgBiAFIAYQB0AGkAbwBVAG4AawBuAG8AdwBuAA=="), bool.TrueString));
			rBtnOrientation.Checked = bool.Parse(state.GetControlState(TextUtils.DecodeBase64("cgBiAE8AcgBpAGUAbgB0AGEAdABpAG8AbgA="), bool.FalseString));
			
			rBtnPortrait.Checked = bool.Parse(state.GetControlState(TextUtils.DecodeBase64("cgBiAFAAbwByAHQAcgBhAGkAdAA="), bool.TrueString));
			rBtnLandscape.Checked = bool.Parse(state.GetControlState(TextUtils.DecodeBase64("cgBiAEwAYQBuAGQAcwBjAGEAcABlAA=="), bool.FalseString));
			rBtnAspectRatio.Checked = bool.Parse(state.GetControlState(TextUtils.DecodeBase64("cgBiAEEAcwBwAGUAYwB0AFIAYQB0AGkAbwA="), bool.FalseString));
			
			// The fallback of 1 matches the track bar position set by ResetSettings.
			trackBarAspectRatio.Value = int.Parse(state.GetControlState(TextUtils.DecodeBase64("aAB0AGIAQQBzAHAAZQBjAHQAUgBhAHQAaQBvAA=="), TextUtils.DecodeBase64("MQA=")));
			
			txtCustomRatio.Text = state.GetControlState(TextUtils.DecodeBase64("dAB4AHQAQwB1AHMAdABvAG0AUgBhAHQAaQBvAA=="), TextUtils.DecodeBase64("MgA6ADEA"));
			
			rBtnFormats.Checked = bool.Parse(state.GetControlState(TextUtils.DecodeBase64("cgBiAEYAbwByAG0AYQB0AEsAbgBvAHcAbgA="), bool.FalseString));
			rBtnAnyFormat.Checked = bool.Parse(state.GetControlState(TextUtils.DecodeBase64("cgBiAEYAbwByAG0AYQB0AFUAbgBrAG4AbwB3AG4A"), bool.TrueString));
			
			// The format boxes default to unchecked here, while ResetSettings checks the primary
			// box.
			cbTertiaryFormat.Checked = bool.Parse(state.GetControlState(TextUtils.DecodeBase64("YwBoAGIARwBJAEYA"), bool.FalseString));
			cbQuaternaryFormat.Checked = bool.Parse(state.GetControlState(TextUtils.DecodeBase64("YwBoAGIAQgBNAFAA"), bool.FalseString));
			cbSecondaryFormat.Checked = bool.Parse(state.GetControlState(TextUtils.DecodeBase64("YwBoAGIAVABJAEYARgA="), bool.FalseString));
			cbPrimaryFormat.Checked = bool.Parse(state.GetControlState(TextUtils.DecodeBase64("YwBoAGIASgBQAEUARwA="), bool.FalseString));
			cbQuinaryFormat.Checked = bool.Parse(state.GetControlState(TextUtils.DecodeBase64("YwBoAGIAUABOAEcA"), bool.FalseString));
			
			ResumeEvents();
		}

		/// <summary>
		/// Writes each control as text using bool, decimal or int ToString, the form that LoadState
		/// parses back with bool.Parse or int.Parse.
		/// </summary>
		public override DialogState SaveState()
		{
			DialogState state = new DialogState();
			
			// Keys must stay identical to the ones LoadState reads.
			state.AddControlState("rbtnTmblDoesNotMatter", rBtnAnySize.Checked.ToString());
			state.AddControlState(TextUtils.DecodeBase64("cgBiAFMAaQB6AGUASwBuAG8AdwBuAA=="), rBtnSize.Checked.ToString());
			
			state.AddControlState(TextUtils.DecodeBase64("bgB1AHAAVwBpAGQAdABoAA=="), nudWidth.Value.ToString());
			state.AddControlState("nudTGCompPT", nudHeight.Value.ToString());
			state.AddControlState(TextUtils.DecodeBase64("YwBtAGIAVwBpAGQAdABoAEMAbwBtAHAAYQByAGkAcwBvAG4A"), cmboxWidthCompareMode.SelectedIndex.ToString());
			state.AddControlState("cmboxPrTrtPT", cmboxHeightCompareMode.SelectedIndex.ToString());
			
			state.AddControlState(TextUtils.DecodeBase64("cgBiAFIAYQB0AGkAbwBVAG4AawBuAG8AdwBuAA=="), rBtnAnyAspect.Checked.ToString());
			state.AddControlState(TextUtils.DecodeBase64("cgBiAE8AcgBpAGUAbgB0AGEAdABpAG8AbgA="), rBtnOrientation.Checked.ToString());
			
			state.AddControlState(TextUtils.DecodeBase64("cgBiAFAAbwByAHQAcgBhAGkAdAA="), rBtnPortrait.Checked.ToString());
			state.AddControlState(TextUtils.DecodeBase64("cgBiAEwAYQBuAGQAcwBjAGEAcABlAA=="), rBtnLandscape.Checked.ToString());
			state.AddControlState(TextUtils.DecodeBase64("cgBiAEEAcwBwAGUAYwB0AFIAYQB0AGkAbwA="), rBtnAspectRatio.Checked.ToString());
			
			state.AddControlState(TextUtils.DecodeBase64("aAB0AGIAQQBzAHAAZQBjAHQAUgBhAHQAaQBvAA=="), trackBarAspectRatio.Value.ToString());
			
			state.AddControlState(TextUtils.DecodeBase64("dAB4AHQAQwB1AHMAdABvAG0AUgBhAHQAaQBvAA=="), txtCustomRatio.Text);

			state.AddControlState(TextUtils.DecodeBase64("cgBiAEYAbwByAG0AYQB0AEsAbgBvAHcAbgA="), rBtnFormats.Checked.ToString());
			state.AddControlState(TextUtils.DecodeBase64("cgBiAEYAbwByAG0AYQB0AFUAbgBrAG4AbwB3AG4A"), rBtnAnyFormat.Checked.ToString());
			
			state.AddControlState(TextUtils.DecodeBase64("YwBoAGIARwBJAEYA"), cbTertiaryFormat.Checked.ToString());
			state.AddControlState(TextUtils.DecodeBase64("YwBoAGIAQgBNAFAA"), cbQuaternaryFormat.Checked.ToString());
			state.AddControlState(TextUtils.DecodeBase64("YwBoAGIAVABJAEYARgA="), cbSecondaryFormat.Checked.ToString());
			state.AddControlState(TextUtils.DecodeBase64("YwBoAGIASgBQAEUARwA="), cbPrimaryFormat.Checked.ToString());
			state.AddControlState(TextUtils.DecodeBase64("YwBoAGIAUABOAEcA"), cbQuinaryFormat.Checked.ToString());
			
			return state;
		}
		
		#region Component Designer generated code
		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// The components container is disposed only on an explicit Dispose; base.Dispose runs
			// in both cases.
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
