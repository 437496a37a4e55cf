// Stand-in for outside code that this project cannot have (the PDF engine's fonts), written from
// its callers. A font holds what it is (family, file, size, style) and makes its iText BaseFont on
// first use, so one font draws in any document.
using System;
using System.Collections;
using System.Drawing;
using iTextSharp.text.pdf;

namespace Syncfusion.Pdf
{
    public interface IPDFFont
    {
        float Size { get; set; }
        bool IsUnderline { get; set; }
        bool IsStrikeout { get; set; }
        string FontFamily { get; }
        System.Drawing.Font ToSystemFont();
    }

    /// <summary>
    /// Base of the engine's fonts.
    /// </summary>
    public abstract class PDFFont : IPDFFont
    {
        private float m_size = 12;
        private bool m_underline;
        private bool m_strikeout;
        private BaseFont m_baseFont;

        public abstract FontObjectType FontObjectType { get; }
        public abstract string FontFamily { get; }

        public float Size
        {
            get { return m_size; }
            set { m_size = value; }
        }

        public bool IsUnderline
        {
            get { return m_underline; }
            set { m_underline = value; }
        }

        public bool IsStrikeout
        {
            get { return m_strikeout; }
            set { m_strikeout = value; }
        }

        public virtual bool IsBold
        {
            get { return false; }
        }

        public virtual bool IsItalic
        {
            get { return false; }
        }

        /// <summary>
        /// Gets the iText font, made on first use.
        /// </summary>
        public BaseFont BaseFont
        {
            get
            {
                if (m_baseFont == null)
                    m_baseFont = CreateBaseFont();
                return m_baseFont;
            }
        }

        protected abstract BaseFont CreateBaseFont();

        public PDFFont Clone()
        {
            return (PDFFont)MemberwiseClone();
        }

        public System.Drawing.Font ToSystemFont()
        {
            System.Drawing.FontStyle style = System.Drawing.FontStyle.Regular;
            if (IsBold) style |= System.Drawing.FontStyle.Bold;
            if (IsItalic) style |= System.Drawing.FontStyle.Italic;
            if (m_underline) style |= System.Drawing.FontStyle.Underline;
            if (m_strikeout) style |= System.Drawing.FontStyle.Strikeout;
            return new System.Drawing.Font(FontFamily, m_size, style, GraphicsUnit.Point);
        }
    }

    /// <summary>
    /// One of the standard fonts every viewer has.
    /// </summary>
    public class PDFStandardFont : PDFFont
    {
        private FontBaseFamily m_family;

        public PDFStandardFont(FontBaseFamily family)
        {
            m_family = family;
        }

        public override FontObjectType FontObjectType
        {
            get { return FontObjectType.Standard; }
        }

        public override string FontFamily
        {
            get { return m_family.ToString(); }
        }

        protected override BaseFont CreateBaseFont()
        {
            return BaseFont.CreateFont(BaseFont.HELVETICA, BaseFont.CP1252, BaseFont.NOT_EMBEDDED);
        }
    }

    /// <summary>
    /// A TrueType font, installed or from a file; embedded fonts use Unicode (Identity-H).
    /// </summary>
    public class PDFTrueTypeFont : PDFFont
    {
        private static bool s_registered;
        private string m_family;
        private string m_fileName;
        private bool m_bold;
        private bool m_italic;
        private bool m_embedded;

        public PDFTrueTypeFont(System.Drawing.Font font, bool embedded)
        {
            m_family = font.FontFamily.Name;
            m_bold = font.Bold;
            m_italic = font.Italic;
            m_embedded = embedded;
            Size = font.SizeInPoints;
            IsUnderline = font.Underline;
            IsStrikeout = font.Strikeout;
        }

        public PDFTrueTypeFont(string fileName)
        {
            m_fileName = fileName;
            m_embedded = true;
            m_family = BaseFont.FamilyFontName[0][3];
        }

        public override FontObjectType FontObjectType
        {
            get { return m_embedded ? FontObjectType.TrueTypeEmbedded : FontObjectType.TrueType; }
        }

        public override string FontFamily
        {
            get { return m_family; }
        }

        public override bool IsBold
        {
            get { return m_bold; }
        }

        public override bool IsItalic
        {
            get { return m_italic; }
        }

        /// <summary>
        /// Gets the file the font was made from; null for an installed font.
        /// </summary>
        public string FileName
        {
            get { return m_fileName; }
        }

        protected override BaseFont CreateBaseFont()
        {
            string encoding = m_embedded ? BaseFont.IDENTITY_H : BaseFont.CP1252;
            if (m_fileName != null)
                return BaseFont.CreateFont(m_fileName, encoding, m_embedded);
            lock (typeof(PDFTrueTypeFont))
            {
                // iText's own RegisterDirectories does not look into sub-folders, where the
                // system keeps its fonts, so each folder is registered.
                if (!s_registered)
                {
                    foreach (string dir in new string[] { "/usr/share/fonts", "/usr/local/share/fonts" })
                    {
                        if (!System.IO.Directory.Exists(dir))
                            continue;
                        iTextSharp.text.FontFactory.RegisterDirectory(dir);
                        foreach (string sub in System.IO.Directory.GetDirectories(dir, "*", System.IO.SearchOption.AllDirectories))
                            iTextSharp.text.FontFactory.RegisterDirectory(sub);
                    }
                    s_registered = true;
                }
            }
            int style = (m_bold ? iTextSharp.text.Font.BOLD : 0) | (m_italic ? iTextSharp.text.Font.ITALIC : 0);
            BaseFont font = iTextSharp.text.FontFactory.GetFont(m_family, encoding, m_embedded, Size, style).BaseFont;
            if (font == null)
                throw new ArgumentException("The font " + m_family + " is not installed.");
            return font;
        }
    }

    /// <summary>
    /// A CJK font the viewer supplies (not embedded).
    /// </summary>
    public class PDFCjkFont : PDFFont
    {
        private CJKFontFace m_face;

        public PDFCjkFont(CJKFontFace face)
        {
            m_face = face;
        }

        public override FontObjectType FontObjectType
        {
            get { return FontObjectType.Cjk; }
        }

        public override string FontFamily
        {
            get { return m_face.ToString(); }
        }

        protected override BaseFont CreateBaseFont()
        {
            return BaseFont.CreateFont("STSong-Light", "UniGB-UCS2-H", BaseFont.NOT_EMBEDDED);
        }
    }

    /// <summary>
    /// A font as a document holds it.
    /// </summary>
    public class PDFFontWrapper : IPDFFont
    {
        private PDFFont m_font;

        public PDFFontWrapper(PDFFont font)
        {
            m_font = font;
        }

        public IPDFFont Font
        {
            get { return m_font; }
        }

        public PDFFont PDFFont
        {
            get { return m_font; }
        }

        public float Size
        {
            get { return m_font.Size; }
            set { m_font.Size = value; }
        }

        public bool IsUnderline
        {
            get { return m_font.IsUnderline; }
            set { m_font.IsUnderline = value; }
        }

        public bool IsStrikeout
        {
            get { return m_font.IsStrikeout; }
            set { m_font.IsStrikeout = value; }
        }

        public string FontFamily
        {
            get { return m_font.FontFamily; }
        }

        public System.Drawing.Font ToSystemFont()
        {
            return m_font.ToSystemFont();
        }

        /// <summary>
        /// Gets the engine font behind any font.
        /// </summary>
        public static PDFFont GetPDFFont(IPDFFont font)
        {
            PDFFontWrapper wrapper = font as PDFFontWrapper;
            return wrapper != null ? wrapper.m_font : (PDFFont)font;
        }
    }

    /// <summary>
    /// Makes fonts that belong to no document.
    /// </summary>
    public class PDFFontsFactory
    {
        public static IPDFFont CreateFont(string fileName)
        {
            return new PDFTrueTypeFont(fileName);
        }

        public static IPDFFont CreateFont(System.Drawing.Font font, bool embedded)
        {
            return new PDFTrueTypeFont(font, embedded);
        }

        public static IPDFFont CreateFont(FontBaseFamily family)
        {
            return new PDFStandardFont(family);
        }

        public static IPDFFont CreateFont(CJKFontFace face)
        {
            return new PDFCjkFont(face);
        }
    }

    public interface IPDFFontCollection
    {
        int Count { get; }
        IPDFFont this[int index] { get; }
        IPDFFont Add(FontBaseFamily family);
        IPDFFont Add(System.Drawing.Font font);
        IPDFFont Add(System.Drawing.Font font, bool embedded);
        IPDFFont Add(string fileName);
        IPDFFont Add(CJKFontFace face);
        IPDFFont Add(IPDFFont font);
    }

    /// <summary>
    /// The fonts a document holds, each added once as a wrapper.
    /// </summary>
    public class PDFFontCollection : IPDFFontCollection
    {
        private ArrayList m_fonts = new ArrayList();

        public int Count
        {
            get { return m_fonts.Count; }
        }

        public IPDFFont this[int index]
        {
            get { return (IPDFFont)m_fonts[index]; }
        }

        public IPDFFont Add(FontBaseFamily family)
        {
            return Add(PDFFontsFactory.CreateFont(family));
        }

        public IPDFFont Add(System.Drawing.Font font)
        {
            return Add(font, false);
        }

        public IPDFFont Add(System.Drawing.Font font, bool embedded)
        {
            return Add(PDFFontsFactory.CreateFont(font, embedded));
        }

        public IPDFFont Add(string fileName)
        {
            return Add(PDFFontsFactory.CreateFont(fileName));
        }

        public IPDFFont Add(CJKFontFace face)
        {
            return Add(PDFFontsFactory.CreateFont(face));
        }

        public IPDFFont Add(IPDFFont font)
        {
            PDFFontWrapper wrapper = font as PDFFontWrapper;
            if (wrapper == null)
                wrapper = new PDFFontWrapper((PDFFont)font);
            if (!m_fonts.Contains(wrapper))
                m_fonts.Add(wrapper);
            return wrapper;
        }
    }
}
