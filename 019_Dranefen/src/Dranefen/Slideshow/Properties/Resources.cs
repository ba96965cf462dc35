/*
 * Lazily supplies one ResourceManager for the "Dranefen.Slideshow.Properties.Resources" resources
 * in this assembly, and holds a culture that callers can set and read back.
 */
namespace Dranefen.Slideshow.Properties {
	[global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "2.0.0.0")]
	[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
	internal class Resources {

		private static global::System.Resources.ResourceManager resourceManager;

		private static global::System.Globalization.CultureInfo resourceCulture;

		[global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
		internal Resources() {
		}


		[global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
		internal static global::System.Resources.ResourceManager ManagerInstance {
			get {
				// The manager is built on the first read only; later reads return the cached
				// instance from the static field.
				if ((object.ReferenceEquals(resourceManager, null))) {
					global::System.Resources.ResourceManager manager = new global::System.Resources.ResourceManager("Dranefen.Slideshow.Properties.Resources", typeof(Resources).Assembly);
					resourceManager = manager;
				}
				return resourceManager;
			}
		}

		[global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
		internal static global::System.Globalization.CultureInfo CultureOverride {
			get {
				return resourceCulture;
			}
			set {
				// Stored as given, null included; this class does nothing else with the value.
				resourceCulture = value;
			}
		}
	}
}
