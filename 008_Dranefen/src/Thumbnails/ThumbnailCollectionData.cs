/*
 * Writes a dictionary of ThumbnailData records as child elements of a wrapper element, and reading
 * rebuilds it keyed by each record's hash code.
 */
using System.Collections.Generic;
using System.Xml;
using System.Xml.Serialization;
using System.Xml.Schema;

namespace Dranefen.Thumbnails
{
	public class ThumbnailCollectionData : IXmlSerializable
	{
		public Dictionary<int, ThumbnailData> Data = new Dictionary<int, ThumbnailData>();

		public XmlSchema GetSchema()
		{
			return null;
		}

		public void ReadXml(XmlReader reader)
		{
			XmlSerializer serializer = new System.Xml.Serialization.XmlSerializer(typeof(ThumbnailData));
			// A self-closing wrapper has no end element, so reading stops right after consuming
			// it.
			bool isEmptyWrapper = reader.IsEmptyElement;
			reader.Read();
			if(isEmptyWrapper)
				return;

			while(reader.NodeType != XmlNodeType.EndElement)
			{
				ThumbnailData thumbnailData = (ThumbnailData)serializer.Deserialize(reader);
				// Skips whitespace so the loop condition sees the wrapper's end element; Add
				// throws on a repeated key.
				reader.MoveToContent();
				Data.Add(thumbnailData.GetHashCode(), thumbnailData);
			}
		}

		public void WriteXml(XmlWriter writer)
		{
			XmlSerializer serializer = new System.Xml.Serialization.XmlSerializer(typeof(ThumbnailData));
			foreach(var data in Data)
			{
				XmlSerializerNamespaces ns = new XmlSerializerNamespaces();
				ns.Add("","");
				serializer.Serialize(writer, data.Value, ns);
			}
			serializer = null;
		}
	}
}
