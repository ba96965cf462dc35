/*
 * Context menu with docking and drop shadow turned off that stores a clicked Item and a General
 * flag.
 */
using System.Windows.Forms;

namespace Dranefen.Showroom
{
	public sealed class ShowroomMenuStrip : ContextMenuStrip
	{
		public Item ClickedItem;
		public bool General;

		public ShowroomMenuStrip()
			: base()
		{
			Dock = DockStyle.None;
			bool dropShadowEnabled = false;
			DropShadowEnabled = dropShadowEnabled;
			return;
		}
	}
}
