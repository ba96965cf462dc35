namespace Interop
{
	/// <summary>
	/// Event ids of SHChangeNotify (shell32). Bit 27 is the change of a file association.
	/// </summary>
	internal enum HChangeNotifyEventID : uint
	{
		SHCNE_ASSOCCHANGED = 1u << 27
	}

	/// <summary>
	/// Flags of SHChangeNotify (shell32) telling how dwItem1 and dwItem2 are to be read.
	/// </summary>
	internal enum HChangeNotifyFlags : uint
	{
		SHCNF_IDLIST = 0
	}
}
