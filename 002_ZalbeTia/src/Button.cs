/*
 * A skinned push button that acts as a form's IButtonControl. A left-button release inside the
 * control or a Space key release runs ButtonReleased, which flips Pushed when EnablePushState is
 * on. OnClick copies a DialogResult other than None to the containing form before raising Click.
 * PerformClick follows the keyboard path, but only while Enabled. IconButton takes its skin path
 * and base colour from the form's SkinDesign when set to inherit and the form supplies a value,
 * and it centres its image when there is no text.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace ZalbeTia
{
	/// <summary>
	/// A skinned push button. A click sets the form's DialogResult to the button's; with EnablePushState
	/// each release toggles Pushed.
	/// </summary>
	[ToolboxItem(true)]
	[DefaultEvent("Click")]
	public class Button : BaseControl, IButtonControl
	{
		private DialogResult dialogResult = DialogResult.None;
		private bool isDefault;

		protected override string DefaultSkinPath
		{
			get { return "Skin_Data_Button"; }
		}

		[DefaultValue(DialogResult.None)]
		public DialogResult DialogResult
		{
			get { return dialogResult; }
			set { dialogResult = value; }
		}

		/// <summary>Whether the button is the form's default (accept) button.</summary>
		public void NotifyDefault(bool value)
		{
			isDefault = value;
			Invalidate();
		}

		public void PerformClick()
		{
			if (Enabled)
			{
				// Pushed is toggled before Click is raised, so Click handlers already see the new
				// Pushed state.
				ButtonReleased();
				OnClick(EventArgs.Empty);
			}
		}

		/// <summary>Called when the button is released by mouse or keyboard.</summary>
		protected virtual void ButtonReleased()
		{
			if (EnablePushState)
				Pushed = !Pushed;
		}

		protected override void OnClick(EventArgs e)
		{
			Form form = FindForm();
			// None leaves the form's DialogResult untouched, so a plain button does not close a
			// modal form.
			if (form != null && dialogResult != DialogResult.None)
				form.DialogResult = dialogResult;
			base.OnClick(e);
		}

		protected override void OnMouseUp(MouseEventArgs e)
		{
			// Releasing the mouse outside the client area, after dragging off the button, does not
			// toggle the button.
			if (e.Button == MouseButtons.Left && ClientRectangle.Contains(e.Location))
				ButtonReleased();
			base.OnMouseUp(e);
		}

		protected override void OnKeyUp(KeyEventArgs e)
		{
			if (e.KeyCode == Keys.Space)
			{
				// The Space key raises Click here explicitly, after the toggle, in the same order
				// as PerformClick.
				ButtonReleased();
				OnClick(EventArgs.Empty);
			}
			base.OnKeyUp(e);
		}
	}

	/// <summary>A button showing mainly its image.</summary>
	[ToolboxItem(true)]
	public class IconButton : Button
	{
		protected override string DefaultSkinPath
		{
			get
			{
				// The form's design decides only when SkinType is Inherit and the form is a
				// SkinnedForm; a null or empty path falls back to the built-in skin.
				if (SkinType == SkinType.Inherit && FindForm() is SkinnedForm)
				{
					string path = ((SkinnedForm)FindForm()).SkinDesign.IconButton.Path;
					if (!string.IsNullOrEmpty(path))
						return path;
				}
				return "Skin_Data_IconButton";
			}
		}

		protected override Color DefaultBaseColor
		{
			get
			{
				if (BaseColorType == SkinType.Inherit && FindForm() is SkinnedForm)
				{
					Color color = ((SkinnedForm)FindForm()).SkinDesign.IconButton.BaseColor;
					if (color != Color.Empty)
						return color;
				}
				return base.DefaultBaseColor;
			}
		}

		[DefaultValue(StringAlignment.Center)]
		public override StringAlignment ImageAlignment
		{
			// With empty text the image is centred whatever was set; the setter still stores the
			// value for when text is added.
			get { return Text.Length == 0 ? StringAlignment.Center : base.ImageAlignment; }
			set { base.ImageAlignment = value; }
		}
	}
}
