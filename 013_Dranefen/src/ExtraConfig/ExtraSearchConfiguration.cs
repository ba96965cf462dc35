/*
 * Builds its SearchingConfiguration from whatever TextUtils.DecodeBase64 returns for the literal
 * argument.
 */
using Dranefen.PluginsInterface.Searching;

namespace ExtraConfig
{
	sealed class ExtraSearchConfiguration : SearchingConfiguration
	{
		public ExtraSearchConfiguration()
			: base(TextUtils.DecodeBase64(""))
		{
		}
	}
}
