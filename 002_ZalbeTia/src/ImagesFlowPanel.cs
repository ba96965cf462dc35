/*
 * A WinForms control that lays out a list of thumbnail images in a grid of equal boxes and scrolls
 * that grid vertically with an eased animation. Users select images by clicking with modifier
 * keys, by arrow-key navigation or by dragging a lasso rectangle, and reorder them or drag them
 * out of the panel with drag and drop. RepositionImages gives each visible image a Location in
 * unscrolled content coordinates and then updates the scrollbar. Painting, hit testing and the
 * lasso work in those coordinates and add or subtract scrollOffset. The images list reports adds,
 * removes and clears back through IGraphicImagesListHolder, and the mouse handlers share the
 * isMouseDown, isDragging and isLassoing flags: a press sets them, moves act on them and a release
 * clears them.
 */
namespace ZalbeTia {
    using System;
    using System.Collections;
    using System.ComponentModel;
    using System.Drawing;
    using System.Drawing.Drawing2D;
    using System.Windows.Forms;

    public sealed partial class ImagesFlowPanel : Control, ISupportInitialize, IGraphicImagesListHolder {
        /// <summary>
        /// When true, ScaleFactor is computed from the panel area and the image count instead of
        /// the stored scaleFactor, and HorizontalSpacing stops computing an automatic spacing.
        /// </summary>
        private bool autoScaleFactor;
        private bool vScrollAlwaysVisible;
        private bool autoHeight;
        private GraphicImagesList selection;
        /// <summary>
        /// Fixed end of every range selection. Plain and Ctrl clicks and keyboard moves set it, and
        /// a range request made without one falls back to the first image.
        /// </summary>
        private GraphicImage selectionAnchor;
        private bool isLassoing;
        /// <summary>
        /// Both lasso values are stored in content coordinates, with ScrollOffset already
        /// subtracted, so they stay aligned with image Locations while the view auto-scrolls during
        /// a lasso.
        /// </summary>
        private Point lassoStart;
        private Rectangle lassoRectangle;
        /// <summary>
        /// True when the content is taller than the panel. RepositionImages sets it first and
        /// UpdateScrollBar may overwrite it.
        /// </summary>
        private bool vScroll;
        private GraphicImagesList images;
        private bool isDragging;
        private GraphicImage draggedImage;
        private GraphicImage hoveredImage;
        /// <summary>
        /// scrollTimer drives the eased scroll animation. autoScrollTimer scrolls the view while a
        /// lasso drag holds the pointer above or below the panel.
        /// </summary>
        private Timer scrollTimer;
        private Timer autoScrollTimer;
        /// <summary>
        /// State of the scroll animation. scrollOffset is the current offset added to every image Y
        /// when painting and is zero or negative. scrollStart and scrollTarget are the two ends of
        /// the running animation, and scrollStartTime is its start in TickCount milliseconds.
        /// </summary>
        private int scrollStartTime;
        private int scrollOffset;
        private int scrollTarget;
        private int scrollStart;
        private Point mouseLocation;
        private Point mouseDownLocation;
        private bool isMouseDown;
        private ContextMenuStrip imageContextMenu;
        private ContextMenuStrip generalContextMenu;
        /// <summary>
        /// Images under the lasso rectangle. This list is rebuilt on every mouse move and merged
        /// into the real selection only on mouse up. The images list reads it through
        /// CurrentSelection.
        /// </summary>
        private GraphicImagesList lassoSelection;
        /// <summary>
        /// Image moved by the arrow keys. Every mouse press clears it, so the next key press starts
        /// again from the selection anchor.
        /// </summary>
        private GraphicImage keyboardFocusedImage;
        private bool autoHorizontalSpacing;
        private int minimalHorizontalSpacing;
        private bool includeCaptionInSelection;
        /// <summary>
        /// Set when a press has already selected an unselected image, so the matching mouse up does
        /// not toggle that image back off in Multiple mode.
        /// </summary>
        private bool selectionChangedOnMouseDown;
        /// <summary>
        /// True only while the system DoDragDrop loop runs. OnPaint then skips drawing the floating
        /// dragged thumbnails.
        /// </summary>
        private bool isDraggingOutside;
        /// <summary>
        /// Number of images whose Visible is false. RepositionImages recounts it on every layout so
        /// that row and column counts cover visible images only.
        /// </summary>
        private int hiddenImagesCount;
        /// <summary>
        /// Set by SuspendReposition. It makes RepositionImages return at once, so many changes can
        /// be batched into one layout.
        /// </summary>
        private bool repositionSuspended;
        /// <summary>
        /// Per-panel border bitmaps handed to the images through the holder interface.
        /// UpdateBorderImages and UpdateSelectedBorderImage rebuild them from the static piece sets
        /// below.
        /// </summary>
        private Bitmap borderMaskImage;
        private Bitmap borderImage;
        private Bitmap selectedBorderImage;
        private Bitmap hoverBorderImage;
        /// <summary>
        /// Skin piece sets shared by every panel. The static constructor loads them once.
        /// </summary>
        private static ImagesStructure maskImages;
        private static ImagesStructure borderImages;
        private static ImagesStructure selectedImages;
        private static ImagesStructure hoverImages;
        /// <summary>
        /// Set by OnGiveFeedback when the pointer comes back over the panel during an outside drag.
        /// DragOutside then skips ending the drag with a synthetic mouse up, so the internal
        /// reorder can go on.
        /// </summary>
        private bool dragReturnedInside;
        private IContainer components;
        private bool initializing;
        /// <summary>
        /// Lower bound that both the ScaleFactor setter and the automatic factor respect.
        /// </summary>
        private float minimalScaleFactor = 0.1f;
        private bool selectionEnabled = true;
        private Color imageBorderColor = Color.LightGray;
        private bool allowDragOutside = true;
        private int horizontalSpacing = 20;
        private int verticalSpacing = 20;
        private float scaleFactor = 1f;
        private Size imageSize = new Size(150, 150);
        private VScrollBar vScrollBar = new VScrollBar();
        private int columnCount = 1;
        private int rowCount = 1;
        /// <summary>
        /// Length of one scroll animation in milliseconds. It divides the elapsed time in
        /// OnScrollTimerTick, and tweenForce is passed on to the easing function.
        /// </summary>
        private int scrollTime = 1000;
        private int tweenForce = 4;
        private Dranefen.General.Tween.TweenType tweenType = Dranefen.General.Tween.TweenType.EaseIn;
        private int imageCaptionHeight = 15;
        private int imageSeparatorHeight = 5;
        private bool allowDragDrop = true;
        private Size dragStartDistance = new Size(5, 5);
        private Color baseColor = Color.Gray;
        private Color imageCaptionColor = Color.DimGray;
        private StringFormat imageCaptionFormat = new StringFormat();
        private Dranefen.Thumbnails.ThumbnailFitTypes imageFitType = Dranefen.Thumbnails.ThumbnailFitTypes.ProportionalFit;
        private bool showImageCaption = true;
        private bool useScrollEffect = true;
        /// <summary>
        /// Shape of the stack drawn while several images are dragged: at most maxDraggedImages
        /// thumbnails, each shifted by draggedImagesOffset and rotated by a further
        /// draggedImagesAngleStep degrees.
        /// </summary>
        private int maxDraggedImages = 10;
        private Size draggedImagesOffset = new Size(3, 3);
        private int draggedImagesAngleStep = 5;
        private Color defaultBaseColor = Color.Gray;
        private SkinType baseColorType = SkinType.Inherit;
        private bool usePaintedBorder = true;
        private Color selectionColor = Color.Orange;
        private Pen keyboardFocusPen = new Pen(Color.Gray);
        private Color keyboardFocusBorderColor = Color.DimGray;
        private bool allowDropInside = true;
        /// <summary>
        /// OnGiveFeedback clears it when the pointer returns inside. The next OnQueryContinueDrag
        /// then cancels the system drag and sets it back to true.
        /// </summary>
        private bool continueDrag = true;

        /// <summary>
        /// Runs once per process, so the skin pieces are allocated and loaded a single time for all
        /// panels.
        /// </summary>
        static ImagesFlowPanel() {
            maskImages = new ImagesStructure();
            borderImages = new ImagesStructure();
            selectedImages = new ImagesStructure();
            hoverImages = new ImagesStructure();
            LoadSkinImages();
        }

        public ImagesFlowPanel() {
            // Timers are created before the scrollbar because the scrollbar's Scroll handler
            // reaches ApplyScroll, which uses scrollTimer.
            this.InitializeStyles();
            this.InitializeTimers();
            this.InitializeScrollBar();
            this.ImageCaptionFormat.Alignment = StringAlignment.Center;
            this.ImageCaptionFormat.LineAlignment = StringAlignment.Center;
            this.ImageCaptionFormat.Trimming = StringTrimming.EllipsisCharacter;
            // The images list and the two selection lists are all created with this panel as their
            // holder, so their changes call back into the IGraphicImagesListHolder members.
            this.images = new GraphicImagesList(this, false);
            this.selection = new GraphicImagesList(this, true);
            this.lassoSelection = new GraphicImagesList(this, true);
            // Replaces the pen from the field initializer with a one-pixel dotted pen in
            // keyboardFocusBorderColor.
            this.keyboardFocusPen = new Pen(this.keyboardFocusBorderColor, 1f);
            this.keyboardFocusPen.DashStyle = DashStyle.Dot;
        }

        /// <summary>
        /// With disposing true, clears the three image lists and drops every single-image reference
        /// before base disposal. It also disposes the components container, both timers, the
        /// caption format and the focus pen.
        /// </summary>
        protected override void Dispose(bool disposing) {
            if (disposing) {
                if (this.components != null) {
                    this.components.Dispose();
                }
                if (this.selection != null) {
                    this.selection.Clear();
                    this.selection = null;
                }
                if (this.lassoSelection != null) {
                    this.lassoSelection.Clear();
                    this.lassoSelection = null;
                }
                if (this.images != null) {
                    this.images.Clear();
                    this.images = null;
                }
                this.draggedImage = null;
                this.hoveredImage = null;
                this.selectionAnchor = null;
                this.keyboardFocusedImage = null;
                if (this.scrollTimer != null) {
                    this.scrollTimer.Dispose();
                }
                if (this.autoScrollTimer != null) {
                    this.autoScrollTimer.Dispose();
                }
                if (this.imageCaptionFormat != null) {
                    this.imageCaptionFormat.Dispose();
                }
                if (this.keyboardFocusPen != null) {
                    this.keyboardFocusPen.Dispose();
                }
                if (this.borderMaskImage != null) {
                    this.keyboardFocusPen.Dispose();
                }
                if (this.borderImage != null) {
                    this.keyboardFocusPen.Dispose();
                }
                if (this.selectedBorderImage != null) {
                    this.keyboardFocusPen.Dispose();
                }
                if (this.hoverBorderImage != null) {
                    this.keyboardFocusPen.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        private void InitializeStyles() {
            // ResizeRedraw repaints after every resize. AllPaintingInWmPaint with
            // OptimizedDoubleBuffer avoids flicker while the animation invalidates every 20 ms.
            // Selectable lets the panel take focus, so OnKeyDown receives keys.
            SetStyle(
                ControlStyles.ResizeRedraw |
                ControlStyles.Selectable |
                ControlStyles.AllPaintingInWmPaint |
                ControlStyles.OptimizedDoubleBuffer,
                true
            );
            this.components = new Container();
        }

        /// <summary>
        /// Contains the current selection type.
        /// </summary>
        [Browsable(false)]
        public SelectionTypes SelectionType {
            // Reads the live ModifierKeys on every access, so mouse down and mouse up can see
            // different types if the keys change in between. The comparisons are exact: Ctrl+Alt
            // or Shift+Alt match none of them and yield Single.
            get {
                if (!this.SelectionEnabled) {
                    return SelectionTypes.None;
                }
                if (ModifierKeys == (Keys.Control | Keys.Shift)) {
                    return SelectionTypes.MultipleRange;
                }
                if (ModifierKeys == Keys.Control) {
                    return SelectionTypes.Multiple;
                }
                if (ModifierKeys == Keys.Shift) {
                    return SelectionTypes.Range;
                }
                return SelectionTypes.Single;
            }
        }

        /// <summary>
        /// Contains the current selection.
        /// </summary>
        [Browsable(false)]
        public GraphicImagesList Selection {
            get {
                return selection;
            }
        }

        /// <summary>
        /// Defines whether the owner is dragging or not.
        /// </summary>
        [Browsable(false)]
        public bool IsDragging {
            get {
                return isDragging;
            }
        }

        /// <summary>
        /// Calculates the image size scaled.
        /// </summary>
        [Browsable(false)]
        public Size ScaledImageSize {
            get {
                // Casting truncates. A 150x150 ImageSize at factor 0.35 gives 52x52.
                int width = (int)(this.ImageSize.Width * this.ScaleFactor);
                int height = (int)(this.ImageSize.Height * this.ScaleFactor);
                return new Size(width, height);
            }
        }

        /// <summary>
        /// Calculates the image box size.
        /// </summary>
        [Browsable(false)]
        public Size ImageBoxSize {
            get {
                // With the defaults and captions shown, the box is 150 wide and 150 + 15 + 5 = 170
                // high.
                Size scaledImageSize = this.ScaledImageSize;
                if (this.ShowImageCaption) {
                    scaledImageSize.Height += this.ImageCaptionHeight + this.ImageSeparatorHeight;
                }
                return scaledImageSize;
            }
        }

        /// <summary>
        /// Contains ImagesFlowPanel current images.
        /// </summary>
        [Browsable(false)]
        public GraphicImagesList Images {
            get {
                return images;
            }
        }

        /// <summary>
        /// Contains the current StringFormat instance.
        /// Its initial settings are: StringAlignment.Center for Alignment and LineAlignment and StringTrimming.EllipsisCharacter for Trimming.
        /// </summary>
        [Browsable(false)]
        public StringFormat ImageCaptionFormat {
            get {
                return imageCaptionFormat;
            }
        }

        /// <summary>
        /// Contains the image that has the keyboard focus in the current selection.
        /// </summary>
        [Browsable(false)]
        public GraphicImage KeyboardFocusedImage {
            get {
                return keyboardFocusedImage;
            }
        }

        /// <summary>
        /// Defines whether the panel is lassoing or not.
        /// </summary>
        [Browsable(false)]
        public bool IsLassoing {
            get {
                return isLassoing;
            }
        }

        [Browsable(false)]
        public int HiddenImagesCount {
            get {
                return hiddenImagesCount;
            }
        }

        [DefaultValue(typeof(Size), "150,150")]
        public Size ImageSize {
            get {
                return imageSize;
            }
            set {
                if (value != imageSize) {
                    imageSize = value;
                    UpdateImages();
                }
            }
        }

        /// <summary>
        /// Horizontal spacing between images.
        /// </summary>
        [DefaultValue(20)]
        public int HorizontalSpacing {
            // Returns the stored spacing unless automatic spacing is on and automatic scaling is
            // off. That check also stops a loop: the automatic branch reads ScaledImageSize, which
            // reads ScaleFactor, which in auto mode reads HorizontalSpacing again.
            get {
                if (!autoHorizontalSpacing || autoScaleFactor) {
                    return horizontalSpacing;
                }
                int availableWidth = ClientRectangle.Width - vScrollBar.Width;
                int boxWidth = ScaledImageSize.Width + minimalHorizontalSpacing;
                // Shares the width left over after whole boxes among the gaps, one more gap than
                // columns. Example: available 503, box 150 + minimum 0: 503 % 150 = 53, 503 / 150
                // + 1 = 4 gaps, 53 / 4 = 13 with integer division, plus the minimum gives 13.
                int spacing = availableWidth % boxWidth / (availableWidth / boxWidth + 1);
                return spacing + minimalHorizontalSpacing;
            }
            set {
                // Values below MinimalHorizontalSpacing are raised to it. The layout is rebuilt
                // only when the value really changes.
                if (value != horizontalSpacing) {
                    horizontalSpacing = value;
                    if (horizontalSpacing < minimalHorizontalSpacing) {
                        horizontalSpacing = minimalHorizontalSpacing;
                    }
                    RepositionImages();
                }
            }
        }

        /// <summary>
        /// Vertical spacing between images.
        /// </summary>
        [DefaultValue(20)]
        public int VerticalSpacing {
            get {
                return verticalSpacing;
            }
            set {
                // No equality check here, so every assignment triggers a full reposition.
                verticalSpacing = value;
                RepositionImages();
            }
        }

        [DefaultValue(1f)]
        public float ScaleFactor {
            // In automatic mode, picks the largest factor at which every image cell fits the area
            // available per image, clamped to the range from minimalScaleFactor to 1. An empty
            // list yields 1.
            get {
                if (!autoScaleFactor) {
                    return scaleFactor;
                }
                if (Images.Count == 0) {
                    return 1f;
                }

                // Uses the full control size minus the system scrollbar width, not
                // ClientRectangle, for the area shared among images.
                float area = (Width - SystemInformation.VerticalScrollBarWidth) * Height;
                float areaPerImage = area / Images.Count;

                float width = ImageSize.Width;
                float height = ImageSize.Height;
                float horizontal = HorizontalSpacing;
                float vertical = VerticalSpacing;

                // Solves width·height·s² + b·s + (vertical·horizontal − areaPerImage) = 0 for its
                // positive root. Example: 600x400 area and 10 images give 24000 per image. With
                // 150x150 images and 20 spacings, b = 6000 and the root is about 0.90, so each
                // image is drawn near 135 px.
                float b = width * horizontal + height * vertical;
                double discriminant = Math.Pow(b, 2d) - 4f * width * height * (vertical * horizontal - areaPerImage);
                double root = Math.Sqrt(discriminant);

                float factor = (float)(-b + root) / (2f * width * height);

                // The negated comparison also catches NaN: a negative discriminant makes the root
                // NaN, and this line then returns 1.
                if (!(factor < 1f)) {
                    return 1f;
                }
                if (!(factor > minimalScaleFactor)) {
                    return minimalScaleFactor;
                }
                return factor;
            }
            set {
                // Values below minimalScaleFactor are ignored without error. The stored value is
                // used only while AutoScaleFactor is off.
                if (value >= minimalScaleFactor) {
                    scaleFactor = value;
                    RepositionImages();
                }
            }
        }

        [DefaultValue(typeof(Dranefen.General.Tween.TweenType), "EaseIn")]
        public Dranefen.General.Tween.TweenType TweenType {
            get {
                return tweenType;
            }
            set {
                tweenType = value;
            }
        }

        [DefaultValue(1000)]
        public int ScrollTime {
            get {
                return scrollTime;
            }
            set {
                scrollTime = value;
            }
        }

        [DefaultValue(4)]
        public int TweenForce {
            get {
                return tweenForce;
            }
            set {
                tweenForce = value;
            }
        }

        [DefaultValue(true)]
        public bool UseScrollEffect {
            get {
                return useScrollEffect;
            }
            set {
                useScrollEffect = value;
            }
        }

        [DefaultValue(true)]
        public bool ShowImageCaption {
            get {
                return showImageCaption;
            }
            set {
                // Showing or hiding captions changes ImageBoxSize height, so border images, cached
                // thumbnails and the layout are all rebuilt.
                showImageCaption = value;
                UpdateImages();
            }
        }

        [DefaultValue(true)]
        public bool AllowDragDrop {
            get {
                // Drag and drop is also reported off while selection is disabled, because a drag
                // moves the selection.
                if (SelectionEnabled) {
                    return allowDragDrop;
                }
                return false;
            }
            set {
                allowDragDrop = value;
            }
        }

        /// <summary>
        /// Contains the context menu for image context menu displaying
        /// </summary>
        [DefaultValue(null)]
        public ContextMenuStrip ImageContextMenu {
            get {
                return imageContextMenu;
            }
            set {
                imageContextMenu = value;
            }
        }
        [DefaultValue(null)]
        public ContextMenuStrip GeneralContextMenu {
            get {
                return generalContextMenu;
            }
            set {
                generalContextMenu = value;
            }
        }

        /// <summary>
        /// Sets the color used in the borders drawing.
        /// </summary>
        [DefaultValue(typeof(Color), "Gray")]
        public Color BaseColor {
            // Custom returns the stored baseColor. Inherit uses the hosting SkinnedForm's
            // BasicBaseColor when that form sets one. Every other case falls back to
            // defaultBaseColor, so an assigned baseColor takes effect only while BaseColorType is
            // Custom.
            get {
                switch (BaseColorType) {
                    case SkinType.Custom:
                        return baseColor;
                    case SkinType.Inherit:
                        if (FindForm() is SkinnedForm) {
                            SkinnedForm skinnedForm = (SkinnedForm)FindForm();
                            if (skinnedForm.SkinDesign.BasicBaseColor != Color.Empty) {
                                return skinnedForm.SkinDesign.BasicBaseColor;
                            }
                        }
                        break;
                }
                return defaultBaseColor;
            }
            set {
                // Rebuilds the border bitmaps because the painted borders depend on the base
                // color.
                baseColor = value;
                UpdateBorderImages();
                RefreshPanel();
            }
        }

        [DefaultValue(SkinType.Inherit)]
        public SkinType BaseColorType {
            get {
                return baseColorType;
            }
            set {
                baseColorType = value;
                RefreshPanel();
            }
        }

        /// <summary>
        /// Caption visualization color.
        /// This property is relavant only if ShowImageCaption is true.
        /// </summary>
        [DefaultValue(typeof(Color), "DimGray")]
        public Color ImageCaptionColor {
            get {
                return imageCaptionColor;
            }
            set {
                imageCaptionColor = value;
            }
        }

        /// <summary>
        /// Defines the caption height value.
        /// This property is relavant only if ShowImageCaption is true.
        /// </summary>
        [DefaultValue(15)]
        public int ImageCaptionHeight {
            get {
                return imageCaptionHeight;
            }
            set {
                // Heights that are not smaller than the scaled image height are ignored. At
                // ImageSize 150 and factor 0.1 the image is 15 px high, so 15 is rejected and 14
                // is accepted.
                if (value < ScaledImageSize.Height) {
                    imageCaptionHeight = value;
                    UpdateImages();
                }
            }
        }

        /// <summary>
        /// Sets the separator's height value.
        /// </summary>
        [DefaultValue(5)]
        public int ImageSeparatorHeight {
            get {
                return imageSeparatorHeight;
            }
            set {
                imageSeparatorHeight = value;
                UpdateImages();
            }
        }

        /// <summary>
        /// Contains the current image fitting type.
        /// </summary>
        [DefaultValue(typeof(Dranefen.Thumbnails.ThumbnailFitTypes), "ProportionalFit")]
        public Dranefen.Thumbnails.ThumbnailFitTypes ImageFitType {
            get {
                return imageFitType;
            }
            set {
                imageFitType = value;
                UpdateImages();
            }
        }

        /// <summary>
        /// Allows dragging outside the ImagesFlowPanel
        /// </summary>
        [DefaultValue(true)]
        public bool AllowDragOutside {
            get {
                return allowDragOutside;
            }
            set {
                allowDragOutside = value;
            }
        }

        /// <summary>
        /// The rectagle within the mouse moving is ignored when dragging.
        /// </summary>
        [Browsable(false)]
        public Size DragStartDistance {
            get {
                return dragStartDistance;
            }
            set {
                dragStartDistance = value;
            }
        }

        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public override ContextMenuStrip ContextMenuStrip {
            // The inherited strip is always hidden and any assignment is dropped. Menus are shown
            // instead through ImageContextMenu and GeneralContextMenu in OnMouseDown.
            get {
                return null;
            }
            set {
            }
        }

        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public override ContextMenu ContextMenu {
            get {
                return base.ContextMenu;
            }
            set {
                base.ContextMenu = value;
            }
        }

        /// <summary>
        /// Contains ScrollOffset current value
        /// </summary>
        [Browsable(false)]
        public int ScrollOffset {
            get {
                return scrollOffset;
            }
        }

        /// <summary>
        /// Contains VScroll current value
        /// </summary>
        [Browsable(false)]
        public bool VScroll {
            get {
                return vScroll;
            }
        }

        /// <summary>
        /// Sets the border color when image border is static.
        /// </summary>
        [DefaultValue(typeof(Color), "LightGray")]
        public Color ImageBorderColor {
            get {
                return imageBorderColor;
            }
            set {
                imageBorderColor = value;
            }
        }

        [DefaultValue(false)]
        public bool AutoHeight {
            get {
                return autoHeight;
            }
            set {
                // An auto-height panel never scrolls, so the offset goes back to the top. Fill,
                // Left and Right docking would fix the height from outside, so they are replaced
                // by None.
                scrollOffset = 0;
                autoHeight = value;
                if (Dock == DockStyle.Fill || Dock == DockStyle.Left || Dock == DockStyle.Right) {
                    Dock = DockStyle.None;
                }
                RepositionImages();
            }
        }

        public override DockStyle Dock {
            get {
                return base.Dock;
            }
            set {
                // While AutoHeight is on, Fill, Left and Right are refused without error so the
                // docking rule set by AutoHeight holds.
                if (AutoHeight) {
                    if (value == DockStyle.Fill || value == DockStyle.Left || value == DockStyle.Right) {
                        return;
                    }
                }
                base.Dock = value;
            }
        }

        [DefaultValue(true)]
        public bool SelectionEnabled {
            get {
                return selectionEnabled;
            }
            set {
                selectionEnabled = value;
                // Disabling selection clears the current selection. Enabling it again does not
                // restore that selection.
                if (!value) {
                    Selection.Clear();
                    RefreshPanel();
                }
            }
        }

        /// <summary>
        /// Calculates the horizontal spacing automatically.
        /// </summary>
        [DefaultValue(false)]
        public bool AutoHorizontalSpacing {
            get {
                return autoHorizontalSpacing;
            }
            set {
                // No reposition happens here. The new mode takes effect at the next
                // RepositionImages, for example after a resize.
                autoHorizontalSpacing = value;
            }
        }

        [DefaultValue(true)]
        public bool UsePaintedBorder {
            get {
                return usePaintedBorder;
            }
            set {
                if (value != usePaintedBorder) {
                    usePaintedBorder = value;
                    UpdateImages();
                }
            }
        }

        /// <summary>
        /// Contains selection color.
        /// Note: Effective if UsePaintedBorder is true.
        /// </summary>
        [DefaultValue(typeof(Color), "Orange")]
        public Color SelectionColor {
            get {
                return selectionColor;
            }
            set {
                selectionColor = value;
                UpdateSelectedBorderImage();
            }
        }

        [Browsable(false)]
        public Pen KeyboardFocusPen {
            get {
                return keyboardFocusPen;
            }
            set {
                keyboardFocusPen = value;
            }
        }

        [DefaultValue(typeof(Color), "DimGray")]
        public Color KeyboardFocusBorderColor {
            get {
                return keyboardFocusBorderColor;
            }
            set {
                // Recolors whichever pen KeyboardFocusPen currently holds, including one assigned
                // from outside.
                keyboardFocusBorderColor = value;
                keyboardFocusPen.Color = value;
            }
        }

        /// <summary>
        /// Defines the minimun allowed horizontal spacing.
        /// </summary>
        [DefaultValue(0)]
        public int MinimalHorizontalSpacing {
            get {
                return minimalHorizontalSpacing;
            }
            set {
                // Negative values are ignored. The stored horizontalSpacing is not raised to a new
                // minimum here; only the HorizontalSpacing setter clamps it.
                if (value >= 0) {
                    if (value != minimalHorizontalSpacing) {
                        minimalHorizontalSpacing = value;
                        RepositionImages();
                    }
                }
            }
        }

        [DefaultValue(false)]
        public bool IncludeCaptionInSelection {
            get {
                return includeCaptionInSelection;
            }
            set {
                includeCaptionInSelection = value;
            }
        }

        [DefaultValue(true)]
        public bool AllowDropInside {
            get {
                return allowDropInside;
            }
            set {
                allowDropInside = value;
            }
        }

        [DefaultValue(false)]
        public bool VScrollAlwaysVisible {
            get {
                return vScrollAlwaysVisible;
            }
            set {
                // UpdateScrollBar applies this flag only in its no-overflow branch, where it
                // decides whether the disabled bar stays visible.
                vScrollAlwaysVisible = value;
                UpdateScrollBar();
            }
        }

        [DefaultValue(false)]
        public bool AutoScaleFactor {
            get {
                return autoScaleFactor;
            }
            set {
                autoScaleFactor = value;
                RepositionImages();
            }
        }

        [DefaultValue(0.1f)]
        public float MinimalScaleFactor {
            get {
                return minimalScaleFactor;
            }
            set {
                // Not validated and does not trigger a reposition. It affects later ScaleFactor
                // reads and later setter checks.
                minimalScaleFactor = value;
            }
        }

        private void InitializeScrollBar() {
            // The bar stays hidden until UpdateScrollBar finds content taller than the panel.
            vScrollBar.TabStop = true;
            vScrollBar.Visible = false;
            vScrollBar.Scroll += new ScrollEventHandler(OnScrollBarScroll);
            vScrollBar.GotFocus += new EventHandler(OnScrollBarGotFocus);
            this.Controls.Add(vScrollBar);
        }

        /// <summary>
        /// Hands focus straight back to the panel so key presses keep reaching OnKeyDown and the
        /// arrow-key navigation.
        /// </summary>
        private void OnScrollBarGotFocus(object sender, EventArgs e) {
            this.Focus();
        }

        private void OnScrollBarScroll(object sender, ScrollEventArgs e) {
            ApplyScroll();
        }

        private void ApplyScroll() {
            ApplyScroll(true);
        }

        /// <summary>
        /// The target is the negated bar value, because scrollOffset is added to image Y. A bar
        /// value of 300 moves the content up by 300 px. With animation the timer eases from the
        /// current offset. Without it, any running animation stops and the offset jumps to the
        /// target.
        /// </summary>
        private void ApplyScroll(bool animate) {
            scrollTarget = -vScrollBar.Value;
            if (animate && UseScrollEffect) {
                scrollStart = scrollOffset;
                scrollStartTime = Environment.TickCount;
                scrollTimer.Start();
            } else {
                scrollTimer.Stop();
                scrollOffset = scrollTarget;
                RefreshPanel();
            }
        }

        /// <summary>
        /// Counts rows of visible images and compares their total height with the panel. Example:
        /// 25 visible images in 4 columns need 7 rows. With a 170 px box and 20 px spacing that is
        /// 1330 px, so a 500 px panel overflows by 830.
        /// </summary>
        private void UpdateScrollBar() {
            if (columnCount == 0) {
                return;
            }
            Size boxSize = ImageBoxSize;
            int visibleCount = images.Count - hiddenImagesCount;
            int rows;
            if (columnCount != 0) {
                rows = visibleCount / columnCount;
            } else {
                rows = 0;
            }
            if (visibleCount % columnCount > 0) {
                rows++;
            }
            int overflow = rows * (boxSize.Height + VerticalSpacing) - Height;
            vScrollBar.Location = new Point(Width - SystemInformation.VerticalScrollBarWidth, 0);
            vScrollBar.Height = Height;

            if (overflow > 0) {
                // One small step is one box height and one page is five box heights, independent
                // of the panel height.
                int largeChange = boxSize.Height * 5;
                int smallChange = boxSize.Height;
                vScroll = true;
                // A huge temporary Maximum is set first. The scrollbar reports LargeChange as at
                // most the range, and the next lines read LargeChange back, so the old smaller
                // range must not clip it.
                vScrollBar.Maximum = 10000000;
                vScrollBar.LargeChange = largeChange;
                vScrollBar.SmallChange = smallChange;
                // Makes the highest reachable value, Maximum − LargeChange + 1, equal to the
                // overflow. For 830 px overflow and LargeChange 850, Maximum becomes 1681 and the
                // furthest value is 832.
                vScrollBar.Maximum = overflow + vScrollBar.LargeChange + 1;
                // If the content shrank below the current position, clamps to the new end and
                // jumps there without animation. Otherwise the offset eases to the bar value.
                if (vScrollBar.Value + vScrollBar.LargeChange - 1 > vScrollBar.Maximum) {
                    vScrollBar.Value = vScrollBar.Maximum - vScrollBar.LargeChange + 1;
                    ApplyScroll(false);
                } else {
                    ApplyScroll();
                }
                vScrollBar.Visible = true;
                vScrollBar.Enabled = true;
            } else {
                // No overflow: any animation stops, the view returns to the top and the bar is
                // disabled.
                scrollTimer.Stop();
                vScroll = false;
                scrollOffset = 0;
                vScrollBar.Enabled = false;
                vScrollBar.Visible = vScrollAlwaysVisible;
                vScrollBar.Maximum = 0;
                RefreshPanel();
            }
        }

        public void ScrollToDistance(int scrollDistance) {
            ScrollToDistance(scrollDistance, true);
        }

        /// <summary>
        /// Positive distances scroll down. The bar value is clamped to the range from Minimum to
        /// Maximum − LargeChange + 1. Example: value 800 plus 100 with a reachable end of 832 stops
        /// at 832.
        /// </summary>
        public void ScrollToDistance(int scrollDistance, bool useScrollEffect) {
            if (scrollDistance < 0) {
                if (vScrollBar.Value + scrollDistance > vScrollBar.Minimum) {
                    vScrollBar.Value = vScrollBar.Value + scrollDistance;
                } else {
                    vScrollBar.Value = vScrollBar.Minimum;
                }
            } else {
                if (vScrollBar.Value + scrollDistance < vScrollBar.Maximum - vScrollBar.LargeChange + 1) {
                    vScrollBar.Value += scrollDistance;
                } else {
                    vScrollBar.Value = vScrollBar.Maximum - vScrollBar.LargeChange + 1;
                }
            }
            ApplyScroll(useScrollEffect);
        }

        public void ScrollToStart() {
            ScrollToStart(true);
        }

        public void ScrollToStart(bool useScrollEffect) {
            // A distance of −Maximum always takes the clamp branch, so the view lands on Minimum
            // whatever the current value is.
            ScrollToDistance(-vScrollBar.Maximum, useScrollEffect);
        }

        public void ScrollToEnd() {
            ScrollToEnd(true);
        }

        public void ScrollToEnd(bool useScrollEffect) {
            // A distance of +Maximum always hits the clamp to the reachable end.
            ScrollToDistance(vScrollBar.Maximum, useScrollEffect);
        }

        protected override bool IsInputKey(Keys keyData) {
            // Treats every key as input, so arrows, Tab and page keys go to OnKeyDown instead of
            // moving focus to other controls.
            return true;
        }

        protected override void OnKeyDown(KeyEventArgs e) {
            // Keys are ignored entirely while selection is disabled or an internal drag is
            // running.
            if (!selectionEnabled || isDragging) {
                return;
            }
            HandleNavigationKey(e);
            switch (e.KeyCode) {
                // Page Up and Page Down scroll by one scaled image height with animation, not by
                // one visible page.
                case Keys.Prior:
                    ScrollToDistance(-ScaledImageSize.Height);
                    break;
                case Keys.Next:
                    ScrollToDistance(ScaledImageSize.Height);
                    break;
            }
            // Requires Ctrl alone: Ctrl+Shift+A does not select all.
            if (e.Modifiers == Keys.Control) {
                switch (e.KeyCode) {
                    case Keys.A:
                        this.SelectAll();
                        break;
                    case Keys.D:
                        this.DeselectAll();
                        break;
                }
            }
            base.OnKeyDown(e);
        }

        /// <summary>
        /// Both timers tick every 20 ms, about fifty updates a second. They start stopped.
        /// </summary>
        private void InitializeTimers() {
            this.scrollTimer = new Timer();
            this.scrollTimer.Tick += new EventHandler(this.OnScrollTimerTick);
            this.scrollTimer.Interval = 20;
            this.autoScrollTimer = new Timer();
            this.autoScrollTimer.Tick += new EventHandler(this.OnAutoScrollTimerTick);
            this.autoScrollTimer.Interval = 20;
        }

        /// <summary>
        /// Runs only during a lasso, between OnMouseMove and OnMouseUp. The speed grows with the
        /// distance outside the panel: a pointer 40 px above the top scrolls up 20 px per tick
        /// without animation. Between the top and bottom edges nothing happens.
        /// </summary>
        private void OnAutoScrollTimerTick(object sender, EventArgs e) {
            if (AutoHeight) {
                return;
            }

            if (mouseLocation.Y < 0) {
                int distance = -mouseLocation.Y / 2;
                ScrollToDistance(-distance, false);
                return;
            }

            if (mouseLocation.Y > Height) {
                int distance = (mouseLocation.Y - Height) / 2;
                ScrollToDistance(distance, false);
            }
        }

        private void OnScrollTimerTick(object sender, EventArgs e) {
            // Example: 250 ms into a 1000 ms scroll gives progress 0.25. Progress is clamped at 1
            // so late ticks finish on the target.
            float progress = (float)(Environment.TickCount - scrollStartTime) / (float)scrollTime;
            if (progress > 1f) {
                progress = 1f;
            }

            float eased = Dranefen.General.Tween.Ease(TweenType, progress, TweenForce);

            // Interpolates between the start and target offsets with the eased progress. The timer
            // stops once the truncated offset equals the target.
            this.scrollOffset = (int)(eased * (scrollTarget - scrollStart) + scrollStart);

            if (this.scrollOffset == this.scrollTarget) {
                this.scrollTimer.Stop();
            }
            // Invalidates directly because RefreshPanel skips invalidation while this timer is
            // enabled.
            Invalidate();
        }

        protected override void OnSizeChanged(EventArgs e) {
            RepositionImages();
            base.OnSizeChanged(e);
        }

        protected override void OnMouseDown(MouseEventArgs e) {
            // Takes focus so later keys arrive here, and drops keyboard focus so navigation
            // restarts from the anchor.
            Focus();
            this.keyboardFocusedImage = null;
            this.mouseDownLocation = e.Location;
            GraphicImage image = GetImageAt(e.Location);
            if (image != null) {
                // Only a press on an unselected image changes the selection here. Pressing an
                // already selected image keeps the whole selection so a group drag can start, and
                // the mouse up settles the click.
                if (!this.Selection.Contains(image)) {
                    switch (SelectionType) {
                        case SelectionTypes.Single:
                            this.Selection.Clear();
                            image.Select();
                            this.selectionAnchor = image;
                            break;
                        case SelectionTypes.Multiple:
                            image.Select();
                            this.selectionAnchor = image;
                            break;
                    }
                    this.selectionChangedOnMouseDown = true;
                }
                // Range replaces the selection with anchor-to-image. MultipleRange adds that span
                // to the existing selection. The anchor itself is not moved.
                if (SelectionType == SelectionTypes.Range || SelectionType == SelectionTypes.MultipleRange) {
                    if (this.Images.Count > 0 && this.selectionAnchor == null) {
                        this.selectionAnchor = this.Images[0];
                    }
                    if (SelectionType == SelectionTypes.Range) {
                        this.Selection.Clear();
                    }
                    // SelectRange raises SelectionChanged but does not repaint; the RefreshPanel
                    // at the end of this handler covers it.
                    SelectRange(this.Images.IndexOf(this.selectionAnchor), this.Images.IndexOf(image));
                }
                OnImageMouseDown(this, new ImageMouseEventArgs(image, e));
                // Only the left button arms drag detection in OnMouseMove.
                if (e.Button == MouseButtons.Left) {
                    isMouseDown = true;
                }
                if (e.Button == MouseButtons.Right) {
                    if (ImageContextMenu != null) {
                        ImageContextEventArgs args = new ImageContextEventArgs(image, e.Location);
                        this.OnImageContextShowing(this, args);

                        // The menu is checked again because a ImageContextShowing handler may
                        // cancel or clear it.
                        if (args.Cancel == false && this.ImageContextMenu != null) {
                            this.ImageContextMenu.Show(PointToScreen(e.Location));
                        }
                    }
                }
            } else {
                if (e.Button == MouseButtons.Left && SelectionEnabled) {
                    // A lasso in Single mode starts from an empty selection. With Ctrl held the
                    // selection is kept so the lasso can toggle images on release.
                    if (SelectionType == SelectionTypes.Single) {
                        Selection.Clear();
                    }
                    isLassoing = true;
                    lassoRectangle = Rectangle.Empty;
                    // Converts to content coordinates by subtracting the non-positive offset. A
                    // press at y 100 with offset −300 is stored as y 400.
                    lassoStart = new Point(e.Location.X, e.Location.Y - ScrollOffset);
                }
                if (e.Button == MouseButtons.Right) {
                    ContextEventArgs args = new ContextEventArgs(e.Location);
                    this.OnGeneralContextShowing(this, args);

                    if (args.Cancel == false && this.GeneralContextMenu != null) {
                        this.GeneralContextMenu.Show(PointToScreen(e.Location));
                    }
                }
            }
            RefreshPanel();
            base.OnMouseDown(e);
        }

        protected override void OnMouseUp(MouseEventArgs e) {
            this.Cursor = CustomCursors.Default;
            this.isMouseDown = false;
            // A release during an internal drag only drops the images and skips all selection
            // logic; OnMouseUp returns straight after dropping.
            if (this.isDragging) {
                DropDraggedImages(e.Location);
                return;
            }
            if (isLassoing) {
                foreach (GraphicImage image in this.lassoSelection) {
                    // Multiple toggles each lassoed image, while Single and Range select them all.
                    // MultipleRange has no case, so a lasso with Ctrl+Shift leaves the selection
                    // unchanged.
                    switch (this.SelectionType) {
                        case SelectionTypes.Multiple:
                            if (image.Selected) {
                                image.Deselect();
                            } else {
                                image.Select();
                            }
                            break;
                        case SelectionTypes.Single:
                        case SelectionTypes.Range:
                            image.Select();
                            break;
                    }
                }
                this.lassoSelection.Clear();
                this.OnSelectionChanged(this, EventArgs.Empty);
            } else {
                GraphicImage image = GetImageAt(e.Location);
                if (image != null) {
                    // Skipped when the press already selected this image, so one Ctrl click does
                    // not select and then deselect.
                    if (!this.selectionChangedOnMouseDown) {
                        switch (this.SelectionType) {
                            case SelectionTypes.Multiple:
                                if (image.Selected) {
                                    image.Deselect();
                                } else {
                                    image.Select();
                                }
                                break;
                            case SelectionTypes.Single:
                                image.Select();
                                break;
                        }
                    }

                    OnImageMouseUp(this, new ImageMouseEventArgs(image, e));
                }
            }
            // These resets run after every release that is not a drop, so the next press starts
            // from a clean state.
            this.isLassoing = false;
            this.selectionChangedOnMouseDown = false;
            this.autoScrollTimer.Stop();
        }

        protected override void OnMouseClick(MouseEventArgs e) {
            GraphicImage image = GetImageAt(e.Location);
            if (image != null) {
                OnImageMouseClick(this, new ImageMouseEventArgs(image, e));
            }
        }

        protected override void OnMouseDoubleClick(MouseEventArgs e) {
            GraphicImage image = GetImageAt(e.Location);
            if (image != null) {
                OnImageMouseDoubleClick(this, new ImageMouseEventArgs(image, e));
            }
            base.OnMouseDoubleClick(e);
        }

        protected override void OnMouseMove(MouseEventArgs e) {
            this.mouseLocation = e.Location;
            if (isMouseDown) {
                int distanceX = Math.Abs(this.mouseLocation.X - this.mouseDownLocation.X);
                int distanceY = Math.Abs(this.mouseLocation.Y - this.mouseDownLocation.Y);
                // Both axes must pass the threshold. A purely horizontal move of 50 px never
                // starts a drag, while 6 px by 6 px does with the default 5x5.
                if (distanceX > this.DragStartDistance.Width && distanceY > this.DragStartDistance.Height) {
                    // The dragged image is the one under the original press point, not the one now
                    // under the pointer.
                    GraphicImage pressedImage = GetImageAt(this.mouseDownLocation);
                    if (AllowDragDrop) {
                        if (!this.isDragging && pressedImage != null) {
                            StartDrag(pressedImage);
                        }
                    }
                }
            }

            GraphicImage image = GetImageAt(e.Location);

            if (image != null) {
                hoveredImage = image;
                this.Cursor = CustomCursors.Hand;
                OnImageMouseMove(this, new ImageMouseEventArgs(image, e));
            } else {
                hoveredImage = null;
                if (this.isDragging) {
                    this.Cursor = CustomCursors.Hand;
                } else {
                    if (!this.isLassoing) {
                        this.Cursor = CustomCursors.Default;
                    }
                }
            }

            // Repaints on every move so hover borders follow the pointer. While an animation runs
            // the timer repaints instead.
            RefreshPanel();

            if (this.isLassoing) {
                this.Cursor = CustomCursors.Select;
                Point point = new Point(e.Location.X, e.Location.Y - ScrollOffset);

                int left;
                int top;
                // Normalizes the two corners into a top-left point and a positive size. Start
                // (200,400) and point (120,300) give left 120, top 300 and size 80x100.
                if (point.X <= this.lassoStart.X) {
                    left = point.X;
                } else {
                    left = this.lassoStart.X;
                }
                if (point.Y > this.lassoStart.Y) {
                    top = this.lassoStart.Y;
                } else {
                    top = point.Y;
                }

                Size size = new Size(Math.Abs(point.X - this.lassoStart.X), Math.Abs(point.Y - this.lassoStart.Y));
                this.lassoRectangle = new Rectangle(new Point(left, top), size);
                // The lasso selection is rebuilt from scratch on each move, so images leave it
                // again when the rectangle shrinks.
                FindImagesInRectangle(this.lassoSelection, this.lassoRectangle);
                if (!this.autoScrollTimer.Enabled) {
                    this.autoScrollTimer.Start();
                }
            } else {
                // A pointer outside the panel hands an internal drag to the system drag loop.
                // DragOutside does nothing when no drag is running.
                if (!IsMouseInside()) {
                    DragOutside(e);
                }
            }
            base.OnMouseMove(e);
        }

        protected override void OnMouseWheel(MouseEventArgs e) {
            if (!AutoHeight) {
                // The wheel delta is negated, so rolling away from the user (positive delta)
                // scrolls up by that many pixels.
                ScrollToDistance(-e.Delta);
            }
            base.OnMouseWheel(e);
        }

        protected override void OnMouseLeave(EventArgs e) {
            this.Cursor = CustomCursors.Default;
            // A synthetic point at (−10,−10) lies outside the panel, so a drag that leaves quickly
            // still passes to the system drag loop.
            if (isDragging) {
                DragOutside(new MouseEventArgs(Control.MouseButtons, 0, -10, -10, 0));
            }
            hoveredImage = null;
            RefreshPanel();
            base.OnMouseLeave(e);
        }

        protected override void OnPaint(PaintEventArgs e) {
            Size size = Size;
            Size boxSize = ImageBoxSize;
            e.Graphics.InterpolationMode = InterpolationMode.Default;
            for (int i = 0; i < this.images.Count; i++) {
                GraphicImage image = this.images[i];
                if (!image.Visible) {
                    continue;
                }
                Point location = image.Location;
                location.Y += ScrollOffset;
                // Skips images that are hidden or fully outside the visible band after scrolling.
                if (location.Y + boxSize.Height < 0 || location.Y > size.Height) {
                    continue;
                }
                if (image.Equals(this.hoveredImage) && !isLassoing) {
                    image.IsHover = true;

                    // Marks the drop gap with a black line: left of the hovered box when it comes
                    // before the dragged image, right of it when it comes at or after it. This
                    // matches where SetImageIndex will put the image.
                    if (this.isDragging && this.allowDropInside) {
                        int draggedIndex = this.images.IndexOf(this.draggedImage);
                        int index = this.images.IndexOf(image);

                        int offset;
                        if (index >= draggedIndex) {
                            offset = boxSize.Width + HorizontalSpacing;
                        } else {
                            offset = 0;
                        }
                        Pen pen = new Pen(Color.Black);
                        Point start = new Point(offset + location.X - HorizontalSpacing / 2, location.Y);
                        Point end = new Point(offset + location.X - HorizontalSpacing / 2, location.Y + boxSize.Height);
                        e.Graphics.DrawLine(pen, start, end);
                    }
                }

                image.DrawThumbnailImage(e, location, boxSize);
                // IsHover is set just for this draw call and reset at once, so it never lasts
                // beyond the current paint.
                image.IsHover = false;
            }

            if (this.isDragging && !this.isDraggingOutside) {
                float opacity = 1f;
                this.draggedImage.IsDragged = true;
                Point point = this.mouseLocation;
                // A single image is drawn opaque at the pointer. Several images are drawn as a
                // fanned stack under it.
                if (this.Selection.Count <= 1) {
                    this.draggedImage.DrawThumbnailImage(e, point, boxSize, opacity);
                } else {
                    int count = this.maxDraggedImages;
                    Size offset = this.draggedImagesOffset;
                    Point stackPoint = point;
                    if (this.Selection.Count < count) {
                        count = this.Selection.Count;
                    }

                    // Example with 4 selected: count 4 and step 5 give three background images at
                    // angles 15, 10 and 5 with alphas 0.25, 0.5 and 0.75, shifted +6, +3 and 0 px
                    // from the pointer. The dragged image then comes on top at no extra angle.
                    float angle = (count - 1) * this.draggedImagesAngleStep;
                    float alpha = 1f / count;
                    stackPoint.X = stackPoint.X + offset.Width * (count - 1);
                    stackPoint.Y = stackPoint.Y + offset.Height * (count - 1);
                    for (int i = 0; i < count - 1; i++) {
                        GraphicImage selected = this.Selection[i];
                        if (!selected.Equals(this.draggedImage)) {
                            stackPoint.X -= offset.Width;
                            stackPoint.Y -= offset.Height;
                            selected.IsDragged = true;
                            selected.DrawThumbnailImage(e, stackPoint, boxSize, alpha, angle);
                            selected.IsDragged = false;
                            angle -= this.draggedImagesAngleStep;
                            alpha += 1f / count;
                        } else {
                            // The dragged image is drawn last on top, so when it appears among the
                            // first entries it is skipped and count grows to take one more
                            // selected image.
                            count++;
                        }
                    }
                    this.draggedImage.IsDragged = true;
                    this.draggedImage.DrawThumbnailImage(e, point, boxSize, opacity);
                }
                this.draggedImage.IsDragged = false;
            }
            if (this.isLassoing) {
                Rectangle rectangle = this.lassoRectangle;
                // The lasso is kept in content coordinates and is converted back to view
                // coordinates for drawing, then filled with a faint BaseColor and outlined.
                rectangle.Y += ScrollOffset;
                SolidBrush brush = new SolidBrush(Color.FromArgb(20, BaseColor));
                e.Graphics.FillRectangle(brush, rectangle);

                Pen pen = new Pen(BaseColor, 1f);
                e.Graphics.DrawRectangle(pen, rectangle);
            }

            base.OnPaint(e);
        }

        protected override void OnPaintBackground(PaintEventArgs e) {
            base.OnPaintBackground(e);
        }

        private void RefreshPanel() {
            // Skips invalidation while the scroll animation runs, because each timer tick
            // invalidates anyway.
            if (!this.scrollTimer.Enabled) {
                Invalidate();
            }
        }

        private void StartDrag(int index) {
            StartDrag(this.images[index]);
        }

        /// <summary>
        /// Selects the pressed image and records it as draggedImage. OnPaint draws that image at
        /// the pointer and the drop reorders around it.
        /// </summary>
        private void StartDrag(GraphicImage image) {
            image.Select();
            this.draggedImage = image;
            this.isDragging = true;
        }

        /// <summary>
        /// Finds the drop target index. It is −1 when dropping inside is off or the pointer is over
        /// no image, and then nothing moves. Several selected images move as a group; a single one
        /// moves and raises ImageDropped only if its index changes. The drag state is always
        /// cleared. The return value reports whether a target was found.
        /// </summary>
        private bool DropDraggedImages(Point point) {
            bool dropped = true;
            int index = -1;
            if (this.allowDropInside) {
                index = this.GetIndexAt(point);
            }
            if (index == -1) {
                dropped = false;
            } else {
                if (this.Selection.Count > 1) {
                    MoveSelection(index);
                } else {
                    if (GetIndexOf(draggedImage) != index) {
                        SetImageIndex(draggedImage, GetIndexAt(point));
                        OnImageDropped(this, new ImageDropEventArgs(draggedImage, point));
                    }
                }
            }
            isDragging = false;
            draggedImage = null;
            RefreshPanel();
            return dropped;
        }

        private void DragOutside(MouseEventArgs e) {
            if (isDragging) {
                if (this.allowDragOutside) {
                    RefreshPanel();
                    this.isDraggingOutside = true;
                    // DoDragDrop blocks until the system drag ends and offers the Selection list
                    // as the drag data.
                    DragDropEffects effects = DoDragDrop(this.Selection, DragDropEffects.Copy | DragDropEffects.Move | DragDropEffects.Link);
                    // If the pointer never came back, the original move event is replayed as a
                    // release to end the internal drag. Its point lies outside the panel, so no
                    // reorder happens.
                    if (!this.dragReturnedInside) {
                        OnMouseUp(e);
                    }
                    dragReturnedInside = false;
                    isDraggingOutside = false;
                    // A Move accepted by the target removes the dragged images from this panel.
                    // Any accepted effect clears the selection.
                    if (effects == DragDropEffects.Move) {
                        foreach (GraphicImage image in Selection) {
                            Images.Remove(image);
                        }
                    }
                    if (effects != DragDropEffects.None) {
                        Selection.Clear();
                    }
                }
            }
        }

        protected override void OnGiveFeedback(GiveFeedbackEventArgs gfbevent) {
            // A pointer back over the panel during a system drag flags the drag for cancellation
            // in OnQueryContinueDrag and keeps the internal drag alive.
            if (IsMouseInside()) {
                this.continueDrag = false;
                this.dragReturnedInside = true;
            }
            base.OnGiveFeedback(gfbevent);
        }

        protected override void OnQueryContinueDrag(QueryContinueDragEventArgs qcdevent) {
            // Cancels the system drag once after a return inside. The flag is then set back so
            // later drags continue normally.
            if (this.continueDrag == false) {
                qcdevent.Action = DragAction.Cancel;
            }
            this.continueDrag = true;
        }

        /// <summary>
        /// Uses the current cursor position in screen coordinates rather than event coordinates, so
        /// it also works from drag feedback calls that carry no mouse location.
        /// </summary>
        private bool IsMouseInside() {
            Point mousePosition = Control.MousePosition;
            Rectangle bounds = new Rectangle(PointToScreen(default(Point)), Size);
            return Dranefen.General.Geometry.IsPointInRectangle(mousePosition, bounds);
        }

        public event ImageMouseHandler ImageMouseDown;

        /// <summary>
        /// The raise methods for the image mouse events are public, so other code can raise these
        /// events with any sender.
        /// </summary>
        public void OnImageMouseDown(object sender, ImageMouseEventArgs e) {
            if (ImageMouseDown != null) {
                ImageMouseDown(sender, e);
            }
        }

        public event ImageMouseHandler ImageMouseUp;

        public void OnImageMouseUp(object sender, ImageMouseEventArgs e) {
            if (ImageMouseUp != null) {
                ImageMouseUp(sender, e);
            }
        }

        public event ImageMouseHandler ImageMouseMove;

        public void OnImageMouseMove(object sender, ImageMouseEventArgs e) {
            if (ImageMouseMove != null) {
                ImageMouseMove(sender, e);
            }
        }

        public event ImageMouseHandler ImageMouseClick;

        public void OnImageMouseClick(object sender, ImageMouseEventArgs e) {
            if (ImageMouseClick != null) {
                ImageMouseClick(sender, e);
            }
        }

        public event ImageMouseHandler ImageMouseDoubleClick;

        public void OnImageMouseDoubleClick(object sender, ImageMouseEventArgs e) {
            if (ImageMouseDoubleClick != null) {
                ImageMouseDoubleClick(sender, e);
            }
        }

        public event ImageDroppedHandler ImageDropped;

        public void OnImageDropped(object sender, ImageDropEventArgs e) {
            if (ImageDropped != null) {
                ImageDropped(sender, e);
            }
        }

        /// <summary>
        /// Select a range based on images
        /// </summary>
        /// <param name="startImage">First limit</param>
        /// <param name="endImage">Last limit</param>
        public void SelectRange(GraphicImage startImage, GraphicImage endImage) {
            // Contains is checked before IndexOf, so neither index passed on can be −1. If either
            // image is not in the list, an exception is thrown.
            if (Images.Contains(startImage) && Images.Contains(endImage)) {
                SelectRange(Images.IndexOf(startImage), Images.IndexOf(endImage));
                return;
            }
            string message = "TwBuAGUAIABvAGYAIAB0AGgAZQAgAGkAbQBhAGcAZQBzACAAaQBzACAAbgBvAHQAIABwAGEAcgB0ACAAbwBmACAAYwB1AHIAcgBlAG4AdAAgAGkAbQBhAGcAZQBzACAAYwBvAGwAbABlAGMAdABpAG8AbgA=";
            throw new Exception(c.w(message));
        }

        /// <summary>
        /// Select a range based on indexes
        /// </summary>
        /// <param name="startIndex">First limit</param>
        /// <param name="endIndex">Last limit</param>
        public void SelectRange(int startIndex, int endIndex) {
            // Order-independent and inclusive at both ends: (7, 3) is swapped and selects indexes
            // 3 through 7, five images. Both indexes must be valid positions in the images list.
            if (startIndex > endIndex) {
                int temp = endIndex;
                endIndex = startIndex;
                startIndex = temp;
            }
            for (int i = startIndex; i <= endIndex; i++) {
                GraphicImage image = this.images[i];
                // Already selected images are skipped, and SelectionChanged is raised once for the
                // whole range. There is no repaint here; callers refresh.
                if (!Selection.Contains(image)) {
                    Selection.Add(image);
                    image.Select();
                }
            }
            OnSelectionChanged(this, EventArgs.Empty);
        }

        /// <summary>
        /// Remove the current selection from the images list.
        /// </summary>
        public void RemoveSelection() {
            // Removes every selected image from the list, then lays out once and raises
            // SelectionChanged.
            for (int i = 0; i < Selection.Count; i++) {
                Images.Remove(Selection[i]);
            }
            RepositionImages();
            OnSelectionChanged(this, EventArgs.Empty);
        }

        /// <summary>
        /// Gathers the selected images right after the first selected one and keeps their order.
        /// Example: with selected images at 1, 4 and 6, image 4 moves to 2 and image 6 to 3. Each
        /// move only shifts images between groupIndex and i to the right, so the loop visits every
        /// remaining image exactly once.
        /// </summary>
        public void GroupSelection() {
            if (Selection.Count > 1) {
                int groupIndex = -1;
                for (int i = 0; i < images.Count; i++) {
                    GraphicImage image = images[i];
                    if (image.Selected) {
                        int index = images.IndexOf(image);
                        if (groupIndex == -1) {
                            groupIndex = index;
                        } else {
                            groupIndex++;
                            SetImageIndex(image, groupIndex);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Selects all image boxes in the current ImagesFlowPanel.
        /// </summary>
        public void SelectAll() {
            // Selects through each image rather than editing the list directly, then raises
            // SelectionChanged once and repaints.
            for (int i = 0; i < this.images.Count; i++) {
                this.images[i].Select();
            }
            this.OnSelectionChanged(this, EventArgs.Empty);
            RefreshPanel();
        }

        /// <summary>
        /// Deselects all image boxes in the current ImagesFlowPanel.
        /// </summary>
        public void DeselectAll() {
            for (int i = 0; i < this.images.Count; i++) {
                this.images[i].Deselect();
            }
            this.OnSelectionChanged(this, EventArgs.Empty);
            RefreshPanel();
        }

        /// <summary>
        /// Clears the target list first. Bounds are in content coordinates, like the lasso
        /// rectangle, and cover only the image unless IncludeCaptionInSelection adds the caption
        /// area. The test counts touching edges as overlap.
        /// </summary>
        private void FindImagesInRectangle(GraphicImagesList list, Rectangle area) {
            Size size = ScaledImageSize;
            list.Clear();
            for (int i = 0; i < images.Count; i++) {
                GraphicImage image = images[i];
                Rectangle bounds = new Rectangle(image.Location, size);
                if (includeCaptionInSelection) {
                    bounds = new Rectangle(image.Location, ImageBoxSize);
                }
                if (!(bounds.Left > area.Right || bounds.Right < area.Left || bounds.Top > area.Bottom || bounds.Bottom < area.Top)) {
                    list.Add(image);
                }
            }
        }

        /// <summary>
        /// Moves selected image boxes to a new position.
        /// </summary>
        /// <param name="startIndex">Position where the selected images starts.</param>
        public void MoveSelection(int startIndex) {
            if (Selection.Count > 0) {
                // Replaces the selection field with a copy in list order, so the Selection
                // property returns that new list from now on.
                selection = GetSortedSelection();
                // Moving forward goes front to back and moving back goes back to front, so the
                // group keeps its order. Forward example: [0,1,2,3,4,5] with 1 and 2 moved to 4
                // gives [0,3,4,1,2,5]. Backward example: 3 and 4 moved to 1 gives [0,3,4,1,2,5].
                if (images.IndexOf(Selection[0]) < startIndex) {
                    for (int i = 0; i < Selection.Count; i++) {
                        SetImageIndex(Selection[i], startIndex);
                    }
                    return;
                }

                for (int i = Selection.Count - 1; i >= 0; i--) {
                    SetImageIndex(Selection[i], startIndex);
                }
            }
        }

        /// <summary>
        /// Built from each image's Selected flag in list order, not from the Selection list's own
        /// order.
        /// </summary>
        public GraphicImagesList GetSortedSelection() {
            GraphicImagesList sorted = new GraphicImagesList(this, true);
            for (int i = 0; i < images.Count; i++) {
                GraphicImage image = images[i];
                if (image.Selected) {
                    sorted.Add(image);
                }
            }
            return sorted;
        }

        private void HandleNavigationKey(KeyEventArgs e) {
            if (e.KeyCode != Keys.Left && e.KeyCode != Keys.Right && e.KeyCode != Keys.Up &&
                e.KeyCode != Keys.Down && e.KeyCode != Keys.Space) {
                return;
            }
            // Starts from the keyboard-focused image, then from the anchor, then from index 0.
            if (this.Images.Count == 0) {
                return;
            }
            int previousIndex = 0;
            int index = 0;
            if (this.keyboardFocusedImage != null) {
                index = this.Images.IndexOf(this.keyboardFocusedImage);
            } else {
                if (this.selectionAnchor != null) {
                    index = Images.IndexOf(selectionAnchor);
                }
            }
            previousIndex = index;

            switch (e.KeyCode) {
                case Keys.Left:
                    index--;
                    break;
                case Keys.Right:
                    index++;
                    break;
                case Keys.Up:
                    // Up and down jump by columnCount. Moves that leave the list keep the old
                    // index: with 10 images in 4 columns, Down from 8 would give 12 and stays at
                    // 8. Left and Right wrap across rows. Space keeps the index.
                    index -= columnCount;
                    break;
                case Keys.Down:
                    index += columnCount;
                    break;
            }
            if (index < 0) {
                index = previousIndex;
            }
            if (index > this.Images.Count - 1) {
                index = previousIndex;
            }
            this.keyboardFocusedImage = Images[index];

            int distance = 0;
            Point location = this.keyboardFocusedImage.Location;
            // Scrolls so the whole focused box is visible plus one spacing of margin. Example:
            // offset −200, height 500, box at Y 650 and 170 high: its bottom 820 passes 700, so
            // the view scrolls down 140.
            if (location.Y + ImageBoxSize.Height > -this.scrollOffset + this.Height) {
                distance = this.keyboardFocusedImage.Location.Y + ImageBoxSize.Height - (-this.scrollOffset + this.Height) + this.VerticalSpacing;
            } else if (this.keyboardFocusedImage.Location.Y < -this.scrollOffset) {
                distance = this.keyboardFocusedImage.Location.Y + this.scrollOffset - VerticalSpacing;
            }
            if (distance != 0) {
                ScrollToDistance(distance);
            }

            // Single moves the selection with the focus. Range selects from the anchor to the
            // focus. Multiple changes the selection only on Space, toggling the focused image.
            // MultipleRange just moves the focus.
            switch (SelectionType) {
                case SelectionTypes.Single:
                    this.Selection.Clear();
                    Images[index].Select();
                    this.selectionAnchor = Images[index];
                    break;
                case SelectionTypes.Range:
                    this.Selection.Clear();
                    if (this.selectionAnchor == null) {
                        if (Images.Count > 0) {
                            this.selectionAnchor = this.Images[0];
                        }
                    }
                    if (this.selectionAnchor != null && this.keyboardFocusedImage != null) {
                        SelectRange(this.selectionAnchor, this.keyboardFocusedImage);
                    }
                    break;
                case SelectionTypes.Multiple:
                    if (e.KeyCode == Keys.Space) {
                        if (this.keyboardFocusedImage.Selected) {
                            this.keyboardFocusedImage.Deselect();
                        } else {
                            this.keyboardFocusedImage.Select();
                        }
                        this.selectionAnchor = this.keyboardFocusedImage;
                    }
                    break;
            }
            RefreshPanel();
        }

        /// <summary>
        /// Removes the selected images and clears the selection list. Unlike RemoveSelection, it
        /// calls RepositionImages itself and raises no SelectionChanged.
        /// </summary>
        public void RemoveSelected() {
            for (int i = 0; i < selection.Count; i++) {
                Images.Remove(selection[i]);
            }
            this.selection.Clear();
        }

        public event EventHandler SelectionChanged;

        private void OnSelectionChanged(object sender, EventArgs e) {
            if (SelectionChanged != null) {
                SelectionChanged(sender, e);
            }
        }

        public event EventHandler ImagesCleared;

        private void OnImagesCleared(object sender, EventArgs e) {
            if (ImagesCleared != null) {
                ImagesCleared(sender, e);
            }
        }

        public event ImageContextMenuShowHandler ImageContextShowing;

        private void OnImageContextShowing(object sender, ImageContextEventArgs e) {
            if (ImageContextShowing != null) {
                ImageContextShowing(sender, e);
            }
        }

        public event GeneralContextMenuShowingHandler GeneralContextShowing;

        private void OnGeneralContextShowing(object sender, ContextEventArgs e) {
            if (GeneralContextShowing != null) {
                GeneralContextShowing(sender, e);
            }
        }

        public event ImageHandler ImageAdded;

        private void OnImageAdded(object sender, ImageEventArgs e) {
            if (ImageAdded != null) {
                ImageAdded(sender, e);
            }
        }

        public event ImageHandler ImageRemoved;

        private void OnImageRemoved(object sender, ImageEventArgs e) {
            if (ImageRemoved != null) {
                ImageRemoved(sender, e);
            }
        }

        /// <summary>
        /// Called by setters that change box size, fitting or border style: rebuilds border
        /// bitmaps, then each image's prepared image, then the layout.
        /// </summary>
        public void UpdateImages() {
            UpdateBorderImages();
            for (int i = 0; i < images.Count; i++) {
                images[i].UpdateImage();
            }
            RepositionImages();
        }

        private void UpdateBorderImages() {
            // Skipped during BeginInit/EndInit and when painted borders are off; EndInit calls
            // this again.
            if (this.initializing || !this.usePaintedBorder) {
                return;
            }
            // Each per-panel bitmap is passed by reference with its static piece set.
            CreateBorderImage(ref borderMaskImage, ref maskImages);
            UpdateSelectedBorderImage();
            CreateBorderImage(ref borderImage, ref borderImages);
            CreateBorderImage(ref hoverBorderImage, ref hoverImages);
        }

        private void UpdateSelectedBorderImage() {
            if (this.initializing || !this.usePaintedBorder) {
                return;
            }
            CreateBorderImage(ref selectedBorderImage, ref selectedImages);
            // The selected border is recolored with SelectionColor after it is built, which is why
            // SelectionColor rebuilds only this bitmap.
            Dranefen.General.Imaging.FillColor(this.selectedBorderImage, SelectionColor, false);
        }

        private static void LoadSkinImages() {
            maskImages.TopLeft = Dranefen.Skin.Skin.Skin_ImagesFlowPanel_Mask_TopLeft;
            maskImages.Top = Dranefen.Skin.Skin.Skin_ImagesFlowPanel_Mask_Top;
            maskImages.TopRight = Dranefen.Skin.Skin.Skin_ImagesFlowPanel_Mask_TopRight;
            maskImages.Left = Dranefen.Skin.Skin.Skin_ImagesFlowPanel_Mask_Left;
            maskImages.Center = Dranefen.Skin.Skin.Skin_ImagesFlowPanel_Mask_Center;
            maskImages.Right = Dranefen.Skin.Skin.Skin_ImagesFlowPanel_Mask_Right;
            maskImages.BottomLeft = Dranefen.Skin.Skin.Skin_ImagesFlowPanel_Mask_BottomLeft;
            maskImages.Bottom = Dranefen.Skin.Skin.Skin_ImagesFlowPanel_Mask_Bottom;
            maskImages.BottomRight = Dranefen.Skin.Skin.Skin_ImagesFlowPanel_Mask_BottomRight;
            borderImages.TopLeft = Dranefen.Skin.Skin.Skin_ImagesFlowPanel_Border_TopLeft;
            borderImages.Top = Dranefen.Skin.Skin.Skin_ImagesFlowPanel_Border_Top;
            borderImages.TopRight = Dranefen.Skin.Skin.Skin_ImagesFlowPanel_Border_TopRight;
            borderImages.Left = Dranefen.Skin.Skin.Skin_ImagesFlowPanel_Border_Left;
            borderImages.Center = Dranefen.Skin.Skin.Skin_ImagesFlowPanel_Border_Center;
            borderImages.Right = Dranefen.Skin.Skin.Skin_ImagesFlowPanel_Border_Right;
            borderImages.BottomLeft = Dranefen.Skin.Skin.Skin_ImagesFlowPanel_Border_BottomLeft;
            borderImages.Bottom = Dranefen.Skin.Skin.Skin_ImagesFlowPanel_Border_Bottom;
            borderImages.BottomRight = Dranefen.Skin.Skin.Skin_ImagesFlowPanel_Border_BottomRight;
            selectedImages.TopLeft = Dranefen.Skin.Skin.Skin_ImagesFlowPanel_Selected_TopLeft;
            selectedImages.Top = Dranefen.Skin.Skin.Skin_ImagesFlowPanel_Selected_Top;
            selectedImages.TopRight = Dranefen.Skin.Skin.Skin_ImagesFlowPanel_Selected_TopRight;
            selectedImages.Left = Dranefen.Skin.Skin.Skin_ImagesFlowPanel_Selected_Left;
            selectedImages.Center = Dranefen.Skin.Skin.Skin_ImagesFlowPanel_Selected_Center;
            selectedImages.Right = Dranefen.Skin.Skin.Skin_ImagesFlowPanel_Selected_Right;
            selectedImages.BottomLeft = Dranefen.Skin.Skin.Skin_ImagesFlowPanel_Selected_BottomLeft;
            selectedImages.Bottom = Dranefen.Skin.Skin.Skin_ImagesFlowPanel_Selected_Bottom;
            selectedImages.BottomRight = Dranefen.Skin.Skin.Skin_ImagesFlowPanel_Selected_BottomRight;
            hoverImages.TopLeft = Dranefen.Skin.Skin.Skin_ImagesFlowPanel_Hover_TopLeft;
            hoverImages.Top = Dranefen.Skin.Skin.Skin_ImagesFlowPanel_Hover_Top;
            hoverImages.TopRight = Dranefen.Skin.Skin.Skin_ImagesFlowPanel_Hover_TopRight;
            hoverImages.Left = Dranefen.Skin.Skin.Skin_ImagesFlowPanel_Hover_Left;
            hoverImages.Center = Dranefen.Skin.Skin.Skin_ImagesFlowPanel_Hover_Center;
            hoverImages.Right = Dranefen.Skin.Skin.Skin_ImagesFlowPanel_Hover_Right;
            hoverImages.BottomLeft = Dranefen.Skin.Skin.Skin_ImagesFlowPanel_Hover_BottomLeft;
            hoverImages.Bottom = Dranefen.Skin.Skin.Skin_ImagesFlowPanel_Hover_Bottom;
            hoverImages.BottomRight = Dranefen.Skin.Skin.Skin_ImagesFlowPanel_Hover_BottomRight;
        }

        /// <summary>
        /// Get a array with the tag's images
        /// </summary>
        /// <returns></returns>
        public ArrayList GetImageTagsList() {
            // One entry per image in list order, including null and duplicate tags.
            ArrayList tags = new ArrayList();
            for (int i = 0; i < images.Count; i++) {
                tags.Add(images[i].Tag);
            }
            return tags;
        }

        /// <summary>
        /// Don't reposition the images automatically
        /// </summary>
        public void SuspendReposition() {
            // Not counted: one ResumeReposition undoes any number of Suspend calls.
            repositionSuspended = true;
        }

        /// <summary>
        /// Allows the images to be repositioned automatically again.
        /// </summary>
        public void ResumeReposition() {
            // Leaves the layout stale until something else triggers RepositionImages, such as a
            // resize or a property change.
            ResumeReposition(false);
        }

        /// <summary>
        /// Allows the images to be repositioned automatically again.
        /// </summary>
        /// <param name="performReposition">Repositions the images immediately.</param>
        public void ResumeReposition(bool performReposition) {
            repositionSuspended = false;
            if (performReposition) {
                RepositionImages();
            }
        }

        /// <summary>
        /// Reposition all images in their points acording the current ImageSize and Spacings.
        /// </summary>
        public void RepositionImages() {
            // Does nothing while suspended or while the control has no size.
            if (repositionSuspended) {
                return;
            }
            if (Size == Size.Empty) {
                return;
            }
            Size size = Size;
            Size boxSize = ImageBoxSize;
            int spacing = HorizontalSpacing;
            // Example: width 520, box 150 and spacing 20 give 520 / 170 = 3 columns at x 20, 190
            // and 360. rowCount adds one row for a partly visible bottom row. A panel narrower
            // than one cell gets 0 columns, and then no image is placed and the scrollbar is not
            // updated.
            columnCount = size.Width / (boxSize.Width + spacing);
            rowCount = size.Height / (boxSize.Height + VerticalSpacing) + 1;
            hiddenImagesCount = 0;
            if (columnCount > 0) {
                int row = 0;
                for (int i = 0; i < images.Count; i++) {
                    if (images[i].Visible == false) {
                        hiddenImagesCount++;
                    } else {
                        // Hidden images are skipped and their count subtracted, so they leave no
                        // gap in the grid.
                        int column = (i - hiddenImagesCount) % columnCount;
                        int x = column * (boxSize.Width + spacing) + spacing;
                        int y = row * (boxSize.Height + VerticalSpacing) + VerticalSpacing;
                        images[i].Location = new Point(x, y);
                        if (column == columnCount - 1) {
                            row++;
                        }
                    }
                }

                if (row < rowCount - 1) {
                    vScroll = false;
                } else {
                    vScroll = true;
                }
                // AutoHeight resizes the control to fit all rows, for example 7 rows × 190 + 20 =
                // 1350 px, and never shows the scrollbar. The height is left alone in design mode.
                if (AutoHeight) {
                    if (DesignMode == false) {
                        int visibleCount = images.Count - hiddenImagesCount;
                        int rows = visibleCount / columnCount;
                        if (visibleCount % columnCount > 0) {
                            rows++;
                        }
                        Height = rows * (boxSize.Height + VerticalSpacing) + VerticalSpacing;
                    }
                    vScroll = false;
                    vScrollBar.Visible = false;
                } else {
                    // Otherwise the scrollbar is updated through the invoke helper rather than
                    // called directly.
                    Dranefen.General.InvokeManager.Generic.InvokeMethod(this, new Dranefen.General.InvokeHandler(UpdateScrollBar));
                }
                RefreshPanel();
            }
        }

        /// <summary>
        /// Gets the image box index at given point.
        /// </summary>
        /// <returns>Returns -1 if not found.</returns>
        public int GetIndexAt(Point point) {
            // The hit area leaves out the caption unless IncludeCaptionInSelection is set. The
            // point is converted to content coordinates: a click at y 50 with offset −300 tests y
            // 350. Hidden images never match, and the first match in list order wins.
            Size size = ImageBoxSize;
            if (includeCaptionInSelection == false && ShowImageCaption) {
                size.Height -= imageCaptionHeight;
            }
            Rectangle bounds = new Rectangle(default(Point), size);
            point.Y -= ScrollOffset;
            foreach (GraphicImage image in images) {
                if (image.Visible) {
                    bounds.Location = image.Location;
                    if (Dranefen.General.Geometry.IsPointInRectangle(point, bounds)) {
                        return images.IndexOf(image);
                    }
                }
            }
            return -1;
        }

        /// <summary>
        /// Gets the image box index in a ImagesFlowPanel.
        /// </summary>
        /// <returns>Returns -1 if not found.</returns>
        public int GetIndexOf(GraphicImage image) {
            return images.IndexOf(image);
        }

        /// <summary>
        /// Gets the image box in a given location.
        /// </summary>
        /// <returns>Null if not found.</returns>
        public GraphicImage GetImageAt(Point point) {
            int index = GetIndexAt(point);
            if (index >= 0) {
                return images[index];
            }
            return null;
        }

        /// <summary>
        /// Changes de position of an image box.
        /// </summary>
        public void SetImageIndex(GraphicImage image, int index) {
            SetImageIndex(image, index, true);
        }

        /// <summary>
        /// Changes de position of an image box.
        /// </summary>
        public void SetImageIndex(GraphicImage image, int index, bool reposition) {
            // Moving forward inserts after the target and then removes the old slot, so the image
            // ends at index. Example: b from 1 to 4 in [a,b,c,d,e,f] gives [a,c,d,e,b,f]. Moving
            // back inserts first, which pushes the old entry one place right, hence currentIndex +
            // 1.
            int currentIndex = images.IndexOf(image);
            if (currentIndex < index) {
                images.Insert(index + 1, image);
                images.RemoveAt(currentIndex);
            } else {
                images.Insert(index, image);
                images.RemoveAt(currentIndex + 1);
            }
            // Passing false lets callers batch several moves and lay out once.
            if (reposition) {
                RepositionImages();
            }
        }

        /// <summary>
        /// Checks a GraphicImage contains the passsed object as tag.
        /// </summary>
        public bool ContainsImageTag(object tag) {
            // Builds the full tag list on each call and compares tags with ArrayList.Contains
            // equality.
            if (GetImageTagsList().Contains(tag)) {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Called by the images list: the event is raised before the layout, and only when the list
        /// asks for it is the layout rebuilt.
        /// </summary>
        void IGraphicImagesListHolder.OnAdd(GraphicImage image, bool reposition) {
            OnImageAdded(this, new ImageEventArgs(image));
            if (reposition) {
                RepositionImages();
            }
        }

        void IGraphicImagesListHolder.OnRemove(GraphicImage image, bool reposition) {
            OnImageRemoved(this, new ImageEventArgs(image));
            if (reposition) {
                RepositionImages();
            }
        }

        /// <summary>
        /// After a clear, the scrollbar is recomputed directly for the empty list.
        /// </summary>
        void IGraphicImagesListHolder.OnClear() {
            OnImagesCleared(this, EventArgs.Empty);
            UpdateScrollBar();
            RefreshPanel();
        }

        /// <summary>
        /// The images list reads the in-progress lasso through this property, not the committed
        /// selection.
        /// </summary>
        GraphicImagesList IGraphicImagesListHolder.CurrentSelection {
            get {
                return lassoSelection;
            }
        }

        Bitmap IGraphicImagesListHolder.BorderMaskImage {
            get {
                return borderMaskImage;
            }
        }

        Bitmap IGraphicImagesListHolder.BorderImage {
            get {
                return borderImage;
            }
        }

        Bitmap IGraphicImagesListHolder.SelectedBorderImage {
            get {
                return selectedBorderImage;
            }
        }

        Bitmap IGraphicImagesListHolder.HoverBorderImage {
            get {
                return hoverBorderImage;
            }
        }

        public void BeginInit() {
            // While set, border rebuilds are skipped so designer property assignments do not
            // rebuild the bitmaps once per property.
            initializing = true;
        }

        public void EndInit() {
            // Builds the border bitmaps once after all properties are assigned.
            initializing = false;
            UpdateBorderImages();
        }
    }
}
