using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Windows.Forms.Design;

namespace ZalbeTia.Design {
	/// <summary>
	/// MenuItem control design-time support.
	/// </summary>
	public sealed class MenuItemDesigner : ControlDesigner {
		private DesignerVerbCollection verbs;
		private ISelectionService selectionService;

		/// <summary>
		/// Gets the host menu item.
		/// </summary>
		/// <value>The host menu item.</value>
		public MenuItem HostMenuItem {
			get { return (MenuItem)this.Control; }
		}

		/// <summary>
		/// Gets the selection service associated with this <see cref="T:System.Windows.Forms.Design.ControlDesigner"/> object.
		/// </summary>
		/// <returns>An <see cref="T:System.ComponentModel.Design.ISelectionService"/> object or null if the service cannot be found.</returns>
		public ISelectionService SelectionService {
			get {
				if (this.selectionService == null) {
					this.selectionService = (ISelectionService)this.GetService(typeof(ISelectionService));
				}
				return this.selectionService;
			}
		}

		/// <summary>
		/// Gets the selection rules that indicate the movement capabilities of a component.
		/// </summary>
		/// <returns>A bitwise combination of the <see cref="T:System.Windows.Forms.Design.SelectionRules"/> values.</returns>
		public override SelectionRules SelectionRules {
			get {
				if (this.HostMenuItem.Menu != null) {
					return SelectionRules.AllSizeable;
				}
				return SelectionRules.Moveable | SelectionRules.TopSizeable | SelectionRules.BottomSizeable | SelectionRules.LeftSizeable | SelectionRules.RightSizeable;
			}
		}

		/// <summary>
		/// Gets the designer action verbs.
		/// </summary>
		public override DesignerVerbCollection Verbs {
			get { return this.verbs; }
		}


		/// <summary>
		/// Handles the SelectMenu event. Developer verb event handler.
		/// </summary>
		/// <param name="sender">The source of the event.</param>
		/// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
		private void OnSelectMenu(object sender, EventArgs e) {
			if (this.HostMenuItem.Menu != null) {
				this.SelectionService.SetSelectedComponents(new Component[] { this.HostMenuItem.Menu });
			}
		}


		static MenuItemDesigner() {
		}
	}
}
