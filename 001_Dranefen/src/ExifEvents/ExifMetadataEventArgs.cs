/*
 * Event data that holds an array of GDI+ PropertyItem values and an array of ExifTag values; the
 * constructor stores both references as given, and the two accessor methods return those same
 * arrays.
 */
using System;
using System.Drawing.Imaging;
using Dranefen.ImageIO.Exif;

namespace ExifEvents
{
    internal sealed class ExifMetadataEventArgs : EventArgs
    {
        public ExifMetadataEventArgs(PropertyItem[] property, ExifTag[] tag)
        {
            this.properties = property;
            this.exifTags = tag;
        }

        public PropertyItem[] Properties()
        {
            return this.properties;
        }

        public ExifTag[] ExifTags()
        {
            return this.exifTags;
        }

        private PropertyItem[] properties;

        private ExifTag[] exifTags;
    }
}
