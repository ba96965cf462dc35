using System;
using System.IO;
using System.Xml;
using System.Xml.Serialization;

namespace Dranefen.General
{
	/// <summary>
	/// Base of the settings classes. Its Parameters are stored as XML in the user's application data
	/// (Dranefen\&lt;settings file name&gt;.xml; the class name when the name is empty). The constructor reads the
	/// stored values and then LoadDefaults fills in the missing ones, so an override's key fields (set by their
	/// initialisers before the base constructor runs) are ready.
	/// </summary>
	public abstract class Configuration
	{
		private Parameters parameters;
		private string settingsFilename;

		protected Configuration(string settingsFilename)
		{
			this.settingsFilename = settingsFilename;
			parameters = LoadParameters();
			parameters.HostingConfiguration = this;
			parameters.ParameterChanged += delegate(object sender, ParameterChangedEventArgs e) { OnParameterChanged(e); };
			LoadDefaults();
			parameters.SettingsChanged = false;
		}

		/// <summary>
		/// Raised before the parameters are written, so settings pages can copy their controls into them.
		/// </summary>
		public event EventHandler SavingConfiguration;

		public event EventHandler<ParameterChangedEventArgs> ParameterChanged;

		public Parameters Parameters
		{
			get { return parameters; }
		}

		/// <summary>
		/// The page that edits these settings; none by default.
		/// </summary>
		public virtual ConfigurationPanel ConfigurationPanel
		{
			get { return null; }
		}

		/// <summary>
		/// Sets the default parameters; overrides call the base first.
		/// </summary>
		public virtual void LoadDefaults()
		{
		}

		public void SaveConfiguration()
		{
			if (SavingConfiguration != null)
				SavingConfiguration(this, EventArgs.Empty);

			string path = SettingsPath;
			Directory.CreateDirectory(Path.GetDirectoryName(path));
			using (XmlWriter writer = XmlWriter.Create(path, new XmlWriterSettings { Indent = true }))
				new XmlSerializer(typeof(Parameters)).Serialize(writer, parameters);
			parameters.SettingsChanged = false;
		}

		private void OnParameterChanged(ParameterChangedEventArgs e)
		{
			if (ParameterChanged != null)
				ParameterChanged(this, e);
		}

		/// <summary>
		/// Reads the stored parameters; a missing or unreadable file gives empty ones (the defaults then apply).
		/// </summary>
		private Parameters LoadParameters()
		{
			string path = SettingsPath;
			if (File.Exists(path))
			{
				try
				{
					using (XmlReader reader = XmlReader.Create(path))
						return (Parameters)new XmlSerializer(typeof(Parameters)).Deserialize(reader);
				}
				catch (InvalidOperationException)
				{
				}
				catch (IOException)
				{
				}
				catch (XmlException)
				{
				}
			}
			return new Parameters();
		}

		private string SettingsPath
		{
			get
			{
				string name = string.IsNullOrEmpty(settingsFilename) ? GetType().Name : settingsFilename;
				return Path.Combine(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "Dranefen"),
					name.Replace('\\', Path.DirectorySeparatorChar) + ".xml");
			}
		}
	}
}
