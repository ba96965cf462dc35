using System;
using System.ComponentModel.Design;

namespace ZalbeTia.Editors
{
	/// <summary>Design time: edits a menu's items.</summary>
	public sealed class MenuItemCollectionEditor : CollectionEditor
	{
		public MenuItemCollectionEditor(Type type) : base(type)
		{
		}

		protected override Type CreateCollectionItemType()
		{
			return typeof(MenuItem);
		}
	}

	/// <summary>Design time: edits the task panels of a group.</summary>
	public sealed class TaskPanelCollectionEditor : CollectionEditor
	{
		public TaskPanelCollectionEditor(Type type) : base(type)
		{
		}

		protected override Type CreateCollectionItemType()
		{
			return typeof(TaskPanel);
		}
	}
}
