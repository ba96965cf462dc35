/*
 * A design-time designer for BaseControl that offers a single verb, whose handler sets the
 * control's Size to the value returned by the control's bf method.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Design;
using System.Windows.Forms.Design;

namespace ZalbeTia.Design
{
	public sealed class BaseControlDesigner : ControlDesigner
	{
		DesignerVerbCollection m_verbs = new DesignerVerbCollection();

		public BaseControlDesigner()
		{
			string s = "UgBlAHMAZQB0ACAAdABvACAARABlAGYAYQB1AGwAdAAgAFMAaQB6AGUA";
			// The verb's label is whatever c.w returns for s.
			DesignerVerb v = new DesignerVerb(c.w(s), new EventHandler(OnResetSize));
			DesignerVerb[] dvs = new DesignerVerb[1];
			dvs[0] = v;
			m_verbs.AddRange(dvs);
		}
		public override DesignerVerbCollection Verbs { get { return m_verbs; } }

		private void OnResetSize(object sender, EventArgs e)
		{
			// The cast throws InvalidCastException if this designer is attached to a control that
			// is not a BaseControl.
			BaseControl b = (BaseControl)Control;
			Control.Size = b.bf();
		}
	}
}
