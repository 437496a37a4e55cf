/*
 * Acts as a pass-through compressor. Each Compress and Decompress overload throws
 * ArgumentNullException on null input and otherwise hands its input back without encoding. The
 * string overloads only convert text to bytes through Utils.StringToByte. Name is empty and Type
 * reports CompressionType.None, so callers can tell that no filter was applied.
 */
using System;
using System.IO;
using Syncfusion.Pdf.Implementation.Utilities;

namespace Syncfusion.Pdf.Compressors
{
    /// <summary>
    /// Default Compressor for the PDF streams.
    /// </summary>
    internal class DefaultCompressor : IPDFCompressor
    {
        #region IPDFCompressor Members

        public string Name
        {
            get 
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// Reports None because no overload alters the data it is given.
        /// </summary>
        public CompressionType Type
        {
            get 
            {
                return CompressionType.None;
            }
        }

        #endregion

        #region Constructor

        public DefaultCompressor()
        {            
        }

        #endregion

        #region IPDFCompressor Members

        /// <summary>
        /// Returns the specified byte array unchanged.
        /// </summary>
        public byte[] Compress(byte[] data)
        {
            // The same array reference is returned, so later changes made through either reference
            // show in both.
            if (data == null)
                throw new ArgumentNullException("data");
            else
                return data;
        }

        /// <summary>
        /// Returns the same stream object, leaving its position and disposal with the caller.
        /// </summary>
        public Stream Compress(Stream inputStream)
        {
            if (inputStream == null)
                throw new ArgumentNullException("inputStream");
            else
                return inputStream;
        }

        /// <summary>
        /// Converts the specified string to bytes without compression.
        /// </summary>
        public byte[] Compress(string data)
        {
            if (data == null)
                throw new ArgumentNullException("data");
            else
                return Utils.StringToByte(data);
        }

        /// <summary>
        /// Converts the specified string to bytes without decompression.
        /// </summary>
        public byte[] Decompress(string value)
        {
            // Yields exactly the bytes Compress(string) yields for the same text, since both use
            // the same conversion.
            if (value == null)
                throw new ArgumentNullException("value");
            else
                return Utils.StringToByte(value);
        }

        /// <summary>
        /// Returns the specified byte array unchanged.
        /// </summary>
        public byte[] Decompress(byte[] value)
        {
            if (value == null)
                throw new ArgumentNullException("value");
            else
                return value;
        }

        /// <summary>
        /// Like the stream Compress overload, returns the caller's stream itself untouched.
        /// </summary>
        public Stream Decompress(Stream inputStream)
        {
            if (inputStream == null)
                throw new ArgumentNullException("inputStream");
            else
                return inputStream;
        }

        #endregion
    }
}
