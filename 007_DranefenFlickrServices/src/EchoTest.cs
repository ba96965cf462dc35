using System.Xml;

namespace Dranefen.FlickrServices
{
	/// <summary>
	/// Reprensets a single echo paramter, along with the value of that paramter..
	/// </summary>
	public sealed class EchoParameter
	{
		/// <summary>
		/// The name of the parameter.
		/// </summary>
		public string Parameter;
		/// <summary>
		/// The value of the parameter.
		/// </summary>
		public string Value;

		/// <summary>
		/// Initialization constructor.
		/// </summary>
		/// <param name="parameter">Name of the parameter.</param>
		/// <param name="value">The value of the paramter.</param>
		public EchoParameter(string parameter, string value)
		{
			Parameter = parameter;
			Value = value;
		}
	}

	/// <summary>
	/// Reprensets a single echo test.
	/// </summary>
	public sealed class EchoTest
	{
		/// <summary>
		/// The parameters and values that where passed into the echo test.
		/// </summary>
		public EchoParameter[] Parameters;

		/// <summary>
		/// Parses and <see cref="EchoParameter"/> object from the returned Xml.
		/// </summary>
		/// <param name="nodes">Xml from the response.</param>
		/// <returns><see cref="EchoParameter"/> object.</returns>
		public static EchoTest ParseFromXml(XmlElement[] nodes)
		{
			// A null node array yields null rather than an EchoTest with an empty array; an empty
			// array yields an empty Parameters array.
			if(nodes == null) return null;

			EchoTest et = new EchoTest();
			
			// One parameter per element, kept in the order the elements arrived; duplicate names
			// are kept, not merged.
			EchoParameter[] p = new EchoParameter[nodes.Length];
			for(int i=0; i<nodes.Length; i++)
			{
				// The element's own name becomes the parameter name, and its full inner text
				// becomes the value.
				string param = nodes[i].Name;
				string val = nodes[i].InnerText;
				p[i] = new EchoParameter(param, val);
			}
			et.Parameters = p;
			
			return et;
		}
	}
}
