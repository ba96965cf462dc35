namespace Dranefen.General
{
	/// <summary>
	/// A read-only view of a filename split into title, extension and directory. ToString and
	/// FullName are expected to give the same full filename.
	/// </summary>
	public interface IReadonlyFilenameBuilder
	{
		/// <summary>
		/// Gets the title of the file, which is useful for showing in UIs.
		/// </summary>
		string Title
		{
			get;
		}

		/// <summary>
		/// Gets the extension of the file.
		/// </summary>
		string Extension
		{
			get;
		}

		/// <summary>
		/// Gets the short name of the file minus the path.
		/// </summary>
		string ShortName
		{
			get;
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
