/*
 * Carries out the showroom's context-menu commands: quick image edits, menu item painting, adding
 * folder boards from the tree, the timed board tour, name truncation and properties dialogs. A
 * quick edit collects file paths from the selection or the clicked thumbnail, maps the chosen
 * action to a single batch action, runs it in a modal batch dialog, and then refreshes the basket
 * and thumbnail textures for those files. Folder commands walk the selected tree nodes and add a
 * board per folder path. The tour lazily creates a 100 ms timer, which IsTouring reports on.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.IO;
using ZalbeTia;
using Dranefen.General;
using Dranefen.BatchProcessor;
using Dranefen.Showroom;
namespace Dranefen.Showroom {
  public partial class ShowroomEnviroment: System.Windows.Forms.UserControl {
    /// <summary>
    /// A non-empty multi-selection takes precedence over the clicked thumbnail. ShowroomPanel
    /// events are suppressed for the duration of the edit.
    /// </summary>
    private void RunQuickEdit(Thumbnail thumb, QuickEditActions action) {
      ShowroomPanel.suppressEvents = true;
      if (Host.SelectedThumbnails.Count > 0) {
        List<string> paths = new List<string>();
        foreach (Thumbnail t in Host.SelectedThumbnails) {
          // Paths are de-duplicated by full name, so two thumbnails of the same file are only
          // processed once.
          if (!paths.Contains(t.Info.FullName)) {
            paths.Add(t.Info.FullName);
          }
        }
        string[] path_array = new string[paths.Count];
        paths.CopyTo(path_array);
        RunBatchEdit(path_array, action);
      } else if (thumb != null) {
        RunBatchEdit(thumb.Info.FullName, action);
      }
      ShowroomPanel.suppressEvents = false;
    }
    private bool RunBatchEdit(string path, QuickEditActions action) {
      string[] paths = new string[] {path};
      return RunBatchEdit(paths, action);
    }
    /// <summary>
    /// Builds a one-element action array from the quick-edit choice and runs it through
    /// BatchProcessDialog. Returns true only when the dialog ends with OK.
    /// </summary>
    private bool RunBatchEdit(string[] paths, QuickEditActions action) {
      IBatchAction[] actions = new IBatchAction[1];
      switch (action) {
        case QuickEditActions.RotateClockwise:
          actions[0] = new RotateFlipBatchAction(System.Drawing.RotateFlipType.Rotate90FlipNone);
          break;
        case QuickEditActions.RotateCounterclockwise:
          actions[0] = new RotateFlipBatchAction(System.Drawing.RotateFlipType.Rotate270FlipNone);
          break;
        // In the RotateFlipType enum, Rotate180FlipY has the same effect as RotateNoneFlipX, a
        // horizontal mirror.
        case QuickEditActions.FlipHorizontally:
          actions[0] = new RotateFlipBatchAction(System.Drawing.RotateFlipType.Rotate180FlipY);
          break;
        // Rotate180FlipX has the same effect as RotateNoneFlipY, a vertical mirror.
        case QuickEditActions.FlipVertically:
          actions[0] = new RotateFlipBatchAction(System.Drawing.RotateFlipType.Rotate180FlipX);
          break;
        case QuickEditActions.ResizeTo800x600:
          actions[0] = new ResizeBatchAction(800, 600);
          break;
        case QuickEditActions.ResizeTo1024x768:
          actions[0] = new ResizeBatchAction(1024, 768);
          break;
        case QuickEditActions.ResizeTo1920x1440:
          actions[0] = new ResizeBatchAction(1920, 1440);
          break;
        // A factor is passed here instead of target dimensions: 2.0 doubles the size, and
        // ReduceBy50 below passes 0.5.
        case QuickEditActions.IncreaseBy100:
          actions[0] = new ResizeBatchAction(2.0F);
          break;
        case QuickEditActions.ReduceBy50:
          actions[0] = new ResizeBatchAction(0.5F);
          break;
        case QuickEditActions.FixBrightness:
          actions[0] = new AutoFixBatchAction(AutoFixType.Brightness);
          break;
        case QuickEditActions.FixLevels:
          actions[0] = new AutoFixBatchAction(AutoFixType.Levels);
          break;
        case QuickEditActions.RemoveNoise:
          actions[0] = new AutoFixBatchAction(AutoFixType.RemoveNoise);
          break;
      }
      BatchProcessDialog dialog = new BatchProcessDialog(paths, actions);
      DialogResult res = dialog.ShowDialog(this);
      // Runs whatever the dialog result is, so files that were partly processed before a cancel
      // still get their basket entry updated. Dropping each matching thumbnail's texture makes it
      // be rebuilt from the edited file.
      for (int i = 0; i < paths.Length; i++) {
        ApplicationPanel.Host.UpdateBasketFile(paths[i]);
        foreach (Thumbnail th in Thumbnail.AllThumbnails.GetThumbnail(paths[i])) {
          th.RemoveTexture();
        }
      }
      return (res == System.Windows.Forms.DialogResult.OK);
    }
    /// <summary>
    /// Custom paint for a menu item: a white background, a light-gray bottom rule, and bold 11 pt
    /// text in the skin's base colour. The caller's TextRenderingHint is saved and restored at the
    /// end.
    /// </summary>
    private void PaintMenuItem(object sender, System.Windows.Forms.PaintEventArgs e) {
      System.Drawing.Text.TextRenderingHint prevTrh = e.Graphics.TextRenderingHint;
      e.Graphics.TextRenderingHint = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
      SkinnedForm form = this.TopLevelControl as SkinnedForm;
      Font boldFont = new Font(this.Font.FontFamily, 11.0F, FontStyle.Bold);
      ToolStripMenuItem item = sender as ToolStripMenuItem;
      Rectangle rect = item.ContentRectangle;
      // Grows the content rectangle by one pixel on every side, so the white fill covers the
      // default item border.
      rect.Width += 2;
      rect.Height += 2;
      rect.Y -= 1;
      rect.X -= 1;
      e.Graphics.FillRectangle(new System.Drawing.SolidBrush(Color.White), rect);
      System.Drawing.Pen p = new System.Drawing.Pen(System.Drawing.Color.LightGray);
      e.Graphics.DrawLine(p, rect.Left, (rect.Bottom - 1), rect.Right, (rect.Bottom - 1));
      const int PAD = 5;
      // Indents the text by 5 pixels from the left edge. Text is vertically centred and trimmed
      // with an ellipsis when too long.
      rect.X += PAD;
      rect.Width -= PAD;
      StringFormat _format;
      _format = new StringFormat();
      _format.LineAlignment = StringAlignment.Center;
      _format.Trimming = StringTrimming.EllipsisCharacter;
      rect.X -= 1;
      rect.Y -= 1;
      // The text is drawn only when the top-level control is a SkinnedForm, since its colour comes
      // from that form's skin.
      if (form != null) {
        e.Graphics.DrawString(item.Text, boldFont, new SolidBrush(form.SkinDesign.BasicBaseColor), rect, _format);
      }
      e.Graphics.TextRenderingHint = prevTrh;
    }
    private void InitializeFormats() {
      centeredTextFormat = new StringFormat();
      centeredTextFormat.Alignment = StringAlignment.Center;
      centeredTextFormat.LineAlignment = StringAlignment.Center;
      captionFont = new Font(this.Font.Name, 7.0F, FontStyle.Bold);
    }
    internal void ReleaseController() {
      this.idleCommand.Stop();
      Host.StopLoading();
    }
    /// <summary>
    /// The folder flag adds a board for each selected node itself, and subFolders adds boards for
    /// all of its descendants. OnAddFolderClick, OnAddFolderTreeClick and OnAddSubFoldersClick pass
    /// the three combinations.
    /// </summary>
    public void AddFolders(GraphicTreeNodeSelectionCollection collection, bool folder, bool subFolders) {
      System.Collections.Generic.IEnumerator<GraphicTreeNode> enumerator = collection.GetEnumerator();
      try {
        GraphicTreeNode gNode;
        while ((enumerator.MoveNext())) {
          gNode = enumerator.Current;
          ZalbeTia.FolderTreeNode folderNode = (gNode as FolderTreeNode);
          if (folder) {
            Host.AddFolderBoard(folderNode.LogicalNode.Path);
          }
          if (subFolders) {
            AddNodesRecursively(folderNode.Nodes);
          }
        }

      } finally {
        if ((enumerator != null)) {
          enumerator.Dispose();
        }
      }
    }
    /// <summary>
    /// Depth-first and pre-order: each folder's board is added before the boards of its children.
    /// </summary>
    private void AddNodesRecursively(GraphicTreeNodeCollection childCollection) {
      foreach (GraphicTreeNode node in childCollection) {
        FolderTreeNode folderNode = (node as FolderTreeNode);
        Host.AddFolderBoard(folderNode.LogicalNode.Path);
        if (folderNode.Nodes.Count > 0) {
          this.AddNodesRecursively(folderNode.Nodes);
        }
      }
    }
    private void OnComponentDisposing(object sender, System.EventArgs e) {
      // CleanUp is skipped when the control is already in its own Disposing phase.
      if (!this.Disposing) {
        CleanUp();
      }
    }
    /// <summary>
    /// Returns false when no tour has ever been started, because the timer does not exist yet.
    /// </summary>
    public bool IsTouring {
      get {
        if ((this.tourTimer != null)) {
          return tourTimer.Enabled;
        }
        return false;
      }
    }
    private void StartTour() {
      // The timer and its Tick handler are created once and reused across tours, so the handler is
      // never attached twice.
      if ((tourTimer == null)) {
        tourTimer = new System.Windows.Forms.Timer();
        tourTimer.Interval = 100;
        tourTimer.Tick += new System.EventHandler(OnTourTimerTick);
      }
      BoardCollection Boards = Host.Boards;
      // With no boards, the method returns before starting the timer, so IsTouring stays false.
      if (Boards.Count == 0) {
        return;
      }
      // The tour begins at the focused board and its thumbnail level, or else at board 0. That
      // board is then focused and given that level, and the start time is recorded in
      // lastTickCount.
      selectedBoardIndex = (Boards.Focused ? Host.Boards.FocusedBoard.Index : 0);
      thumbnailsLevel = Host.Boards.Focused ? Host.Boards.FocusedBoard.ThumbnailsLevel : Host.Boards[0].ThumbnailsLevel;
      this.Host.Boards[this.selectedBoardIndex].Focus();
      Host.Boards[selectedBoardIndex].SetThumbnailsLevel(this.thumbnailsLevel);
      this.lastTickCount = System.Environment.TickCount;
      tourTimer.Start();
    }
    public void StopTour() {
      if ((tourTimer != null)) {
        // The scene is refreshed before the timer stops.
        Host.UpdateScene();
        tourTimer.Stop();
      }
    }
    public void ToggleTour() {
      if ((!IsTouring)) {
        StartTour();
      } else {
        StopTour();
      }
    }
    private string TruncateName(string input) {
      return TruncateWithEllipsis(input, this.maxLength, this.appendEllipsis);
    }
    /// <summary>
    /// When appendEndCharacters is set, 3 characters are reserved for the suffix. For example, with
    /// maxlength 20, a 25-character name keeps its first 17 characters plus the decoded suffix. A
    /// name of 17 or fewer characters is returned unchanged. Null input returns null.
    /// </summary>
    private string TruncateWithEllipsis(string input, int maxlength, bool appendEndCharacters) {
      if ((input == null)) {
        return null;
      }
      int cmaxlength = (appendEndCharacters ? maxlength - 3 : maxlength);
      if ((input.Length > cmaxlength)) {
        string inputend = (appendEndCharacters ? TextHelpers.DecodeBase64Text("LgAuAC4A") : "");
        return input.Substring(0, cmaxlength) + inputend;
      }
      return input;
    }
    private void OnAddFolderClick(object sender, System.EventArgs e) {
      AddFolders(selectedNodes, true, false);
    }
    private void OnAddFolderTreeClick(object sender, System.EventArgs e) {
      AddFolders(selectedNodes, true, true);
    }
    private void OnAddSubFoldersClick(object sender, System.EventArgs e) {
      AddFolders(selectedNodes, false, true);
    }
    private void OnShowBoardProperties(object sender, System.EventArgs e) {
      Board board = GetSenderBoard(sender);
      // Folder boards show the file-system properties of their path. Album boards open a modal
      // album dialog that is disposed once closed. Boards of any other kind do nothing.
      if (Host.IsFolder(board)) {
        ShowroomPanel.DisplayFileProperties(Host.GetFolderPath(board));
      } else if (Host.IsAlbum(board)) {
        App.AlbumDialogs.AlbumForm albumPropertiesDialog = new App.AlbumDialogs.AlbumForm(Host.GetAlbum(board));
        albumPropertiesDialog.ShowDialog(this);
        albumPropertiesDialog.Dispose();
      }
    }
    private void OnShowThumbnailProperties(object sender, System.EventArgs e) {
      Thumbnail t = GetClickedThumbnail(sender);
      ShowroomPanel.DisplayFileProperties(t.Info.FullName);
    }
    private void OnToggleTourClick(object sender, System.EventArgs e) {
      ToggleTour();
    }
  }
}
