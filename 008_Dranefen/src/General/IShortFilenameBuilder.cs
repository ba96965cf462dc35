namespace Dranefen.General
{
	/// <summary>
	/// Provides a short full filename name builder.
	/// </summary>
	public interface IShortFilenameBuilder
	{
		/// <summary>
		/// Gets or sets the title of the file, which is useful for showing in UIs.
		/// </summary>
		string Title
		{
			get;
			set;
		}

		/// <summary>
		/// Gets or sets the extension of the file.
		/// </summary>
		string Extension
		{
			get;
			set;
		}

		/// <summary>
		/// Gets or sets the short name of the file minus the path.
		/// </summary>
		string ShortName
		{
			get;
			set;
		}

		/// <summary>
		/// Gets the full path without the filename.
		/// </summary>
		string Path
		{
			get;
		}

		/// <summary>
		/// Gets the full filename.
		/// </summary>
		string FullName
		{
			get;
		}

		/// <summary>
		/// Builds the full filename and returns it.
		/// </summary>
		/// <remarks><seealso cref="FullName"/></remarks>
		new string ToString();
	}
}
