// Parameters for the searching

namespace ArtistInfo
{
	sealed class ArtistParams
	{
		private string name;
		private string comments;

		public ArtistParams(string name, string comments)
		{
			this.name = name;
			this.comments = comments;
		}

		public string Comments()
		{
			return this.comments;
		}

		public string Name()
		{
			return this.name;
		}
	}
}
