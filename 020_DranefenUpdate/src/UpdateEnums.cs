/*
 * Declares enums for updater run state, command timing, per-object change state, update direction
 * and error handling choices.
 */
namespace Dranefen.Update
{
	public enum RunningState
	{
		Idle,
		Running,
		Aborting
	}

	public enum CommandType
	{
		Pre,
		Post
	}

	public enum VersionObjectState
	{
		Unchanged,
		Deleted,
		Updated,
		Added
	}

	public enum UpdateType 	{
		Upgrade,
		Downgrade
	}

	public enum UpdateErrorHandlingMode {
		Ignore,
		Retry,
		Cancel
	}
}
