using System;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

namespace Dranefen.Tests
{
	// The controls run a message loop (a modal form); it must not run beside another test's.
	[CollectionDefinition("Controls", DisableParallelization = true)]
	public class ControlsCollection
	{
	}

	[Collection("Controls")]
	public class ControlsTests
	{
		// Raises a control's own protected handler, as a key press or click would.
		private static void Raise(Control control, string handler, EventArgs e)
		{
			typeof(Control).GetMethod(handler, BindingFlags.Instance | BindingFlags.NonPublic, null, new[] { e.GetType() }, null)
				.Invoke(control, new object[] { e });
		}

		[Fact]
		public void ButtonClosesItsSkinnedFormWithItsDialogResult()
		{
			using (var form = new ZalbeTia.SkinnedForm())
			{
				var ok = new ZalbeTia.Button { DialogResult = DialogResult.OK };
				form.ContainerPanel.Controls.Add(ok);
				form.Shown += (s, e) => ok.PerformClick();
				Assert.Equal(DialogResult.OK, form.ShowDialog());
			}
		}

		[Fact]
		public void TrackBarKeepsValueWithinLimitsAndStepsByKeyboard()
		{
			var bar = new ZalbeTia.HorizontalTrackBar { Size = new Size(200, 30), Minimum = 0, Maximum = 10, LargeChange = 5 };
			int changes = 0;
			bar.ValueChanged += (s, e) => changes++;

			bar.Value = 15;
			Assert.Equal(10, bar.Value);
			Assert.Equal(bar.ClientSize.Width, bar.ControlButton.Right);
			bar.Value = 10;
			Raise(bar.ControlButton, "OnKeyDown", new KeyEventArgs(Keys.Right));
			Assert.Equal(1, changes);

			Raise(bar.ControlButton, "OnKeyDown", new KeyEventArgs(Keys.Left));
			Raise(bar.ControlButton, "OnKeyDown", new KeyEventArgs(Keys.PageUp));
			Assert.Equal(4, bar.Value);
			bar.Minimum = 6;
			Assert.Equal(6, bar.Value);
			Assert.Equal(0, bar.ControlButton.Left);
			Assert.Equal(4, changes);

			var vertical = new ZalbeTia.VerticalTrackBar { Size = new Size(30, 200), Maximum = 10 };
			Raise(vertical.ControlButton, "OnKeyDown", new KeyEventArgs(Keys.Down));
			Assert.Equal(1, vertical.Value);
		}

		[Fact]
		public void CheckBoxCyclesItsStatesAndRadioButtonsExcludeEachOther()
		{
			var box = new ZalbeTia.CheckBox { ThreeState = true };
			Raise(box, "OnClick", EventArgs.Empty);
			Assert.Equal(CheckState.Checked, box.CheckState);
			Raise(box, "OnClick", EventArgs.Empty);
			Assert.Equal(CheckState.Indeterminate, box.CheckState);
			Assert.True(box.Checked);
			Raise(box, "OnClick", EventArgs.Empty);
			Assert.False(box.Checked);

			var group = new System.Windows.Forms.Panel();
			var first = new ZalbeTia.RadioButton();
			var second = new ZalbeTia.RadioButton();
			group.Controls.Add(first);
			group.Controls.Add(second);
			Raise(first, "OnClick", EventArgs.Empty);
			second.Checked = true;
			Assert.False(first.Checked);
			Assert.True(second.Checked);
		}

		[Fact]
		public void ColorPickerBrightnessPaletteRunsFromBlackToTheColorsFullBrightness()
		{
			var picker = new ZalbeTia.ColorPicker { Size = new Size(100, 20), Palette = ZalbeTia.ColorPicker.PaletteTypes.ColorBrightness };
			picker.PaletteColor = Color.FromArgb(0, 0, 128);
			// Hue 240 and saturation 1 are kept; the brightness is raised to 1.
			Assert.Equal(Color.FromArgb(0, 0, 255).ToArgb(), picker.PaletteColor.ToArgb());

			Color bright = picker.PickColor(new Point(150, 10));
			Assert.True(bright.B > 240 && bright.R < 10 && bright.G < 10, bright.ToString());
			Assert.Equal(bright, picker.PickedColor);
			Color dark = picker.PickColor(new Point(0, 10));
			Assert.True(dark.B < 15, dark.ToString());
		}
	}
}
