using System;
using System.Collections;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing;
using System.Windows.Forms;
using System.Windows.Forms.Design;

namespace ZalbeTia.Design {
	/// <summary>
	/// <b>HostedPanelDesigner</b> control design-time support.
	/// </summary>
	public sealed class HostedPanelDesigner : ScrollableControlDesigner {
		private DesignerVerbCollection verbs;
		private ISelectionService selectionService;

		/// <summary>
		/// Gets the hosted panel.
		/// </summary>
		/// <value>The hosted panel.</value>
		private HostedPanel HostedPanel {
			get { return (HostedPanel)this.Control; }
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
			get { return SelectionRules.Visible; }
		}

		/// <summary>
		/// Gets a collection of smart tags for the control.
		/// </summary>
		public override DesignerActionListCollection ActionLists {
			get {
				DesignerActionListCollection designerActionLists = new DesignerActionListCollection();
				designerActionLists.Add(new HostedPanelDesignerActionList(this.Component));

				return designerActionLists;
			}
		}


		/// <summary>
		/// Called when [paint adornments].
		/// </summary>
		/// <param name="pe">The <see cref="System.Windows.Forms.PaintEventArgs"/> instance containing the event data.</param>
		protected override void OnPaintAdornments(PaintEventArgs pe) {
			base.OnPaintAdornments(pe);

			Rectangle rectangle = new Rectangle();
			rectangle.Size = new Size(this.HostedPanel.ClientRectangle.Width - 1, this.HostedPanel.ClientRectangle.Height - 1);

			Pen pen = new Pen(new SolidBrush(Color.FromArgb(50, Color.Black)), 1);

			pe.Graphics.DrawRectangle(pen, rectangle);
		}


		/// <summary>
		/// Handles the SelectPanel event. Designer verb event handler.
		/// </summary>
		/// <param name="sender">The source of the event.</param>
		/// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
		public void OnSelectHostedPanel(object sender, EventArgs e) {
			DesignerVerb designerVerb = (DesignerVerb)sender;

			string panelName = designerVerb.Text;

			PanelsHost panelsHost = (PanelsHost)this.HostedPanel.Parent;
			panelsHost.SelectPanel(panelName);
		}

		/// <summary>
		/// Handles the SelectHost event. Designer verb event handler.
		/// </summary>
		/// <param name="sender">The source of the event.</param>
		/// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
		public void OnSelectHost(object sender, EventArgs e) {
			if (this.HostedPanel.Parent != null) {
				this.SelectionService.SetSelectedComponents(new Component[] { this.HostedPanel.Parent });
			}
		}


		/// <summary>
		/// Post-processes the properties that this component exposes through its <see cref="T:System.ComponentModel.TypeDescriptor"></see>. This allows a designer a chance to remove unneeded properties, or change property attribute settings.
		/// </summary>
		/// <param name="properties">An <see cref="T:System.Collections.IDictionary"></see> that contains properties of a component that will be exposed through its <see cref="T:System.ComponentModel.TypeDescriptor"></see>.</param>
		protected override void PostFilterProperties(IDictionary properties) {
			properties.Remove(c.w("QQBuAGMAaABvAHIA"));
			properties.Remove(c.w("VABhAGIAUwB0AG8AcAA="));
			properties.Remove(c.w("VABhAGIASQBuAGQAZQB4AA=="));
			properties.Remove(c.w("RABvAGMAawA="));

			base.PostFilterProperties(properties);
		}
	}
}
