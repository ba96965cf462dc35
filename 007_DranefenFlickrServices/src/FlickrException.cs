using System;

namespace Dranefen.FlickrServices
{
	/// <summary>
	/// A failed call: the service's error code and message, or an HTTP status.
	/// </summary>
	public sealed class FlickrException : Exception
	{
		private int code;
		private string error;

		public FlickrException(ResponseError error)
			: this(error == null ? 0 : error.Code, error == null ? null : error.Message)
		{
		}

		public FlickrException(int code, string error)
			: base(error)
		{
			this.code = code;
			this.error = error;
		}

		public int Code
		{
			get { return code; }
		}

		public string Error
		{
			get { return error; }
		}
	}
}
