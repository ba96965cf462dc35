using System.IO;
using System.IO.Compression;


namespace Dranefen.General.Compression
{
    /// <summary>
    /// Class for compressing and decompressing files and streams using GZip or Deflate method.
    /// </summary>
    public static class Compressor
    {
        /// <summary>
        /// The same size, 1048576 bytes, is used for FileStream buffers and the copy buffer.
        /// </summary>
        public static readonly int BufferLength = 1048576; //1MB

        #region Compress methods

        /// <summary>
        /// Compresses a file stream to another file stream, using specified compression method.
        /// </summary>
        /// <param name="sourceFilename">Source file to compress from.</param>
        /// <param name="targetFilename">Target file to compress to.</param>
        /// <param name="method">Compression method (GZip/Deflate).</param>
        public static void Compress(string sourceFilename, string targetFilename, CompressionMethod method)
        {
            // FileMode.Create truncates an existing target file, and FileShare.None locks it while
            // writing.
            using (FileStream targetStream = new FileStream(targetFilename, FileMode.Create, FileAccess.Write, FileShare.None, Compressor.BufferLength))
            using (FileStream inputStream = new FileStream(sourceFilename, FileMode.Open, FileAccess.Read, FileShare.Read, Compressor.BufferLength))
            {
                Compress(inputStream, targetStream, method);
            }
        }

        /// <summary>
        /// Compresses a memory stream to a file stream, using specified compression method.
        /// </summary>
        /// <param name="sourceStream">Source stream to compress from.</param>
        /// <param name="targetFilename">Target file to compress to.</param>
        /// <param name="method">Compression method (GZip/Deflate).</param>
        public static void Compress(Stream sourceStream, string targetFilename, CompressionMethod method)
        {
            using (FileStream targetStream = new FileStream(targetFilename, FileMode.Create, FileAccess.Write, FileShare.None, Compressor.BufferLength))
            {
                Compress(sourceStream, targetStream, method);
            }
        }

        /// <summary>
        /// Compresses a memory stream to another memory stream, using specified compression method.
        /// </summary>
        /// <param name="sourceStream">Source stream to compress from.</param>
        /// <param name="method">Compression method (GZip/Deflate).</param>
        /// <returns>The compressed memory stream.</returns>
        public static Stream Compress(Stream sourceStream, CompressionMethod method)
        {
            // The stream is handed to the private Compress, which disposes its target.
            MemoryStream outStream = new MemoryStream();
            using (outStream)
            {
                Compress(sourceStream, outStream, method);
                return new MemoryStream(outStream.ToArray());
            }
        }

        /// <summary>
        /// Compresses a stream using Gzip or Deflate method.
        /// </summary>
        /// <param name="sourceStream">Stream to compress from.</param>
        /// <param name="targetStream">Stream to compress to.</param>
        /// <param name="method">Compression method (Gzip/Deflate).</param>
        private static void Compress(Stream sourceStream, Stream targetStream, CompressionMethod method)
        {
            // The target stream is disposed here, even when the caller created it.
            using (targetStream)
            {
                // Both streams are rewound, so the streams must be seekable. Data is compressed
                // from the start of the source, whatever its current position.
                targetStream.Position = 0;
                sourceStream.Position = 0;

                Stream compressedStream = null;
                // No other method is handled, so the compression stream is set only for GZip and
                // Deflate.
                switch (method)
                {
                    case CompressionMethod.GZip:
                        compressedStream = new GZipStream(targetStream, CompressionMode.Compress);
                        break;

                    case CompressionMethod.Deflate:
                        compressedStream = new DeflateStream(targetStream, CompressionMode.Compress);
                        break;
                }

                // read and compress the file
                byte[] buffer = new byte[Compressor.BufferLength];
                int bytesRead = 0;
                while ((bytesRead = sourceStream.Read(buffer, 0, Compressor.BufferLength)) > 0)
                {
                    compressedStream.Write(buffer, 0, bytesRead);
                }
                // Closing the compression stream writes its last block and footer. Without the
                // close, the output is cut short and cannot be read back. Closing it also closes
                // the target stream.
                compressedStream.Close();
            }
        }

        #endregion

        #region Decompress methods

        /// <summary>
        /// Decompresses a file stream to another file stream, using specified compression method.
        /// </summary>
        /// <param name="sourceFilename">Source file to decompress from.</param>
        /// <param name="targetFilename">Target file to decompress to.</param>
        /// <param name="method">Compression method (GZip/Deflate).</param>
        public static void Decompress(string sourceFilename, string targetFilename, CompressionMethod method)
        {
            using (FileStream targetStream = new FileStream(targetFilename, FileMode.Create, FileAccess.Write, FileShare.None, Compressor.BufferLength))
            using (FileStream inputStream = new FileStream(sourceFilename, FileMode.Open, FileAccess.Read, FileShare.Read, Compressor.BufferLength))
            {
                Decompress(inputStream, targetStream, method);
            }
        }

        /// <summary>
        /// Decompresses a file stream to another memory stream, using specified compression method.
        /// </summary>
        /// <param name="sourceStream">Source stream to decompress from.</param>
        /// <param name="targetFilename">Target file to decompress to.</param>
        /// <param name="method">Compression method (GZip/Deflate).</param>
        public static void Decompress(Stream sourceStream, string targetFilename, CompressionMethod method)
        {
            using (FileStream targetStream = new FileStream(targetFilename, FileMode.Create, FileAccess.Write, FileShare.None, Compressor.BufferLength))
            {
                Decompress(sourceStream, targetStream, method);
            }
        }

        /// <summary>
        /// Decompresses a memory stream, using specified compression method.
        /// </summary>
        /// <param name="sourceStream">Source stream to decompress from.</param>
        /// <param name="method">Compression method (GZip/Deflate).</param>
        public static Stream Decompress(Stream sourceStream, CompressionMethod method)
        {
            // As with Compress, the private Decompress disposes this stream, so a copy of its contents is returned.
            MemoryStream outputStream = new MemoryStream();
            using (outputStream)
            {
                Decompress(sourceStream, outputStream, method);
                return new MemoryStream(outputStream.ToArray());
            }
        }

        /// <summary>
        /// Decompresses a stream using Gzip or Deflate method.
        /// </summary>
        /// <param name="sourceStream">Stream to decompress from.</param>
        /// <param name="targetStream">Stream to decompress to.</param>
        /// <param name="method">Compression method (Gzip/Deflate).</param>
        private static void Decompress(Stream sourceStream, Stream targetStream, CompressionMethod method)
        {
            using (targetStream)
            {
                // Rewinding requires seekable streams, and decompression always starts at the
                // source's beginning.
                targetStream.Position = 0;
                sourceStream.Position = 0;

                Stream decompressStream = null;
                switch (method)
                {
                    case CompressionMethod.GZip:
                        decompressStream = new GZipStream(sourceStream, CompressionMode.Decompress);
                        break;

                    case CompressionMethod.Deflate:
                        decompressStream = new DeflateStream(sourceStream, CompressionMode.Decompress);
                        break;
                }

                // read and decompress the file
                byte[] buffer = new byte[Compressor.BufferLength];
                int bytesRead = 0;
                // Read returns 0 at the end of the compressed data, which ends the loop.
                while ((bytesRead = decompressStream.Read(buffer, 0, Compressor.BufferLength)) > 0)
                {
                    targetStream.Write(buffer, 0, bytesRead);
                }
                // Closing the decompression stream also closes the source stream it wraps.
                decompressStream.Close();
            }
        }

        #endregion
    }
}
