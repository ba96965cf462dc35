using System;
using System.Security.Cryptography;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;

namespace Dranefen.General
{
    /// <summary>
    /// Provides functions that encrypt or decrypt string and stream data with a specified key.
    /// </summary>
    public static class Cryptography
    {
        [DllImport("KERNEL32.DLL", EntryPoint = "RtlZeroMemory")]
        public static extern bool ZeroMemory(IntPtr Destination, int Length);

        #region Hash

        /// <summary>
        /// Calculates a md5 hash from the specified text string.
        /// </summary>
        /// <param name="text">The string to apply the has.</param>
        /// <returns>A MD5 formatted hash.</returns>
        public static string GetMD5HashFromString(string text)
        {
            // Create encoder.
            System.Text.Encoder encoder = System.Text.Encoding.Unicode.GetEncoder();
            // Char to byte conversion.
            byte[] text_in_bytes = new byte[text.Length * 2];
            encoder.GetBytes(text.ToCharArray(), 0, text.Length, text_in_bytes, 0, true);
            MD5 hasher = new MD5CryptoServiceProvider();
            byte[] result = hasher.ComputeHash(text_in_bytes);
            StringBuilder output = new StringBuilder();
            for (int i = 0; i < result.Length; i++)
                output.Append(result[i].ToString("X2"));
            return output.ToString();
        }

        /// <summary>
        /// Calculates the MD5 hash from the specified file.
        /// </summary>
        /// <param name="filename">The file path.</param>
        /// <returns>A MD5 formatted hash.</returns>
        public static string GetMD5HashFromFile(string filename)
        {
            FileStream file = new FileStream(filename, FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
            string result = GetMD5HashFromStream(file);
            file.Close();
            return result;
        }

        /// <summary>
        /// Calculates the MD5 hash from an open stream.
        /// </summary>
        /// <param name="stream">A stream to encrypt.</param>
        /// <returns>A MD5 formatted hash.</returns>
        public static string GetMD5HashFromStream(Stream stream)
        {
            stream.Seek(0, SeekOrigin.Begin);
            byte[] buffers = new byte[stream.Length];
            stream.Read(buffers, 0, buffers.Length);
            MD5 hasher = new MD5CryptoServiceProvider();
            byte[] result = hasher.ComputeHash(buffers);
            StringBuilder output = new StringBuilder();
            for (int i = 0; i < result.Length; i++)
                output.Append(result[i].ToString("X2"));
            return output.ToString();
        }

        #endregion

        #region Crypto

        private static string GenerateKey()
        {
            DESCryptoServiceProvider desCryptoProvider = (DESCryptoServiceProvider)DES.Create();
            return ASCIIEncoding.ASCII.GetString(desCryptoProvider.Key);
        }

        /// <summary>
        /// Encrypts the data in the input stream with the specified key to the file
        /// specified.
        /// </summary>
        /// <param name="inputStream">The stream to be enctrypted.</param>
        /// <param name="outputFilename">The file to output the encrypted data to.</param>
        /// <param name="key">Text string used as the key to encrypted the data.</param>
        public static void EncryptStream(Stream inputStream, string outputFilename, string key)
        {
            DESCryptoServiceProvider desCryptoProvider = new DESCryptoServiceProvider();
            desCryptoProvider.Key = ASCIIEncoding.ASCII.GetBytes(key);
            desCryptoProvider.IV = ASCIIEncoding.ASCII.GetBytes(key);

            ICryptoTransform desCrypto = desCryptoProvider.CreateEncryptor();

            FileStream fileOutStream = new FileStream(outputFilename, FileMode.Create, FileAccess.Write);

            CryptoStream cryptoStream = new CryptoStream(fileOutStream, desCrypto, CryptoStreamMode.Write);

            byte[] buffer = new byte[inputStream.Length];
            inputStream.Read(buffer, 0, buffer.Length);

            cryptoStream.Write(buffer, 0, buffer.Length);

            cryptoStream.Close();
            inputStream.Close();
            fileOutStream.Close();
        }

        /// <summary>
        /// Decrypts the input file using the key specified to the stream result.
        /// </summary>
        /// <param name="inputFilename">File to decrypt.</param>
        /// <param name="key">Text string used as the key to decrypt the data.</param>
        /// <returns>A stream containing the result of the decrypted data.</returns>
        public static Stream DecryptFile(string inputFilename, string key)
        {
            DESCryptoServiceProvider desCryptoProvider = new DESCryptoServiceProvider();
            desCryptoProvider.Key = ASCIIEncoding.ASCII.GetBytes(key);
            desCryptoProvider.IV = ASCIIEncoding.ASCII.GetBytes(key);
            ICryptoTransform desCrypto = desCryptoProvider.CreateDecryptor();

            FileStream fileToRead = null;
            CryptoStream cryptoStream = null;
            MemoryStream memoryBuffer = null;

            try
            {
                fileToRead = new FileStream(inputFilename, FileMode.Open, FileAccess.Read);

                cryptoStream = new CryptoStream(fileToRead, desCrypto, CryptoStreamMode.Read);

                memoryBuffer = new MemoryStream();
                cryptoStream.CopyTo(memoryBuffer);
                memoryBuffer.Position = 0;
            }
            catch
            {
                if (memoryBuffer != null)
                    memoryBuffer.Close();
                memoryBuffer = null;
                throw;
            }
            finally
            {
                if (fileToRead != null)
                {
                    fileToRead.Close();
                }
                try
                {
                    if (cryptoStream != null)
                    {
                        cryptoStream.Close();
                    }
                }
                catch
                { }
                cryptoStream = null;
            }
            return memoryBuffer;
        }
        #endregion
    }
}
