/*
 * Stores a width and height as text, built from strings or from ints.
 */
using System;
using System.Security;
using System.Xml.Schema;
using System.Xml.Serialization;
using System.Runtime.CompilerServices;

namespace Dranefen.General
{
	[Serializable]
	public sealed class StringSize
	{
		public StringSize(string width, string height)
		{
			Width = width;
			Height = height;
		}
		public StringSize(int width, int height)
		{
			Width = width.ToString();
			Height = height.ToString();
		}

		public override string ToString()
		{
			// Sums the two parsed fields, so "30" and "20" give "50"; non-numeric text makes
			// int.Parse throw.
			return (int.Parse(Width) + int.Parse(Height)).ToString();
		}

		public string Width;
		public string Height;
	}
}
