using System;

using Syncfusion.DLS.XML;

namespace Syncfusion.Pdf.DLS
{
    /// <summary>
    /// Writes and reads the fonts of form fields.
    /// </summary>
    internal class XMLUtils
    {
        /// <summary>
        /// Writes the font as a PDFFont element.
        /// </summary>
        public static void WritePDFFont(IXDLSContentWriter writer, IPDFFont font)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Reads the font from the PDFFont element the reader stands on.
        /// </summary>
        public static IPDFFont ReadPDFFont(IXDLSContentReader reader)
        {
            throw new NotImplementedException();
        }
    }
}
