/*
 * Defines the two supported culture identifiers, numbered zero and one.
 */
using System.Windows.Forms;
using System.Resources;

namespace Dranefen.Cultures
{
	#region Enums
	public enum Cultures
	{
		en_US = 0,
		he_IL = 1
	}
	#endregion
}
