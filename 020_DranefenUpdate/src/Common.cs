/*
 * Defines the XML-serializable enums for update level, release stage, update content type and
 * change kind. Each value's XmlEnum name is the same as its member name, so the serialized text
 * equals the member name. Undefined comes first in each, so a field that is never assigned holds
 * Undefined (value 0).
 */
using System;

namespace Dranefen.Update
{
	[Serializable]
	public enum UpdateLevels
	{
		[System.Xml.Serialization.XmlEnumAttribute("Undefined")]
		Undefined,
		[System.Xml.Serialization.XmlEnumAttribute("Optional")]
		Optional,
		[System.Xml.Serialization.XmlEnumAttribute("Recommended")]
		Recommended,
		[System.Xml.Serialization.XmlEnumAttribute("Important")]
		Important
	}

	[Serializable]
	public enum ReleaseStage
	{
		[System.Xml.Serialization.XmlEnumAttribute("Undefined")]
		Undefined,
		[System.Xml.Serialization.XmlEnumAttribute("Alpha")]
		Alpha,
		[System.Xml.Serialization.XmlEnumAttribute("Beta")]
		Beta,
		[System.Xml.Serialization.XmlEnumAttribute("Final")]
		Final
	}

	[Serializable]
	public enum UpdateContentType
	{
		[System.Xml.Serialization.XmlEnumAttribute("Undefined")]
		Undefined,
		[System.Xml.Serialization.XmlEnumAttribute("Features")]
		Features,
		[System.Xml.Serialization.XmlEnumAttribute("Security")]
		Security
	}

	public enum ChangeType
	{
		[System.Xml.Serialization.XmlEnumAttribute("Undefined")]
		Undefined,
		[System.Xml.Serialization.XmlEnumAttribute("Fix")]
		Fix,
		[System.Xml.Serialization.XmlEnumAttribute("Update")]
		Update,
		[System.Xml.Serialization.XmlEnumAttribute("New")]
		New
	}
}
