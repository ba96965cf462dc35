/*
 * Converts objects to and from Base64 text through BinaryFormatter. The object's type must
 * therefore be serializable, and FromBase64 expects text that ToBase64 produced. ToBase64
 * serializes into a memory stream, copies out the bytes and encodes them. FromBase64 reverses that
 * and casts the result to T.
 */
using System;
using System.Runtime.CompilerServices;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;

using System.Windows.Forms;

using System.Net.NetworkInformation;
using System.Drawing.Text;

using Dranefen.Cultures;
using System.Management;

namespace Dranefen.General
{
    /// <summary>
    /// Summary description for Base64Encoding.
    /// </summary>
    public class Base64Encoding
    {
        #region Constructors

        /// <summary>
        /// Default constructor.
        /// </summary>
        public Base64Encoding()
        {
        }

        static Base64Encoding()
        {
        }
        #endregion
        #region Public Methods

        /// <summary>
        /// Return a Base64 encoded text from an object
        /// </summary>
        public static string ToBase64<T>(T inputObject)
        {
            MemoryStream ms = new MemoryStream();
            BinaryFormatter bf = new BinaryFormatter();
            bf.Serialize(ms, inputObject);
            // The buffer is sized to the full serialized length. The stream is rewound before Read
            // so the buffer fills from the first byte.
            byte[] bytes = new byte[ms.Length];
            ms.Position = 0;
            ms.Read(bytes, 0, bytes.Length);
            // None keeps the output on one line with no inserted line breaks.
            Base64FormattingOptions formattingOptions = Base64FormattingOptions.None;
            string base64Value = Convert.ToBase64String(bytes, formattingOptions);
            bf = null;
            ms.Dispose();
            bytes = null;
            return base64Value;
        }

        /// <summary>
        /// Return an object from Base64 encoded text
        /// </summary>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Naming",
            "CA1720:IdentifiersShouldNotContainTypeNames",
            MessageId = "type"), System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design",
            "CA1062:Validateargumentsofpubliccmethods", MessageId = "0")]
        public static T FromBase64<T>(string base64String)
        {
            // A null argument raises ArgumentException, not ArgumentNullException. Its message and
            // parameter name come from StringCodec.DecodeBase64.
            if (base64String == null)
                throw new ArgumentException(
                    StringCodec.DecodeBase64("YgBhAHMAZQA2ADQAUwB0AHIAaQBuAGcAIABjAGEAbgBuAG8AdAAgAGIAZQAgAG4AdQBsAGwA"),
                    StringCodec.DecodeBase64("YgBhAHMAZQA2ADQAUwB0AHIAaQBuAGcA"));

            // Text that is not valid Base64 makes Convert throw FormatException here, before any
            // deserializing starts.
            byte[] bytes = Convert.FromBase64String(base64String);
            BinaryFormatter bf = new BinaryFormatter();
            MemoryStream ms = new MemoryStream();
            ms.Write(bytes, 0, bytes.Length);
            // Rewinds after Write so Deserialize reads from the start of the data.
            ms.Position = 0;
            // The cast throws InvalidCastException if the stored object is not a T.
            T result = (T)bf.Deserialize(ms);
            bf = null;
            ms.Dispose();
            bytes = null;
            return result;
        }

        #endregion
    }
}
