/*
 * Event arguments carrying the folder node an event concerns; FolderDataEventArgs also lets a
 * handler hand back FolderData, which LoadNode then uses instead of reading the folder from disk.
 */
using System;

namespace ZalbeTia
{
	#region EventArg Nodes
	public class TreeNodeEventArgs : EventArgs
	{
		BaseFolderTreeNode _node;
		Exception _exception;

		public TreeNodeEventArgs(BaseFolderTreeNode node) { _node = node; }

		public BaseFolderTreeNode FolderTree { get { return _node; } }
		public Exception Error { get { return _exception; } }
	}
	public class FolderDataEventArgs : EventArgs
	{
		BaseFolderTreeNode _node;
		FolderData _data;
		public FolderDataEventArgs(BaseFolderTreeNode node) { _node = node; }

		public BaseFolderTreeNode FolderTree { get { return _node; } }
		public FolderData FolderData { get { return _data; } set { _data = value; } }
	}
	#endregion

}
