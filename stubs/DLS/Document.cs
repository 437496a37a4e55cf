// Stand-in for outside code that this project cannot have (the document model), written from
// its callers: the document, its sections and styles, and the factory methods the project
// overrides.
using System;
using System.Collections;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;
using Syncfusion.DLS.Collections;
using Syncfusion.DLS.XML;

namespace Syncfusion.DLS
{
    /// <summary>
    /// A logical document.
    /// </summary>
    public interface IDocument
    {
        ISectionCollection Sections { get; }
        BookmarkCollection Bookmarks { get; }
    }

    /// <summary>
    /// Logical document: owns sections and styles and creates every part through its virtual
    /// Create*Impl methods.
    /// </summary>
    public class Document : XDLSSerializableBase, IDocument, IXmlSerializable
    {
        #region Fields
        private ISectionCollection m_sections;
        private ArrayList m_styles = new ArrayList();
        private BookmarkCollection m_bookmarks = new BookmarkCollection();
        #endregion

        #region Properties
        public ISectionCollection Sections
        {
            get
            {
                if (m_sections == null)
                    m_sections = CreateSectionCollectionImpl();
                return m_sections;
            }
        }

        public BookmarkCollection Bookmarks
        {
            get { return m_bookmarks; }
        }

        #endregion

        #region Constructors
        public Document()
            : base(null)
        {
        }
        #endregion

        #region Public methods
        public ISection AddSection()
        {
            ISection section = CreateSectionImpl();
            ((SectionCollection)Sections).Add(section);
            return section;
        }

        public IParagraph CreateParagraph()
        {
            return CreateParagraphImpl();
        }

        public IParagraphStyle AddParagraphStyle(string styleName)
        {
            if (styleName == null)
                throw new ArgumentNullException("styleName");
            Style style = (Style)CreateStyleImpl(StyleType.AbstractParagraphStyle);
            style.Name = styleName;
            m_styles.Add(style);
            return style as IParagraphStyle;
        }

        /// <summary>
        /// Adds a shape style (a master style) that shapes take by name.
        /// </summary>
        public IShapeStyle AddShapeStyle(string styleName)
        {
            if (styleName == null)
                throw new ArgumentNullException("styleName");
            Style style = (Style)CreateStyleImpl(StyleType.MasterStyle);
            style.Name = styleName;
            m_styles.Add(style);
            return style as IShapeStyle;
        }

        /// <summary>
        /// Finds a style by its name.
        /// </summary>
        public IStyle GetStyle(string name)
        {
            foreach (IStyle style in m_styles)
            {
                if (style.Name == name)
                    return style;
            }
            return null;
        }

        public IDocument Clone()
        {
            return CloneImpl();
        }

        public IParagraphItem CreateParagraphItem(ParagraphItemType itemType)
        {
            return CreateParagraphItemImpl(itemType);
        }
        #endregion

        #region Factory methods
        protected internal virtual IParagraph CreateParagraphImpl()
        {
            return new Paragraph(this);
        }

        protected internal virtual ISection CreateSectionImpl()
        {
            return new Section(this);
        }

        protected internal virtual IParagraphItem CreateParagraphItemImpl(ParagraphItemType itemType)
        {
            switch (itemType)
            {
                case ParagraphItemType.BookmarkEnd:
                    return new BookmarkEnd(this);
                case ParagraphItemType.PageBreak:
                    return new PageBreak(this);
            }
            return null;
        }

        /// <summary>
        /// Turns the type attribute of an item element back into an item.
        /// </summary>
        protected internal virtual IParagraphItem CreateParagraphItem(object itemType)
        {
            return CreateParagraphItemImpl((ParagraphItemType)Enum.Parse(typeof(ParagraphItemType), itemType.ToString()));
        }

        protected internal virtual ShapeFormat CreateShapeFormatImpl()
        {
            return new ShapeFormat();
        }

        protected internal virtual CharacterFormat CreateCharacterFormatImpl()
        {
            return new CharacterFormat();
        }

        protected internal virtual IStyle CreateStyleImpl(StyleType styleType)
        {
            switch (styleType)
            {
                case StyleType.AbstractParagraphStyle:
                    return new ParagraphStyle(this);
                case StyleType.MasterStyle:
                    return new ShapeStyle(this);
            }
            return null;
        }

        protected internal virtual ISectionCollection CreateSectionCollectionImpl()
        {
            return new SectionCollection(this);
        }

        protected internal virtual IParagraphCollection CreateParagraphCollectionImpl()
        {
            return new ParagraphCollection(this);
        }

        protected internal virtual IDocument CloneImpl()
        {
            Document doc = new Document();
            doc.ImportContent(this);
            return doc;
        }

        protected internal virtual TableRow CreateTableRowImpl(Table table)
        {
            return new TableRow(table);
        }

        protected internal virtual TableCell CreateTableCellImpl(TableRow row)
        {
            return new TableCell(row);
        }

        protected internal virtual TableColumn CreateTableColumnImpl(ITable table)
        {
            return new TableColumn((Table)table);
        }

        protected internal virtual RowCollection CreateTableRowCollectionImpl(Table table)
        {
            return new RowCollection(table);
        }

        protected internal virtual CellCollection CreateTableCellCollectionImpl(TableRow row)
        {
            return new CellCollection(row);
        }

        protected internal virtual TableColumnCollection CreateTableColumnCollectionImpl(Table table)
        {
            return new TableColumnCollection(table);
        }
        #endregion

        #region Cloning
        /// <summary>
        /// Clones the styles and sections of the given document into this one.
        /// </summary>
        protected void ImportContent(IDocument document)
        {
            Document source = (Document)document;
            foreach (Style style in source.m_styles)
                m_styles.Add(style.Clone(this));
            for (int i = 0; i < source.Sections.Count; i++)
            {
                Section section = (Section)source.Sections[i];
                ((SectionCollection)Sections).Add(section.CloneImpl(this));
            }
        }
        #endregion

        #region XDLS
        protected internal override void InitXDLSHolder()
        {
            XDLSHolder.AddElement("styles", new StyleList(this, m_styles));
            XDLSHolder.AddElement("sections", Sections);
        }

        protected internal virtual XmlSchema GetSchema()
        {
            return null;
        }

        XmlSchema IXmlSerializable.GetSchema()
        {
            return GetSchema();
        }

        void IXmlSerializable.ReadXml(XmlReader reader)
        {
            new XDLSReader(reader).ReadDocument(this);
        }

        void IXmlSerializable.WriteXml(XmlWriter writer)
        {
            new XDLSWriter(writer).WriteContent(this);
        }
        #endregion
    }

    /// <summary>
    /// The document's styles, read back through the document's style factory.
    /// </summary>
    internal class StyleList : XDLSList
    {
        private Document m_doc;

        public StyleList(Document doc, IList styles)
            : base(styles, "style")
        {
            m_doc = doc;
        }

        protected internal override object CreateItem(IXDLSContentReader reader)
        {
            string type = reader.InnerReader.GetAttribute("type");
            return m_doc.CreateStyleImpl((StyleType)Enum.Parse(typeof(StyleType), type));
        }
    }
}
