using System;
using System.Xml.Serialization;

namespace Dranefen.FlickrServices
{
	/// <summary>
	/// How long a reply stays cached: not at all, the connector's default lifetime, for ever,
	/// or (any other value) that many ticks.
	/// </summary>
	public enum CachingModes : long
	{
		None = 0,
		Custom = 1,
		Infinite = 2
	}

	/// <summary>
	/// The stat attribute of a reply.
	/// </summary>
	public enum ResponseStatus
	{
		[XmlEnum("ok")]
		OK,
		[XmlEnum("fail")]
		Failed
	}

	/// <summary>
	/// What a token allows; ordered, the callers compare them.
	/// </summary>
	public enum PermissionLevels
	{
		[XmlEnum("none")]
		None = 0,
		[XmlEnum("read")]
		Read = 1,
		[XmlEnum("write")]
		Write = 2,
		[XmlEnum("delete")]
		Delete = 3
	}

	/// <summary>
	/// Who may comment on a photo or add meta data to it.
	/// </summary>
	public enum PermissionGroups
	{
		[XmlEnum("0")]
		Nobody = 0,
		[XmlEnum("1")]
		FriendsAndFamily = 1,
		[XmlEnum("2")]
		Contacts = 2,
		[XmlEnum("3")]
		Everybody = 3
	}

	/// <summary>
	/// Filter of a photo list by privacy; both names mean no filter.
	/// </summary>
	public enum PrivacyFilters
	{
		None = 0,
		Undefined = None
	}

	/// <summary>
	/// Privacy of a group.
	/// </summary>
	public enum PrivacyLevel
	{
		[XmlEnum("0")]
		None = 0,
		[XmlEnum("1")]
		Private = 1,
		[XmlEnum("2")]
		InviteOnlyPublic = 2,
		[XmlEnum("3")]
		Public = 3
	}

	/// <summary>
	/// How exact a taken date is.
	/// </summary>
	public enum Granularity
	{
		[XmlEnum("-1")]
		NotSpeficied = -1,
		[XmlEnum("0")]
		Always = 0,
		[XmlEnum("4")]
		YearMonth = 4,
		[XmlEnum("6")]
		Year = 6
	}

	/// <summary>
	/// Accuracy of a location; Undefined sends none.
	/// </summary>
	public enum AccuracyLevel
	{
		[XmlEnum("0")]
		Undefined = 0
	}

	/// <summary>
	/// Period of a hot tags list.
	/// </summary>
	public enum TagPeriods
	{
		[XmlEnum("day")]
		Day,
		[XmlEnum("week")]
		Week
	}

	/// <summary>
	/// Whether a search matches any or all of its tags (the screens use both pairs of names).
	/// </summary>
	public enum TagModes
	{
		Any = 0,
		All = 1,
		AnyTag = Any,
		AllTags = All
	}

	/// <summary>
	/// Order of search results; Undefined leaves it to the service.
	/// </summary>
	public enum SortingOrder
	{
		Undefined = 0
	}

	/// <summary>
	/// Area a search is bounded to (the callers only pass null).
	/// </summary>
	public sealed class BoundingBox
	{
	}
}
