/*
 * Declares a type name, an identity, and a version comparison between objects.
 */
using System;

namespace Dranefen.Update
{
	public interface IVersionComparable
	{
		string Type { get; }
		string Id { get; }

		int CompareVersionTo(IVersionComparable versionObject);
	}
}
