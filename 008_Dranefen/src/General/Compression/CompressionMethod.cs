/*
 * Enumerates the compression choices, with zero meaning no method was chosen.
 */
namespace Dranefen.General.Compression
{
	public enum CompressionMethod
	{
		NotDefined = 0,
		GZip = 1,
		Deflate = 2
	}
}
