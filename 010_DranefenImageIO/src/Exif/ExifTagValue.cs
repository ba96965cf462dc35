/*
 * Pairs a value's display text, taken from the element text, with its raw attribute form.
 */
using System;
using System.Xml.Serialization;

namespace Dranefen.ImageIO.Exif
{
	[Serializable]
	public class ExifTagValue
	{
		[XmlAttribute("raw", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
		public string Raw;

		[XmlText()]
		public string Value;

		public override string ToString()
		{
			return Value;
		}
	}
}
