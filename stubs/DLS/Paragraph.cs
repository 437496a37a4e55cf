// Stand-in for outside code that this project cannot have (the document model), written from
// its callers: paragraphs, their format and items.
using System;
using System.Collections;
using System.Drawing;
using Syncfusion.DLS.XML;
using Syncfusion.Layouting;

namespace Syncfusion.DLS
{
    /// <summary>
    /// This stub declares only Left and Justify, while the library's HorizontalAlignment also has
    /// Center and Right, so code that depends on those values cannot be exercised here.
    /// </summary>
    public enum HorizontalAlignment
    {
        Left,
        Justify
    }

    /// <summary>
    /// Paragraph-level format.
    /// </summary>
    public class ParagraphFormat
    {
        /// <summary>
        /// Alignment is the only setting this stub keeps. The library's paragraph format also
        /// carries indents and spacing, which this stub does not have.
        /// </summary>
        private HorizontalAlignment m_alignment = HorizontalAlignment.Left;

        public HorizontalAlignment HorizontalAlignment
        {
            get { return m_alignment; }
            set { m_alignment = value; }
        }
    }

    public interface IParagraph
    {
        IDocument Document { get; }
        ParagraphFormat ParagraphFormat { get; }
        string StyleName { get; set; }
        int ItemsCount { get; }
        IParagraphItem AppendParagraphItem(ParagraphItemType itemType);
    }

    /// <summary>
    /// Items of a paragraph, in order.
    /// </summary>
    public class ParagraphItemCollection : XDLSList
    {
        private Paragraph m_owner;

        public ParagraphItemCollection(Paragraph owner)
            : base(new ArrayList(), "item")
        {
            m_owner = owner;
        }

        /// <summary>
        /// Adds the item at the end and makes this collection's paragraph its owner.
        /// </summary>
        public void Add(IParagraphItem item)
        {
            ((ParagraphItem)item).SetOwnerParagraph(m_owner, Items.Count);
            Items.Add(item);
        }

        public int Count
        {
            get { return Items.Count; }
        }

        public IParagraphItem this[int index]
        {
            get { return (IParagraphItem)Items[index]; }
        }

        protected internal override object CreateItem(IXDLSContentReader reader)
        {
            object item = ((Document)m_owner.Document).CreateParagraphItem(reader.InnerReader.GetAttribute("type"));
            if (item == null)
                throw new XDLSException("Unknown paragraph item type.");
            ((ParagraphItem)item).SetOwnerParagraph(m_owner, Items.Count);
            return item;
        }
    }

    /// <summary>
    /// A paragraph: items that flow one after another.
    /// </summary>
    public class Paragraph : EntityBase, IParagraph
    {
        #region Fields
        protected CharacterFormat m_chFormat;
        private ParagraphItemCollection m_items;
        private ParagraphFormat m_format = new ParagraphFormat();
        private string m_styleName;
        #endregion

        #region Constructors
        public Paragraph(IDocument doc)
            : base(doc)
        {
            m_items = new ParagraphItemCollection(this);
            m_chFormat = ((Document)doc).CreateCharacterFormatImpl();
            m_chFormat.Owner = this;
        }

        protected Paragraph(IParagraph paragraph, IDocument doc)
            : this(doc)
        {
            Paragraph source = (Paragraph)paragraph;
            m_chFormat.ImportContainer(source.m_chFormat);
            m_format.HorizontalAlignment = source.m_format.HorizontalAlignment;
            m_styleName = source.m_styleName;
            for (int i = 0; i < source.m_items.Count; i++)
            {
                IParagraphItem item = ((ParagraphItem)source.m_items[i]).Clone(this);
                if (item != null)
                    m_items.Add(item);
            }
        }
        #endregion

        #region Properties
        public ParagraphItemCollection Items
        {
            get { return m_items; }
        }

        public CharacterFormat CharacterFormat
        {
            get { return m_chFormat; }
        }

        public ParagraphFormat ParagraphFormat
        {
            get { return m_format; }
        }

        /// <summary>
        /// Gets or sets the name of the paragraph style.
        /// </summary>
        public string StyleName
        {
            get { return m_styleName; }
            set { m_styleName = value; }
        }

        /// <summary>
        /// Gets the style named by <see cref="StyleName"/>, if the document has one.
        /// </summary>
        public IParagraphStyle Style
        {
            get
            {
                if (m_styleName == null)
                    return null;
                return ((Document)Document).GetStyle(m_styleName) as IParagraphStyle;
            }
        }

        public int ItemsCount
        {
            get { return m_items.Count; }
        }

        public IParagraphItem this[int index]
        {
            get { return m_items[index]; }
        }
        #endregion

        #region Methods
        public int IndexOfItem(IParagraphItem item)
        {
            return m_items.Items.IndexOf(item);
        }

        public IParagraphItem AppendParagraphItem(ParagraphItemType itemType)
        {
            IParagraphItem item = ((Document)Document).CreateParagraphItemImpl(itemType);
            m_items.Add(item);
            return item;
        }

        public ITextRange AppendText(string text)
        {
            TextRange range = (TextRange)AppendParagraphItem(ParagraphItemType.TextRange);
            range.Text = text;
            return range;
        }

        public IParagraphItem AppendPicture(Image image)
        {
            Picture picture = (Picture)AppendParagraphItem(ParagraphItemType.Picture);
            picture.Image = image;
            picture.Size = image.Size;
            return picture;
        }

        public void AppendBookmarkStart(string name)
        {
            BookmarkStart start = (BookmarkStart)AppendParagraphItem(ParagraphItemType.BookmarkStart);
            start.Name = name;
            Document.Bookmarks.Add(new Bookmark(start));
        }

        protected internal virtual IParagraph CloneImpl(IDocument doc)
        {
            return new Paragraph(this, doc);
        }
        #endregion

        #region XDLS
        protected internal override void InitXDLSHolder()
        {
            XDLSHolder.AddElement("character-format", m_chFormat);
            XDLSHolder.AddElement("items", m_items);
        }

        protected internal override void WriteXmlAttributes(IXDLSAttributeWriter writer)
        {
            writer.WriteValue("HorizontalAlignment", m_format.HorizontalAlignment);
            if (m_styleName != null)
                writer.WriteValue("StyleName", m_styleName);
        }

        protected internal override void ReadXmlAttributes(IXDLSAttributeReader reader)
        {
            if (reader.HasAttribute("HorizontalAlignment"))
                m_format.HorizontalAlignment = (HorizontalAlignment)reader.ReadEnum("HorizontalAlignment", typeof(HorizontalAlignment));
            if (reader.HasAttribute("StyleName"))
                m_styleName = reader.ReadString("StyleName");
        }
        #endregion
    }
}
