/*
 * Holds nine static maps from string keys to integers that any code in the assembly can reach
 * through the class; none is set here, so each stays null until assigned.
 */
using System.Collections.Generic;

internal class ResourceAccessor
{
	internal static Dictionary<string, int> Map1;

	internal static Dictionary<string, int> Map2;

	internal static Dictionary<string, int> Map3;

	internal static Dictionary<string, int> Map4;

	internal static Dictionary<string, int> Map5;

	internal static Dictionary<string, int> Map6;

	internal static Dictionary<string, int> Map7;

	internal static Dictionary<string, int> Map8;

	internal static Dictionary<string, int> Map9;
}
