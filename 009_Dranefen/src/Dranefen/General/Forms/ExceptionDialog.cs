using System;
using System.Drawing;
using System.Windows.Forms;
using ZalbeTia;

namespace Dranefen.General.Forms
{
	/// <summary>
	/// Tells the user that an exception occurred. Closing it with Abort means the user aborts the
	/// operation; Continue (Ignore) lets it go on.
	/// </summary>
	public sealed partial class ExceptionDialog : SkinnedForm
	{
		private Exception exception;

		public ExceptionDialog()
		{
			InitializeComponent();
		}

		/// <summary>
		/// The exception shown: its message above, the full text (type, stack) below.
		/// </summary>
		public Exception Exception
		{
			get { return exception; }
			set
			{
				exception = value;
				messageLabel.Text = value == null ? string.Empty : value.Message;
				detailsTextBox.Text = value == null ? string.Empty : value.ToString();
			}
		}
	}
}
