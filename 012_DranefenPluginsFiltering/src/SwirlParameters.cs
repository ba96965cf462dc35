using System.Drawing;

using Dranefen.PluginsInterface.Filtering;

namespace Dranefen.Plugins.Filtering
{
	/// <summary>
	/// Parameter's structure for <b>Swirl</b> filter.
	/// </summary>
	public sealed class SwirlParameters : FilterParameters, IParameterResizable
	{
		private Color  fillColor;
		private Point  center;
		private float  effectFactor;
		private bool   reveresed;

		/// <summary>
		/// Initializes a new instance of the <see cref="SwirlParameters"/> class.
		/// </summary>
		/// 
		/// <param name="effectFactor">Defines the strength of the swirl effect.</param>
		/// <param name="reveresed">Specifies if swirl direction is clockwise (<see langword="false"/>) or
		/// counter clockwise (<see langword="true"/>).</param>
		/// <param name="fillColor">Defines color for extra space in the result image, which may appear as a result of
		/// rotation.</param>
		/// <param name="center">Define image's coordinates of the swirl center.</param>
		/// 
		public SwirlParameters( float effectFactor, bool reveresed, Color fillColor, Point center )
		{
			this.fillColor  = fillColor;
			this.center   = center;

			this.effectFactor = effectFactor;
			this.reveresed      = reveresed;
		}

		/// <summary>
		///  Fill color for extra space in the result image, which may appear as a result of rotation.	
		/// </summary>
		public Color FillColor
		{
			get
			{
				return fillColor;
			}
			set
			{
				fillColor  = value;
			}
		}

		/// <summary>
		/// Image's coordinates of the swirl center.
		/// </summary>
		public Point Center
		{
			get
			{
				return center;
			}
			set
			{
				center = value;
			}
		}

		/// <summary>
		/// Strength of the swirl effect.
		/// </summary>
		public float EffectFactor
		{
			get
			{
				return effectFactor;
			}
			set
			{
				effectFactor = value;
			}
		}

		/// <summary>
		/// Specifies if swirl direction is clockwise (<see langword="false"/>) or
		/// counter clockwise (<see langword="true"/>).
		/// </summary>
		public bool Reveresed
		{
			get
			{
				return reveresed;
			}
			set
			{
				reveresed = value;
			}
		}

		/// <summary>
		/// Resize parameters using specified ratio: the center is in image's coordinates and moves with it;
		/// the effect factor stays, as the filter turns by it relative to the image's size.
		/// </summary>
		/// 
		/// <param name="ratio">Resize ratio.</param>
		/// 
		/// <returns>Returns resized parameters.</returns>
		/// 
		public FilterParameters Resize( double ratio )
		{
			return new SwirlParameters( effectFactor, reveresed, fillColor, new Point( (int) ( center.X * ratio ), (int) ( center.Y * ratio ) ) );
		}
	}
}
