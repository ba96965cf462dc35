using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Drawing.Drawing2D;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms ;

using Dranefen.General;
using Dranefen.General.Collections;
using ZalbeTia;
using Dranefen.Showroom;
using Dranefen.Showroom.Albums;

using AlbumEditor;
using AlbumEvents;
using SearchPlugin.Models;

namespace App.Showroom
{
	internal sealed partial class AlbumsShowroom : 
		System.Windows.Forms.UserControl
	{
	
		// designer variables
		private System.ComponentModel.IContainer components;
		private ZalbeTia.Components.ToolTip toolTip;
		private ZalbeTia.ImagesFlowPanel imagesPanel;
		private ZalbeTia.SimplePanel albumPanel;
		private ZalbeTia.TaskPanel taskPanel;
		private System.Windows.Forms.Panel bottomPanel;
		private ZalbeTia.HorizontalTrackBar scaleTrackBar;
		private ZalbeTia.IconButton newAlbumButton;
		private ZalbeTia.IconButton clearAlbumsButton;
		private AlbumEditorControl albumEditor;
		private System.Windows.Forms.ContextMenuStrip albumsContextMenu;
		private System.Windows.Forms.ToolStripMenuItem newAlbumMenuItem;
		private System.Windows.Forms.ToolStripMenuItem clearAlbumsMenuItem;
		
		// albums data
		private AlbumsManager manager;
		private bool isLoaded;
		private OnIdleUpdateList<Album> updateList;
		private Album selectedAlbum;
		private int albumCounter = 1;
		private PairsCollection<Album, GraphicImage> albumImages = new PairsCollection<Album, GraphicImage>();
		
		public AlbumsShowroom()
		{
			InitializeComponent();
			InitializeUpdateList();
		}
		
		// dispose components
		protected override void Dispose(bool e)
		{
			if( e )
				if( components != null )
					components.Dispose();
					
			base.Dispose( e );
		}
		
		// context menu for images flow panel
		public ContextMenuStrip GetImageContextMenu()
		{
			return imagesPanel.ImageContextMenu;
		}
		
		public void SetImageContextMenu( ContextMenuStrip value )
		{
			imagesPanel.ImageContextMenu = value;
		}
		
		// reference to the albums manager object
		[Browsable( false )]
		public AlbumsManager Manager
		{
			get
			{
				if( !isLoaded )
					throw new Exception( TextHelpers.DecodeBase64Text( "" ) );
					
				return manager ;
			}
		}
		
		// gets the album of the last image whose context menu was requested
		[Browsable( false )]
		public Album SelectedAlbum
		{
			get { return selectedAlbum ; }
		}
		
		// gets the number of selected albums
		[Browsable( false )]
		public int SelectedCount
		{
			get { return imagesPanel.Selection.Count ; }
		}
		
		// create the albums manager for the specified file
		public void LoadDataFile( string dataFile )
		{
			if( isLoaded || string.IsNullOrEmpty( dataFile ) )
				return ;
				
			manager = new AlbumsManager() ;
			manager.DataFilePath = dataFile ;

			isLoaded = true ;
		}
		
		// load all albums and update the user interface
		public void RefreshView()
		{
			Manager.Load();
			
			ValidateAlbums() ;
				
			RebuildImages() ;
			
			// register albums
			foreach( Album a in manager.Albums )
				RegisterAlbum( a ) ;
				
			// update scale
			imagesPanel.ScaleFactor = Manager.Albums.ViewScaleFactor ;
			
			// update slider
			scaleTrackBar.Value = (int) ( Manager.Albums.ViewScaleFactor * 100f ) ;
		}

		// save the albums to disk
		public void SaveViewScale()
		{
			// save all albums
			Dranefen.Showroom.Albums.AlbumsList a = Manager.Albums ;
			
			// get preview scale
			a.ViewScaleFactor = imagesPanel.ScaleFactor ;
			
			// update albums order
			UpdateAlbumsOrder() ;
			
			Manager.Save() ;
		}
		
		// display the specified album
		public void ShowAlbumDetails( Album a )
		{
			albumEditor.CurrentAlbum = a;
			albumPanel.Visible = true ;
		}
		
		// build a list with all images on all albums
		public System.Collections.Generic.List<string> GetAlbumImages()
		{
			System.Collections.Generic.List<string> lst = new System.Collections.Generic.List<string>() ;
			if (isLoaded == false) return lst;
			
			foreach( Album a in Manager.Albums )
				lst.AddRange( a.Images ) ;
				
			return lst ;
		}
		
		// remove an album
		public void RemoveAlbum( Album a )
		{
			GraphicImage gi = null ;
			albumImages.TryGetMember( a, out gi ) ;
			if( gi == null )
				return ;
				
			imagesPanel.Images.Remove( gi ) ;
			
			Manager.Albums.Remove( a );
			
			albumImages.Remove( a ) ;

			UnregisterAlbum( a );
			
			if( albumEditor.CurrentAlbum == a )
				albumPanel.Visible = false ;
				
			OnAlbumRemoved( this, new AlbumEventArgs( a ) );
		}
		
		// add the specified album
		public void AddAlbum( Album a )
		{
			AddAlbumImage( a ) ;
			
			// display album contents
			ShowAlbumDetails( a );

			RegisterAlbum( a );
			
			// select last image
			imagesPanel.ScrollToEnd() ;
			
			// fire added album event
			OnAlbumOpened( this, new AlbumEventArgs( a ) );
		}
		
		// add a new album
		public void CreateAlbum()
		{
			// generate a new default album containing no images and add it
			Album a = new Album( Manager.Albums ) ;
			a.Title = GetNewAlbumTitle() ;

			AddAlbumImage( a ) ;
			
			RegisterAlbum( a ) ;
			
			ShowAlbumDetails( a );
			
			// select album image
			imagesPanel.ScrollToEnd() ;
			
			OnAlbumOpened( this, new AlbumEventArgs( a ) ) ;
		}
		
		// remove all albums without asking
		public void ConfirmClearAlbums()
		{
			bool bAskConfirmation = false ;
			
			ClearAlbums( bAskConfirmation ) ;
		}
		
		// remove all albums
		public void ClearAlbums( bool bAskConfirmation )
		{
			if( bAskConfirmation )
			{
				string text = 
					TextHelpers.DecodeBase64Text( "QwBsAGUAYQByACAAYQBsAGwAIABhAGwAYgB1AG0AcwA/AA==" ) ;
				
				if( MsgBox.Show( text, TextHelpers.DecodeBase64Text( "QwBsAGUAYQByACAAQQBsAGIAdQBtAHMA" ), 
					MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation, this ) != DialogResultType.Yes )
					return ;
			}
			
			Manager.Albums.Clear() ;
			imagesPanel.Images.Clear() ;
			albumImages.Clear() ;
			
			albumEditor.CurrentAlbum = null ;
			albumPanel.Visible = false ;
			
			// fire cleared albums event
			OnAlbumsCleared( this, EventArgs.Empty );
		}

		// retrieve the selected albums as an albums list object
		public AlbumsList GetSelectedAlbums()
		{
			Dranefen.Showroom.Albums.AlbumsList lst = new Dranefen.Showroom.Albums.AlbumsList();
			
			foreach( GraphicImage gi in imagesPanel.Selection )
				lst.Add( albumImages[gi] );
				
			return lst ;
		}
		
		// update image contents
		private void UpdateAlbumImage( GraphicImage gi )
		{
			UpdateAlbumImage( gi, true );
		}
		
		// update image contents
		private void UpdateAlbumImage( GraphicImage gi, bool bUpdateImage )
		{
			if( gi == null )
				return ;
				
			Album a = gi.Tag as Album ;
			gi.Caption = a.Title ;
			
			if( bUpdateImage )
				gi.UpdateImage( a.Snapshot );
		}
		
		// add a new image to the panel
		private void AddAlbumImage( Album a )
		{
			GraphicImage gi = new GraphicImage( imagesPanel, a.Snapshot ) ;
			gi.Tag = a ;
			gi.Caption = a.Title ;

			imagesPanel.Images.Add( gi ) ;
			albumImages.Add( a, gi ) ;
		}
		
		// update all images
		private void UpdateAllImages()
		{
			foreach( GraphicImage gi in imagesPanel.Images )
				UpdateAlbumImage( gi ) ;
		}
		
		// rebuild all images
		private void RebuildImages()
		{
			imagesPanel.SuspendReposition() ;
			
			if( imagesPanel.Images.Count > 0 )
				imagesPanel.Images.Clear() ;
			
			// fill images panel with album images
			foreach( Album a in Manager.Albums )
				AddAlbumImage( a ) ;
				
			imagesPanel.ResumeReposition( true ) ;
		}
		
		// update albums order
		private void UpdateAlbumsOrder()
		{
			// build a list with only albums from images
			Dranefen.Showroom.Albums.AlbumsList lst =
				new Dranefen.Showroom.Albums.AlbumsList() ;
				
			foreach( GraphicImage gi in imagesPanel.Images )
				lst.Add( gi.Tag as Album ) ;
				
			Manager.Albums.UpdateList( lst );
		}
		
		// validate all albums images
		private void ValidateAlbums()
		{
			AlbumsManager mgr = Manager ;
			
			// update albums on files
			foreach( Album a in mgr.Albums )
				a.Images.ValidateList() ;
		}
		
		// retrieve a new title
		private string GetNewAlbumTitle()
		{
			string title = string.Empty;
			bool bExists = true;
			
			// search for a title until it does not exists
			while (bExists == true)
			{
				title = TextHelpers.DecodeBase64Text( "QQBsAGIAdQBtACAA" ) + albumCounter.ToString() ;
				bExists = Manager.Albums.ContainsAlbumWithTitle(title);
				albumCounter++;
			}
			
			return title ;
		}
		
		// queue album for image update
		private void HandleAlbumImageAdded( object sender, ImagePathEventArgs e )
		{
			updateList.Add( sender as Album ) ;
		}
		
		// queue album for image update
		private void HandleAlbumImageRemoved( object sender, ImagePathEventArgs e )
		{
			updateList.Add( sender as Album ) ;
		}
		
		// queue album for image update
		private void HandleAlbumCleared( object sender, EventArgs e )
		{
			updateList.Add( sender as Album ) ;
		}
		
		// queue album for image update
		private void HandleAlbumChanged( object sender, EventArgs e )
		{
			updateList.Add( sender as Album ) ;
		}
		
		// add new album
		private void NewAlbumButton_Click( object sender, EventArgs e )
		{
			CreateAlbum() ;
		}
		
		// clear albums
		private void ClearAlbumsButton_Click( object sender, EventArgs e )
		{
			bool bRequireConfirmation = true;
			ClearAlbums( bRequireConfirmation ) ;
		}
		
		// select albums viewer scale factor
		private void ScaleTrackBar_ValueChanged( object sender, EventArgs e )
		{
			float s = (float) scaleTrackBar.Value / 100f ;
			imagesPanel.ScaleFactor = s ;
			
			Manager.Albums.ViewScaleFactor = imagesPanel.ScaleFactor ;
		}
		
		// new album
		private void NewAlbumMenuItem_Click( object sender, EventArgs e )
		{
			CreateAlbum() ;
		}
		
		// remove all albums
		private void ClearAlbumsMenuItem_Click( object sender, EventArgs e )
		{
			bool bRequireConfirmation = true;
			ClearAlbums( bRequireConfirmation ) ;
		}
		
		// hide album panel
		private void AlbumPanel_CloseRequested( object sender, EventArgs e )
		{
			albumPanel.Visible = false ;
		}
		
		// hide album panel
		private void AlbumEditor_CloseRequested( object sender, EventArgs e )
		{
			albumPanel.Visible = false ;
		}

		// image clicked
		private void ImagesPanel_ImageClick( object sender, ImageMouseEventArgs e )
		{
			// update album panel
			Album a = e.Image.Tag as Album ;
			if( a != null )
				ShowAlbumDetails( a );

			// update info
			AlbumEventArgs a1 = new AlbumEventArgs( albumImages[e.Image] ) ;
			OnAlbumClicked( sender, a1 );
		}
		
		// image double clicked
		private void ImagesPanel_ImageDoubleClick( object sender, ImageMouseEventArgs e )
		{
			// update info
			AlbumEventArgs a = new AlbumEventArgs( albumImages[e.Image] ) ;
			OnAlbumDoubleClicked( sender, a );
		}
		
		// image context menu request
		private void ImagesPanel_ImageContextMenu( object sender, ImageContextEventArgs e )
		{
			// update info
			Album a = selectedAlbum = albumImages[e.Image] ;
			AlbumEventArgs a1 = new AlbumEventArgs( a ) ;
			
			OnAlbumContextMenuRequested( sender, a1 );
		}

		// initialize albums update list
		private void InitializeUpdateList()
		{
			// add an update list to update the albums when thread is idle
			updateList = new OnIdleUpdateList<Album>() ;
			updateList.Update += new EventHandler( UpdateList_Update ) ;
		}
		
		// update albums
		private void UpdateList_Update( object sender, EventArgs e )
		{
			// update all albums
			foreach( Album a in updateList )
				UpdateAlbumImage( albumImages.GetMember( a ) ) ;
		}
		
		// album added event
		public event AlbumEventHandler AlbumOpened ;
		
		// album removed event
		public event AlbumEventHandler AlbumRemoved ;
		
		// albums cleared event
		public event EventHandler AlbumsCleared ;
		
		// right click on image
		public event AlbumEventHandler AlbumContextMenuRequested ;
		
		// album clicked event
		public event AlbumEventHandler AlbumClicked ;
		
		// album double clicked event
		public event AlbumEventHandler AlbumDoubleClicked ;

		// fire added album event
		private void OnAlbumOpened( object sender, AlbumEventArgs e )
		{
			if( AlbumOpened != null )
				AlbumOpened( sender, e ) ;
		}
		
		// fire removed album event
		private void OnAlbumRemoved( object sender, AlbumEventArgs e )
		{
			if( AlbumRemoved != null )
				AlbumRemoved( sender, e ) ;
		}
		
		// fire albums cleared event
		private void OnAlbumsCleared( object sender, EventArgs e )
		{
			if( AlbumsCleared != null )
				AlbumsCleared( sender, e ) ;
		}
		
		// fire right click event
		private void OnAlbumContextMenuRequested( object sender, AlbumEventArgs e )
		{
			if( AlbumContextMenuRequested != null )
				AlbumContextMenuRequested( sender, e ) ;
		}
		
		// fire clicked album event
		private void OnAlbumClicked( object sender, AlbumEventArgs e )
		{
			if( AlbumClicked != null )
				AlbumClicked( sender, e );
		}
		
		// fire double clicked album event
		private void OnAlbumDoubleClicked( object sender, AlbumEventArgs e )
		{
			if( AlbumDoubleClicked != null )
				AlbumDoubleClicked( sender, e );
		}
	}
}
