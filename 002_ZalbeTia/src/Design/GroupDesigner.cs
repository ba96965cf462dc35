using System.Windows.Forms;
using System.Windows.Forms.Design;

namespace ZalbeTia.Design {
	/// <summary>
	/// Group designer
	/// </summary>
	public sealed class GroupDesigner : ParentControlDesigner {
		#region Constructors

		/// <summary>
		/// Creates a new instance of the <b>GroupDesigner</b> control. This instance is associated with the specified control.
		/// </summary>
		public GroupDesigner() {
		}

		#endregion

		#region Overwridden methods

		/// <summary>
		/// Called when [paint adornments].
		/// </summary>
		/// <param name="pe">The <see cref="System.Windows.Forms.PaintEventArgs"/> instance containing the event data.</param>
		protected override void OnPaintAdornments(PaintEventArgs pe) {
			base.OnPaintAdornments(pe);

			if (this.Control is FloatingTaskPanelGroup) {
				FloatingTaskPanelGroup group = (FloatingTaskPanelGroup)this.Control;
				group.DrawDesignTimeBorder();
			}
			if (this.Control is TaskPanelGroup) {
				TaskPanelGroup taskPanelGroup = (TaskPanelGroup)this.Control;
				taskPanelGroup.DrawDesignTimeBorder();
			}
		}
		#endregion
	}
}
