/*
 * Exposes one bitmap from this assembly's embedded resources through a static property. It uses
 * its own lazily built ResourceManager and its own culture field, separate from those of Cursors,
 * so setting a culture on one class leaves the other unchanged.
 */
namespace Dranefen.Skin {
	[global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
	[global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "2.0.0.0")]
	[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
	public partial class General {
		/// <summary>
		/// Cached on the first read of ResourceManager; not shared with any other class.
		/// </summary>
		private static System.Resources.ResourceManager resourceMan;
		private static global::System.Globalization.CultureInfo resourceCulture;

		[global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode", Justification="This class is used by .Net System internals.")]
		internal General() {
		}

		[global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
		public static global::System.Resources.ResourceManager ResourceManager {
			get {
				if ((object.ReferenceEquals(resourceMan, null))) {
					// The base name chooses a different resource set in the same assembly than the
					// one Cursors reads.
					global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Dranefen.Skin.General", typeof(General).Assembly);
					resourceMan = temp;
				}
				return resourceMan;
			}
		}

		[global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
		public static global::System.Globalization.CultureInfo Culture {
			get {
				return resourceCulture;
			}
			set {
				resourceCulture = value;
			}
		}

		public static System.Drawing.Bitmap General_AppDranefenLogo {
			get {
				// The cast to Bitmap throws InvalidCastException if the stored object is of
				// another type.
				object obj = ResourceManager.GetObject(TextHelpers.DecodeBase64Unicode(""), resourceCulture);
				return ((global::System.Drawing.Bitmap)(obj));
			}
		}
	}
}
