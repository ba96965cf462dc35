/*
 * Describes one EXIF tag as an XML element, with id, title, type, edit mode, default, units and
 * encoding as attributes and a description and bit-field sections as child elements.
 * CreateTagFromProperty builds a new descriptor from an image property item.
 * CompleteTagFromProperty aligns a descriptor loaded from XML with one. Both set ASCII encoding
 * and pick the edit mode from the property type.
 */
using System;
using System.Xml.Serialization;
using System.Drawing.Imaging;

namespace Dranefen.ImageIO.Exif
{
	[Serializable]
	[XmlRoot("tag", Namespace="", IsNullable=false)]
	public class ExifTag
	{
		public static readonly ExifTag Empty;

		[XmlElement("description", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
		public string Description;

		[XmlAttribute("id", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
		public int ID;

		[XmlAttribute("title", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
		public string Title;

        [XmlAttribute("type", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
		public EXIFPropertyTypes Type;

        [XmlAttribute("edit_mode", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
		public ExifEditModes EditMode;

		[XmlAttribute("default", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
		public string Default;

		[XmlAttribute("units", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
		public string Units;

        [XmlAttribute("encode_as", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
		public EncodingType EncodeAs = EncodingType.UTF8;

		[XmlElement("section", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
		public ExifTagSection[] Sections;

		public ExifTag()
		{
		}

		/// <summary>
		/// Returns null for a null property. The title formats the id as four uppercase hex digits,
		/// so id 271 gives 010F.
		/// </summary>
		public static ExifTag CreateTagFromProperty(PropertyItem property)
		{
			if (property == null) return null;

			ExifTag tag = new ExifTag()
			{
				Title = string.Format(ExifEditor.StrPropertyWithId, property.Id.ToString("X4")),
				ID = property.Id,
				Type = (EXIFPropertyTypes) property.Type,
				Sections = null,
				Units = null,
				Default = null,
				Description = null,
				EncodeAs = EncodingType.ASCII
			};

			// Rationals edit as rational, undefined types stay NotDefined, and any other
			// non-string type edits as a number.
			switch (tag.Type)
			{
				case EXIFPropertyTypes.ExifTypeString:
					tag.EditMode = ExifEditModes.String;
					break;

				case EXIFPropertyTypes.ExifTypeUndefined:
					tag.EditMode = ExifEditModes.NotDefined;
					break;

				case EXIFPropertyTypes.ExifTypeSignedRational:
				case EXIFPropertyTypes.ExifTypeUnsignedRational:
					tag.EditMode = ExifEditModes.Rational;
					break;

				default:
					tag.EditMode = ExifEditModes.Number;
					break;
			}
			return tag;
		}

		/// <summary>
		/// A null tag is left alone, but property is dereferenced, so it must not be null. Empty
		/// units, default and description become null.
		/// </summary>
		public static void CompleteTagFromProperty(ref ExifTag tag, System.Drawing.Imaging.PropertyItem property)
		{
			if (tag == null) return;

			if (tag.Title == null || tag.Title == string.Empty)
				tag.Title = string.Format(ExifEditor.StrPropertyWithId, property.Id.ToString("X4"));

			if (tag.ID != property.Id)
				tag.ID = property.Id;

			// Type always comes from the property, so the edit mode chosen below follows the
			// actual data.
			tag.Type = (EXIFPropertyTypes)property.Type;
			tag.Sections = null;

			if (tag.Units != null && tag.Units == string.Empty)
				tag.Units = null;

			if (tag.Default != null && tag.Default == string.Empty)
				tag.Default = null;

			if (tag.Description != null && tag.Description == string.Empty)
				tag.Description = null;

			tag.EncodeAs = EncodingType.ASCII;

			// Only a NotDefined mode is recomputed, so a mode set in XML survives.
			if (tag.EditMode == ExifEditModes.NotDefined)
			{
				switch (tag.Type)
				{
					case EXIFPropertyTypes.ExifTypeString:
						tag.EditMode = ExifEditModes.String;
						break;

					case EXIFPropertyTypes.ExifTypeUndefined:
						tag.EditMode = ExifEditModes.NotDefined;
						break;

					case EXIFPropertyTypes.ExifTypeSignedRational:
					case EXIFPropertyTypes.ExifTypeUnsignedRational:
						tag.EditMode = ExifEditModes.Rational;
						break;

					default:
						tag.EditMode = ExifEditModes.Number;
						break;
				}
			}
		}

		public override string ToString()
		{
			return Title;
		}
	}
}
