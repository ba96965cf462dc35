/*
 * Chooses overall or instantaneous speed calculation, numbered zero and one.
 */
namespace Dranefen.General.Networking
{
	public enum SpeedCalculationType
	{
		Overall = 0,
		Instantaneous = 1
	}
}
