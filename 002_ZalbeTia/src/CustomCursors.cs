/*
 * Builds a fixed set of 18 cursors once, in the static constructor, each made from the handle that
 * GetHicon returns for an image in Dranefen.Skin.Cursors. Callers reach a cursor through its named
 * property or through FromName. CursorsList holds 18 strings that init adds in the same sequence
 * as the cursor fields, each passed through c.w. The static constructor must create the list
 * before calling init, because init adds to it through the CursorsList property and would throw a
 * NullReferenceException on a null list.
 */
using System;
using System.Resources;
using System.Collections.Generic;
using System.Windows.Forms;

namespace ZalbeTia
{
	public static class CustomCursors
	{
		/// <summary>
		/// Each field stays null until init runs. Because init runs from the static constructor,
		/// the fields are filled before any property or FromName call can read them.
		/// </summary>
		private static Cursor cursor_Default;
		private static Cursor cursor_Cross;
		private static Cursor cursor_CameraOffset;
		private static Cursor cursor_SwitchBoards;
		private static Cursor cursor_SwitchBoardsLinked;
		private static Cursor cursor_RotateThumbnailsLevel;
		private static Cursor cursor_RotateFormation;
		private static Cursor cursor_CopyToDirectory;
		private static Cursor cursor_MoveToDirectory;
		private static Cursor cursor_AddToAlbum;
		private static Cursor cursor_CantMove;
		private static Cursor cursor_OnThumbnail;
		private static Cursor cursor_OnBoard;
		private static Cursor cursor_Hand;
		private static Cursor cursor_Select;
		private static Cursor cursor_AddSelection;
		private static Cursor cursor_RemoveSelection;
		private static Cursor cursor_MoveSelection;

		private static List<String> m_cursorList;

		static CustomCursors()
		{
			// The list must exist before init, since every Add in init goes through CursorsList,
			// which returns this field.
			m_cursorList = new List<String>();
			init();
		}

		/// <summary>
		/// Every property returns the shared instance made in init, so all callers get the same
		/// Cursor object and no new one is created per call.
		/// </summary>
		public static Cursor Default
		{
			get { return cursor_Default; }
		}

		public static Cursor Cross
		{
			get { return cursor_Cross; }
		}

		public static Cursor CameraOffset
		{
			get { return cursor_CameraOffset; }
		}

		public static Cursor SwitchBoards
		{
			get { return cursor_SwitchBoards; }
		}

		public static Cursor SwitchBoardsLinked
		{
			get { return cursor_SwitchBoardsLinked; }
		}

		public static Cursor RotateThumbnailsLevel
		{
			get { return cursor_RotateThumbnailsLevel; }
		}

		public static Cursor RotateFormation
		{
			get { return cursor_RotateFormation; }
		}

		public static Cursor CopyToDirectory
		{
			get { return cursor_CopyToDirectory; }
		}

		public static Cursor MoveToDirectory
		{
			get { return cursor_MoveToDirectory; }
		}
		
		public static Cursor AddToAlbum
		{
			get { return cursor_AddToAlbum; }
		}

		public static Cursor CantMove
		{
			get { return cursor_CantMove; }
		}

		public static Cursor OnThumbnail
		{
			get { return cursor_OnThumbnail; }
		}

		public static Cursor OnBoard
		{
			get { return cursor_OnBoard; }
		}

		public static Cursor Hand
		{
			get { return cursor_Hand; }
		}

		public static Cursor Select
		{
			get { return cursor_Select; }
		}

		public static Cursor AddSelection
		{
			get { return cursor_AddSelection; }
		}

		public static Cursor RemoveSelection
		{
			get { return cursor_RemoveSelection; }
		}

		public static Cursor MoveSelection
		{
			get { return cursor_MoveSelection; }
		}

		private static void init()
		{
			// Each Cursor is built from the icon handle returned by GetHicon, so the cursor shows
			// the skin image instead of a system cursor.
			cursor_Default = new System.Windows.Forms.Cursor(Dranefen.Skin.Cursors.Cursors_Default.GetHicon());
			cursor_Cross = new System.Windows.Forms.Cursor(Dranefen.Skin.Cursors.Cursors_Cross.GetHicon());
			cursor_CameraOffset = new System.Windows.Forms.Cursor(Dranefen.Skin.Cursors.Cursors_CameraOffset.GetHicon());
			cursor_SwitchBoards = new System.Windows.Forms.Cursor(Dranefen.Skin.Cursors.Cursors_SwitchBoards.GetHicon());
			cursor_SwitchBoardsLinked = new System.Windows.Forms.Cursor(Dranefen.Skin.Cursors.Cursors_SwitchBoardsLinked.GetHicon());
			cursor_RotateThumbnailsLevel = new System.Windows.Forms.Cursor(Dranefen.Skin.Cursors.Cursors_RotateThumbnailsLevel.GetHicon());
			cursor_RotateFormation = new System.Windows.Forms.Cursor(Dranefen.Skin.Cursors.Cursors_RotateFormation.GetHicon());
			cursor_CopyToDirectory = new System.Windows.Forms.Cursor(Dranefen.Skin.Cursors.Cursors_CopyToDirectory.GetHicon());
			cursor_MoveToDirectory = new System.Windows.Forms.Cursor(Dranefen.Skin.Cursors.Cursors_MoveToDirectory.GetHicon());
			cursor_AddToAlbum = new System.Windows.Forms.Cursor(Dranefen.Skin.Cursors.Cursors_AddToAlbum.GetHicon());
			cursor_CantMove = new System.Windows.Forms.Cursor(Dranefen.Skin.Cursors.Cursors_CantMove.GetHicon());
			cursor_OnThumbnail = new System.Windows.Forms.Cursor(Dranefen.Skin.Cursors.Cursors_OnThumbnail.GetHicon());
			cursor_OnBoard = new System.Windows.Forms.Cursor(Dranefen.Skin.Cursors.Cursors_OnBoard.GetHicon());
			cursor_Hand = new System.Windows.Forms.Cursor(Dranefen.Skin.Cursors.Cursors_Hand.GetHicon());
			cursor_Select = new System.Windows.Forms.Cursor(Dranefen.Skin.Cursors.Cursors_Select.GetHicon());
			cursor_AddSelection = new System.Windows.Forms.Cursor(Dranefen.Skin.Cursors.Cursors_AddSelection.GetHicon());
			cursor_RemoveSelection = new System.Windows.Forms.Cursor(Dranefen.Skin.Cursors.Cursors_RemoveSelection.GetHicon());
			cursor_MoveSelection = new System.Windows.Forms.Cursor(Dranefen.Skin.Cursors.Cursors_MoveSelection.GetHicon());

			// Entries go in the same sequence as the fields above, giving 18 strings for 18
			// cursors. Each entry is whatever c.w returns for its argument.
			CursorsList.Add(c.w("RABlAGYAYQB1AGwAdAA="));
			CursorsList.Add(c.w("QwByAG8AcwBzAA=="));
			CursorsList.Add(c.w("QwBhAG0AZQByAGEATwBmAGYAcwBlAHQA"));
			CursorsList.Add(c.w("UwB3AGkAdABjAGgAQgBvAGEAcgBkAHMA"));
			CursorsList.Add(c.w("UwB3AGkAdABjAGgAQgBvAGEAcgBkAHMATABpAG4AawBlAGQA"));
			CursorsList.Add(c.w("UgBvAHQAYQB0AGUAVABoAHUAbQBiAG4AYQBpAGwAcwBMAGUAdgBlAGwA"));
			CursorsList.Add(c.w("UgBvAHQAYQB0AGUARgBvAHIAbQBhAHQAaQBvAG4A"));
			CursorsList.Add(c.w("QwBvAHAAeQBUAG8ARABpAHIAZQBjAHQAbwByAHkA"));
			CursorsList.Add(c.w("TQBvAHYAZQBUAG8ARABpAHIAZQBjAHQAbwByAHkA"));
			CursorsList.Add(c.w("QQBkAGQAVABvAEEAbABiAHUAbQA="));
			CursorsList.Add(c.w("QwBhAG4AdABNAG8AdgBlAA=="));
			CursorsList.Add(c.w("TwBuAFQAaAB1AG0AYgBuAGEAaQBsAA=="));
			CursorsList.Add(c.w("TwBuAEIAbwBhAHIAZAA="));
			CursorsList.Add(c.w("SABhAG4AZAA="));
			CursorsList.Add(c.w("UwBlAGwAZQBjAHQA"));
			CursorsList.Add(c.w("QQBkAGQAUwBlAGwAZQBjAHQAaQBvAG4A"));
			CursorsList.Add(c.w("UgBlAG0AbwB2AGUAUwBlAGwAZQBjAHQAaQBvAG4A"));
			CursorsList.Add(c.w("TQBvAHYAZQBTAGUAbABlAGMAdABpAG8AbgA="));
		}

		/// <summary>
		/// Returns the live list rather than a copy, so any caller that adds or removes entries
		/// changes what every other caller sees.
		/// </summary>
		public static List<string> CursorsList
		{
			get { return m_cursorList; }
		}

		/// <summary>
		/// Matching is exact and case-sensitive, so "default" finds nothing. A null or unknown name
		/// matches no case and falls through to return null, so callers must check the result.
		/// </summary>
		public static Cursor FromName(string name)
		{
			switch (name)
			{
				case "Default":
					return cursor_Default;
				case "Cross":
					return cursor_Cross;
				case "CameraOffset":
					return cursor_CameraOffset;
				case "SwitchBoards":
					return cursor_SwitchBoards;
				case "SwitchBoardsLinked":
					return cursor_SwitchBoardsLinked;
				case "RotateThumbnailsLevel":
					return cursor_RotateThumbnailsLevel;
				case "RotateFormation":
					return cursor_RotateFormation;
				case "CopyToDirectory":
					return cursor_CopyToDirectory;
				case "MoveToDirectory":
					return cursor_MoveToDirectory;
				case "AddToAlbum":
					return cursor_AddToAlbum;
				case "CantMove":
					return cursor_CantMove;
				case "OnThumbnail":
					return cursor_OnThumbnail;
				case "OnBoard":
					return cursor_OnBoard;
				case "Hand":
					return cursor_Hand;
				case "Select":
					return cursor_Select;
				case "AddSelection":
					return cursor_AddSelection;
				case "RemoveSelection":
					return cursor_RemoveSelection;
				case "MoveSelection":
					return cursor_MoveSelection;
			}
			// Reached for any name outside the 18 cases, including null.
			return null;
		}
	}
}
