// Stand-in for the Flickr web service (see Service.cs): serves a store folder on 127.0.0.1.
//   mono bin/FlickrService.exe [--store DIR] [--port N]
using System;
using System.Threading;

namespace FlickrService
{
	public static class Program
	{
		public static int Main(string[] args)
		{
			string folder = "flickr-store";
			int port = 8765;
			for (int i = 0; i + 1 < args.Length; i += 2)
			{
				if (args[i] == "--store") folder = args[i + 1];
				else if (args[i] == "--port") port = int.Parse(args[i + 1]);
				else { Console.Error.WriteLine("usage: FlickrService.exe [--store DIR] [--port N]"); return 2; }
			}
			Service service = new Service(folder);
			string root = service.Start(port);
			Console.WriteLine("Flickr stand-in: account " + service.Store.UserName + " (" + service.Store.NSID + "), "
				+ service.Store.Photos.Count + " photos in " + System.IO.Path.GetFullPath(folder));
			Console.WriteLine("REST " + root + "services/rest/  photos " + root + "farm{0}/  site " + root);
			Thread.Sleep(Timeout.Infinite);
			return 0;
		}
	}
}
