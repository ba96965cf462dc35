/*
 * Draws slideshow frames through Direct3D 9 with a sprite, turning images and text into textures
 * that are kept in caches. InitializeEngine creates the device, render states and sprite on the
 * stage's window handle, and FinalizeEngine releases them again. Each frame runs PrePaint, then
 * any mix of PaintBackground, PaintText and PaintImage, then PostPaint. Every one of these returns
 * early while the device is marked lost, so the sprite and scene begin and end calls stay paired.
 * Image textures are kept per file path and evicted oldest first once their count passes
 * MaximalImageCaching. Text textures are built on first use and kept until resources are cleared
 * or reprocessed.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Dranefen.Slideshow;
using Dranefen.Thumbnails;
using System.IO;
using System.Drawing;
using SlimDX;
using SlimDX.Direct3D9;
using System.Drawing.Imaging;
using System.Drawing.Text;

namespace Dranefen.Slideshow.Engines
{
    public sealed class DirectXEngine : ISlideshowEngine
    {

        /// <summary>
        /// Created in InitializeEngine and released in FinalizeEngine; the sprite, the filters and
        /// every texture depend on it.
        /// </summary>
        Device device;
        Sprite sprite;
        /// <summary>
        /// Set when the device reports it is lost. While set, all painting is skipped and PrePaint
        /// retries recovery each frame.
        /// </summary>
        bool deviceLost;
        /// <summary>
        /// Source rectangle for image draws; PreProcessImage sets it to the stage size whenever it
        /// loads a new image.
        /// </summary>
        Rectangle ImageRectangle;
        SlideshowStage paintSurface;
        AdapterInformation MonitorInfo;

        /// <summary>
        /// Maps a file path to its fitted texture. A value can be null if no bitmap was produced
        /// for that path.
        /// </summary>
        Dictionary<string, Texture> Images = new Dictionary<string, Texture>();
        /// <summary>
        /// Maps a key from GetKeyHash to a rendered caption texture and its measured size.
        /// </summary>
        Dictionary<string, CachedImage> Texts = new Dictionary<string, CachedImage>();
        /// <summary>
        /// Holds image paths in load order, one entry per key in Images, so the front is always the
        /// oldest image to evict.
        /// </summary>
        Queue<string> imageQueue = new Queue<string>();

        ThumbnailFitTypes thumbnailFitType = ThumbnailFitTypes.ProportionalFit;
        short maximalImageCaching = 10;

        #region Constructors

        public DirectXEngine()
        {

        }

        #endregion
        #region Create Device

        /// <summary>
        /// Sizes the back buffer to the paint surface's current width and height and takes its
        /// format from the display mode of adapter 0. It also stores that adapter's information in
        /// MonitorInfo as a side effect.
        /// </summary>
        private PresentParameters GetD3DSettings()
        {
            PresentParameters pp = new PresentParameters ();
            pp.Windowed = true;
            pp.DeviceWindowHandle = this.PaintSurface.Handle;
                pp.SwapEffect = SwapEffect.Discard;
                pp.AutoDepthStencilFormat = Format.D16;
                pp.EnableAutoDepthStencil = true;
                pp.BackBufferWidth = this.PaintSurface.Width;
                pp.BackBufferHeight = this.PaintSurface.Height;

                this.MonitorInfo = Direct3D.Adapters[0];

                pp.BackBufferFormat = this.MonitorInfo.CurrentDisplayMode.Format;
            return pp;
        }

        /// <summary>
        /// Saves the GDI bitmap as PNG into memory and loads it back as a single-level A8R8G8B8
        /// texture in the managed pool, so the bitmap's alpha channel survives. Returns null for a
        /// null bitmap.
        /// </summary>
        private Texture TextureFromBitmap(Bitmap bmp)
        {
            if (bmp == null)  return null;
            
            Texture ret = null;

                using (MemoryStream ms = new MemoryStream())
                {
                    bmp.Save(ms, ImageFormat.Png);
                    ms.Position = 0;
                    ret = Texture.FromStream(this.device, ms, bmp.Width, bmp.Height, 1, Usage.None, Format.A8R8G8B8, Pool.Managed, Filter.Point, Filter.Point, 0);
                }
            return ret;
        }

        /// <summary>
        /// DeviceLost means the device cannot be reset yet, so the flag stays set and PrePaint
        /// tries again on the next frame. DeviceNotReset means it can be reset now, so resources
        /// are rebuilt and the flag is cleared. A successful test also clears the flag; other
        /// failure codes leave it as it was.
        /// </summary>
        private void HandleDeviceStatusLost() 
        {
            Result res = this.device.TestCooperativeLevel();

            // The device has been lost but cannot be reset at this time.
            // So wait until it can be reset.
            if (res.IsFailure)
            {
                if (res == Error.DeviceLost) this.deviceLost = true;
                else if(res == Error.DeviceNotReset)
                {
  
                    // Check if we can reset the device..
                    try { HandleDeviceStatusLostProcess(); this.deviceLost = false; }
                    catch (Exception ex) { throw ex; }
                }
                
                
            }
            else
            {
                this.deviceLost = false;
            }
        }

        /// <summary>
        /// Reacquire all of the resources released when the rendering device was lost
        /// then reset the device to make it usable again
        /// </summary>
        private void HandleDeviceStatusLostProcess() 
        {

            // The sprite must release its device-dependent state before Reset and restore it
            // afterwards, so these calls surround the reset.
            if (this.sprite != null)
            {
                this.sprite.OnLostDevice();
            }
            this.ReprocessResources();
            this.device.Reset(this.GetD3DSettings());
            if (this.sprite != null)
                this.sprite.OnResetDevice();
        }

        /// <summary>
        /// Queries the hardware capabilities of adapter 0. Software vertex processing is the
        /// default, hardware vertex processing is used when hardware transform and lighting is
        /// reported, and PureDevice is added on top of the chosen flag when supported.
        /// </summary>
        private CreateFlags GetBehaviorFlags(ref Device i_Device)
        {

            int adapterOrdinal = 0;
            DeviceType type = DeviceType.Hardware;

            Capabilities capabilities = Direct3D.GetDeviceCaps(adapterOrdinal, type);

            CreateFlags useFlags = CreateFlags.SoftwareVertexProcessing;

            if((capabilities.DeviceCaps  & (DeviceCaps.HWTransformAndLight))!= 0)
            {
                // Yes, support HW TnL
                useFlags = CreateFlags.HardwareVertexProcessing;
            }
            if((capabilities.DeviceCaps & DeviceCaps.PureDevice) != 0)
            {
                useFlags |= CreateFlags.PureDevice;
            }

            return useFlags;

        }

        #endregion
        #region KeyHashing
        /// <summary>
        /// The key is the font's hash code followed by the text, so a different font or a different
        /// string gives a different cache entry.
        /// </summary>
        private string GetKeyHash(Font font, string Text)
        {
            return(String.Format("{0}{1}",font.GetHashCode(), Text));
        }

        /// <summary>
        /// Builds and caches a caption texture the first time a font and text pair is seen, then
        /// returns its key. Colour and shadow are not part of the key, so they only affect the
        /// texture when the entry is first built.
        /// </summary>
        private string GetKeyHash(Font font, string Text, Color textColor, Boolean bShadow, Color shadowColor)
        {
            String hash = GetKeyHash(font, Text);

            if (!this.Texts.ContainsKey(hash))
            {

                string fontName = font.Name;
                Font sourceFont = font;
     
                     // Scales the font with the surface width against an 800-pixel reference; for
                     // example, a 12 pt font on a 1600-pixel-wide surface becomes 24 pt.
                     double fontSize =sourceFont.Size * (this.PaintSurface.Width / 800.0f);
                     Font myFont = new Font(fontName, (float)fontSize, sourceFont.Style);
                    
                    SizeF sizeF = SizeF.Empty;

                    using (Graphics g = (this.PaintSurface.CreateGraphics()))
                        sizeF = g.MeasureString(Text, myFont);

                    // Grows the measured area by one pixel each way to make room for the shadow,
                    // which is drawn offset by one pixel.
                    if (bShadow)
                    {
                        sizeF.Width += 1;
                        sizeF.Height += 1;
                    }

                        int width = (int)sizeF.Width;
                    Bitmap bmp = new Bitmap(width, (int)sizeF.Height);

                    using (Graphics g = Graphics.FromImage(bmp))
                    {
                        g.TextRenderingHint = TextRenderingHint.AntiAlias;
                        // The shadow is drawn first at (1,1) so the text drawn afterwards at the
                        // origin sits on top of it. Both colours are forced opaque, because
                        // transparency is applied later when the sprite draws.
                        if (bShadow)
                        {
                            g.DrawString(Text, myFont, new SolidBrush(Color.FromArgb(255, shadowColor)), new PointF(1, 1));
                            g.DrawString(Text, myFont, new SolidBrush(Color.FromArgb(255, textColor)), new PointF());
                        }
                        else
                        {
                            g.DrawString(Text, myFont, new SolidBrush(Color.FromArgb(255, textColor)), new PointF());
                        }


                    }

                    CachedImage ret = new CachedImage();
                    ret.Image = TextureFromBitmap(bmp);
                    // Stores the measured size rather than the texture's size, because PaintText
                    // uses it as the source rectangle and for placement.
                    ret.ImageSize = sizeF.ToSize();

                    this.Texts.Add(hash, ret);

                    bmp.Dispose();

                    bmp = null;
            }

            return hash;
        }

        #endregion
        #region Functions
        
        /// <summary>
        /// Sets the minification and magnification filters for samplers 0 and 1, preferring
        /// anisotropic, then linear. If neither is reported, the device default is left in place.
        /// </summary>
        void SetTextureFilter()
        {
            Capabilities capabilities = this.device.Capabilities;

            if ((capabilities.TextureFilterCaps & FilterCaps.MinFAnisotropic) != 0)
            {
                device.SetSamplerState(0, SamplerState.MinimumFilter, TextureFilter.Anisotropic);
                device.SetSamplerState(1, SamplerState.MinimumFilter, TextureFilter.Anisotropic);


            }
            else if ((capabilities.TextureFilterCaps & FilterCaps.MinFLinear) != 0)
            {
                device.SetSamplerState(0, SamplerState.MinimumFilter, TextureFilter.Linear);
                device.SetSamplerState(1, SamplerState.MinimumFilter, TextureFilter.Linear);
            }


            if ((capabilities.TextureFilterCaps & FilterCaps.MagFAnisotropic) != 0)
            {
                device.SetSamplerState(0, SamplerState.MagnificationFilter, TextureFilter.Anisotropic);
                device.SetSamplerState(1, SamplerState.MagnificationFilter, TextureFilter.Anisotropic);
            }
            else if ((capabilities.TextureFilterCaps & FilterCaps.MagFLinear) != 0)
            {
                device.SetSamplerState(0, SamplerState.MagnificationFilter, TextureFilter.Linear);
                device.SetSamplerState(1, SamplerState.MagnificationFilter, TextureFilter.Linear);
            }

        }

        #endregion
        #region IDisplayEngine Members

        /// <summary>
        /// The SurfacePanel we wish to paint onto
        /// </summary>
        public SlideshowStage PaintSurface
        {
            get { return this.paintSurface; }
            set { this.paintSurface = value; }
        }

        /// <summary>
        /// The thumbnail fit type to use
        /// </summary>
        public ThumbnailFitTypes ImageFitType
        {
            get { return this.thumbnailFitType; }
            set { this.thumbnailFitType = value; }
        }

        /// <summary>
        /// States how many times image resources can be held before the stored textures are disposed of.
        /// </summary>
        public short MaximalImageCaching
        {
            get { return this.maximalImageCaching; }
            set { this.maximalImageCaching = value; }
        }

        /// <summary>
        /// Prepare the drawing .. 
        /// </summary>
        public void InitializeEngine()
        {
            // Direct3D presents straight to the stage's handle, so the stage's own double
            // buffering is switched off before the device is created.
            this.PaintSurface.SetDoubleBuffer(false);
            Direct3D.Initialize();
            // The dictionaries are created again here because FinalizeEngine sets them to null,
            // and OnFullScreenModeChanged runs both methods one after the other.
            this.Images = new Dictionary<string, Texture>();
            this.Texts = new Dictionary<string, CachedImage>();
            this.device = new Device(0, DeviceType.Hardware, this.PaintSurface.Handle, this.GetBehaviorFlags(ref device), GetD3DSettings()); 

            // Filters and blend states need the device to exist, and they are set once here;
            // standard source-alpha blending lets transparent texels and the alpha passed to draws
            // show through.
            SetTextureFilter();
            this.device.SetRenderState<Blend>(RenderState.SourceBlend, Blend.SourceAlpha);
            this.device.SetRenderState<Blend>(RenderState.DestinationBlend, Blend.InverseSourceAlpha);
            this.device.SetRenderState(RenderState.AlphaBlendEnable, true);
            this.sprite = new Sprite(this.device);


        }

        /// <summary>
        /// Actions performed prior to painting a frame of the animation.
        /// </summary>
        /// <param name="e"></param>
        public void PrePaint(PaintEventArgs e)
        {
            // Recovery is only attempted while the flag is set. If the device is still lost
            // afterwards, BeginScene is skipped, and so are the paint calls and PostPaint that
            // follow.
            if (this.deviceLost)
            {
                this.HandleDeviceStatusLost();
            }

            if (this.deviceLost)
                return;

            this.device.BeginScene();
            this.sprite.Begin(SpriteFlags.AlphaBlend);

            // Begin the scene
        }

        /// <summary>
        /// Paint the background
        /// </summary>
        /// <param name="e"></param>
        /// <param name="paintBrush">The paint brush</param>
        public void PaintBackground(PaintEventArgs e, Brush paintBrush)
        {
            if (this.deviceLost)
                return;
            Color color = Color.Black;

            // Only a SolidBrush colour is used; any other brush type clears the target to black.
            if (paintBrush is SolidBrush)
            {
                SolidBrush b = (paintBrush as SolidBrush);

                color = b.Color;
            }

            this.device.Clear(ClearFlags.Target, (Color4)color, 1.0f, 0);
        }

        /// <summary>
        /// Paints given text onto the working area
        /// </summary>
        /// <param name="e">PaintEvents</param>
        /// <param name="text">The string to be drawn</param>
        /// <param name="font">The selected font</param>
        /// <param name="color">The text color</param>
        /// <param name="position">The position to plot at</param>
        /// <param name="shadowed">Whether the text should be shadowed</param>
        /// <param name="shadowColor">The color of the shadow</param>
        /// <param name="shadowOffset">How far the shadow should be offset</param>
        /// <param name="zoom">Zoom factor (scaling)</param>
        /// <param name="angle">Rotation in radiens</param>
        public void PaintText(PaintEventArgs e, String text, Font font, Color color, PointF position, Boolean shadowed, Color shadowColor, Point shadowOffset, float zoom, float angle)
        {
            if (this.deviceLost)
                return;
            if (string.IsNullOrEmpty(text))
                return;

            // Makes sure the caption texture exists, so the dictionary lookup that follows always
            // finds the key.
            String key = this.GetKeyHash(font, text, color, shadowed, shadowColor);
            
                CachedImage caption = this.Texts[key];
                    Size stageSize = this.PaintSurface.StageSize;

                    // The position is a fraction that anchors both the stage and the caption. For
                    // example, with a 1000-pixel stage, a 200-pixel caption and X = 0.5, the
                    // result is 500 - 100 = 400, which centres it; X = 1 gives 800, which puts the
                    // caption flush with the right edge.
                    float actualX = stageSize.Width * position.X;
                    int Width = caption.ImageSize.Width;
                    actualX -= Width * position.X;

                    float actualY = stageSize.Height * position.Y;
                    int Height = caption.ImageSize.Height;
                    actualY -=  Height * position.Y ;

                    Vector2 p = new Vector2(actualX, actualY);

                    Vector2 origin = new Vector2(caption.ImageSize.Width * 0.5f, caption.ImageSize.Height * 0.5f);

                    // Scales and rotates about the caption's centre and then translates to the
                    // computed point. The text colour is already in the texture, so the draw tint
                    // is white carrying only the alpha of the requested colour, and the transform
                    // is reset afterwards so later draws are not affected.
                    this.sprite.Transform = Matrix.Transformation2D(new Vector2(), 0, new Vector2(zoom, zoom), origin, angle, new Vector2(p.X, p.Y));
                          this.sprite.Draw(caption.Image, new Rectangle(new Point(), caption.ImageSize), new Color4(Color.FromArgb(color.A, Color.White)));
                        this.sprite.Transform = Matrix.Identity;

        }

        /// <summary>
        /// Paints an image
        /// </summary>
        /// <param name="e">PaintEvents</param>
        /// <param name="imagePath">Path to the file</param>
        /// <param name="position">Position to be drawn at</param>
        /// <param name="alpha">Alpha level of the image</param>
        /// <param name="zoom">Zoom factor (scaling)</param>
        /// <param name="angle">Rotation in radiens</param>
        public void PaintImage(PaintEventArgs e, String imagePath, Point position, int alpha, float zoom, float angle)
        {
            if (this.deviceLost)
                return;
            // Loads the image into the cache on demand, which can also evict the oldest cached
            // image.
            this.PreProcessImage(imagePath);

            if (!this.Images.ContainsKey(imagePath) || this.Images[imagePath] == null)
            {
                return;
            }
                Vector2 origin = new Vector2(this.ImageRectangle.Width * 0.5f, this.ImageRectangle.Height * 0.5f);

                // Scales and rotates about the centre of ImageRectangle, moves to the given
                // position, and uses alpha as the opacity of a white tint.
                this.sprite.Transform = Matrix.Transformation2D(origin, 0, new Vector2(zoom, zoom), origin, angle, new Vector2(position.X, position.Y));
                this.sprite.Draw(this.Images[imagePath], this.ImageRectangle, new Color4(Color.FromArgb(alpha, Color.White)));
                this.sprite.Transform = Matrix.Identity;

        }

        /// <summary>
        /// Executed after drawing a frame of the animation
        /// </summary>
        /// <param name="e"></param>
        public void PostPaint(PaintEventArgs e)
        {
            if (this.deviceLost)
                return;

            // Ends the sprite and the scene that PrePaint began. If Present throws, the
            // cooperative level is checked, which can set deviceLost so the frames that follow are
            // skipped until recovery succeeds.
            sprite.End();
            this.device.EndScene();

            // End the scene
            try { device.Present(); }
            catch {
                this.HandleDeviceStatusLost();
            }
        }

        /// <summary>
        /// Terminates the drawing system
        /// </summary> 
        public void FinalizeEngine()
        {

            // Textures are released before the dictionaries are set to null, and the sprite is
            // released before the device it was created from. Each dispose is wrapped on its own,
            // so a failure in the first does not prevent the second.
            this.ClearResources();
            this.Images = null;
            this.Texts = null;


            try
            {
                this.sprite.Dispose();
                this.sprite = null;
            }
            catch { }

            try
            {
                this.device.Dispose();
                this.device = null;
            }
            catch { }
        }

        /// <summary>
        /// Pre processes an image (optional)
        /// </summary>
        /// <param name="imagePath">The path to the file</param>
        public void PreProcessImage(String imagePath)
        {
            // Fits the file to the stage size with the current fit type on a transparent
            // background, then keeps the resulting texture. Paths already in the cache are not
            // loaded again.
            if (!this.Images.ContainsKey(imagePath))
            {
                Size dimension = this.PaintSurface.StageSize;
                ThumbnailFitTypes fitType = this.thumbnailFitType;

                ThumbnailAttributes attributes = new ThumbnailAttributes(dimension, fitType);
                attributes.BackgroundBrush = new SolidBrush(Color.Transparent);

                using (Bitmap b = ThumbnailCreator.FromFile(imagePath, attributes))
                    this.Images.Add(imagePath, TextureFromBitmap(b));

                this.imageQueue.Enqueue(imagePath);

                // Once the count passes the limit, the path at the front of the queue is disposed
                // and removed. With the default of 10, loading an eleventh image evicts the first
                // one loaded.
                if (this.Images.Count > this.maximalImageCaching)
                {
                    string oldest = this.imageQueue.Dequeue();

                    if (this.Images.ContainsKey(oldest) && this.Images[oldest] != null)
                    {
                        this.Images[oldest].Dispose();
                        this.Images[oldest] = null;
                    }

                    this.Images.Remove(oldest);
                }

                this.ImageRectangle = new Rectangle(new Point(), this.PaintSurface.StageSize);
            }
        }

        /// <summary>
        /// Should be called after the resources needs to be reloaded (i.e option change).
        /// </summary>
        public void ReprocessResources()
        {

            // Keys are copied to an array because the loop changes the dictionary. Each image is
            // disposed, removed and loaded again at the current stage size and fit type. The one
            // dequeue per key matches the one enqueue made by PreProcessImage, so the queue keeps
            // the same length and the count never goes over the limit during the rebuild.
            if (this.Images != null)
            {
                string[] keys = new string[this.Images.Count];

                this.Images.Keys.CopyTo(keys, 0);

                for (int i = 0; i < keys.Length; i++)
                {
                    string key = keys[i];

                    if (this.Images.ContainsKey(key) && this.Images[key] != null)
                    {
                        this.Images[key].Dispose();
                        this.Images[key] = null;
                    }

                    this.Images.Remove(key);

                    this.imageQueue.Dequeue();

                    this.PreProcessImage(key);
                }
            }

            // Text textures are dropped rather than rebuilt; GetKeyHash recreates each one on its
            // next use, with the font scale for the current surface width.
            if (this.Texts != null)
            {
                foreach (KeyValuePair<string, CachedImage> item in this.Texts)
                {
                    if (item.Value != null)
                    {
                        if (item.Value.Image != null)
                            item.Value.Image.Dispose();

                    }

                    item.Value.Image = null;
                }

                this.Texts.Clear();

            }

        }

        /// <summary>
        /// Disposes of resources shared by DirectX
        /// </summary>
        public void ClearResources()
        {
            // The dictionary and the queue are cleared together so the queue never names a path
            // that is not in the cache.
            if (this.Images != null)
            {
                foreach (KeyValuePair<string, Texture> item in this.Images)
                {
                    if (item.Value != null)
                    {
                        item.Value.Dispose();
                    }
                }
                this.Images.Clear();
                this.imageQueue.Clear();
            }
            if (this.Texts != null)
            {
                foreach (KeyValuePair<string, CachedImage> item in this.Texts)
                {
                    if (item.Value != null)
                    {
                        if (item.Value.Image != null)
                            item.Value.Image.Dispose();

                    }
                    
                }

                this.Texts.Clear();
            }
        }

        /// <summary>
        /// Called when the user toggles the full screen mode
        /// </summary>
        void ISlideshowEngine.OnFullScreenModeChanged()
        {
            // The device and back buffer are tied to the surface's handle and size, so a full
            // screen change tears everything down and builds it again, which also empties all
            // texture caches.
            this.FinalizeEngine();
            this.InitializeEngine();

        }
        #endregion
        /// <summary>
        /// Pairs a caption texture with the size measured when its text was drawn; that size gives
        /// the area PaintText draws and places.
        /// </summary>
        private sealed class CachedImage
        {
            public Texture Image;
            public Size ImageSize;
        }

    }
}
