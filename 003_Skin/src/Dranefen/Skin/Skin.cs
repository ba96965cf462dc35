/*
 * Exposes the skin images as static Bitmap properties. Each property asks the shared
 * ResourceManager for its own name with the current Culture and casts the result. When no manager
 * is set, the ResourceManager getter creates a PlaceholderResources around CreatePlaceholder. From
 * then on, every property read runs that method and returns a newly drawn bitmap, which the caller
 * owns. The culture travels with each lookup, but PlaceholderResources draws the same image for
 * any culture.
 */
namespace Dranefen.Skin {
	[global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
	[global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "2.0.0.0")]
	[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
	public partial class Skin {
		/// <summary>
		/// Null until ResourceManager is first read. The getter then fills it and reuses it on
		/// later reads.
		/// </summary>
		private static System.Resources.ResourceManager resourceMan;
		/// <summary>
		/// Null unless Culture is set. It is handed to every GetObject call below.
		/// </summary>
		private static global::System.Globalization.CultureInfo resourceCulture;

		/// <summary>
		/// Internal constructor: code outside the assembly cannot create a Skin, and every member
		/// is static.
		/// </summary>
		internal Skin() {
		}

		[global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
		public static global::System.Resources.ResourceManager ResourceManager {
			get {
				// On the first read, builds the manager with CreatePlaceholder as its drawing
				// function. Later reads return the same manager.
				if ((object.ReferenceEquals(resourceMan, null))) {
					// The skin bitmaps are absent: see PlaceholderSkin.cs.
					resourceMan = new PlaceholderResources(CreatePlaceholder);
				}
				return resourceMan;
			}
		}

		[global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
		public static global::System.Globalization.CultureInfo Culture {
			get {
				// Returns null until a culture is assigned.
				return resourceCulture;
			}
			set {
				// Changes the culture passed to GetObject. PlaceholderResources ignores it and
				// still returns the same drawing.
				resourceCulture = value;
			}
		}

		public static System.Drawing.Bitmap Skin_AngleSelector_Base {
			get {
				// Takes CreatePlaceholder's first case: a 128x128 light disc with a grey 2 pixel
				// outline.
				object obj = ResourceManager.GetObject("Skin_AngleSelector_Base", resourceCulture);
				// CreatePlaceholder always returns a Bitmap, so this cast cannot fail.
				return ((global::System.Drawing.Bitmap)(obj));
			}
		}

		public static System.Drawing.Bitmap Skin_AngleSelector_Button {
			get {
				// A 20x20 bitmap holding a dim grey disc 17 pixels across.
				object obj = ResourceManager.GetObject("Skin_AngleSelector_Button", resourceCulture);
				return ((global::System.Drawing.Bitmap)(obj));
			}
		}

		public static System.Drawing.Bitmap Skin_ColorPicker_BrightnessPalette {
			get {
				// A 100x22 strip that runs from black in column 0 to white in column 99.
				object obj = ResourceManager.GetObject("Skin_ColorPicker_BrightnessPalette", resourceCulture);
				return ((global::System.Drawing.Bitmap)(obj));
			}
		}

		public static System.Drawing.Bitmap Skin_ColorPicker_ColorAndBrightnessPalette {
			get {
				// A 180x102 field: hue changes across it and brightness falls toward black going
				// down.
				object obj = ResourceManager.GetObject("Skin_ColorPicker_ColorAndBrightnessPalette", resourceCulture);
				return ((global::System.Drawing.Bitmap)(obj));
			}
		}

		public static System.Drawing.Bitmap Skin_ColorPicker_ColorAndSaturationPalette {
			get {
				// A 180x102 field: hue changes across it and colours fade toward white going down.
				object obj = ResourceManager.GetObject("Skin_ColorPicker_ColorAndSaturationPalette", resourceCulture);
				return ((global::System.Drawing.Bitmap)(obj));
			}
		}

		public static System.Drawing.Bitmap Skin_ColorPicker_ColorPalette {
			get {
				// A 180x22 strip of fully saturated, full-brightness hues, 2 degrees per column.
				object obj = ResourceManager.GetObject("Skin_ColorPicker_ColorPalette", resourceCulture);
				return ((global::System.Drawing.Bitmap)(obj));
			}
		}

		public static System.Drawing.Bitmap Skin_FolderTreeViewImageBackground_LargeEmpty {
			get {
				// A 96x96 whitesmoke box with a grey border, drawn the same as
				// Skin_ImagesFolderTreeView_PictureBackground.
				object obj = ResourceManager.GetObject("Skin_FolderTreeViewImageBackground_LargeEmpty", resourceCulture);
				return ((global::System.Drawing.Bitmap)(obj));
			}
		}

		public static System.Drawing.Bitmap Skin_FolderTreeViewImageBackground_MediumEmpty {
			get {
				// A 64x64 whitesmoke box with a grey border.
				object obj = ResourceManager.GetObject("Skin_FolderTreeViewImageBackground_MediumEmpty", resourceCulture);
				return ((global::System.Drawing.Bitmap)(obj));
			}
		}

		public static System.Drawing.Bitmap Skin_FolderTreeViewImageBackground_SmallEmpty {
			get {
				// A 32x32 whitesmoke box with a grey border.
				object obj = ResourceManager.GetObject("Skin_FolderTreeViewImageBackground_SmallEmpty", resourceCulture);
				return ((global::System.Drawing.Bitmap)(obj));
			}
		}

		public static System.Drawing.Bitmap Skin_Graphics_ControlHider_Down {
			get {
				// A 9x9 downward triangle. TaskPanel paints it in the caption while the panel is
				// collapsed, reading this property on each paint.
				object obj = ResourceManager.GetObject("Skin_Graphics_ControlHider_Down", resourceCulture);
				return ((global::System.Drawing.Bitmap)(obj));
			}
		}

		public static System.Drawing.Bitmap Skin_Graphics_ControlHider_Left {
			get {
				// A 9x9 triangle pointing left, with its tip at x 1.
				object obj = ResourceManager.GetObject("Skin_Graphics_ControlHider_Left", resourceCulture);
				return ((global::System.Drawing.Bitmap)(obj));
			}
		}

		public static System.Drawing.Bitmap Skin_Graphics_ControlHider_Right {
			get {
				// A 9x9 triangle pointing right, with its tip at x 7.
				object obj = ResourceManager.GetObject("Skin_Graphics_ControlHider_Right", resourceCulture);
				return ((global::System.Drawing.Bitmap)(obj));
			}
		}

		public static System.Drawing.Bitmap Skin_Graphics_ControlHider_Up {
			get {
				// A 9x9 upward triangle. TaskPanel paints it while the panel is expanded.
				object obj = ResourceManager.GetObject("Skin_Graphics_ControlHider_Up", resourceCulture);
				return ((global::System.Drawing.Bitmap)(obj));
			}
		}

		public static System.Drawing.Bitmap Skin_ImagesFlowPanel_Border_Bottom {
			get {
				// parts[2] is Border, which takes the default branch, so this is a 4x4 silver
				// square.
				object obj = ResourceManager.GetObject("Skin_ImagesFlowPanel_Border_Bottom", resourceCulture);
				return ((global::System.Drawing.Bitmap)(obj));
			}
		}

		public static System.Drawing.Bitmap Skin_ImagesFlowPanel_Border_BottomLeft {
			get {
				object obj = ResourceManager.GetObject("Skin_ImagesFlowPanel_Border_BottomLeft", resourceCulture);
				return ((global::System.Drawing.Bitmap)(obj));
			}
		}

		public static System.Drawing.Bitmap Skin_ImagesFlowPanel_Border_BottomRight {
			get {
				object obj = ResourceManager.GetObject("Skin_ImagesFlowPanel_Border_BottomRight", resourceCulture);
				return ((global::System.Drawing.Bitmap)(obj));
			}
		}

		public static System.Drawing.Bitmap Skin_ImagesFlowPanel_Border_Center {
			get {
				object obj = ResourceManager.GetObject("Skin_ImagesFlowPanel_Border_Center", resourceCulture);
				// The last part is Center, so this Border piece is a 4x4 transparent square.
				return ((global::System.Drawing.Bitmap)(obj));
			}
		}

		public static System.Drawing.Bitmap Skin_ImagesFlowPanel_Border_Left {
			get {
				object obj = ResourceManager.GetObject("Skin_ImagesFlowPanel_Border_Left", resourceCulture);
				return ((global::System.Drawing.Bitmap)(obj));
			}
		}

		public static System.Drawing.Bitmap Skin_ImagesFlowPanel_Border_Right {
			get {
				object obj = ResourceManager.GetObject("Skin_ImagesFlowPanel_Border_Right", resourceCulture);
				return ((global::System.Drawing.Bitmap)(obj));
			}
		}

		public static System.Drawing.Bitmap Skin_ImagesFlowPanel_Border_Top {
			get {
				object obj = ResourceManager.GetObject("Skin_ImagesFlowPanel_Border_Top", resourceCulture);
				return ((global::System.Drawing.Bitmap)(obj));
			}
		}

		public static System.Drawing.Bitmap Skin_ImagesFlowPanel_Border_TopLeft {
			get {
				object obj = ResourceManager.GetObject("Skin_ImagesFlowPanel_Border_TopLeft", resourceCulture);
				return ((global::System.Drawing.Bitmap)(obj));
			}
		}

		public static System.Drawing.Bitmap Skin_ImagesFlowPanel_Border_TopRight {
			get {
				object obj = ResourceManager.GetObject("Skin_ImagesFlowPanel_Border_TopRight", resourceCulture);
				return ((global::System.Drawing.Bitmap)(obj));
			}
		}

		public static System.Drawing.Bitmap Skin_ImagesFlowPanel_Hover_Bottom {
			get {
				object obj = ResourceManager.GetObject("Skin_ImagesFlowPanel_Hover_Bottom", resourceCulture);
				return ((global::System.Drawing.Bitmap)(obj));
			}
		}

		public static System.Drawing.Bitmap Skin_ImagesFlowPanel_Hover_BottomLeft {
			get {
				// parts[2] is Hover, and a corner is not Center, so this is light sky blue.
				object obj = ResourceManager.GetObject("Skin_ImagesFlowPanel_Hover_BottomLeft", resourceCulture);
				return ((global::System.Drawing.Bitmap)(obj));
			}
		}

		public static System.Drawing.Bitmap Skin_ImagesFlowPanel_Hover_BottomRight {
			get {
				object obj = ResourceManager.GetObject("Skin_ImagesFlowPanel_Hover_BottomRight", resourceCulture);
				return ((global::System.Drawing.Bitmap)(obj));
			}
		}

		public static System.Drawing.Bitmap Skin_ImagesFlowPanel_Hover_Center {
			get {
				// The Hover centre is transparent, so only the edges of a hovered frame show
				// colour.
				object obj = ResourceManager.GetObject("Skin_ImagesFlowPanel_Hover_Center", resourceCulture);
				return ((global::System.Drawing.Bitmap)(obj));
			}
		}

		public static System.Drawing.Bitmap Skin_ImagesFlowPanel_Hover_Left {
			get {
				object obj = ResourceManager.GetObject("Skin_ImagesFlowPanel_Hover_Left", resourceCulture);
				return ((global::System.Drawing.Bitmap)(obj));
			}
		}

		public static System.Drawing.Bitmap Skin_ImagesFlowPanel_Hover_Right {
			get {
				object obj = ResourceManager.GetObject("Skin_ImagesFlowPanel_Hover_Right", resourceCulture);
				return ((global::System.Drawing.Bitmap)(obj));
			}
		}

		public static System.Drawing.Bitmap Skin_ImagesFlowPanel_Hover_Top {
			get {
				object obj = ResourceManager.GetObject("Skin_ImagesFlowPanel_Hover_Top", resourceCulture);
				return ((global::System.Drawing.Bitmap)(obj));
			}
		}

		public static System.Drawing.Bitmap Skin_ImagesFlowPanel_Hover_TopLeft {
			get {
				object obj = ResourceManager.GetObject("Skin_ImagesFlowPanel_Hover_TopLeft", resourceCulture);
				return ((global::System.Drawing.Bitmap)(obj));
			}
		}

		public static System.Drawing.Bitmap Skin_ImagesFlowPanel_Hover_TopRight {
			get {
				object obj = ResourceManager.GetObject("Skin_ImagesFlowPanel_Hover_TopRight", resourceCulture);
				return ((global::System.Drawing.Bitmap)(obj));
			}
		}

		public static System.Drawing.Bitmap Skin_ImagesFlowPanel_Mask_Bottom {
			get {
				// Every Mask piece comes back as a 4x4 opaque white square.
				object obj = ResourceManager.GetObject("Skin_ImagesFlowPanel_Mask_Bottom", resourceCulture);
				return ((global::System.Drawing.Bitmap)(obj));
			}
		}

		public static System.Drawing.Bitmap Skin_ImagesFlowPanel_Mask_BottomLeft {
			get {
				object obj = ResourceManager.GetObject("Skin_ImagesFlowPanel_Mask_BottomLeft", resourceCulture);
				return ((global::System.Drawing.Bitmap)(obj));
			}
		}

		public static System.Drawing.Bitmap Skin_ImagesFlowPanel_Mask_BottomRight {
			get {
				object obj = ResourceManager.GetObject("Skin_ImagesFlowPanel_Mask_BottomRight", resourceCulture);
				return ((global::System.Drawing.Bitmap)(obj));
			}
		}

		public static System.Drawing.Bitmap Skin_ImagesFlowPanel_Mask_Center {
			get {
				// Unlike the other kinds, the Mask centre is also white, because the Mask branch
				// does not check for Center.
				object obj = ResourceManager.GetObject("Skin_ImagesFlowPanel_Mask_Center", resourceCulture);
				return ((global::System.Drawing.Bitmap)(obj));
			}
		}

		public static System.Drawing.Bitmap Skin_ImagesFlowPanel_Mask_Left {
			get {
				object obj = ResourceManager.GetObject("Skin_ImagesFlowPanel_Mask_Left", resourceCulture);
				return ((global::System.Drawing.Bitmap)(obj));
			}
		}

		public static System.Drawing.Bitmap Skin_ImagesFlowPanel_Mask_Right {
			get {
				object obj = ResourceManager.GetObject("Skin_ImagesFlowPanel_Mask_Right", resourceCulture);
				return ((global::System.Drawing.Bitmap)(obj));
			}
		}

		public static System.Drawing.Bitmap Skin_ImagesFlowPanel_Mask_Top {
			get {
				object obj = ResourceManager.GetObject("Skin_ImagesFlowPanel_Mask_Top", resourceCulture);
				return ((global::System.Drawing.Bitmap)(obj));
			}
		}

		public static System.Drawing.Bitmap Skin_ImagesFlowPanel_Mask_TopLeft {
			get {
				object obj = ResourceManager.GetObject("Skin_ImagesFlowPanel_Mask_TopLeft", resourceCulture);
				return ((global::System.Drawing.Bitmap)(obj));
			}
		}

		public static System.Drawing.Bitmap Skin_ImagesFlowPanel_Mask_TopRight {
			get {
				object obj = ResourceManager.GetObject("Skin_ImagesFlowPanel_Mask_TopRight", resourceCulture);
				return ((global::System.Drawing.Bitmap)(obj));
			}
		}

		public static System.Drawing.Bitmap Skin_ImagesFlowPanel_Selected_Bottom {
			get {
				// parts[2] is Selected, so edges and corners are royal blue.
				object obj = ResourceManager.GetObject("Skin_ImagesFlowPanel_Selected_Bottom", resourceCulture);
				return ((global::System.Drawing.Bitmap)(obj));
			}
		}

		public static System.Drawing.Bitmap Skin_ImagesFlowPanel_Selected_BottomLeft {
			get {
				object obj = ResourceManager.GetObject("Skin_ImagesFlowPanel_Selected_BottomLeft", resourceCulture);
				return ((global::System.Drawing.Bitmap)(obj));
			}
		}

		public static System.Drawing.Bitmap Skin_ImagesFlowPanel_Selected_BottomRight {
			get {
				object obj = ResourceManager.GetObject("Skin_ImagesFlowPanel_Selected_BottomRight", resourceCulture);
				return ((global::System.Drawing.Bitmap)(obj));
			}
		}

		public static System.Drawing.Bitmap Skin_ImagesFlowPanel_Selected_Center {
			get {
				// The Selected centre is transparent.
				object obj = ResourceManager.GetObject("Skin_ImagesFlowPanel_Selected_Center", resourceCulture);
				return ((global::System.Drawing.Bitmap)(obj));
			}
		}

		public static System.Drawing.Bitmap Skin_ImagesFlowPanel_Selected_Left {
			get {
				object obj = ResourceManager.GetObject("Skin_ImagesFlowPanel_Selected_Left", resourceCulture);
				return ((global::System.Drawing.Bitmap)(obj));
			}
		}

		public static System.Drawing.Bitmap Skin_ImagesFlowPanel_Selected_Right {
			get {
				object obj = ResourceManager.GetObject("Skin_ImagesFlowPanel_Selected_Right", resourceCulture);
				return ((global::System.Drawing.Bitmap)(obj));
			}
		}

		public static System.Drawing.Bitmap Skin_ImagesFlowPanel_Selected_Top {
			get {
				object obj = ResourceManager.GetObject("Skin_ImagesFlowPanel_Selected_Top", resourceCulture);
				return ((global::System.Drawing.Bitmap)(obj));
			}
		}

		public static System.Drawing.Bitmap Skin_ImagesFlowPanel_Selected_TopLeft {
			get {
				object obj = ResourceManager.GetObject("Skin_ImagesFlowPanel_Selected_TopLeft", resourceCulture);
				return ((global::System.Drawing.Bitmap)(obj));
			}
		}

		public static System.Drawing.Bitmap Skin_ImagesFlowPanel_Selected_TopRight {
			get {
				object obj = ResourceManager.GetObject("Skin_ImagesFlowPanel_Selected_TopRight", resourceCulture);
				return ((global::System.Drawing.Bitmap)(obj));
			}
		}

		public static System.Drawing.Bitmap Skin_ImagesFolderTreeView_EmptyFolder {
			get {
				// A 16x16 khaki box with a grey border, drawn the same as ProcessingSubFolders.
				object obj = ResourceManager.GetObject("Skin_ImagesFolderTreeView_EmptyFolder", resourceCulture);
				return ((global::System.Drawing.Bitmap)(obj));
			}
		}

		public static System.Drawing.Bitmap Skin_ImagesFolderTreeView_Guides_Plus {
			get {
				// A 9x9 plus box on white, drawn the same as Skin_PlusOff.
				object obj = ResourceManager.GetObject("Skin_ImagesFolderTreeView_Guides_Plus", resourceCulture);
				return ((global::System.Drawing.Bitmap)(obj));
			}
		}

		public static System.Drawing.Bitmap Skin_ImagesFolderTreeView_PictureBackground {
			get {
				// A 96x96 whitesmoke box, drawn the same as the large empty background.
				object obj = ResourceManager.GetObject("Skin_ImagesFolderTreeView_PictureBackground", resourceCulture);
				return ((global::System.Drawing.Bitmap)(obj));
			}
		}

		public static System.Drawing.Bitmap Skin_ImagesFolderTreeView_ProcessingSubFolders {
			get {
				// Khaki 16x16 box: this name shares its case with EmptyFolder.
				object obj = ResourceManager.GetObject("Skin_ImagesFolderTreeView_ProcessingSubFolders", resourceCulture);
				return ((global::System.Drawing.Bitmap)(obj));
			}
		}

		public static System.Drawing.Bitmap Skin_MinusOff {
			get {
				// A white 9x9 box with only the horizontal bar.
				object obj = ResourceManager.GetObject("Skin_MinusOff", resourceCulture);
				return ((global::System.Drawing.Bitmap)(obj));
			}
		}

		public static System.Drawing.Bitmap Skin_MinusOn {
			get {
				// The minus box with a light sky blue fill, because the name equals Skin_MinusOn.
				object obj = ResourceManager.GetObject("Skin_MinusOn", resourceCulture);
				return ((global::System.Drawing.Bitmap)(obj));
			}
		}

		public static System.Drawing.Bitmap Skin_PlusOff {
			get {
				// A white 9x9 box with both bars.
				object obj = ResourceManager.GetObject("Skin_PlusOff", resourceCulture);
				return ((global::System.Drawing.Bitmap)(obj));
			}
		}

		public static System.Drawing.Bitmap Skin_PlusOn {
			get {
				// The plus box with a light sky blue fill, the only plus name that gets it.
				object obj = ResourceManager.GetObject("Skin_PlusOn", resourceCulture);
				return ((global::System.Drawing.Bitmap)(obj));
			}
		}
	}
}
