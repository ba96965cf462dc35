/*
 * Holds three integer size limits that XmlSerializer reads from the max, maxbytes and maxkb
 * attributes of one element, each through a get/set property over a private field.
 */
using System;

namespace Dranefen.FlickrServices
{
	/// <summary>
	/// Class represents a single file size.
	/// </summary>
	[Serializable]
	public sealed class FileSize
	{
		int _max;
		int _maxbytes;
		int _maxkb;

		/// <summary>
		/// A missing attribute leaves its value at 0; text that is not an integer makes
		/// deserialization fail.
		/// </summary>
		[System.Xml.Serialization.XmlAttribute("max", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
		public int Max
		{
			get { return _max; }
			set { _max = value; }
		}
		[System.Xml.Serialization.XmlAttribute("maxbytes", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
		public int MaxBytes
		{
			get { return _maxbytes; }
			set { _maxbytes = value;}
		}
		[System.Xml.Serialization.XmlAttribute("maxkb", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
		public int MaxKB
		{
			get { return _maxkb; }
			set { _maxkb = value; }
		}
	}
}
