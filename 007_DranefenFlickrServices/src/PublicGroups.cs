/*
 * Collects group elements through a property backed by a private field. The array is null on a
 * newly constructed instance.
 */
using System;
using System.Xml.Serialization;

namespace Dranefen.FlickrServices
{
    [Serializable]
    public sealed class PublicGroups
    {
        private PublicGroup[] _list;

        [XmlElement("group")]
        public PublicGroup[] PublicGroupsList
        {
            get { return _list; }
            set { _list = value; }
        }
    }
}
