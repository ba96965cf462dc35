using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing.Design;
using System.Reflection;
using ZalbeTia.Editors;

namespace ZalbeTia.Design {
	/// <summary>
	/// Provides the HostedPanel designer actions implementation for the <b>Designer</b>.
	/// </summary>
	public sealed class HostedPanelDesignerActionList : DesignerActionList {
		/// <summary>
		/// Initializes a new instance of the <see cref="HostedPanelDesignerActionList"/> class.
		/// </summary>
		/// <param name="component">The component.</param>
		public HostedPanelDesignerActionList(IComponent component) : base(component) {
			// this will cause the ActionList to show automatically in the designer
			this.AutoShow = true;
		}

		/// <summary>
		/// Returns the collection of <see cref="T:System.ComponentModel.Design.DesignerActionItem"/> objects contained in the list.
		/// </summary>
		/// <returns>A <see cref="T:System.ComponentModel.Design.DesignerActionItem"/> array that contains the items in this list.</returns>
		public override DesignerActionItemCollection GetSortedActionItems() {
			DesignerActionItemCollection items = new DesignerActionItemCollection();
			items.Add(new DesignerActionHeaderItem(c.w("SABvAHMAdABlAGQAIABQAGEAbgBlAGwAcwAgAEwAaQBzAHQA")));
			items.Add(new DesignerActionPropertyItem(c.w("UwBlAGwAZQBjAHQAZQBkAFAAYQBuAGUAbAA="), c.w("")));
			items.Add(new DesignerActionMethodItem(this, c.w(""), c.w("UwBlAGwAZQBjAHQAIABIAG8AcwB0AA=="), true));
			return items;
		}

		/// <summary>
		/// Gets the hosted panel.
		/// </summary>
		/// <value>The hosted panel.</value>
		public HostedPanel HostedPanel {
			get { return (HostedPanel)this.Component; }
		}

		/// <summary>
		/// Gets the hosted panel designer.
		/// </summary>
		/// <value>The hosted panel designer.</value>
		public HostedPanelDesigner Designer {
			get {
				IDesignerHost designerHost = (IDesignerHost)this.HostedPanel.Site.Container;
				return (HostedPanelDesigner)designerHost.GetDesigner(this.HostedPanel);
			}
		}

		/// <summary>
		/// Gets or sets the selected panel.
		/// </summary>
		/// <value>The selected panel.</value>
		[Editor(typeof(HostedPanelsEditor), typeof(UITypeEditor))]
		public HostedPanel SelectedPanel {
			get { return this.HostedPanel.SelectedPanel; }
			set { this.SetPropertyValue(c.w("UwBlAGwAZQBjAHQAZQBkAFAAYQBuAGUAbAA="), value); }
		}

		/// <summary>
		/// Selects the host.
		/// </summary>
		public void SelectHost() {
			HostedPanelDesigner panelDesigner = this.Designer;
			panelDesigner.OnSelectHost(this, EventArgs.Empty);
		}

		/// <summary>
		/// Sets the property value.
		/// </summary>
		/// <param name="propertyName">Name of the property.</param>
		/// <param name="value">The value.</param>
		private void SetPropertyValue(string propertyName, object value) {
			PropertyDescriptor propertyDescriptor = TypeDescriptor.GetProperties(this.HostedPanel)[propertyName];
			propertyDescriptor.SetValue(this.HostedPanel, value);
		}

		/// <summary>
		/// Gets the category of the specified property.
		/// </summary>
		/// <param name="propertyName">Name of the property.</param>
		/// <returns>Property category.</returns>
		private string GetPropertyCategory(object o, string propertyName) {
			PropertyInfo propertyInfo = o.GetType().GetProperty(propertyName);
			CategoryAttribute attribute = (CategoryAttribute)propertyInfo.GetCustomAttributes(typeof(CategoryAttribute), false)[0];

			if (attribute != null) {
				return attribute.Category;
			}
			else {
				return null;
			}
		}

		/// <summary>
		/// Gets the description of the specified property.
		/// </summary>
		/// <param name="propertyName">Name of the property.</param>
		/// <returns>Property description</returns>
		private string GetPropertyDescription(object o, string propertyName) {
			PropertyInfo propertyInfo = o.GetType().GetProperty(propertyName);
			DescriptionAttribute attribute = (DescriptionAttribute)propertyInfo.GetCustomAttributes(typeof(DescriptionAttribute), false)[0];

			if (attribute != null) {
				return attribute.Description;
			}
			else {
				return null;
			}
		}
	}
}
