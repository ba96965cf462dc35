/*
 * XML shapes of the authorization replies: AuthResponse reads the rsp root's auth element, which
 * holds the token, its permission level and its user, while FrobResponse reads the frob of the
 * first step.
 */
using System;
using System.Xml.Serialization;

namespace Dranefen.FlickrServices
{
	/// <summary>
	/// A token, what it allows and whose it is (auth.checkToken, auth.getToken).
	/// </summary>
	[Serializable]
	public sealed class Auth
	{
		[XmlElement("token")]
		public string Token;
		/// <summary>
		/// XmlSerializer maps the perms text onto PermissionLevels and fails to read the reply when
		/// that text matches no value.
		/// </summary>
		[XmlElement("perms")]
		public PermissionLevels Perms;
		[XmlElement("user")]
		public AuthUser User;
	}

	[Serializable]
	public sealed class AuthUser
	{
		/// <summary>
		/// These fields are read from attributes of the user element, not from child elements.
		/// </summary>
		[XmlAttribute("nsid")]
		public string NSID;
		[XmlAttribute("username")]
		public string UserName;
		[XmlAttribute("fullname")]
		public string FullName;
	}

	[Serializable]
	[XmlRoot("rsp", Namespace = "", IsNullable = false)]
	public sealed class AuthResponse : ResponseBase
	{
		[XmlElement("auth")]
		public Auth Auth;
	}

	/// <summary>
	/// Reply of auth.getFrob.
	/// </summary>
	[Serializable]
	[XmlRoot("rsp", Namespace = "", IsNullable = false)]
	public sealed class FrobResponse : ResponseBase
	{
		[XmlElement("frob")]
		public SimpleValue Frob;
	}
}
