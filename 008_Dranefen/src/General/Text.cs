/*
 * Turns text into proper case, lowercasing every letter except those that begin a word.
 */
using System;
using System.Text;

namespace Dranefen.General
{
	public static class Text
	{
		public static string ProperCase(string stringInput)
		{
			StringBuilder stringOutput = new StringBuilder();
			bool blnUpper = true;
			char chOutput;
			foreach (char chInput in stringInput)
			{
				chOutput = chInput;
				if (Char.IsWhiteSpace(chOutput))
					blnUpper = true;
				else
				{
					// Any non-space character clears the flag, so a word that starts with a
					// non-letter stays lower: "'hello world" gives "'hello World".
					if (Char.IsLetter(chOutput) && blnUpper)
						chOutput = Char.ToUpper(chOutput);
					else
						chOutput = Char.ToLower(chOutput);
					blnUpper = false;
				}
				stringOutput.Append(chOutput);
			}
			return stringOutput.ToString();
		}
	}
}
