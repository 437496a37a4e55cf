// Stand-in for outside code that this project cannot have (the document model), written from
// its callers: base entities, sections, page setup and paragraphs.
using System;
using System.Collections;
using System.Drawing;
using Syncfusion.DLS.Collections;
using Syncfusion.DLS.XML;

namespace Syncfusion.DLS
{
    /// <summary>
    /// Base of the document's entities.
    /// </summary>
    public abstract class EntityBase : XDLSSerializableBase
    {
        protected EntityBase(IDocument doc)
            : base(doc)
        {
        }
    }

    public interface ISection
    {
        PageSetup PageSetup { get; }
        IParagraphCollection Paragraphs { get; }
        IParagraph AddParagraph();
    }

    public enum PageOrientation
    {
        Portrait,
        Landscape
    }

    /// <summary>
    /// Margins or spacings in points.
    /// </summary>
    public class Spacings
    {
        public float Left;
        public float Top;
        public float Right;
        public float Bottom;
    }

    /// <summary>
    /// Page size, orientation and margins of a section, in points.
    /// </summary>
    public class PageSetup : XDLSSerializableBase
    {
        private SizeF m_pageSize = new SizeF(595, 842);
        private PageOrientation m_orientation = PageOrientation.Portrait;
        private Spacings m_margins = new Spacings();

        public PageSetup(IDocument doc)
            : base(doc)
        {
            m_margins.Left = m_margins.Top = m_margins.Right = m_margins.Bottom = 72;
        }

        /// <summary>
        /// Gets or sets the size of the page as it stands in portrait orientation.
        /// </summary>
        public SizeF PageSize
        {
            get { return m_pageSize; }
            set { m_pageSize = value; }
        }

        public PageOrientation Orientation
        {
            get { return m_orientation; }
            set { m_orientation = value; }
        }

        public Spacings Margins
        {
            get { return m_margins; }
        }

        /// <summary>
        /// Gets the size of the page as laid out, orientation applied.
        /// </summary>
        public SizeF ClientPageSize
        {
            get
            {
                if (m_orientation == PageOrientation.Landscape)
                    return new SizeF(Math.Max(m_pageSize.Width, m_pageSize.Height), Math.Min(m_pageSize.Width, m_pageSize.Height));
                return m_pageSize;
            }
        }

        internal void CopyTo(PageSetup setup)
        {
            setup.m_pageSize = m_pageSize;
            setup.m_orientation = m_orientation;
            setup.m_margins.Left = m_margins.Left;
            setup.m_margins.Top = m_margins.Top;
            setup.m_margins.Right = m_margins.Right;
            setup.m_margins.Bottom = m_margins.Bottom;
        }

        protected internal override void WriteXmlAttributes(IXDLSAttributeWriter writer)
        {
            writer.WriteValue("PageWidth", m_pageSize.Width);
            writer.WriteValue("PageHeight", m_pageSize.Height);
            writer.WriteValue("Orientation", m_orientation);
            writer.WriteValue("LeftMargin", m_margins.Left);
            writer.WriteValue("TopMargin", m_margins.Top);
            writer.WriteValue("RightMargin", m_margins.Right);
            writer.WriteValue("BottomMargin", m_margins.Bottom);
        }

        protected internal override void ReadXmlAttributes(IXDLSAttributeReader reader)
        {
            m_pageSize = new SizeF(reader.ReadFloat("PageWidth"), reader.ReadFloat("PageHeight"));
            m_orientation = (PageOrientation)reader.ReadEnum("Orientation", typeof(PageOrientation));
            m_margins.Left = reader.ReadFloat("LeftMargin");
            m_margins.Top = reader.ReadFloat("TopMargin");
            m_margins.Right = reader.ReadFloat("RightMargin");
            m_margins.Bottom = reader.ReadFloat("BottomMargin");
        }
    }

    /// <summary>
    /// A section: paragraphs laid out on pages of one setup.
    /// </summary>
    public class Section : EntityBase, ISection
    {
        private IParagraphCollection m_paragraphs;
        private PageSetup m_pageSetup;

        public Section(IDocument doc)
            : base(doc)
        {
            m_pageSetup = new PageSetup(doc);
            m_paragraphs = ((Document)doc).CreateParagraphCollectionImpl();
        }

        protected Section(ISection section, IDocument doc)
            : this(doc)
        {
            Section source = (Section)section;
            source.m_pageSetup.CopyTo(m_pageSetup);
            for (int i = 0; i < source.Paragraphs.Count; i++)
                ((ParagraphCollection)m_paragraphs).Add(((Paragraph)source.Paragraphs[i]).CloneImpl(doc));
        }

        public IParagraphCollection Paragraphs
        {
            get { return m_paragraphs; }
        }

        public PageSetup PageSetup
        {
            get { return m_pageSetup; }
        }

        public IParagraph AddParagraph()
        {
            IParagraph paragraph = ((Document)Document).CreateParagraphImpl();
            ((ParagraphCollection)m_paragraphs).Add(paragraph);
            return paragraph;
        }

        protected internal virtual ISection CloneImpl(IDocument document)
        {
            return new Section(this, document);
        }

        protected internal override void InitXDLSHolder()
        {
            XDLSHolder.AddElement("page-setup", m_pageSetup);
            XDLSHolder.AddElement("paragraphs", m_paragraphs);
        }
    }
}
