/*
 * Holds one XML-serializable change entry. Its kind is written as the Type attribute and its
 * description as the element text.
 */
using System;
using System.ComponentModel;
using System.Xml.Serialization;

namespace Dranefen.Update
{
	[Serializable]
	public sealed class VersionChange
	{
		[System.Xml.Serialization.XmlAttributeAttribute("Type")]
		public ChangeType ChangeType;

		[System.Xml.Serialization.XmlTextAttribute()]
		public string Description;

		public VersionChange(ChangeType changeType, string description) {
			this.ChangeType = changeType;
			this.Description = description;
		}

		/// <summary>
		/// XmlSerializer needs this parameterless constructor to create instances before it fills
		/// in the fields.
		/// </summary>
		public VersionChange() {
		}
	}
}
