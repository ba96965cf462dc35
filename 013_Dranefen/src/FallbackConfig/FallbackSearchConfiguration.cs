/*
 * Builds its SearchingConfiguration from whatever TextUtils.DecodeBase64 returns for the literal
 * argument.
 */
using Dranefen.PluginsInterface.Searching;

namespace FallbackConfig
{
	class FallbackSearchConfiguration : SearchingConfiguration
	{
		public FallbackSearchConfiguration()
			: base(TextUtils.DecodeBase64(""))
		{
		}
	}
}
