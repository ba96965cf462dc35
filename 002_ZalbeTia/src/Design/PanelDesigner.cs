using System.Windows.Forms;
using System.Windows.Forms.Design;

namespace ZalbeTia.Design {
	/// <summary>
	/// Panel designer
	/// </summary>
	public sealed class PanelDesigner : ParentControlDesigner {
		#region Constructors

		/// <summary>
		/// Creates a new instance of the <b>PanelDesigner</b> control. This instance is associated with the specified control.
		/// </summary>
		public PanelDesigner() {
		}

		#endregion

		#region Overwridden methods

		/// <summary>
		/// Called when [paint adornments].
		/// </summary>
		/// <param name="pe">The <see cref="System.Windows.Forms.PaintEventArgs"/> instance containing the event data.</param>
		protected override void OnPaintAdornments(PaintEventArgs pe) {
		}
		#endregion
	}
}
