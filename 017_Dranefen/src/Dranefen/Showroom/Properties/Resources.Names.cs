/*
 * Names the bitmaps the panel's code asks for and maps each one to the resource that holds it.
 * Most names forward to a numbered GetBitmapResource accessor. The rest pass an encoded key to
 * GetOwnBitmapResource, which decodes the key and reads the bitmap from ResourceStore for
 * resourceCulture. The method-style names serve the showroom toolbar, overlays and formation
 * buttons, while the property-style group serves the slideshow window.
 */
namespace Dranefen.Showroom.Properties {
    /// <summary>
    ///   The names the panel's code asks its images by, joined to the resources that hold them; the images
    ///   no resource held are resources of their own (keys of our own naming).
    /// </summary>
    internal partial class Resources {

        private static System.Drawing.Bitmap GetOwnBitmapResource(string encodedKey) {
            // The key is stored encoded, and TextHelpers.DecodeBase64Text turns it back into the
            // resource name before the lookup. The result is cast straight to Bitmap, so a stored
            // object of another type throws InvalidCastException, and a lookup that returns null
            // passes null on to the caller.
            return (System.Drawing.Bitmap)ResourceStore.GetObject(global::TextHelpers.DecodeBase64Text(encodedKey), resourceCulture);
        }

        // formation icons (ShowroomEnviroment.UpdateFormationButton)
        internal static System.Drawing.Bitmap CylinderFormationImage() { return GetBitmapResource057(); }
        internal static System.Drawing.Bitmap ColosseumFormationImage() { return GetOwnBitmapResource("QwBvAGwAbwBzAHMAZQB1AG0ARgBvAHIAbQBhAHQAaQBvAG4AMgA0AA=="); }
        internal static System.Drawing.Bitmap HorizontalWheelFormationImage() { return GetOwnBitmapResource("SABvAHIAaQB6AG8AbgB0AGEAbABXAGgAZQBlAGwARgBvAHIAbQBhAHQAaQBvAG4AMgA0AA=="); }
        internal static System.Drawing.Bitmap VerticalWheelFormationImage() { return GetOwnBitmapResource("VgBlAHIAdABpAGMAYQBsAFcAaABlAGUAbABGAG8AcgBtAGEAdABpAG8AbgAyADQA"); }
        internal static System.Drawing.Bitmap DiscsFormationImage() { return GetBitmapResource064(); }
        internal static System.Drawing.Bitmap CarouselFormationImage() { return GetBitmapResource044(); }

        // showroom toolbar and overlays
        internal static System.Drawing.Bitmap FullScreenExitImage() { return GetBitmapResource076(); }
        internal static System.Drawing.Bitmap FullScreenEnterImage() { return GetBitmapResource068(); }
        internal static System.Drawing.Bitmap TourIndicatorImage() { return GetBitmapResource096(); }
        internal static System.Drawing.Bitmap StartTourImage() { return GetBitmapResource144(); }
        internal static System.Drawing.Bitmap StopTourImage() { return GetBitmapResource133(); }
        internal static System.Drawing.Bitmap ProgressDialImage() { return GetBitmapResource137(); }

        // slideshow window
        internal static System.Drawing.Bitmap FS_EXIT_FS { get { return GetBitmapResource077(); } }
        /// <summary>
        /// Calls the same GetBitmapResource068 as FullScreenEnterImage, so the slideshow and the
        /// showroom toolbar show the same enter picture.
        /// </summary>
        internal static System.Drawing.Bitmap FS_ENTER_FS { get { return GetBitmapResource068(); } }
        internal static System.Drawing.Bitmap Pause_2 { get { return GetBitmapResource106(); } }
        internal static System.Drawing.Bitmap Play_2 { get { return GetBitmapResource108(); } }
        internal static System.Drawing.Bitmap Anchored { get { return GetOwnBitmapResource("QQBuAGMAaABvAHIAZQBkADIANAA="); } }
        internal static System.Drawing.Bitmap NoAnchored { get { return GetOwnBitmapResource("TgBvAEEAbgBjAGgAbwByAGUAZAAyADQA"); } }
    }
}
