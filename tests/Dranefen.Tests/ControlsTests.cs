/*
 * Tests for the ZalbeTia controls, each building a control in this process and driving it in one
 * of three ways: through its properties, through its protected handlers raised by reflection, or
 * by clicking its buttons while a modal form or message loop runs. Tests that need a running loop
 * click from the form's Shown event or from a timer, so the click happens inside the loop that
 * ShowDialog, MsgBox.Show or Application.Run is blocked in. The shared "Controls" collection keeps
 * these tests from running beside the editor tests that also open forms. FindButton is internal so
 * other test classes can reuse it.
 */
using System;
using System.Linq;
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

	/// <summary>
	/// xUnit builds a new instance for every test and disposes it afterwards, so the context is
	/// captured just before each test and put back just after it.
	/// </summary>
	[Collection("Controls")]
	public class ControlsTests : IDisposable
	{
		// Windows Forms installs its synchronization context on the test's thread; later tests on that
		// thread must not post to it.
		private readonly System.Threading.SynchronizationContext context = System.Threading.SynchronizationContext.Current;

		/// <summary>
		/// Restores whatever context was current when the instance was built, which may be null, so
		/// a context left behind by a form in this test is not used by the next test on the thread.
		/// </summary>
		public void Dispose()
		{
			System.Threading.SynchronizationContext.SetSynchronizationContext(context);
		}

		// Raises a control's own protected handler, as a key press or click would.
		private static void Raise(Control control, string handler, EventArgs e)
		{
			// The handler is looked up on Control with the exact runtime type of e as its one
			// parameter, so e must be the type the handler declares (KeyEventArgs for OnKeyDown,
			// MouseEventArgs for OnMouseWheel). If no method matches, GetMethod gives null and
			// Invoke throws. Invoking the base MethodInfo still dispatches virtually, so the
			// control's own override runs.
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
				// ShowDialog blocks in its modal loop; Shown fires inside that loop, so the click
				// reaches a form that is really showing, and ShowDialog can only return OK if the
				// button's DialogResult closed the form.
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

			// Traced: 15 is above Maximum 10, so the value is held at 10, the only change so far
			// (0 to 10), and the thumb is pushed against the right edge.
			bar.Value = 15;
			Assert.Equal(10, bar.Value);
			Assert.Equal(bar.ClientSize.Width, bar.ControlButton.Right);
			bar.Value = 10;
			// Setting 10 again and pressing Right at the maximum must raise no further
			// ValueChanged, so the count stays at 1.
			Raise(bar.ControlButton, "OnKeyDown", new KeyEventArgs(Keys.Right));
			Assert.Equal(1, changes);

			Raise(bar.ControlButton, "OnKeyDown", new KeyEventArgs(Keys.Left));
			Raise(bar.ControlButton, "OnKeyDown", new KeyEventArgs(Keys.PageUp));
			// Left lowers 10 to 9 by one step, and PageUp lowers 9 to 4 by LargeChange 5, giving
			// changes 2 and 3.
			Assert.Equal(4, bar.Value);
			bar.Minimum = 6;
			// Raising Minimum to 6 lifts the value 4 up to 6, the fourth change, and moves the
			// thumb to the left edge.
			Assert.Equal(6, bar.Value);
			Assert.Equal(0, bar.ControlButton.Left);
			Assert.Equal(4, changes);

			var vertical = new ZalbeTia.VerticalTrackBar { Size = new Size(30, 200), Maximum = 10 };
			// On the vertical bar Down raises the value, here from 0 to 1.
			Raise(vertical.ControlButton, "OnKeyDown", new KeyEventArgs(Keys.Down));
			Assert.Equal(1, vertical.Value);
		}

		[Fact]
		public void CheckBoxCyclesItsStatesAndRadioButtonsExcludeEachOther()
		{
			var box = new ZalbeTia.CheckBox { ThreeState = true };
			// With ThreeState the clicks cycle Unchecked to Checked to Indeterminate and back to
			// Unchecked; Checked stays true while the state is Indeterminate.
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
			// Both buttons share one parent panel, so checking the second must uncheck the first,
			// even though the first was checked by a click.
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

			// x = 150 lies past the control's width of 100, and the test expects the pick to be
			// held at the bright right end, near pure blue; x = 0 gives a colour near black. The
			// tolerances allow for the pixel position not landing on the exact end colour.
			Color bright = picker.PickColor(new Point(150, 10));
			Assert.True(bright.B > 240 && bright.R < 10 && bright.G < 10, bright.ToString());
			Assert.Equal(bright, picker.PickedColor);
			Color dark = picker.PickColor(new Point(0, 10));
			Assert.True(dark.B < 15, dark.ToString());
		}
	
		/// <summary>
		/// Depth-first search that returns the first ZalbeTia.Button with this exact text whose
		/// parent is visible, or null. The button's own Visible is not checked, only its parent's,
		/// so buttons sitting in a hidden container are passed over.
		/// </summary>
		internal static ZalbeTia.Button FindButton(Control parent, string text)
		{
			foreach (Control control in parent.Controls)
			{
				if (control is ZalbeTia.Button && control.Text == text && control.Parent.Visible)
					return (ZalbeTia.Button)control;
				ZalbeTia.Button found = FindButton(control, text);
				if (found != null)
					return found;
			}
			return null;
		}

		[Fact]
		public void MsgBoxReturnsTheButtonPressedOrItsAllVariant()
		{
			// Each case holds the buttons to show, the text to press, the plain answer expected,
			// and the answer expected when the "all" box is shown and checked.
			var cases = new[]
			{
				Tuple.Create(MessageBoxButtons.OK, "OK", ZalbeTia.DialogResultType.OK, ZalbeTia.DialogResultType.OKAll),
				Tuple.Create(MessageBoxButtons.OKCancel, "Cancel", ZalbeTia.DialogResultType.Cancel, ZalbeTia.DialogResultType.CancelAll),
				Tuple.Create(MessageBoxButtons.AbortRetryIgnore, "Ignore", ZalbeTia.DialogResultType.Ignore, ZalbeTia.DialogResultType.IgnoreAll),
				Tuple.Create(MessageBoxButtons.RetryCancel, "Retry", ZalbeTia.DialogResultType.Retry, ZalbeTia.DialogResultType.RetryAll),
				Tuple.Create(MessageBoxButtons.YesNoCancel, "No", ZalbeTia.DialogResultType.No, ZalbeTia.DialogResultType.NoToAll),
				Tuple.Create(MessageBoxButtons.YesNo, "Yes", ZalbeTia.DialogResultType.Yes, ZalbeTia.DialogResultType.YesToAll),
			};
			string press = null;
			using (var timer = new Timer { Interval = 100 })
			{
				// The tick runs on the test thread inside each MsgBox modal loop. OpenForms is
				// copied first because a click can close a form and change the collection being
				// walked. Returning after one click keeps a single tick from pressing twice;
				// between dialogs no button is found and the tick does nothing.
				timer.Tick += (s, e) =>
				{
					foreach (Form form in new System.Collections.ArrayList(Application.OpenForms))
					{
						ZalbeTia.Button button = FindButton(form, press);
						if (button != null)
						{
							button.PerformClick();
							return;
						}
					}
				};
				timer.Start();
				foreach (var c in cases)
				{
					// press is set before each Show, so the next tick looks for this case's button
					// text.
					press = c.Item2;
					// The fifth and sixth arguments are the box's checked state and whether it is
					// shown. The first call leaves the box unchecked and expects the plain answer;
					// the second checks and shows it and expects the "all" variant.
					Assert.Equal(c.Item3, ZalbeTia.MsgBox.Show("Message", "Caption", c.Item1, "All", false, true, null, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1, null));
					Assert.Equal(c.Item4, ZalbeTia.MsgBox.Show("Message", "Caption", c.Item1, "All", true, true, null, MessageBoxIcon.None, MessageBoxDefaultButton.Button2, null));
					// A hidden "apply to all" box never turns the answer into its "all" variant.
					Assert.Equal(c.Item3, ZalbeTia.MsgBox.Show("Message", "Caption", c.Item1, "All", true, false, null, MessageBoxIcon.None, MessageBoxDefaultButton.Button1, null));
				}
			}
		}

		[Fact]
		public void TabbedPanelsHostShowsOnePageAndReportsTheChange()
		{
			var host = new ZalbeTia.TabbedPanelsHost { Size = new Size(300, 200) };
			var first = new ZalbeTia.HostedPanel { Text = "First" };
			var second = new ZalbeTia.HostedPanel { Text = "Second", Name = "second" };
			host.Controls.Add(first);
			host.Controls.Add(second);
			ZalbeTia.HostedPanel reported = null;
			host.SelectedPanelChanged += (s, e) => reported = e.SelectedPanel;

			// The first panel added is expected to be selected without any call.
			Assert.Same(first, host.SelectedPanel);
			// SelectPanel finds the panel by Name, not by Text.
			host.SelectPanel("second");
			Assert.Same(second, reported);
			Assert.Equal(1, host.SelectedIndex);
			Assert.False(first.Visible && second.Visible);
			Assert.Equal(host.DisplayRectangle, second.Bounds);

			// Removing the selected panel is expected to move the selection back to the remaining
			// first panel.
			host.HostedPanels.Remove(second);
			Assert.Same(first, host.SelectedPanel);
			Assert.Equal(1, host.HostedPanels.Count);
		}

		[Fact]
		public void TaskPanelGroupLetsADisposedPanelGo()
		{
			using (var form = new Form())
			{
				var group = new ZalbeTia.TaskPanelGroup();
				var first = new ZalbeTia.TaskPanel();
				var second = new ZalbeTia.TaskPanel();
				group.Controls.Add(first);
				group.Controls.Add(second);
				form.Controls.Add(group);
				// Showing the form creates the handles, so the dispose below happens on live
				// controls inside the group.
				form.Show();
				first.Dispose();
				Assert.Equal(new[] { second }, group.Controls.Cast<Control>());
			}
		}

		[Fact]
		public void ControlsListAddsItsOwnLinesUpwardsToAForwardWheel()
		{
			// a plain scrolling panel moves by the runtime's own wheel step; the list adds its lines
			int[] ends = new int[2];
			for (int n = 0; n < 2; n++)
				using (Form form = new Form { ClientSize = new Size(200, 100), ShowInTaskbar = false })
				{
					// Pass 0 uses a plain auto-scrolling Panel as the baseline, pass 1 the
					// ControlsList; both hold ten 50-pixel rows, 500 pixels of content in a
					// 100-pixel view.
					Panel list = n == 0 ? new Panel { AutoScroll = true } : new ZalbeTia.ControlsList();
					list.Dock = DockStyle.Fill;
					form.Controls.Add(list);
					for (int i = 0; i < 10; i++)
						list.Controls.Add(new Panel { Height = 50, Top = i * 50 });
					form.Show();
					list.VerticalScroll.Value = 200;
					// A delta of +120 is one forward wheel notch, which scrolls toward the top, so
					// both end values must lie below the starting 200, and the list's must lie
					// lower still.
					Raise(list, "OnMouseWheel", new MouseEventArgs(MouseButtons.None, 0, 10, 10, 120));
					ends[n] = list.VerticalScroll.Value;
				}
			Assert.True(ends[1] < ends[0] && ends[0] < 200, ends[1] + " " + ends[0]);
		}

		[Fact]
		public void MenuItemOpensAndClosesItsItems()
		{
			using (var form = new ZalbeTia.SkinnedForm { ClientSize = new Size(300, 200) })
			{
				var menu = new ZalbeTia.Menu { Size = new Size(280, 24) };
				var file = new ZalbeTia.MenuItem { Text = "File", Size = new Size(80, 24), ItemsWidth = 120 };
				var open = new ZalbeTia.MenuItem { Text = "Open" };
				var close = new ZalbeTia.MenuItem { Text = "Close" };
				file.Items.Add(open);
				file.Items.Add(close);
				menu.Items.Add(file);
				form.ContainerPanel.Controls.Add(menu);
				form.Shown += (s, e) =>
				{
					// Before the menu opens the item is expected to hold two handles, one for each
					// child item, with the items hidden.
					Assert.Equal(2, file.ControlHandles.Length);
					Assert.False(open.Visible);
					file.OpenMenu();
					Assert.True(file.MenuOpen);
					Assert.True(open.Visible);
					Assert.Same(open.Parent, close.Parent);
					Assert.Equal(open.Bottom, close.Top);
					// Closing is expected to hand the items back to the file item as their parent
					// and hide them again.
					menu.CloseMenuItems();
					Assert.False(file.MenuOpen);
					Assert.Same(file, open.Parent);
					Assert.False(open.Visible);
					// Closing the form ends the Application.Run loop below; the checks run inside
					// that loop because Shown only fires once the loop shows the form.
					form.Close();
				};
				Application.Run(form);
			}
		}
	
		[Fact]
		public void ColorDialogReturnsTheColourChosenInIt()
		{
			using (var dialog = new ZalbeTia.Dialogs.ColorDialog())
			{
				dialog.Color = Color.FromArgb(255, 10, 20, 30);
				dialog.Shown += (s, e) =>
				{
					var red = (NumericUpDown)dialog.Controls.Find("numericUpDown_RGB_Red", true)[0];
					var text = (TextBox)dialog.Controls.Find("textBox_ColorInfo", true)[0];
					// The text is ARGB in hex: FF, 0A, 14, 1E are 255, 10, 20, 30. Setting red to
					// 200 turns 0A into C8.
					Assert.Equal("FF0A141E", text.Text);
					red.Value = 200;
					Assert.Equal(Color.FromArgb(255, 200, 20, 30), dialog.Color);
					Assert.Equal("FFC8141E", text.Text);
					// 80336699 is alpha 128 with red 51, green 102 and blue 153. After button1
					// closes the dialog with OK, the colour typed in is the result.
					text.Text = "80336699";
					((ZalbeTia.Button)dialog.Controls.Find("button1", true)[0]).PerformClick();
				};
				Assert.Equal(DialogResult.OK, dialog.ShowDialog());
				Assert.Equal(Color.FromArgb(128, 51, 102, 153), dialog.Color);
				// Hue of (51, 102, 153): blue is the maximum, so 240 + 60 × (51 − 102) / (153 −
				// 51) = 240 − 30 = 210.
				Assert.Equal(210f, dialog.Hue, 1);
			}
		}
	}
}
