using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace ZalbeTia
{
	/// <summary>A skinned caption bar over a part of a form.</summary>
	[ToolboxItem(true)]
	public class Header : BaseControl
	{
		private string style = string.Empty;

		public Header()
		{
			TabStop = false;
			TextAlign = ContentAlignment.MiddleLeft;
		}

		protected override string DefaultSkinPath
		{
			get { return "Skin_Data_Header"; }
		}

		/// <summary>Name of the skin's header style; the plain skin has one style only.</summary>
		[DefaultValue("")]
		public string Style
		{
			get { return style; }
			set
			{
				style = value ?? string.Empty;
				Invalidate();
			}
		}

		protected override Size DefaultSize
		{
			get { return new Size(200, 24); }
		}
	}

	/// <summary>A skinned text label (no frame).</summary>
	[ToolboxItem(true)]
	public class Label : BaseControl
	{
		public Label()
		{
			TabStop = false;
			SetStyle(ControlStyles.Selectable, false);
			TextAlign = ContentAlignment.MiddleLeft;
		}

		protected override string DefaultSkinPath
		{
			get { return "Skin_Data_Label"; }
		}
	}
}
