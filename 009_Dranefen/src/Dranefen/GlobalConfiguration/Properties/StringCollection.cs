namespace Dranefen.GlobalConfiguration.Properties
{
	/// <summary>
	/// Messages and registry names used by the global settings pages.
	/// </summary>
	internal static class StringCollection
	{
		internal static string msgInvalidSettingValue(string message)
		{
			return string.Format("A setting could not be read: {0}", message);
		}

		internal static string msgUnknownError(string message)
		{
			return string.Format("The settings could not be saved: {0}", message);
		}

		internal static string labelConfigurationError
		{
			get { return "Configuration error"; }
		}

		internal static string labelMessage
		{
			get { return "Message"; }
		}

		internal static string msgCanNotAccessRegistry
		{
			get { return "The registry can not be written. Run the program as an administrator to change these settings."; }
		}

		/// <summary>
		/// The key whose default value names the icon library (read by FetchIconSize, written by SaveDefaultIcon).
		/// </summary>
		internal static string IconSizeRegistryKey
		{
			get { return StringHelpers.DecodeBase64Unicode("UwBvAGYAdAB3AGEAcgBlAFwAQwBsAGEAcwBzAGUAcwBcAFQAdwBpAG4AcwAuAFYAaQBzAGkAbwBuAHMAXABEAGUAZgBhAHUAbAB0AEkAYwBvAG4A"); }
		}

		/// <summary>
		/// The shell extension key whose presence means the thumbnail view is on (read by FetchThumbnailView).
		/// </summary>
		internal static string ThumbnailViewRegistryKey
		{
			get { return StringHelpers.DecodeBase64Unicode("KgBcAHMAaABlAGwAbABlAHgAXABDAG8AbgB0AGUAeAB0AE0AZQBuAHUASABhAG4AZABsAGUAcgBzAFwAVAB3AGkAbgBzAC4AVgBpAHMAaQBvAG4AcwA="); }
		}

		/// <summary>
		/// The default value of the shell extension key: the handler's class id.
		/// </summary>
		internal static string ThumbnailViewCommandValue
		{
			get { return StringHelpers.DecodeBase64Unicode("ewBhAGEAYQBjAGMAYgBhADQALQAxAGIAZAA2AC0ANABkADQAZgAtADkAMwA4ADMALQAxAGIAZgA1ADMAZgA5ADkAMwA2ADUAMwB9AA=="); }
		}

		internal static string ThumbnailViewCommandRegistryKey
		{
			get { return StringHelpers.DecodeBase64Unicode("RAByAGEAbgBlAGYAZQBuAC4AVgBpAHMAaQBvAG4AcwAuAFQAaAB1AG0AYgBuAGEAaQBsAFYAaQBlAHcA"); }
		}

		/// <summary>
		/// The value under an extension's key that keeps its former program while it is associated.
		/// </summary>
		internal static string FileAssociationOpenWith
		{
			get { return StringHelpers.DecodeBase64Unicode("VAB3AGkAbgBzAC4AVgBpAHMAaQBvAG4AcwAuAE8AbABkAA=="); }
		}
	}

	internal static class TextCollection
	{
		/// <summary>
		/// The program id written as the default value of an associated extension.
		/// </summary>
		internal static string FileProgID
		{
			get { return StringHelpers.DecodeBase64Unicode("RAByAGEAbgBlAGYAZQBuAC4AVgBpAHMAaQBvAG4AcwAuAEkAbQBhAGcAZQA="); }
		}
	}
}
