/*
 * Turns a form-field font into one PDFFont XML element and back. WritePDFFont unwraps the font
 * with PDFFontWrapper.GetPDFFont and writes its object type, family, an optional file name, its
 * size and four style flags as attributes. ReadPDFFont rebuilds a font from those attributes,
 * choosing how to create it from the stored object type. Both methods must agree on the attribute
 * names and on the text forms XmlConvert uses. ReadPDFFont needs the reader to stand on the
 * element, and it leaves the reader past it.
 */
using System;
using System.Drawing;
using System.Xml;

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
            if (writer == null)
                throw new ArgumentNullException("writer");
            if (font == null)
                throw new ArgumentNullException("font");
            PDFFont pdfFont = PDFFontWrapper.GetPDFFont(font);
            PDFTrueTypeFont trueType = pdfFont as PDFTrueTypeFont;
            XmlWriter xmlWriter = writer.InnerWriter;
            xmlWriter.WriteStartElement("PDFFont");
            xmlWriter.WriteAttributeString("FontObjectType", pdfFont.FontObjectType.ToString());
            xmlWriter.WriteAttributeString("FontFamily", pdfFont.FontFamily);
            // The file name is written only for a true-type font that has one; when it is read
            // back, its presence makes ReadPDFFont load the font from that file instead of
            // rebuilding it from a System.Drawing font.
            if (trueType != null && trueType.FileName != null)
                xmlWriter.WriteAttributeString("FileName", trueType.FileName);
            // XmlConvert writes culture-invariant text, so a size of 10.5 is stored as "10.5" and
            // never "10,5", which XmlConvert.ToSingle can parse back on any machine.
            xmlWriter.WriteAttributeString("Size", XmlConvert.ToString(pdfFont.Size));
            xmlWriter.WriteAttributeString("Bold", XmlConvert.ToString(pdfFont.IsBold));
            xmlWriter.WriteAttributeString("Italic", XmlConvert.ToString(pdfFont.IsItalic));
            xmlWriter.WriteAttributeString("Underline", XmlConvert.ToString(pdfFont.IsUnderline));
            xmlWriter.WriteAttributeString("Strikeout", XmlConvert.ToString(pdfFont.IsStrikeout));
            xmlWriter.WriteEndElement();
        }

        /// <summary>
        /// Reads the font from the PDFFont element the reader stands on, and moves past it.
        /// </summary>
        public static IPDFFont ReadPDFFont(IXDLSContentReader reader)
        {
            if (reader == null)
                throw new ArgumentNullException("reader");
            XmlReader xmlReader = reader.InnerReader;
            // The type was written with ToString, so it is parsed as an enum member name; a
            // missing attribute or an unknown name throws here.
            FontObjectType type = (FontObjectType)Enum.Parse(typeof(FontObjectType), xmlReader.GetAttribute("FontObjectType"));
            string family = xmlReader.GetAttribute("FontFamily");
            string fileName = xmlReader.GetAttribute("FileName");
            float size = XmlConvert.ToSingle(xmlReader.GetAttribute("Size"));
            // Only bold and italic go into the System.Drawing style; underline and strikeout are
            // set on the created font afterwards, so they apply whichever creation path is taken.
            FontStyle style = FontStyle.Regular;
            if (XmlConvert.ToBoolean(xmlReader.GetAttribute("Bold")))
                style |= FontStyle.Bold;
            if (XmlConvert.ToBoolean(xmlReader.GetAttribute("Italic")))
                style |= FontStyle.Italic;
            IPDFFont font;
            switch (type)
            {
                case FontObjectType.Standard:
                    // Standard and Cjk fonts need the stored family to be a member name of
                    // FontBaseFamily or CJKFontFace; any other text makes Enum.Parse throw.
                    font = PDFLogicDocument.CreatePDFFont((FontBaseFamily)Enum.Parse(typeof(FontBaseFamily), family));
                    break;
                case FontObjectType.Cjk:
                    font = PDFLogicDocument.CreatePDFFont((CJKFontFace)Enum.Parse(typeof(CJKFontFace), family));
                    break;
                default:
                    // All other object types come here. A stored file name wins; otherwise a
                    // System.Drawing font is built from the family, size and style, and embedding
                    // is asked for only when the type is TrueTypeEmbedded.
                    if (fileName != null)
                        font = PDFLogicDocument.CreatePDFFont(fileName);
                    else
                        font = PDFLogicDocument.CreatePDFFont(new Font(family, size, style), type == FontObjectType.TrueTypeEmbedded);
                    break;
            }
            // The size is set again because the enum and file-name paths take no size, so without
            // this they would lose the stored one.
            font.Size = size;
            font.IsUnderline = XmlConvert.ToBoolean(xmlReader.GetAttribute("Underline"));
            font.IsStrikeout = XmlConvert.ToBoolean(xmlReader.GetAttribute("Strikeout"));
            // Skip moves past the whole element, including any children, so the caller continues
            // at the next node after it.
            xmlReader.Skip();
            return font;
        }
    }
}
