/*
 * Holds the options for one search: the string comparison rule, the text match mode and whether
 * all analyzers must agree.
 */
using System;

namespace Dranefen.PluginsInterface.Searching
{
	public sealed class SearchParameters
	{
		private StringComparison _comparisonType;
		private TextCompareModes	_textCompareMode;
		private bool _matchAll;
		
		public SearchParameters(StringComparison comparisonType, TextCompareModes textCompareModes, bool matchAll)
		{
			_comparisonType = comparisonType;
			_textCompareMode = textCompareModes;
			_matchAll = matchAll;
		}
		
		public StringComparison ComparisonType
		{ get	{ return _comparisonType; } }
		
		public TextCompareModes TextCompareModes
		{ get	{ return _textCompareMode; } }
		
		public bool MatchAll
		{ get	{ return _matchAll; } }
		
		/// <summary>
		/// Returns false if either string is null or the mode is not Equals or Contains; for
		/// example, "Report.txt" contains "report" under OrdinalIgnoreCase.
		/// </summary>
		public bool StringsMatch(string text, string compareWith)
		{
			if (text == null || compareWith == null)
				return false;
			
			switch (_textCompareMode)
			{
				case TextCompareModes.Equals:
					return text.Equals(compareWith, _comparisonType);
					
				case TextCompareModes.Contains:
					return text.IndexOf(compareWith, 0, text.Length, _comparisonType) > -1;
					
				default:
					return false;
			}
		}
	}
}
