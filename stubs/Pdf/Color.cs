// Stand-in for outside code that this project cannot have (the PDF engine's colour), written from
// its callers.
using System.Drawing;

namespace Syncfusion.Pdf.Shared
{
    /// <summary>
    /// A colour; the empty colour means nothing is painted.
    /// </summary>
    public struct PDFColor
    {
        public static readonly PDFColor Empty = new PDFColor();
        private Color m_color;
        private bool m_isSet;

        public PDFColor(Color color)
        {
            // A colour that can't be seen (empty or fully transparent) paints nothing.
            m_color = color;
            m_isSet = !color.IsEmpty && color.A != 0;
        }

        public bool IsEmpty
        {
            get { return !m_isSet; }
        }

        public byte R { get { return m_color.R; } }
        public byte G { get { return m_color.G; } }
        public byte B { get { return m_color.B; } }

        public static implicit operator PDFColor(Color color)
        {
            return new PDFColor(color);
        }

        public static implicit operator Color(PDFColor color)
        {
            return color.m_isSet ? color.m_color : Color.Empty;
        }
    }
}
