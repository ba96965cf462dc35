namespace Dranefen.Showroom.Properties
{
    using System.CodeDom.Compiler;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.Drawing;
    using System.Globalization;
    using System.Reflection;
    using System.Resources;
    using System.Runtime.CompilerServices;

    [GeneratedCode("System.Resources.Tools.StronglyTypedResourceBuilder", "2.0.0.0"), DebuggerNonUserCode]
    internal class Resources
    {
        private static ResourceManager resourceMan;
        private static CultureInfo resourceCulture;

        internal Resources()
        {
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        internal static ResourceManager ResourceManager
        {
            get
            {
                if (object.ReferenceEquals(resourceMan, null))
                {
                    resourceMan = new ResourceManager("Dranefen.Showroom.Properties.Resources", typeof(Resources).Assembly);
                }
                return resourceMan;
            }
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        internal static CultureInfo Culture
        {
            get
            {
                return resourceCulture;
            }
            set
            {
                resourceCulture = value;
            }
        }

        [SpecialName]
        internal static Bitmap GetBoardReflectionBitmap() =>
            (Bitmap) ResourceManager.GetObject(Utilities.FromBase64Unicode("QgBvAGEAcgBkAFIAZQBmAGwAZQBjAHQAaQBvAG4A"), resourceCulture);

        [SpecialName]
        internal static Bitmap GetBoardShadowBitmap() =>
            (Bitmap) ResourceManager.GetObject(Utilities.FromBase64Unicode("QgBvAGEAcgBkAFMAaABhAGQAbwB3AA=="), resourceCulture);

        [SpecialName]
        internal static Bitmap GetSelectedBoardBitmap() =>
            (Bitmap) ResourceManager.GetObject(Utilities.FromBase64Unicode("QgBvAGEAcgBkAFMAZQBsAGUAYwB0AGUAZABCAGEAYwBrAGcAcgBvAHUAbgBkAA=="), resourceCulture);

        [SpecialName]
        internal static byte[] GetSkyBoxMeshBytes() =>
            ((byte[]) ResourceManager.GetObject(Utilities.FromBase64Unicode("RQBuAHYAaQByAG8AbQBlAG4AdABCAG8AeAA="), resourceCulture));

        [SpecialName]
        internal static Bitmap GetBitmapTwo() =>
            (Bitmap) ResourceManager.GetObject(Utilities.FromBase64Unicode("RQBuAHYAaQByAG8AbgBtAGUAbgB0AF8ASABvAHIAaQB6AG8AbgB0AGEAbAA="), resourceCulture);

        [SpecialName]
        internal static Bitmap GetBitmapThree() =>
            (Bitmap) ResourceManager.GetObject(Utilities.FromBase64Unicode("RQBuAHYAaQByAG8AbgBtAGUAbgB0AF8AVgBlAHIAdABpAGMAYQBsAA=="), resourceCulture);

        [SpecialName]
        internal static Bitmap GetCurrentThumbnailBitmap() =>
            (Bitmap) ResourceManager.GetObject(Utilities.FromBase64Unicode("SABvAHYAZQByAFQAaAB1AG0AYgBuAGEAaQBsAA=="), resourceCulture);

        [SpecialName]
        internal static Bitmap GetThumbnailPatternBitmap() =>
            (Bitmap) ResourceManager.GetObject(Utilities.FromBase64Unicode("SQBtAGEAZwBlAFQAaAB1AG0AYgBuAGEAaQBsAFAAYQB0AHQAZQByAG4A"), resourceCulture);

        [SpecialName]
        internal static Bitmap GetBoardBackgroundBitmap() =>
            (Bitmap) ResourceManager.GetObject(Utilities.FromBase64Unicode("QgBvAGEAcgBkAEIAYQBjAGsAZwByAG8AdQBuAGQA"), resourceCulture);

        [SpecialName]
        internal static Bitmap GetSelectedThumbnailBitmap() =>
            (Bitmap) ResourceManager.GetObject(Utilities.FromBase64Unicode("UwBlAGwAZQBjAHQAZQBkAFQAaAB1AG0AYgBuAGEAaQBsAA=="), resourceCulture);

        [SpecialName]
        internal static byte[] GetEffectBytes() =>
            ((byte[]) ResourceManager.GetObject(Utilities.FromBase64Unicode("UwBoAGEAZABvAHcAZQBkAFMAYwBlAG4AZQA="), resourceCulture));
    }
}
