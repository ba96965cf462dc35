/*
 * Keeps named parameters as string arrays in two Hashtables, one for current values and one for
 * defaults, and saves the current ones as XML. Setters write under a shared lock, set
 * SettingsChanged and raise ParameterChanged when a value is new or differs. Getters fall back to
 * the defaults table and copy the default into the current table on the way. ReadXml and WriteXml
 * turn each entry into a serialized Parameter struct, and Clone rebuilds a second instance through
 * the same setters.
 */
using System;
using System.Collections;
using System.Configuration;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;
using System.Security;

namespace Dranefen.General
{
	/// <summary>
	/// One name with its values; XmlSerializer writes Name as an attribute and each entry of Values
	/// as its own value element.
	/// </summary>
	[Serializable]
	[XmlRoot("parameter",Namespace="",IsNullable=false)]
	public struct Parameter
	{
		public static readonly Parameter Empty = new Parameter();
		[XmlAttribute("name", Form = XmlSchemaForm.Unqualified)]
		public string Name;
		[XmlElement("value", Form = XmlSchemaForm.Unqualified)]
		public string[] Values;

		public static Parameter Create(string name, string[] value)
		{
			return new Parameter { Name = name, Values = value };
		}
	}

	/// <summary>
	/// Carries a changed parameter's name and both arrays to handlers; OldValue is null when
	/// SetParameter added the name.
	/// </summary>
	public sealed class ParameterChangedEventArgs : EventArgs
	{
		private string name;
		private string[] newValue;
		private string[] oldValue;

		public ParameterChangedEventArgs(string name, string[] oldValue, string[] newValue)
		{
			this.name = name;
			this.oldValue = oldValue;
			this.newValue = newValue;
		}

		public string[] OldValue
		{
			get { return oldValue; }
		}
		public string[] NewValue
		{
			get { return newValue; }
		}
		public string Name
		{
			get { return name; }
		}
	}

	[Serializable]
	[XmlRoot("parameters", Namespace = "", IsNullable = false)]
	public sealed class Parameters : ICloneable, IXmlSerializable
	{
		private Configuration hostingConfiguration;
		/// <summary>
		/// Set by every RemoveParameter and SetParameter call, even for an unchanged value, and
		/// cleared only through the SettingsChanged setter.
		/// </summary>
		private bool settingsChanged;
		/// <summary>
		/// Lock object for the setters, RemoveParameter and Clone; the getters and Clear run
		/// without it.
		/// </summary>
		private object syncRoot = new object();
		private Hashtable defaultsHashtable = new Hashtable();
		private Hashtable hashtable = new Hashtable();

		public Parameters()
		{
		}
		public Parameters(Configuration hostingConfiguration)
		{
			this.hostingConfiguration = hostingConfiguration;
		}

		public event EventHandler<ParameterChangedEventArgs> ParameterChanged;
		private void OnParameterChanged(object sender, ParameterChangedEventArgs e)
		{
			if (ParameterChanged != null)
				ParameterChanged(sender, e);
		}

		#region IXmlSerializable Members
		public XmlSchema GetSchema()
		{
			return null;
		}

		public void ReadXml(XmlReader reader)
		{
			XmlSerializer serializer = new XmlSerializer(typeof(Parameter));
			// IsEmptyElement must be read before Read moves past the start tag, since a
			// self-closing parameters element has no end tag to consume.
			bool isEmpty = reader.IsEmptyElement;
			reader.Read();
			if (isEmpty)
				return;
			reader.MoveToContent();
			while (reader.NodeType != XmlNodeType.EndElement)
			{
				Parameter param = (Parameter)serializer.Deserialize(reader);
				reader.MoveToContent();
				// Add rather than the indexer, so a name already in the table, from this document
				// or from before the call, makes Hashtable throw ArgumentException.
				hashtable.Add(param.Name, param.Values);
			}
			reader.ReadEndElement();
		}
		public void WriteXml(XmlWriter writer)
		{
			var serializer = new XmlSerializer(typeof(Parameter));
			// Mapping the empty prefix to the empty namespace stops the serializer from adding xsi
			// and xsd declarations to each parameter element.
			var emptyNamespaces = new XmlSerializerNamespaces();
			emptyNamespaces.Add("", "");
			foreach (string key in hashtable.Keys)
			{
				Parameter parameter = new Parameter
				{
					Name = key,
					Values = hashtable[key] as string[],
				};
				serializer.Serialize(writer, parameter, emptyNamespaces);
			}
		}
		#endregion

		public void RemoveParameter(string name)
		{
			lock (syncRoot)
			{
				if (hashtable.ContainsKey(name))
					hashtable.Remove(name);
				settingsChanged = true;
			}
		}
		public bool SetParameter(string name, string value, bool skipChangedEvent)
		{
			return SetParameter(name, new string[] { value }, skipChangedEvent);
		}
		public bool SetParameter(string name, string value)
		{
			return SetParameter(name, new string[] { value });
		}
		public bool SetParameter(string name, string[] value)
		{
			return SetParameter(name, value, false);
		}
		/// <summary>
		/// Returns false only when the name already holds an array of equal length and equal
		/// entries: old {"a","b"} with new {"a","b"} gives false, with {"a","c"} gives true, and a
		/// new name gives true. The value is stored either way, and the event fires after the lock
		/// is released.
		/// </summary>
		public bool SetParameter(string name, string[] value, bool skipChangedEvent)
		{
			bool result = true;
			string[] oldValue = null;
			lock (syncRoot)
			{
				if (hashtable.ContainsKey(name))
				{
					if ((oldValue = hashtable[name] as string[])
						!= null)
					{
						if (oldValue.Length == value.Length)
						{
							result = false;
							// The loop ends at the first differing entry, once result has turned
							// true.
							for (int i = 0; i < oldValue.Length && !result; ++i)
								if (oldValue[i] != value[i])
									result = true;
						}
					}
					hashtable[name] = value;
				}
				else hashtable.Add(name, value);
			}
			settingsChanged = true;
			if (result && !skipChangedEvent)
				OnParameterChanged(this,
					new ParameterChangedEventArgs(name, oldValue, value));
			return result;
		}
		public bool SetEnumParameter<T>(string name, T value)
		{
			return SetEnumParameter(name, value, false);
		}
		public bool SetEnumParameter<T>(string name, T value, bool skipChangedEvent)
		{
			return SetParameter(name, value.ToString(), skipChangedEvent);
		}
		public void SetDefaultEnumParameter<T>(string name, T value)
		{
			SetDefaultParameter(name, new string[] { value.ToString() });
		}
		public void SetDefaultParameter(string name, string value)
		{
			SetDefaultParameter(name, new string[] { value });
		}
		public void SetDefaultParameter(string name, string[] value)
		{
			lock (syncRoot)
			{
				if (defaultsHashtable.ContainsKey(name))
					defaultsHashtable[name] = value;
				else defaultsHashtable.Add(name, value);
			}

			// With no current value the default is copied in through SetParameter, which raises
			// ParameterChanged; an existing current value is kept.
			if (!hashtable.Contains(name))
				SetParameter(name, value);
		}

		public string GetParameter(string name)
		{
			try
			{
				// A missing name gives null from the Hashtable, and an empty array has no first
				// entry. Either throws, and the catch then stores the default as the current value
				// and returns the default's first entry.
				return (hashtable[name] as string[])[0];
			}
			catch
			{
				object defaultValue = defaultsHashtable[name];
				if (defaultValue is string) SetParameter(name, defaultValue as string);
				else SetParameter(name, defaultValue as string[]);
				return (defaultsHashtable[name] as string[])[0];
			}
		}
		public string[] GetParameterValues(string name)
		{
			try
			{
				return hashtable[name] as string[];
			}
			catch
			{
				SetParameter(name, defaultsHashtable[name] as string[]);
				return defaultsHashtable[name] as string[];
			}
		}
		/// <summary>
		/// Searches the value of a parameter with extracting its parsed
		/// value according to the given Enumeration.
		/// </summary>
		/// <param name="name">The parameter name.</param>
		/// <typeparam name="T">
		/// The type containing the constants to parse.
		/// </typeparam>
		/// <returns>
		/// The parsed parameter according to the given Enumeration type.
		/// </returns>
		public T GetEnumParameter<T>(string name)
		{
			string value = GetParameter(name); 
			try
			{
				// Text that is neither a member name nor a number of T, such as "Foo", falls
				// through to the default parsed from the defaults table.
				return (T)Enum.Parse(typeof(T), value);
			}
			catch
			{
				return GetDefaultEnumParameter<T>(name);
			}
		}
		public string GetDefaultParameter(string name)
		{
			return (defaultsHashtable[name] as string[])[0];
		}
		public T GetDefaultEnumParameter<T>(string name)
		{
			return (T)Enum.Parse(typeof(T),
				(defaultsHashtable[name] as string[])[0]);
		}
		public string[] GetDefaultParameterValues(string name)
		{
			return defaultsHashtable[name] as string[];
		}


		public void Clear()
		{
			// Only current values are removed; defaults stay, so later gets refill names from
			// them, and SettingsChanged is left as it is.
			hashtable.Clear();
		}
		public bool Contains(string name)
		{
			return hashtable.ContainsKey(name);
		}

		//Properties
		public Configuration HostingConfiguration
		{
			get { return hostingConfiguration; }
			internal set { hostingConfiguration = value; }
		}

		/// <summary>
		/// Raises the <see cref="ParameterChanged" /> event. This
		/// method is supposed to be used within a child class.
		/// </summary>
		/// <param name="name">Name of the parameter.</param>
		/// <param name="oldValue">The old value of the parameter.</param>
		/// <param name="newValue">The new value of the parameter.</param>
		public void RaiseParameterChangedEvent(string name,
			string[] oldValue, string[] newValue)
		{
			OnParameterChanged(this,
				new ParameterChangedEventArgs(name, oldValue, newValue));
		}
		/// <summary>
		/// Raises the <see cref="ParameterChanged" /> event. This
		/// method is supposed to be used within a child class.
		/// </summary>
		/// <param name="name">Name of the parameter.</param>
		/// <param name="oldValue">The old value of the parameter.</param>
		/// <param name="newValue">The new value of the parameter.</param>
		public void RaiseParameterChangedEvent(string name,
			string oldValue, string newValue)
		{
			OnParameterChanged(this,
				new ParameterChangedEventArgs(name, new string[] { oldValue },
				new string[] { newValue }));
		}

		public bool SettingsChanged
		{
			get { return settingsChanged; }
			set { settingsChanged = value; }
		}

		object ICloneable.Clone()
		{
			return Clone();
		}
		public Parameters Clone()
		{
			Parameters newParameters = new Parameters(hostingConfiguration);
			lock (syncRoot)
			{
				// Current values are copied first, so the later SetDefaultParameter calls find
				// each name present and do not overwrite it; the arrays are shared with this
				// instance, and the copy ends with SettingsChanged set.
				IDictionaryEnumerator e = hashtable.GetEnumerator();
				e.Reset();
				while (e.MoveNext())
					newParameters.SetParameter(e.Key as string,
						e.Value as string[]);
				e = defaultsHashtable.GetEnumerator();
				e.Reset();
				while (e.MoveNext())
					newParameters.SetDefaultParameter(e.Key as string,
						e.Value as string[]);
			}
			return newParameters;
		}
	}
}
