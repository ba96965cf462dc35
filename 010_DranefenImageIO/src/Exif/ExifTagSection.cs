/*
 * Names a bit field inside a tag's numeric value by start bit and length, with the named values
 * the field can take.
 */
using System;
using System.Xml.Serialization;

namespace Dranefen.ImageIO.Exif
{
	[Serializable]
	public class ExifTagSection
	{
		[XmlAttribute("name", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
		public string Name;

		[XmlAttribute("mask_start", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
		public int MaskStart;

		[XmlAttribute("mask_length", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
		public int MaskLength;

		[XmlElement("value", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
		public ExifTagValue[] Values;

		public override string ToString()
		{
			return Name;
		}

		/// <summary>
		/// Start 4 and length 3 give ((1&lt;&lt;3)-1)&lt;&lt;4 = 0x70; the shift runs in int before
		/// widening to long.
		/// </summary>
		public long Mask
		{
			get
			{
				int mask = 1;
				int bits = MaskLength;
				return ((mask << bits) - 1) << MaskStart;
			}
		}
	}
}
