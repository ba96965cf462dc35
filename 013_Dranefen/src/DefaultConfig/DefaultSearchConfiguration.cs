/*
 * Builds its SearchingConfiguration from whatever TextUtils.DecodeBase64 returns for the literal
 * argument.
 */
using Dranefen.PluginsInterface.Searching;

namespace DefaultConfig
{
	sealed class DefaultSearchConfiguration : SearchingConfiguration
	{
		public DefaultSearchConfiguration()
			: base(TextUtils.DecodeBase64(""))
		{
		}
	}
}
