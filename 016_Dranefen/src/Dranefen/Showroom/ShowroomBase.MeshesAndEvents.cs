/*
 * Loads Direct3D meshes through SlimDX, either from a file or from an in-memory byte buffer, and
 * fills the caller's material and texture arrays from the mesh's own material list. Each loader
 * also makes sure the mesh it returns has vertex normals. The file loader reads textures from
 * disk, while the two byte loaders look texture names up as Bitmap resources in the assembly's
 * Resources and convert them through LoadTextureFromImage. All three depend on graphicsDevice,
 * which must already exist when they run. The rest declares the control's public events, with
 * synchronized add/remove accessors over private delegate fields, and helpers that raise the
 * context-menu and 2D drawing events.
 */
namespace Dranefen.Showroom {
	#region Usings
	using System;
	using System.IO;
	using System.ComponentModel;
	using System.Drawing;
	using System.Windows.Forms;
	using System.Runtime.CompilerServices;
	using System.Drawing.Imaging;
	using System.Resources;
	using SlimDX;
	using SlimDX.Direct3D9;
	using Dranefen.Showroom.Properties;
	#endregion

	public partial class ShowroomBase : System.Windows.Forms.Control, ITextureManager {

		#region Texture Load
		
		/// <summary>
		/// Loads a mesh from a file together with its materials and textures
		/// </summary>
		private Mesh LoadMeshFromFile (string r, ref Material[] m, ref Texture[] t)
		{
			// Managed meshes keep a system-memory copy that Direct3D restores itself after a
			// device reset, so the mesh survives losing the device.
			Mesh e = Mesh.FromFile (graphicsDevice, r, MeshFlags.Managed);
            
			// Each extended material pairs a Direct3D material with an optional texture file name
			// taken from the mesh file.
			ExtendedMaterial[] em = e.GetMaterials ();

			// When the mesh reports no materials, m and t are left exactly as the caller passed
			// them, so callers must not assume fresh arrays.
			if (em != null && em.Length > 0)
			{
				m = new Material[em.Length];
				t = new Texture[em.Length];
                
                // Slots in m and t match the mesh's attribute (subset) indices, so subset i is
                // drawn with m[i] and t[i].
                for (int i = 0; i < em.Length; i++)
				{
					m[i] = em[i].MaterialD3D;
					// A material without a texture name leaves its slot null; for example three
					// materials with a texture only on the second give t = {null, texture, null}.
					if (em[i].TextureFileName != null && em[i].TextureFileName != String.Empty)
					{
						// The texture name is used as stored in the mesh, so a relative name
						// resolves against the process's current directory.
						t[i] = Texture.FromFile(graphicsDevice, em[i].TextureFileName);	
					}
				}
			}
            
			#region Computation of the normals
			// Meshes whose vertex format lacks normals are rebuilt, because lit rendering with
			// Direct3D materials needs a normal per vertex.
			if ((e.VertexFormat & VertexFormat.Normal) != VertexFormat.Normal)
			{
				// Cloning with the Normal flag added makes room for normals in each vertex, and
				// ComputeTangentFrame then fills them from the face geometry.
				Mesh tmp = e.Clone (graphicsDevice, MeshFlags.Managed, e.VertexFormat | VertexFormat.Normal);
				tmp.ComputeTangentFrame (TangentOptions.CalculateNormals);
				// The original mesh is disposed before being replaced so its vertex and index
				// buffers are released rather than leaked.
				e.Dispose ();
				e = tmp;
			}
			#endregion
            
			return e;
		}
		
		/// <summary>
		/// Loads a mesh from a byte array, taking its textures from the resources
		/// </summary>
		private Mesh LoadMeshFromBytes (byte[] buffer, ref Material[] m, ref Texture[] t)
		{
			// The resource manager reads the same resource set as the generated Resources class,
			// so texture names stored in the mesh must match resource keys.
			ResourceManager mgr = new ResourceManager (typeof (Resources).FullName, typeof (Resources).Assembly);
            
			using (MemoryStream m_resource = new MemoryStream ())
			{
				m_resource.Write (buffer, 0, buffer.Length);
				// The stream must be rewound after writing, or Mesh.FromStream would start reading
				// at the end of the buffer and find no data.
				m_resource.Position = 0;
				Mesh mesh = Mesh.FromStream (graphicsDevice, m_resource, MeshFlags.Managed);
                
				ExtendedMaterial[] materials = mesh.GetMaterials ();
                
				if (materials != null && materials.Length > 0)
				{
					m = new Material[materials.Length];
					t = new Texture[materials.Length];
                    
					for (int i = 0; i < materials.Length; i++)
					{
						m[i] = materials[i].MaterialD3D;
						if (materials[i].TextureFileName != null && materials[i].TextureFileName != String.Empty)
						{
							// GetObject returns null for an unknown key, and the as cast yields
							// null for a resource that is not a Bitmap, so LoadTextureFromImage
							// may receive null here.
							t[i] = LoadTextureFromImage (mgr.GetObject (materials[i].TextureFileName) as Bitmap, ImageFormat.Jpeg);
						}
					}
				}
                
				#region Computation of the normals
				if ((mesh.VertexFormat & VertexFormat.Normal) != VertexFormat.Normal)
				{
					Mesh tmp = mesh.Clone (graphicsDevice, MeshFlags.Managed, mesh.VertexFormat | VertexFormat.Normal);
					tmp.ComputeTangentFrame (TangentOptions.CalculateNormals);
					mesh.Dispose ();
					mesh = tmp;
				}
				#endregion
                
				return mesh;
			}
		}
		
		/// <summary>
		/// Loads a mesh from a byte array with two textures taken from the resources
		/// </summary>
		private Mesh LoadMeshWithFallbackTextures (byte[] i, ref Material[] m, ref Texture[] t)
		{
			// Works like LoadMeshFromBytes, but the texture array is fixed at two slots no matter
			// how many materials the mesh has.
			ResourceManager mgr = new ResourceManager (typeof (Resources).FullName, typeof (Resources).Assembly);
            
			using (MemoryStream m_resource = new MemoryStream ())
			{
				m_resource.Write (i, 0, i.Length);
				m_resource.Position = 0;
				Mesh mesh = Mesh.FromStream (graphicsDevice, m_resource, MeshFlags.Managed);
                
				ExtendedMaterial[] materials = mesh.GetMaterials ();
                
				// These flags make sure each of the two texture slots is loaded at most once while
				// the loop walks the materials.
				bool found1 = false;
				bool found2 = false;

				if (materials != null && materials.Length > 0)
				{
					m = new Material[materials.Length];
					// With one material, t[1] is never filled because the second branch requires
					// more than one material.
					t = new Texture[2];
                    
					for (int t2 = 0; t2 < materials.Length; t2++)
					{
						m[t2] = materials[t2].MaterialD3D;
                        
						string TextureFileName = materials[t2].TextureFileName;
						// The comparison name comes from Utilities.FromBase64Unicode and is
						// rebuilt on every pass of the loop.
						string TextureFileNameReplace = Utilities.FromBase64Unicode ("RQBuAHYAaQByAG8AbgBtAGUAbgB0AF8ASABvAHIAaQB6AG8AbgB0AGEAbAA=");
                        
						// A match loads slot 0 from the first material's texture name, not from
						// the matching material's name.
						if (TextureFileName == TextureFileNameReplace && found1 == false)
						{
							t[0] = LoadTextureFromImage (mgr.GetObject (materials[0].TextureFileName) as Bitmap, ImageFormat.Jpeg);
							found1 = true;
						}
						else if (found2 == false && materials.Length > 1)
						{
							// Any pass that does not take the first branch fills slot 1 once. For
							// example, with three materials and no match, pass 0 loads t[1] and
							// passes 1 and 2 do nothing, leaving t[0] null.
							t[1] = LoadTextureFromImage (mgr.GetObject (materials[1].TextureFileName) as Bitmap, ImageFormat.Jpeg);
							found2 = true;
						}
					}
				}
                
				#region Computation of the normals
				// Same normal generation as the other loaders, so every mesh they return has
				// normals.
				if ((mesh.VertexFormat & VertexFormat.Normal) != VertexFormat.Normal)
				{
					Mesh tmp = mesh.Clone (graphicsDevice, MeshFlags.Managed, mesh.VertexFormat | VertexFormat.Normal);
					tmp.ComputeTangentFrame (TangentOptions.CalculateNormals);
					mesh.Dispose ();
					mesh = tmp;
				}

				#endregion
                
				return mesh;
			}
		}
		
		#endregion

		#region Thumbnail and board events
		/// <summary>
		/// Occurs when the general context menu is about to be shown
		/// </summary>
		public event ContextMenuShow GeneralContextShowing
		{
			// Synchronized on an instance accessor locks the whole ShowroomBase instance, so
			// concurrent subscribe and unsubscribe calls cannot lose a delegate while it is being
			// combined.
			[MethodImpl(MethodImplOptions.Synchronized)]
			add { generalContextShowingHandler = (ContextMenuShow)Delegate.Combine(generalContextShowingHandler, value); }
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove { generalContextShowingHandler = (ContextMenuShow)Delegate.Remove(generalContextShowingHandler, value); }
		}
		/// <summary>
		/// The context-menu raise helpers pass on the sender they receive, so the caller decides
		/// which showroom is reported.
		/// </summary>
		private void RaiseGeneralContextShowing (ShowroomBase sender, ContextItemEventArgs e)
		{
			// Copying the field to a local first means a handler removed on another thread between
			// the null check and the call cannot cause a null dereference.
			ContextMenuShow handler = generalContextShowingHandler;
			if (handler != null) {
				handler(sender, e);
			}
		}
		/// <summary>
		/// Occurs when the board context menu is about to be shown
		/// </summary>
		public event ContextMenuShow BoardContextShowing
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add { boardContextShowingHandler = (ContextMenuShow)Delegate.Combine(boardContextShowingHandler, value); }
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove { boardContextShowingHandler = (ContextMenuShow)Delegate.Remove(boardContextShowingHandler, value); }
		}
		private void RaiseBoardContextShowing (ShowroomBase sender, ContextItemEventArgs e)
		{
			ContextMenuShow handler = boardContextShowingHandler;
			if (handler != null) {
				handler(sender, e);
			}
		}
		/// <summary>
		/// Occurs when the thumbnail context menu is being shown
		/// </summary>
		public event ContextMenuShow ThumbnailContextShowing
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add { thumbnailContextShowingHandler = (ContextMenuShow)Delegate.Combine(thumbnailContextShowingHandler, value); }
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove { thumbnailContextShowingHandler = (ContextMenuShow)Delegate.Remove(thumbnailContextShowingHandler, value); }
		}
		private void RaiseThumbnailContextShowing (ShowroomBase sender, ContextItemEventArgs e)
		{
			ContextMenuShow handler = thumbnailContextShowingHandler;
			if (handler != null) {
				handler(sender, e);
			}
		}
		/// <summary>
		/// Occurs when the showroom is to draw its 2D interface over the 3D showroom contents
		/// </summary>
		public event System.Windows.Forms.PaintEventHandler Drawing2D
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add { paintHandler = (System.Windows.Forms.PaintEventHandler)Delegate.Combine(paintHandler, value); }
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove { paintHandler = (System.Windows.Forms.PaintEventHandler)Delegate.Remove(paintHandler, value); }
		}
		/// <summary>
		/// The sender argument is ignored; subscribers always receive this control as the sender.
		/// </summary>
		private void RaiseDrawing2D (object sender, PaintEventArgs e)
		{
			System.Windows.Forms.PaintEventHandler handler = paintHandler;
			if (handler != null) {
				handler(this, e);
			}
		}
		/// <summary>
		/// Notification of mouse click event.
		/// </summary>
		public event ItemEventHandler MouseClick
		{
			// These events share their names with events on Control, so they hide them. Code that
			// subscribes through a Control-typed reference attaches to the base events instead,
			// and ItemEventHandler subscribers receive only what this class raises.
			[MethodImpl(MethodImplOptions.Synchronized)]
			add { mouseClickHandler = (ItemEventHandler)Delegate.Combine(mouseClickHandler, value); }
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove { mouseClickHandler = (ItemEventHandler)Delegate.Remove(mouseClickHandler, value); }
		}
		/// <summary>
		/// Notification of mouse double click event.
		/// </summary>
		public event ItemEventHandler MouseDoubleClick
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add { mouseDoubleClickHandler = (ItemEventHandler)Delegate.Combine(mouseDoubleClickHandler, value); }
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove { mouseDoubleClickHandler = (ItemEventHandler)Delegate.Remove(mouseDoubleClickHandler, value); }
		}
		/// <summary>
		/// Notification of mouse movement.
		/// </summary>
		public event ItemEventHandler MouseMove
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add { mouseMoveHandler = (ItemEventHandler)Delegate.Combine(mouseMoveHandler, value); }
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove { mouseMoveHandler = (ItemEventHandler)Delegate.Remove(mouseMoveHandler, value); }
		}
		/// <summary>
		/// Notification of mouse button down press.
		/// </summary>
		public event ItemEventHandler MouseDown
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add { mouseDownHandler = (ItemEventHandler)Delegate.Combine(mouseDownHandler, value); }
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove { mouseDownHandler = (ItemEventHandler)Delegate.Remove(mouseDownHandler, value); }
		}
		/// <summary>
		/// Notification of mouse button up press.
		/// </summary>
		public event ItemEventHandler MouseUp
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add { mouseUpHandler = (ItemEventHandler)Delegate.Combine(mouseUpHandler, value); }
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove { mouseUpHandler = (ItemEventHandler)Delegate.Remove(mouseUpHandler, value); }
		}
		/// <summary>
		/// Notification of mouse wheel to scroll boards.
		/// </summary>
		[Browsable(true)]
		public event ItemEventHandler MouseWheel
		{
			// Browsable makes the designer list this event, since it hides the inherited
			// MouseWheel event.
			[MethodImpl(MethodImplOptions.Synchronized)]
			add { mouseWheelHandler = (ItemEventHandler)Delegate.Combine(mouseWheelHandler, value); }
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove { mouseWheelHandler = (ItemEventHandler)Delegate.Remove(mouseWheelHandler, value); }
		}
		/// <summary>
		/// Occurs when the thumbnail selection changes
		/// </summary>
		public event System.EventHandler ThumbnailsSelectionChanged
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add { thumbnailsSelectionChangedHandler = (System.EventHandler)Delegate.Combine(thumbnailsSelectionChangedHandler, value); }
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove { thumbnailsSelectionChangedHandler = (System.EventHandler)Delegate.Remove(thumbnailsSelectionChangedHandler, value); }
		}
		/// <summary>
		/// Occurs when the boards are selected or a new board comes into focus
		/// </summary>
		public event System.EventHandler BoardsSelectionChanged
		{
			// Subscribers to this event are stored in boardsSelectionChangedSubscribers.
			[MethodImpl(MethodImplOptions.Synchronized)]
			add { boardsSelectionChangedSubscribers = (System.EventHandler)Delegate.Combine(boardsSelectionChangedSubscribers, value); }
			// Removing a delegate that was never added leaves the field unchanged, and removing
			// the last subscriber sets it back to null.
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove { boardsSelectionChangedSubscribers = (System.EventHandler)Delegate.Remove(boardsSelectionChangedSubscribers, value); }
		}
		/// <summary>
		/// Occurs when the loading of textures starts
		/// </summary>
		public event System.EventHandler StartingLoadingTextures
		{
			// StartingLoadingTextures, LoadingTexturesProgressChanged and
			// CompletingLoadingTextures form a group that describes one texture-loading run.
			[MethodImpl(MethodImplOptions.Synchronized)]
			add { startingLoadingTexturesHandler = (System.EventHandler)Delegate.Combine(startingLoadingTexturesHandler, value); }
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove { startingLoadingTexturesHandler = (System.EventHandler)Delegate.Remove(startingLoadingTexturesHandler, value); }
		}
		/// <summary>
		/// Occurs when the loading of textures completes
		/// </summary>
		public event System.EventHandler CompletingLoadingTextures
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add { completingLoadingTextureHandler = (System.EventHandler)Delegate.Combine(completingLoadingTextureHandler, value); }
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove { completingLoadingTextureHandler = (System.EventHandler)Delegate.Remove(completingLoadingTextureHandler, value); }
		}
		/// <summary>
		/// Occurs when the loading of textures is progressing
		/// </summary>
		public event ProgressEventHandler LoadingTexturesProgressChanged
		{
			// Progress subscribers use ProgressEventHandler rather than EventHandler, so they get
			// progress data in their event arguments.
			[MethodImpl(MethodImplOptions.Synchronized)]
			add { loadingTexturesProgressChangedHandler = (ProgressEventHandler)Delegate.Combine(loadingTexturesProgressChangedHandler, value); }
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove { loadingTexturesProgressChangedHandler = (ProgressEventHandler)Delegate.Remove(loadingTexturesProgressChangedHandler, value); }
		}
		/// <summary>
		/// Focus changed.
		/// </summary>
		public event BoardEventEventHandler FocusChanged
		{
			// FocusChanged and BoardAdded share the BoardEventEventHandler delegate type, so one
			// handler method can serve both.
			[MethodImpl(MethodImplOptions.Synchronized)]
			add { focusChangedHandler = (BoardEventEventHandler)Delegate.Combine(focusChangedHandler, value); }
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove { focusChangedHandler = (BoardEventEventHandler)Delegate.Remove(focusChangedHandler, value); }
		}
		/// <summary>
		/// Board added.
		/// </summary>
		public event BoardEventEventHandler BoardAdded
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add { boardAddedHandler = (BoardEventEventHandler)Delegate.Combine(boardAddedHandler, value); }
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove { boardAddedHandler = (BoardEventEventHandler)Delegate.Remove(boardAddedHandler, value); }
		}
		#endregion
    }
}
