/*
 * Lists every HostedPanel of the edited panel's PanelsHost in a borderless ListBox drop-down,
 * shows each by its Name, and preselects the current panel. The panel selected when the drop-down
 * closes is returned.
 */
using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.Windows.Forms;
using System.Windows.Forms.Design;

namespace ZalbeTia.Editors
{
	/// <summary>
	/// Design time: picks one of the pages of the edited panel's host from a drop-down list.
	/// </summary>
	public sealed class HostedPanelsEditor : UITypeEditor
	{
		public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
		{
			return UITypeEditorEditStyle.DropDown;
		}

		public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
		{
			IWindowsFormsEditorService service = provider == null ? null : (IWindowsFormsEditorService)provider.GetService(typeof(IWindowsFormsEditorService));
			HostedPanel current = value as HostedPanel;
			// With no editor service, no HostedPanel value or no PanelsHost parent, there is no
			// list to offer, so the value comes back unchanged.
			if (service == null || current == null || !(current.Parent is PanelsHost))
				return value;
			ListBox list = new ListBox();
			list.BorderStyle = BorderStyle.None;
			foreach (HostedPanel panel in ((PanelsHost)current.Parent).HostedPanels)
				list.Items.Add(panel);
			list.DisplayMember = "Name";
			list.SelectedItem = current;
			// A click closes the drop-down at once, so the clicked item becomes the result.
			list.Click += delegate { service.CloseDropDown(); };
			service.DropDownControl(list);
			// DropDownControl returns once the drop-down closes; if nothing is selected, the old
			// value is kept.
			return list.SelectedItem ?? value;
		}
	}
}
