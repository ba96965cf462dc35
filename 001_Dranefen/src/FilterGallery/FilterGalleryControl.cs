/*
 * A user control that shows enabled, browsable filtering plugins of one type and category as
 * thumbnails, each a small copy of a preview bitmap with that plugin's preview parameters applied.
 * PopulateFilters builds the items and stores each plugin's controller in the item's Tag.
 * UpdateThumbnails later re-renders the same items from a new preview. Left clicks and double
 * clicks on an item raise PluginClicked or PluginDoubleClicked with that controller's plugin
 * instance. All instances share one static lock, so thumbnails are created one at a time.
 */
namespace FilterGallery
{
    [System.ComponentModel.ToolboxItem(false)]
    internal sealed partial class FilterGalleryControl : System.Windows.Forms.UserControl
    {
        /// <summary>
        /// Created once in the static constructor and shared by every gallery, so CreateThumbnail
        /// never runs concurrently across instances.
        /// </summary>
        private static object thumbnailLock;

        /// <summary>
        /// Raises when item was selected
        /// </summary>
        public event System.EventHandler<Dranefen.Editor.Events.FilteringPluginEventArgs> PluginClicked;

        /// <summary>
        /// Raises when item was double clicked
        /// </summary>
        public event System.EventHandler<Dranefen.Editor.Events.FilteringPluginEventArgs> PluginDoubleClicked;

        private void OnPluginClicked(object sender, Dranefen.Editor.Events.FilteringPluginEventArgs args) { if (PluginClicked != null) PluginClicked(sender, args); }

        private void OnPluginDoubleClicked(object sender, Dranefen.Editor.Events.FilteringPluginEventArgs args) { if (PluginDoubleClicked != null) PluginDoubleClicked(sender, args); }

        static FilterGalleryControl() { thumbnailLock = new object(); }

        public FilterGalleryControl() { InitializeComponent(); }

        /// <summary>
        /// Sets items
        /// </summary>
        public void PopulateFilters(Dranefen.PluginsInterface.Filtering.FilterTypes filterType, string category, System.Drawing.Bitmap preview)
        {
            // Clearing first makes repeated calls replace the items instead of appending, and the
            // header shows the category even when no plugin matches.
            flowPanel.Images.Clear();
            headerCategory.Text = category;
            foreach (Dranefen.PluginServices.Filtering.FilteringPluginController controller in Dranefen.PluginServices.PluginsManager.FilteringPlugins)
            {
                Dranefen.PluginsInterface.Filtering.FilteringPluginBase plugin = controller.Instance;
                if (!controller.Enabled)
                    continue;
                // The category test is an exact, case-sensitive string comparison, so a plugin is
                // listed only under the category string it reports.
                if (!plugin.Browsable || plugin.Type != filterType || plugin.Category != category)
                    continue;
                System.Drawing.Bitmap thumbnail = CreatePreviewThumbnail(preview, plugin);
                // A plugin whose preview filter fails gets no item, so the gallery can show fewer
                // entries than there are matching plugins.
                if (thumbnail == null)
                    continue;
                ZalbeTia.GraphicImage image = new ZalbeTia.GraphicImage(flowPanel, thumbnail);
                image.Caption = plugin.Name;
                image.Tag = controller;
                flowPanel.Images.Add(image, false);
            }
            // Positions are recomputed once, after all items are added, rather than per item.
            flowPanel.RepositionImages();
        }

        /// <summary>
        /// Updates preview
        /// </summary>
        public void UpdateThumbnails(System.Drawing.Bitmap preview)
        {
            foreach (ZalbeTia.GraphicImage image in flowPanel.Images)
            {
                // This relies on every item's Tag being a FilteringPluginController, as
                // PopulateFilters sets it. Enabled and Browsable are not checked again here.
                Dranefen.PluginServices.Filtering.FilteringPluginController controller = image.Tag as Dranefen.PluginServices.Filtering.FilteringPluginController;
                System.Drawing.Bitmap thumbnail = CreatePreviewThumbnail(preview, controller.Instance);
                // When the filter fails, the item keeps its previous image.
                if (thumbnail != null)
                    image.UpdateImage(thumbnail);
            }
        }

        private System.Drawing.Bitmap CreateThumbnail(System.Drawing.Bitmap source)
        {
            lock (thumbnailLock)
            {
                Dranefen.Thumbnails.ThumbnailAttributes attributes = new Dranefen.Thumbnails.ThumbnailAttributes();
                attributes.FitType = Dranefen.Thumbnails.ThumbnailFitTypes.ProportionalFit;
                // The size is read at call time, so a change to ImageSize affects only thumbnails
                // created afterwards.
                attributes.Size = flowPanel.ImageSize;
                return Dranefen.Thumbnails.ThumbnailCreator.FromImage(source, attributes);
            }
        }

        /// <summary>
        /// Preview thumbnail of the image with the plugin's preview parameters applied (they are made for
        /// these previews); the plain thumbnail when the plugin has no preview, null when the filter fails.
        /// </summary>
        private System.Drawing.Bitmap CreatePreviewThumbnail(System.Drawing.Bitmap preview, Dranefen.PluginsInterface.Filtering.FilteringPluginBase plugin)
        {
            System.Drawing.Bitmap thumbnail = CreateThumbnail(preview);
            // Plugins without a preview get the plain, unfiltered thumbnail.
            if (plugin.PreviewImageType == Dranefen.PluginsInterface.Filtering.PreviewImageTypes.NotAvailable)
                return thumbnail;
            bool failed = false;
            Dranefen.ImageIO.Filtering.FilterProcessor processor = new Dranefen.ImageIO.Filtering.FilterProcessor(thumbnail);
            // The captured local is read right after Apply returns, so only a Failed event raised
            // during Apply marks the preview as failed.
            processor.Failed += delegate { failed = true; };
            processor.Apply(plugin, plugin.PreviewParameters, true);
            if (!failed)
                return thumbnail;
            // On failure the bitmap is released here and the caller gets null. On success the
            // caller receives the filtered bitmap.
            thumbnail.Dispose();
            return null;
        }

        private void flowPanel_ImageMouseClick(object sender, ZalbeTia.ImageMouseEventArgs args)
        {
            // Only the left button selects an item; other buttons are ignored.
            if (args.MouseEventArgs.Button != System.Windows.Forms.MouseButtons.Left)
                return;
            ZalbeTia.GraphicImage image = args.Image;
            OnPluginClicked(this, new Dranefen.Editor.Events.FilteringPluginEventArgs((image.Tag as Dranefen.PluginServices.Filtering.FilteringPluginController).Instance));
        }

        private void flowPanel_ImageMouseDoubleClick(object sender, ZalbeTia.ImageMouseEventArgs args)
        {
            if (args.MouseEventArgs.Button != System.Windows.Forms.MouseButtons.Left)
                return;
            ZalbeTia.GraphicImage image = args.Image;
            OnPluginDoubleClicked(this, new Dranefen.Editor.Events.FilteringPluginEventArgs((image.Tag as Dranefen.PluginServices.Filtering.FilteringPluginController).Instance));
        }

        /// <summary>
        /// Gets or sets a size of an editor's item
        /// </summary>
        public System.Drawing.Size ImageSize
        {
            // This forwards to the flow panel, whose ImageSize CreateThumbnail also uses as the
            // thumbnail size.
            get { return this.flowPanel.ImageSize; }
            set { this.flowPanel.ImageSize = value; }
        }

        /// <summary>
        /// Releases used ressources
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // The components container is released only on explicit disposal, not from a
            // finalizer.
            if (disposing && components != null)
                components.Dispose();
            base.Dispose(disposing);
        }

        private System.ComponentModel.IContainer components;
        private ZalbeTia.ImagesFlowPanel flowPanel;
        private ZalbeTia.Header headerCategory;

        /// <summary>
        /// The header is docked at the top with a height of 20, and the flow panel starts at y = 20
        /// below it. The control sizes itself to its content through AutoSize with GrowAndShrink.
        /// </summary>
        private void InitializeComponent()
        {
            this.flowPanel = new ZalbeTia.ImagesFlowPanel();
            this.headerCategory = new ZalbeTia.Header();
            ((System.ComponentModel.ISupportInitialize)(this.flowPanel)).BeginInit();
            this.SuspendLayout();
            this.flowPanel.AllowDragDrop = false;
            this.flowPanel.AutoHeight = true;
            this.flowPanel.DragStartDistance = new System.Drawing.Size(5, 5);
            this.flowPanel.Font = new System.Drawing.Font("Tahoma", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(177)));
            this.flowPanel.HorizontalSpacing = 5;
            this.flowPanel.ImageCaptionHeight = 26;
            this.flowPanel.ImageFitType = Dranefen.Thumbnails.ThumbnailFitTypes.ProportionalFit;
            this.flowPanel.ImageSize = new System.Drawing.Size(64, 64);
            this.flowPanel.Location = new System.Drawing.Point(0, 20);
            this.flowPanel.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.flowPanel.Name = "flowPanel1";
            this.flowPanel.SelectionEnabled = false;
            this.flowPanel.Size = new System.Drawing.Size(340, 94);
            this.flowPanel.TabIndex = 0;
            this.flowPanel.Text = TextHelpers.DecodeBase64Text("aQBtAGEAZwBlAHMARgBsAG8AdwBQAGEAbgBlAGwAMQA=");
            this.flowPanel.VerticalSpacing = 5;
            this.flowPanel.ImageMouseDoubleClick += new ZalbeTia.ImagesFlowPanel.ImageMouseHandler(this.flowPanel_ImageMouseDoubleClick);
            this.flowPanel.ImageMouseClick += new ZalbeTia.ImagesFlowPanel.ImageMouseHandler(this.flowPanel_ImageMouseClick);
            this.headerCategory.BaseColor = System.Drawing.Color.DimGray;
            this.headerCategory.BaseColorType = ZalbeTia.SkinType.Custom;
            this.headerCategory.Dock = System.Windows.Forms.DockStyle.Top;
            this.headerCategory.Location = new System.Drawing.Point(0, 0);
            this.headerCategory.Name = TextHelpers.DecodeBase64Text("aABlAGEAZABlAHIAQwBhAHQAZQBnAG8AcgB5AA==");
            this.headerCategory.Pushed = false;
            this.headerCategory.Size = new System.Drawing.Size(343, 20);
            this.headerCategory.SkinPath = "";
            this.headerCategory.Style = "";
            this.headerCategory.TabIndex = 1;
            this.headerCategory.Text = "";
            this.headerCategory.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSize = true;
            this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.Controls.Add(this.flowPanel);
            this.Controls.Add(this.headerCategory);
            this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(177)));
            this.Name = "FilteringPanel";
            this.Size = new System.Drawing.Size(343, 117);
            ((System.ComponentModel.ISupportInitialize)(this.flowPanel)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
