using System;
using System.ComponentModel.Design;
using System.Windows.Forms.Design;

namespace ZalbeTia.Design {
	/// <summary>
	/// Menu design-time support.
	/// </summary>
	public sealed class MenuDesigner : ControlDesigner {
		#region Constructors

		/// <summary>
		/// Initializes a new instance of the <see cref="MenuDesigner"/> class.
		/// </summary>
		public MenuDesigner() {
			this.verbs.AddRange(new DesignerVerb[] {
				new DesignerVerb(c.w("TQBhAGsAZQAgAFMAYQBtAGUAIABTAGkAegBlAA=="), new EventHandler(this.OnMakeSameSize)),
				new DesignerVerb(c.w("RgBpAGwAbAAgAE0AZQBuAHUAIABJAHQAZQBtAHMA"), new EventHandler(this.OnFillMenuItems))
			});
		}

		#endregion

		#region Overwritten methods

		#region ControlDesigner members

		/// <summary>
		/// Gets the designer action verbs.
		/// </summary>
		public override DesignerVerbCollection Verbs {
			get { return this.verbs; }
		}

		#endregion

		#endregion

		#region Public fields

		/// <summary>
		/// Gets the host menu.
		/// </summary>
		/// <value>The host menu.</value>
		public Menu HostMenu {
			get { return (Menu)this.Control; }
		}

		#endregion


		#region Private fields

		private DesignerVerbCollection verbs = new DesignerVerbCollection();	//menu verbs

		#endregion

		#region Private methods

		private void OnMakeSameSize(object sender, EventArgs e) {
			this.HostMenu.MakeSameSize();
		}

		private void OnFillMenuItems(object sender, EventArgs e) {
			this.HostMenu.FillMenuItems();
		}

		#endregion
	}
}
