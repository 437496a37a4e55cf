// Stand-in for outside code that this project cannot have (the PDF engine's interactive parts),
// written from its callers: actions, destinations and links, the outline, template areas, the
// form and its radio groups.
using System;
using System.Collections;
using System.Drawing;
using iTextSharp.text.pdf;

namespace Syncfusion.Pdf
{
    public interface IPDFAction
    {
        PDFActionType ActionType { get; }
        string Value { get; set; }
    }

    /// <summary>
    /// An action of a kind: a script, an address or a named action.
    /// </summary>
    public class PDFGeneralAction : IPDFAction
    {
        private PDFActionType m_type;
        private string m_value;

        public PDFGeneralAction(PDFActionType type)
        {
            m_type = type;
        }

        public PDFActionType ActionType
        {
            get { return m_type; }
        }

        public string Value
        {
            get { return m_value; }
            set { m_value = value; }
        }

        internal iTextSharp.text.pdf.PdfAction ToPdfAction(PdfWriter writer)
        {
            switch (m_type)
            {
                case PDFActionType.JavaScript:
                    return iTextSharp.text.pdf.PdfAction.JavaScript(m_value, writer);
                case PDFActionType.Uri:
                    return new iTextSharp.text.pdf.PdfAction(m_value);
            }
            iTextSharp.text.pdf.PdfAction action = new iTextSharp.text.pdf.PdfAction();
            action.Put(PdfName.S, PdfName.Named);
            action.Put(PdfName.N, new PdfName(m_value));
            return action;
        }
    }

    /// <summary>
    /// The document's own actions.
    /// </summary>
    public class PDFActions
    {
        private IPDFAction m_open;

        public IPDFAction Open
        {
            get { return m_open; }
            set { m_open = value; }
        }
    }

    public interface IPDFDestination
    {
        IPDFPage Page { get; }
        PointF Location { get; }
    }

    /// <summary>
    /// A place on a page (top-left coordinates).
    /// </summary>
    public class PDFDestination : IPDFDestination
    {
        private IPDFPage m_page;
        private PointF m_location;

        public PDFDestination(IPDFPage page, PointF location)
        {
            m_page = page;
            m_location = location;
        }

        public IPDFPage Page
        {
            get { return m_page; }
        }

        public PointF Location
        {
            get { return m_location; }
        }
    }

    /// <summary>
    /// An outline entry and the entries beneath it.
    /// </summary>
    public class PDFOutline
    {
        private string m_title;
        private IPDFDestination m_destination;
        private PDFOutlineCollection m_children = new PDFOutlineCollection();

        public PDFOutline(string title, IPDFDestination destination)
        {
            m_title = title;
            m_destination = destination;
        }

        public string Title
        {
            get { return m_title; }
        }

        public IPDFDestination Destination
        {
            get { return m_destination; }
        }

        public PDFOutlineCollection Children
        {
            get { return m_children; }
        }
    }

    /// <summary>
    /// Outline entries in order.
    /// </summary>
    public class PDFOutlineCollection
    {
        /// <summary>
        /// Writes the entries under the parent entry of iText's outline.
        /// </summary>
        internal void Write(PdfWriter writer, PdfOutline parent)
        {
            foreach (PDFOutline item in m_items)
            {
                PDFPage page = item.Destination == null ? null : item.Destination.Page as PDFPage;
                PdfOutline outline;
                if (page != null)
                {
                    PdfDestination dest = new PdfDestination(PdfDestination.XYZ, item.Destination.Location.X, page.ActualSize.Height - item.Destination.Location.Y, 0);
                    dest.AddPage(writer.GetPageReference(page.Number));
                    outline = new PdfOutline(parent, dest, item.Title, true);
                }
                else
                {
                    // An entry with no place to go has neither a destination nor an action.
                    outline = new PdfOutline(parent, (iTextSharp.text.pdf.PdfAction)null, item.Title, true);
                }
                item.Children.Write(writer, outline);
            }
        }

        private ArrayList m_items = new ArrayList();

        public PDFOutline Add(string title, IPDFDestination destination)
        {
            PDFOutline outline = new PDFOutline(title, destination);
            m_items.Add(outline);
            return outline;
        }
    }

    /// <summary>
    /// An area whose template the engine puts on the pages it belongs to.
    /// </summary>
    public class PDFTemplateArea
    {
        public AlignmentStyle Alignment = AlignmentStyle.None;
        public bool Background;
        public PDFDockStyle Dock = PDFDockStyle.None;
        public bool Even = true;
        public bool Foreground = true;
        public bool Odd = true;
        private RectangleF m_bounds;
        private PDFTemplate m_template;
        private PdfTemplate m_written;
        private PdfWriter m_writtenFor;

        public PDFTemplateArea(RectangleF bounds)
        {
            m_bounds = bounds;
            m_template = new PDFTemplate(PointF.Empty, bounds.Size);
        }

        public IPDFTemplate Template
        {
            get { return m_template; }
        }

        /// <summary>
        /// Gets whether the area belongs on the page of the number.
        /// </summary>
        internal bool IsOnPage(int number)
        {
            return number % 2 == 1 ? Odd : Even;
        }

        /// <summary>
        /// Places the template on the page, under or over its content, by dock, alignment or bounds.
        /// </summary>
        internal void Write(PDFWriteContext context, PdfWriter writer, SizeF page)
        {
            PdfContentByte cb = Background || !Foreground ? writer.DirectContentUnder : writer.DirectContent;
            // The template is written once a file and placed on each page.
            if (m_writtenFor != writer)
            {
                m_written = m_template.Write(context);
                m_writtenFor = writer;
            }
            PdfTemplate template = m_written;
            float w = m_bounds.Width;
            float h = m_bounds.Height;
            float x = m_bounds.X;
            float y = m_bounds.Y;
            switch (Dock)
            {
                case PDFDockStyle.Top: x = 0; y = 0; break;
                case PDFDockStyle.Bottom: x = 0; y = page.Height - h; break;
                case PDFDockStyle.Left: x = 0; y = 0; break;
                case PDFDockStyle.Right: x = page.Width - w; y = 0; break;
                case PDFDockStyle.Fill:
                    cb.AddTemplate(template, page.Width / w, 0, 0, page.Height / h, 0, 0);
                    return;
                default:
                    if (Alignment != AlignmentStyle.None)
                    {
                        int column = ((int)Alignment - 1) % 3;
                        int row = ((int)Alignment - 1) / 3;
                        x = (page.Width - w) * column / 2;
                        y = (page.Height - h) * row / 2;
                    }
                    break;
            }
            cb.AddTemplate(template, x, page.Height - y - h);
        }
    }

    /// <summary>
    /// The document's template areas.
    /// </summary>
    public class PDFTemplateAreaCollection
    {
        private ArrayList m_areas = new ArrayList();

        public PDFTemplateArea Add(RectangleF bounds)
        {
            PDFTemplateArea area = new PDFTemplateArea(bounds);
            m_areas.Add(area);
            return area;
        }

        public int Count
        {
            get { return m_areas.Count; }
        }

        public PDFTemplateArea this[int index]
        {
            get { return (PDFTemplateArea)m_areas[index]; }
        }
    }
}
