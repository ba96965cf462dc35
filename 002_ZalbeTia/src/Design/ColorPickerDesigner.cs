using System;
using System.ComponentModel.Design;
using System.Windows.Forms;
using System.Windows.Forms.Design;

namespace ZalbeTia.Design {
	/// <summary>
	/// ColorPicker design-time support.
	/// </summary>
	public sealed class ColorPickerDesigner : ControlDesigner {
		#region Constructors

		/// <summary>
		/// Initializes a new instance of the <see cref="ColorPickerDesigner"/> class.
		/// </summary>
		public ColorPickerDesigner() {
			this.verbs.AddRange(new DesignerVerb[] {
				new DesignerVerb(c.w("UgBlAHMAZQB0ACAAdABvACAARABlAGYAYQB1AGwAdAAgAFMAaQB6AGUA"), new EventHandler(this.OnResetToDefaultSize))
			});
		}

		#endregion

		#region Overridden methods

		/// <summary>
		/// Called when [paint adornments].
		/// </summary>
		/// <param name="pe">The <see cref="PaintEventArgs"/> instance containing the event data.</param>
		protected override void OnPaintAdornments(PaintEventArgs pe) {
			base.OnPaintAdornments(pe);
		}

		#region ControlDesigner members

		/// <summary>
		/// Gets the designer action verbs.
		/// </summary>
		public override DesignerVerbCollection Verbs {
			get { return this.verbs; }
		}

		#endregion

		#endregion

		#region Private fields

		private DesignerVerbCollection verbs = new DesignerVerbCollection();

		#endregion

		#region Private methods

		private void OnResetToDefaultSize(object sender, EventArgs e) {
			ColorPicker colorPicker = (ColorPicker)this.Control;
			colorPicker.SetDefaultSize();
		}

		#endregion
	}
}
