using System;
using System.Windows.Forms;

namespace Dranefen.General
{
	/// <summary>
	/// Base of the settings pages: a titled, described page that fills its controls from its configuration.
	/// </summary>
	public class ConfigurationPanel : UserControl
	{
		public virtual string Title
		{
			get { return string.Empty; }
		}

		public virtual string Description
		{
			get { return string.Empty; }
		}

		/// <summary>
		/// Fills the page's controls from the configuration; overrides call the base first.
		/// </summary>
		public virtual void UpdateConfigurationPanel()
		{
		}
	}
}
