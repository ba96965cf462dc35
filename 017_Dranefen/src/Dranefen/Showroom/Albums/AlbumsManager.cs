using System;
using System.IO;
using System.Xml.Serialization;

using Dranefen.Showroom.Albums;

namespace Dranefen.Showroom.Albums
{
	/// <summary>
	/// Manages albums list and filtering, conversion to and from external XML files
	/// </summary>
	[Serializable()]
	[XmlRoot("albumslist",Namespace="",IsNullable=false)]
	public sealed class AlbumsManager
	{
		private AlbumsList albumslist;
		private string datafilepath = String.Empty;

		public AlbumsManager()
		{
			albumslist = new AlbumsList(this);
		}

		public AlbumsList Albums
		{
			get
			{
				return albumslist;
			}
		}

		public string DataFilePath
		{
			get
			{
				return datafilepath;
			}
			set
			{
				datafilepath = value;
			}
		}
		
		internal void Load()
		{
			LoadFromFile(datafilepath);
		}
		
		internal void LoadFromFile(string path)
		{
			XmlSerializer xs = null;
			FileStream fs = null;
			
			try
			{
				xs = new XmlSerializer(typeof(AlbumsList));
				FileInfo fi = new FileInfo(path);
				// If the file is missing, or reading fails at any step, the current list stays as
				// it was, because it is only replaced at the end.
				if (fi.Exists)
				{
					fs = fi.OpenRead();
					AlbumsList al = xs.Deserialize(fs) as AlbumsList;
					IUpdatableAlbumsList ial = al as IUpdatableAlbumsList;
					// A deserialized list has no link to its manager, so it is pointed back at
					// this instance before it replaces the current list.
					ial.UpdateManager(this);
					albumslist = (AlbumsList)ial;
				}
			}
			catch
			{}
			finally
			{
				if (fs != null)
				{
					fs.Close();
				}
			}
		}
		
		internal void Save()
		{
			SaveToFile(datafilepath);
		}
		
		internal void SaveToFile(string path)
		{
			XmlSerializerNamespaces ns = new XmlSerializerNamespaces();
			// The empty prefix mapping stops the serializer from writing the default xsi and xsd
			// namespace attributes.
			ns.Add("","");
			
			StreamWriter sw = null;
			XmlSerializer xs = null;
			try
			{
				xs = new XmlSerializer(typeof(AlbumsList));
				// The list is written beside the file first and then takes its place, so a failed
				// write leaves the saved albums as they were.
				// On a first run the settings folder may not be there yet.
				Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(path)));
				sw = new StreamWriter(path + ".tmp",false);
				xs.Serialize(sw,albumslist,ns);
				sw.Close();
				sw = null;
				File.Delete(path);
				File.Move(path + ".tmp", path);
			}
			catch
			{}
			finally
			{
				if (sw != null)
				{
					sw.Close();
				}
			}
		}
	}
}
