/*
 * Declares backup, restore and backup removal, each keyed by a VersionObjectState.
 */
namespace Dranefen.Update
{
	public interface IRestorable
	{
		void Backup(VersionObjectState state);
		void Restore(VersionObjectState state);
		void RemoveBackup(VersionObjectState state);
	}
}
