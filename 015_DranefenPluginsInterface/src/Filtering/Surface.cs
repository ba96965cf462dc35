using System;
using System.Drawing;
using System.Drawing.Imaging;

namespace Dranefen.PluginsInterface.Filtering
{
    /// <summary>
    /// The surface to process
    /// </summary>
    /// <remarks>
    /// <para>
    /// This class is used to transfer image data to and from filter plugins and help them process.
    /// Usually, you need to determine the bounding box (see <see cref="Dranefen.PluginsInterface.Filtering.PreprocessArguments.Scan" />),
    /// then start processing, during which the application is passed explicit pointers to pixels (see <see cref="Dranefen.PluginsInterface.Filtering.ProcessArguments" />)
    /// to manipulate the pixels directly.
    /// </para>
    /// <para>
    /// Bitmap surfaces are always considered 32-bit, so R, G and B are contained in a pointer to an integer (BGRA).
    /// </para>
    /// </remarks>
    /// <seealso cref="Dranefen.PluginsInterface.Filtering.PreprocessArguments" />
    /// <seealso cref="Dranefen.PluginsInterface.Filtering.ProcessArguments" />
    /// <seealso cref="Dranefen.PluginsInterface.Filtering.ProgressChangedArguments" />
    public sealed class Surface : ICloneable, IDisposable
    {
        /// <summary>
        /// Holds the number of bytes that represent each pixel in the surface,
        /// without accounting for alignment.
        /// </summary>
        public static int BytesPerPixel = 4;

        /// <summary>
        /// The associated bitmap object
        /// </summary>
        private Bitmap _image;

        /// <summary>
        /// A data structure used by the bitmap class for the use of reading it's data.
        /// </summary>
        private BitmapData bmpData;

        /// <summary>
        /// Holds the width of the bitmap
        /// </summary>
        private int width;

        /// <summary>
        /// Holds the height of the bitmap
        /// </summary>
        private int height;

        /// <summary>
        /// The total size of the bitmap.
        /// </summary>
        private Size size;

        /// <summary>
        /// Holds the total number of bytes contained in the bitmap.
        /// </summary>
        private int length;

        /// <summary>
        /// Holds a direct memory pointer to the bitmap.
        /// </summary>
        private unsafe byte* pixelData;

        /// <summary>
        /// The surface bounds
        /// </summary>
        private Rectangle bounds;

        /// <summary>
        /// The spanning box (the required processing area)
        /// </summary>
        private Rectangle boundingBox;

        /// <summary>
        /// The number of pixels of the surface.
        /// </summary>
        private int boundingBoxPixelsCount;

        /// <summary>
        /// Gets a value indicating whether this <see cref="Surface" /> is read only
        /// </summary>
        private bool readOnly = false;


        /// <summary>
        /// Initializes a new instance of the Surface class.
        /// </summary>
        /// <param name="bitmap">The bitmap to wrap around</param>
        public Surface(Bitmap bitmap)
            : this(bitmap, Rectangle.Empty)
        {
        }

        /// <summary>
        /// Initializes a new instance of the Surface class.
        /// </summary>
        /// <param name="bitmap">The bitmap to wrap around</param>
        /// <param name="boundingBox">The required processing area (determined by a preceding scanning)</param>
        public Surface(Bitmap bitmap, Rectangle boundingBox)
            : this(bitmap, boundingBox, false)
        {
        }

        /// <summary>
        /// Initializes a new instance of the Surface class.
        /// </summary>
        /// <param name="bitmap">The bitmap to wrap around</param>
        /// <param name="boundingBox">The required processing area (determined by a preceding scanning)</param>
        /// <param name="readOnly">The read only mode for the surface; unavaiable properties and methods might cause
        ///                         exceptions in this mode.</param>
        public Surface(Bitmap bitmap, Rectangle boundingBox, bool readOnly)
        {
            if (bitmap == null)
            {
                throw new ArgumentNullException("bitmap");
            }

            if (boundingBox != Rectangle.Empty)
            {
                int boundRegionLeft = Math.Max(boundingBox.Left, 0);
                int boundRegionTop = Math.Max(boundingBox.Top, 0);
                int boundRegionRight = Math.Min(boundingBox.Right, bitmap.Width);
                int boundRegionBottom = Math.Min(boundingBox.Bottom, bitmap.Height);
                this.boundingBox = Rectangle.FromLTRB(boundRegionLeft, boundRegionTop, boundRegionRight, boundRegionBottom);
            }
            else
            {
                int left = 0, top = 0, right = bitmap.Width, bottom = bitmap.Height;
                this.boundingBox = new Rectangle(left, top, right, bottom);
            }

            this._image = bitmap;
            this.readOnly = readOnly;

            CalculateParams();
            LockSurface();
        }


        /// <summary>
        /// Releases unmanaged resources and performs other cleanup operations before the
        /// <see cref="Surface">Surface</see> is reclaimed by garbage collection.
        /// </summary>
        ~Surface()
        {
            // The bitmap may have been finalized first; unlocking it then fails, and a failure
            // here would end the process.
            try
            {
                ReleaseSurface();
            }
            catch (ArgumentException)
            {
            }
        }


        /// <summary>
        /// Gets a pointer to the pixel that corresponds to the desired coordinates, so the channel values (alpha, R, G and B) can be acquired.
        /// </summary>
        /// <param name="x">The X coordinate</param>
        /// <param name="y">The Y coordinate</param>
        /// <param name="alpha">The pointer to the alpha component of the surface</param>
        /// <param name="red">The pointer to the red component of the surface</param>
        /// <param name="green">The pointer to the green component of the surface</param>
        /// <param name="blue">The pointer to the blue component of the surface</param>
        public unsafe void GetPixelColors(int x, int y, out byte* alpha, out byte* red, out byte* green, out byte* blue)
        {
            byte* pixel = pixelData + ((y * bmpData.Stride) + (x * Surface.BytesPerPixel));
            alpha = pixel + 3;
            red = pixel + 2;
            green = pixel + 1;
            blue = pixel + 0;
        }

        /// <summary>
        /// Gets a pointer to the pixel that corresponds to the desired coordinates, so the channel values (R, G and B) can be acquired.
        /// </summary>
        /// <param name="x">The X coordinate</param>
        /// <param name="y">The Y coordinate</param>
        /// <param name="red">The pointer to the red component of the surface</param>
        /// <param name="green">The pointer to the green component of the surface</param>
        /// <param name="blue">The pointer to the blue component of the surface</param>
        public unsafe void GetPixelColors(int x, int y, out byte* red, out byte* green, out byte* blue)
        {
            byte* pixel = pixelData + ((y * bmpData.Stride) + (x * Surface.BytesPerPixel));
            red = pixel + 2;
            green = pixel + 1;
            blue = pixel + 0;
        }

        /// <summary>
        /// Gets a pointer to the pixel that corresponds to the desired coordinates in terms of the size of a byte.
        /// </summary>
        /// <param name="x">The X coordinate of the pixel</param>
        /// <param name="y">The Y coordinate of the pixel</param>
        /// <returns>The pointer precisely to the desired pixel, so the programmer may use pixel addresses instead of pixel coordinates
        ///             on the actual map.  The pointer is typed to a byte pointer.</returns>
        public unsafe byte* GetPixelPointerAsByte(int x, int y)
        {
            return pixelData + (y * bmpData.Stride) + (x * Surface.BytesPerPixel);
        }

        /// <summary>
        /// Gets a pointer to the pixel that corresponds to the desired coordinates in terms of the size of an integer.
        /// </summary>
        /// <param name="x">The X coordinate of the pixel</param>
        /// <param name="y">The Y coordinate of the pixel</param>
        /// <returns>The pointer precisely to the desired pixel, so the programmer may use pixel addresses instead of pixel coordinates
        ///             on the actual map.  The pointer is typed to an integer pointer.</returns>
        public unsafe int* GetPixelPointerAsInt(int x, int y)
        {
            return (int*)(pixelData + (y * bmpData.Stride) + (x * Surface.BytesPerPixel));
        }

        /// <summary>
        /// Draws another surface onto this Surface.
        /// </summary>
        /// <param name="source">The source Surface to draw. Creating new Surface per your needs can be achieved through
        ///                      a clone operation; see <see cref="Surface.Clone" /> and <see cref="Surface.CloneAsReadOnly" />.</param>
        public unsafe void DrawSurface(Surface source)
        {
            if (this.readOnly)
            {
                throw new Exception("Can't draw to the surface in this mode (the surface is read-only).");
            }

            if (this.boundingBox != source.BoundingBox)
            {
                throw new Exception(Strings.SurfaceDoesntMatch);
            }
            else if (this.Bounds != source.Bounds)
            {
                throw new Exception(Strings.SurfaceDoesntMatch);
            }

            int right = source.Bounds.Right, bottom = source.Bounds.Bottom;
            for (int destinationPixelX = source.Bounds.Left; destinationPixelX < right; destinationPixelX++)
            {
                for (int destinationPixelY = source.Bounds.Top; destinationPixelY < bottom; destinationPixelY++)
                {
                    *GetPixelPointerAsInt(destinationPixelX, destinationPixelY) =
                            *source.GetPixelPointerAsInt(destinationPixelX, destinationPixelY);
                }
            }
        }

        /// <summary>
        /// Gets the surface size in bytes.
        /// </summary>
        /// <value>An integer, which determines the number of bytes taken by the pixels of the surface.</value>
        public int Length
        {
            get
            {
                return this.length;
            }
        }

        /// <summary>
        /// Gets the surface dimensions (width and height).
        /// </summary>
        /// <value>A <see cref="System.Drawing.Size" /> which consists of width and height of the surface or the bitmap.</value>
        public Size Size
        {
            get
            {
                return this.size;
            }
        }

        /// <summary>
        /// Gets the surface's width.
        /// </summary>
        /// <value>An integer that determines how much horizontal space (in pixels) does the surface or bitmap require.</value>
        public int Width
        {
            get
            {
                return this.width;
            }
        }

        /// <summary>
        /// Gets the surface's height.
        /// </summary>
        /// <value>
        /// An integer that determines how much vertical space (in pixels) does the surface or bitmap require.
        /// </value>
        public int Height
        {
            get
            {
                return this.height;
            }
        }

        /// <summary>
        /// Gets the surface bounds.
        /// </summary>
        /// <value>A <see cref="System.Drawing.Rectangle" /> that describes precise sizes of the surface.</value>
        public Rectangle Bounds
        {
            get
            {
                return this.bounds;
            }
        }

        /// <summary>
        /// Gets the surface's pixel format.
        /// </summary>
        /// <value>The pixel format that is used in the surface. However, by design, this parameter is always at 32bpp.</value>
        public PixelFormat PixelFormat
        {
            get
            {
                // We only use 32bit surfaces
                return PixelFormat.Format32bppArgb;
            }
        }

        /// <summary>
        /// Gets the bounding box.
        /// </summary>
        /// <value>The bounding box.</value>
        public Rectangle BoundingBox
        {
            get
            {
                return this.boundingBox;
            }
        }

        /// <summary>
        /// Determines whether this <see cref="Dranefen.PluginsInterface.Filtering.Surface" /> is ready for use.
        /// </summary>
        /// <value>
        /// <see langword="true" /> if the surface has the bitmap, which contains data, that can be processed, otherwise <see langword="false" />.
        /// </value>
        public bool Ready
        {
            get
            {
                return this._image != null && this.bmpData != null;
            }
        }

        /// <summary>
        /// Gets the pixels count of the surface.
        /// </summary>
        public int PixelsCount
        {
            get
            {
                return this.boundingBoxPixelsCount;
            }
        }

        #region ICloneable Members

        /// <summary>
        /// Creates a new Surface that is a copy of the current Surface.
        /// </summary>
        /// <returns>A new Surface that is a copy of this Surface.</returns>
        object ICloneable.Clone()
        {
            return this.Clone();
        }

        /// <summary>
        /// Creates a new Surface that is a copy of the current Surface, which is readonly; this can be important, because
        /// you can't modify the parameters of surfaces, that are readonly.
        /// </summary>
        /// <returns> A new readonly Surface that is a copy of this Surface.</returns>
        public Surface CloneAsReadOnly()
        {
            return CloneSurface(true);
        }
        /// <summary>
        /// Creates a new Surface that is a copy of the current Surface.
        /// </summary>
        /// <returns>A new Surface that is a copy of this Surface.</returns>
        public Surface Clone()
        {
            return CloneSurface(false);
        }

        /// <summary>
        /// Clones the Surface either in readonly or read and write mode.
        /// </summary>
        /// <param name="readOnly">if set to <c>true</c> the new Surface is readonly.</param>
        /// <returns>
        /// A new Surface that is a copy of this Surface either in readonly or read and write mode.
        /// </returns>
        private Surface CloneSurface(bool readOnly)
        {
            this.UnlockSurface();

            Bitmap outputBitmap = new Bitmap(this.width, this.height, PixelFormat.Format32bppArgb);
            Graphics outputGraphics = Graphics.FromImage(outputBitmap);
            outputGraphics.DrawImage(this._image, this.bounds, this.bounds, GraphicsUnit.Pixel);
            outputGraphics.Dispose();
            Surface result = new Surface(outputBitmap, this.boundingBox, readOnly);
            this.LockSurface();
            return result;
        }

        #endregion

        /// <summary>
        /// Releases the surface and unlocks the bitmap
        /// </summary>
        public void ReleaseSurface()
        {
            this.UnlockSurface();
        }

        /// <summary>
        /// Releases all resources used.
        /// </summary>
        /// <remarks>
        /// The surface is unlocked and the wrapped bitmap is disposed as well.
        /// </remarks>
        public void Dispose()
        {
            this.UnlockSurface();
            if (this._image != null)
            {
                this._image.Dispose();
            }
            this._image = null;
        }

        /// <summary>
        /// Unlocks the surface.
        /// </summary>
        private void UnlockSurface()
        {
            if (this._image != null && this.bmpData != null)
            {
                this._image.UnlockBits(this.bmpData);
            }
            this.bmpData = null;
        }

        /// <summary>
        /// Locks this Surface and creates a direct-access byte map
        /// that represents pixel data of the locked surface.
        /// </summary>
        public unsafe void LockSurface()
        {
            Rectangle bounds = this.bounds;

            //use read/write mode unless the surface is read-only
            ImageLockMode mode = this.readOnly ? ImageLockMode.ReadOnly : ImageLockMode.ReadWrite;
            this.bmpData = this._image.LockBits(bounds, mode, this.PixelFormat);

            //get pixels array from scan0
            void* ptr = this.bmpData.Scan0.ToPointer();

            this.pixelData = (byte*)ptr;
        }

        /// <summary>
        /// Calculates the surface parameters: bitmap's size, bounds, pixels count etc.
        /// </summary>
        private void CalculateParams()
        {
            this.width = this._image.Width;
            this.height = this._image.Height;

            this.size = new Size(width, height);
            this.bounds = new Rectangle(0, 0, width, height);

            this.length = width * height * Surface.BytesPerPixel;
            this.boundingBoxPixelsCount = this.width * this.height;
        }
    }
} // namespace Dranefen.PluginsInterface.Filtering
