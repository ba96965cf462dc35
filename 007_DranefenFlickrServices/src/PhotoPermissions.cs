using System;
using System.Xml.Serialization;

namespace Dranefen.FlickrServices
{
	/// <summary>
	/// The permissions element of a photo's info (only sent to the owner).
	/// </summary>
	[Serializable]
	public sealed class PhotoPermissions
	{
		[XmlAttribute("permcomment")]
		public PermissionGroups PermComment;
		[XmlAttribute("permaddmeta")]
		public PermissionGroups PermAddMeta;
	}

	/// <summary>
	/// The editability element of a photo's info: what the caller may do.
	/// </summary>
	[Serializable]
	public sealed class PhotoEditability
	{
		[XmlAttribute("cancomment")]
		public int CanComment;
		[XmlAttribute("canaddmeta")]
		public int CanAddMeta;
	}
}
