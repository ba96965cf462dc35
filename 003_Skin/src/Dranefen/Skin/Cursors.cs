/*
 * Exposes a set of bitmap images kept as embedded resources of this assembly, each through its own
 * static read-only property. Every property asks one shared ResourceManager, created lazily on
 * first use, for an object under a key that it first decodes with TextHelpers.DecodeBase64Unicode,
 * then casts that object to Bitmap. All lookups pass the culture stored in the shared
 * resourceCulture field, so assigning Culture redirects every later read to that culture's
 * resource set, while null leaves the choice to the current UI culture.
 */
namespace Dranefen.Skin {
	[global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
	[global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "2.0.0.0")]
	[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
	public partial class Cursors {
		/// <summary>
		/// Cache filled on the first read of ResourceManager and reused by every bitmap property
		/// after that.
		/// </summary>
		private static System.Resources.ResourceManager resourceMan;
		/// <summary>
		/// Culture handed to each GetObject call; stays null until Culture is assigned.
		/// </summary>
		private static global::System.Globalization.CultureInfo resourceCulture;

		/// <summary>
		/// The constructor does nothing and is internal; all members are static, so there is no
		/// instance state to set up.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode", Justification="This class is used by .Net System internals.")]
		internal Cursors() {
		}

		[global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
		public static global::System.Resources.ResourceManager ResourceManager {
			get {
				// Builds the manager only when none is cached; two threads arriving together may
				// each build one, and the later assignment replaces the earlier, with both reading
				// the same resource set.
				if ((object.ReferenceEquals(resourceMan, null))) {
					// The base name together with this class's assembly locates the embedded
					// resource set; if it is absent, the failure surfaces as
					// MissingManifestResourceException at lookup time, not here.
					global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Dranefen.Skin.Cursors", typeof(Cursors).Assembly);
					resourceMan = temp;
				}
				// Returns the cached instance, so every caller shares one manager and the resource
				// sets it has already loaded.
				return resourceMan;
			}
		}

		[global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
		public static System.Globalization.CultureInfo Culture {
			// Returns null until a culture is set, and GetObject treats null as the current UI
			// culture.
			get {
				return resourceCulture;
			}
			// Takes effect for every later property read in this class; bitmaps already returned
			// are unaffected.
			set {
				resourceCulture = value;
			}
		}

		public static System.Drawing.Bitmap Cursors_AddSelection {
			get {
				// Each read decodes the key again, then fetches it; GetObject returns null for a
				// key not in the set and the cast passes that null on, while an object of another
				// type throws InvalidCastException.
				object obj = ResourceManager.GetObject(TextHelpers.DecodeBase64Unicode("QwB1AHIAcwBvAHIAcwBfAEEAZABkAFMAZQBsAGUAYwB0AGkAbwBuAA=="), resourceCulture);
				return ((global::System.Drawing.Bitmap)(obj));
			}
		}

		public static System.Drawing.Bitmap Cursors_AddToAlbum {
			get {
				// Same steps as Cursors_AddSelection with a different encoded key; the remaining
				// properties follow this pattern.
				object obj = ResourceManager.GetObject(TextHelpers.DecodeBase64Unicode("QwB1AHIAcwBvAHIAcwBfAEEAZABkAFQAbwBBAGwAYgB1AG0A"), resourceCulture);
				return ((global::System.Drawing.Bitmap)(obj));
			}
		}

		public static System.Drawing.Bitmap Cursors_CameraOffset {
			get {
				object obj = ResourceManager.GetObject(TextHelpers.DecodeBase64Unicode("QwB1AHIAcwBvAHIAcwBfAEMAYQBtAGUAcgBhAE8AZgBmAHMAZQB0AA=="), resourceCulture);
				return ((global::System.Drawing.Bitmap)(obj));
			}
		}

		public static System.Drawing.Bitmap Cursors_CantMove {
			get {
				object obj = ResourceManager.GetObject(TextHelpers.DecodeBase64Unicode("QwB1AHIAcwBvAHIAcwBfAEMAYQBuAHQATQBvAHYAZQA="), resourceCulture);
				return ((global::System.Drawing.Bitmap)(obj));
			}
		}

		public static System.Drawing.Bitmap Cursors_CopyToDirectory {
			get {
				object obj = ResourceManager.GetObject(TextHelpers.DecodeBase64Unicode("QwB1AHIAcwBvAHIAcwBfAEMAbwBwAHkAVABvAEQAaQByAGUAYwB0AG8AcgB5AA=="), resourceCulture);
				return ((global::System.Drawing.Bitmap)(obj));
			}
		}

		public static System.Drawing.Bitmap Cursors_Cross {
			get {
				object obj = ResourceManager.GetObject(TextHelpers.DecodeBase64Unicode("QwB1AHIAcwBvAHIAcwBfAEMAcgBvAHMAcwA="), resourceCulture);
				return ((global::System.Drawing.Bitmap)(obj));
			}
		}

		public static System.Drawing.Bitmap Cursors_Default {
			get {
				object obj = ResourceManager.GetObject(TextHelpers.DecodeBase64Unicode("QwB1AHIAcwBvAHIAcwBfAEQAZQBmAGEAdQBsAHQA"), resourceCulture);
				return ((global::System.Drawing.Bitmap)(obj));
			}
		}

		public static System.Drawing.Bitmap Cursors_Hand {
			get {
				object obj = ResourceManager.GetObject(TextHelpers.DecodeBase64Unicode("QwB1AHIAcwBvAHIAcwBfAEgAYQBuAGQA"), resourceCulture);
				return ((global::System.Drawing.Bitmap)(obj));
			}
		}

		public static System.Drawing.Bitmap Cursors_Move {
			get {
				object obj = ResourceManager.GetObject(TextHelpers.DecodeBase64Unicode("QwB1AHIAcwBvAHIAcwBfAE0AbwB2AGUA"), resourceCulture);
				return ((global::System.Drawing.Bitmap)(obj));
			}
		}

		public static System.Drawing.Bitmap Cursors_MoveSelection {
			get {
				object obj = ResourceManager.GetObject(TextHelpers.DecodeBase64Unicode(""), resourceCulture);
				return ((global::System.Drawing.Bitmap)(obj));
			}
		}

		public static System.Drawing.Bitmap Cursors_MoveToDirectory {
			get {
				object obj = ResourceManager.GetObject(TextHelpers.DecodeBase64Unicode("QwB1AHIAcwBvAHIAcwBfAE0AbwB2AGUAVABvAEQAaQByAGUAYwB0AG8AcgB5AA=="), resourceCulture);
				return ((global::System.Drawing.Bitmap)(obj));
			}
		}

		public static System.Drawing.Bitmap Cursors_OnBoard {
			get {
				object obj = ResourceManager.GetObject(TextHelpers.DecodeBase64Unicode("QwB1AHIAcwBvAHIAcwBfAE8AbgBCAG8AYQByAGQA"), resourceCulture);
				return ((global::System.Drawing.Bitmap)(obj));
			}
		}

		public static System.Drawing.Bitmap Cursors_OnThumbnail {
			get {
				object obj = ResourceManager.GetObject(TextHelpers.DecodeBase64Unicode(""), resourceCulture);
				return ((global::System.Drawing.Bitmap)(obj));
			}
		}

		public static System.Drawing.Bitmap Cursors_RemoveSelection {
			get {
				object obj = ResourceManager.GetObject(TextHelpers.DecodeBase64Unicode("QwB1AHIAcwBvAHIAcwBfAFIAZQBtAG8AdgBlAFMAZQBsAGUAYwB0AGkAbwBuAA=="), resourceCulture);
				return ((global::System.Drawing.Bitmap)(obj));
			}
		}

		public static System.Drawing.Bitmap Cursors_RotateFormation {
			get {
				object obj = ResourceManager.GetObject(TextHelpers.DecodeBase64Unicode("QwB1AHIAcwBvAHIAcwBfAFIAbwB0AGEAdABlAEYAbwByAG0AYQB0AGkAbwBuAA=="), resourceCulture);
				return ((global::System.Drawing.Bitmap)(obj));
			}
		}

		public static System.Drawing.Bitmap Cursors_RotateThumbnailsLevel {
			get {
				object obj = ResourceManager.GetObject(TextHelpers.DecodeBase64Unicode("QwB1AHIAcwBvAHIAcwBfAFIAbwB0AGEAdABlAFQAaAB1AG0AYgBuAGEAaQBsAHMATABlAHYAZQBsAA=="), resourceCulture);
				return ((global::System.Drawing.Bitmap)(obj));
			}
		}

		public static System.Drawing.Bitmap Cursors_Select {
			get {
				object obj = ResourceManager.GetObject(TextHelpers.DecodeBase64Unicode("QwB1AHIAcwBvAHIAcwBfAFMAZQBsAGUAYwB0AA=="), resourceCulture);
				return ((global::System.Drawing.Bitmap)(obj));
			}
		}

		public static System.Drawing.Bitmap Cursors_SwitchBoards {
			get {
				object obj = ResourceManager.GetObject(TextHelpers.DecodeBase64Unicode("QwB1AHIAcwBvAHIAcwBfAFMAdwBpAHQAYwBoAEIAbwBhAHIAZABzAA=="), resourceCulture);
				return ((global::System.Drawing.Bitmap)(obj));
			}
		}

		public static System.Drawing.Bitmap Cursors_SwitchBoardsLinked {
			get {
				// Lookup and cast work as in Cursors_AddSelection, using whatever culture is set
				// on this class at the moment of the read.
				object obj = ResourceManager.GetObject(TextHelpers.DecodeBase64Unicode("QwB1AHIAcwBvAHIAcwBfAFMAdwBpAHQAYwBoAEIAbwBhAHIAZABzAEwAaQBuAGsAZQBkAA=="), resourceCulture);
				return ((global::System.Drawing.Bitmap)(obj));
			}
		}
	}
}
