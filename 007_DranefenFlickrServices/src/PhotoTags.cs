/*
 * Holds a photo's tag elements and joins their raw forms into one space-separated string.
 */
using System;
using System.Xml.Serialization;

namespace Dranefen.FlickrServices
{
    [Serializable]
    public sealed class PhotoTags
    {
        [XmlElement("tag")]
        public PhotoTag[] Tags;

        /// <summary>
        /// Returns null, not an empty string, when Tags is null or empty. For raws "a" and "b c" it
        /// yields "a b c".
        /// </summary>
        public override string ToString()
        {
            string strres = null;
            if (Tags != null && Tags.Length > 0)
            {
                for (int i = 0; i < Tags.Length; i++)
                {
                    // Appending to a null string in C# starts from an empty string, so the first
                    // tag needs no special case.
                    strres += Tags[i].Raw;
                    // The space goes only between tags, so the result has no trailing separator.
                    if (i < Tags.Length - 1)
                        strres += " ";

                }
            }
            return strres;
        }
    }
}
