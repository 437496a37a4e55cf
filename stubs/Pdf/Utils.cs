// Stand-in for outside code that this project cannot have (the PDF engine's utilities), written
// from its callers.
using System;

namespace Syncfusion.Pdf.Implementation.Utilities
{
    /// <summary>
    /// Conversions the engine shares.
    /// </summary>
    public class Utils
    {
        /// <summary>
        /// Converts each character to one byte (its low eight bits).
        /// </summary>
        public static byte[] StringToByte(string data)
        {
            byte[] result = new byte[data.Length];
            for (int i = 0; i < data.Length; i++)
                result[i] = (byte)data[i];
            return result;
        }

        /// <summary>
        /// Gets whether the text has a character outside Latin-1.
        /// </summary>
        public static bool IsUnicode(string text)
        {
            if (text == null)
                return false;
            for (int i = 0; i < text.Length; i++)
            {
                if (text[i] > 0xFF)
                    return true;
            }
            return false;
        }

        public static string EnumToString(Enum value)
        {
            return value.ToString();
        }

        /// <summary>
        /// Parses a member name of the enumeration; false, and the value unchanged, if it is none.
        /// </summary>
        public static bool StringToEnum(Type enumType, string name, ref Enum value)
        {
            if (name == null || !Enum.IsDefined(enumType, name))
                return false;
            value = (Enum)Enum.Parse(enumType, name);
            return true;
        }
    }
}

namespace Syncfusion.Pdf
{
    /// <summary>
    /// Compresses and decompresses stream data; no caller asks a compressor for anything.
    /// </summary>
    public interface IPDFCompressor
    {
    }
}
