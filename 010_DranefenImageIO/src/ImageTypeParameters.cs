using System.Drawing.Design;
using System.Drawing.Imaging;
using System.ComponentModel;
using System.Windows.Forms;
using Dranefen.PluginsInterface;

namespace Dranefen.ImageIO
{
	/// <summary>
	/// This keeps the control out of the designer toolbox.
	/// </summary>
	[ToolboxItem(false)]
	/// <summary>
	/// Summary description for CodecParameters.
	/// </summary>
	public class ImageTypeParameters : SynchronizedSettingsControl
	{
		public ImageTypeParameters()
		{
			InitializeComponent();
		}

		public ImageTypeParameters(ImageCodecInfo codec)
		{
			InitializeComponent();
			m_codec = codec;
		}

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
					components.Dispose();
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		/// <summary> 
		/// Designer support - do not modify 
		/// the contents of this method with the editor.
		/// </summary>
		private void InitializeComponent()
		{
			// 
			// CodecParameters
			// 
			this.components = new System.ComponentModel.Container();
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
		}
		#endregion

		private System.ComponentModel.IContainer components;

		/// <summary>
		/// This is the base for codec option panels. Subclasses override HasSettings and
		/// Parameters, and here they report no settings and return null.
		/// </summary>
		public virtual bool HasSettings
		{
			get
			{
				return false;
			}
		}

		public virtual EncoderParameters Parameters
		{
			get
			{
				return null;
			}
		}

        private System.Drawing.Imaging.ImageCodecInfo   m_codec;
        
		/// <summary>
		/// The value is null when the parameterless constructor is used.
		/// </summary>
		public virtual ImageCodecInfo Codec
		{
            get { return this.m_codec; }
		}
    }
}
