/*
 * Declares an internal sealed class holding eighteen private float fields and four private int
 * fields. A new instance holds zero in each of them.
 */
using System.Runtime.CompilerServices;

using System.Windows.Forms;

using System.Net.NetworkInformation;
using System.Drawing.Text;

using Dranefen.General;


using System.Management;

namespace Dranefen.Internal.Colors {
	/// <summary>
	/// Summary description for HsbColor.
	/// </summary>
	internal sealed class HsbColor
	{
		/// <summary>
		/// These fields are private, so only code inside HsbColor can change them.
		/// </summary>
		private float _value1;
		private float _value2;
		private float _value3;
		private float _value4;
		private float _value5;
		private float _value6;
		private float _value7;
		private float _value8;
		private float _value9;
		private float _value10;
		private float _value11;
		private float _value12;
		private float _value13;
		private float _value14;
		private float _value15;
		private float _value16;
		private float _value17;
		private float _value18;

		private int _intValue1;
		private int _intValue2;
		private int _intValue3;
		private int _intValue4;

		/// <summary>
		/// An explicit static constructor, even an empty one, keeps the type from being marked
		/// beforefieldinit.
		/// </summary>
		static HsbColor()
		{
		}
	}
}
