using System;
using System.Runtime.CompilerServices;

using System.Windows.Forms;

using System.IO;
using System.Net;
using System.Net.NetworkInformation;
using System.Drawing.Text;

using Dranefen.General;


using System.Management;

namespace Dranefen.Internal.Requests
{
    /// <summary>
    /// Provides a way to retrieve data from a web request.
    /// </summary>
    internal sealed class RequestHandler
    {

        /// <summary>
        /// Default size for the stream buffer.
        /// </summary>
        public static readonly int DefaultBufferSize = 16384;

        #region Public fields

        /// <summary>
        /// Holds a value indicting whether the result handling should be
        /// canceled.
        /// </summary>
        public bool Cancel;

        /// <summary>
        /// Holds the stream used to read the result.
        /// </summary>
        public Stream ResultStream;

        /// <summary>
        /// Holds the web request object.
        /// </summary>
        public WebRequest Request;

        /// <summary>
        /// Holds the web response object.
        /// </summary>
        public WebResponse Response;

        /// <summary>
        /// Holds the buffer for storing the incoming data.
        /// </summary>
        public byte[] Buffer = new byte[DefaultBufferSize];

        /// <summary>
        /// Holds the total count of bytes received until now.
        /// </summary>
        public int BytesReceived;

        /// <summary>
        /// Holds the dynamically growing (when needed) buffer that holds
        /// the complete result of the request.
        /// </summary>
        public MemoryStream HttpResult = new MemoryStream();

        #endregion

        static RequestHandler()
        {
        }
    }
}
