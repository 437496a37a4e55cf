/*
 * Keeps a logical document model and renders it into a separate inner PDF document only when the
 * document is saved. The model's settings (viewer preferences, compression, metadata, security)
 * and extras (stamps, form, bookmarks, open action) live in this class's own fields. Each Save
 * overload builds a fresh inner document and copies the settings onto it. It then draws stamps
 * into templates, lays out and draws every page, sets the open action, adds bookmarks and writes
 * the result. Factory overrides make the shared model create PDF-specific paragraphs, items,
 * styles, tables and collections. XML overrides persist the same settings as attributes, and a
 * missing-font event lets callers supply a font for a requested size and style.
 */
using System;
using System.IO;
using System.Web;
using System.Drawing;
using System.Xml.Schema;

using Syncfusion.DLS;
using Syncfusion.Pdf;
using Syncfusion.DLS.Rendering;
using Syncfusion.DLS.XML;
using Syncfusion.Layouting;
using Syncfusion.Pdf.Shared;
using Syncfusion.Pdf.Security;
using Syncfusion.Pdf.Graphics;
using Syncfusion.Pdf.Implementation;
using Syncfusion.Pdf.Implementation.Objects.Fonts;
using Syncfusion.Pdf.Implementation.Utilities;

namespace Syncfusion.Pdf.DLS
{
    /// <summary>
    /// Represents a logical PDF document.
    /// </summary>
    public class PDFLogicDocument : Document
    {
        #region Fields

        /// <summary>
        /// Indicates viewer preferences.
        /// </summary>
        private ViewerPreferences m_viewerPreferences = new ViewerPreferences();

        /// <summary>
        /// Level of compression of the document.
        /// </summary>
        private CompressionLevel m_compressionLevel = CompressionLevel.Normal;

        /// <summary>
        /// Indicates properties of the document.
        /// </summary>
        private Properties m_properties = new Properties();

        /// <summary>
        /// Defines security properties.
        /// </summary>
        private Security m_security = new Security();

        /// <summary>
        /// Defines document as PDFDocument.
        /// </summary>
        private PDFDocument m_innerDocument;

        /// <summary>
        /// Defines form in the document.
        /// </summary>
        private PDFForm m_form;

        /// <summary>
        /// Defines the collection of stamps.
        /// </summary>
        private PDFTemplateAreaCollection m_stamps;

        /// <summary>
        /// Fields the collection of bookmarks.
        /// </summary>
        private PDFBookmarkCollection m_bookmark;

        /// <summary>
        /// Fields the collection of the document's actions.
        /// </summary>
        private PDFDocumentActions m_actions;

        /// <summary>
        /// Fires when font is missed.
        /// </summary>
        private MissingFontEventHandler m_missingFont;

        #endregion

        #region Properties

        /// <summary>
        /// Gets the inner document.
        /// </summary>
        /// <value>The document.</value>
        protected internal PDFDocument InnerDocument
        {
            // The document is made with one, and each save replaces it.
            get
            {
                // A caller that keeps this reference across a Save still holds the previous inner
                // document, not the one that was just written.
                return m_innerDocument;
            }
        }

        /// <summary>
        /// Gets the template areas.
        /// </summary>
        /// <value>The area.</value>
        public PDFTemplateAreaCollection Areas
        {
            get
            {
                // Created on first access and bound to this document. DrawStamps reads the field
                // directly, so a document whose Areas were never touched renders no stamps.
                if (m_stamps == null)
                    m_stamps = new PDFTemplateAreaCollection(this);
                return m_stamps;
            }
        }


        /// <summary>
        /// Gets the instance of the Form.
        /// </summary>
        /// <value>The form.</value>
        public PDFForm Form
        {
            get
            {
                // Created lazily. InitXDLSHolder reads it, so the form always exists once XML
                // holder setup has run.
                if (m_form == null)
                    m_form = new PDFForm(this);
                return m_form;
            }
        }

        /// <summary>
        /// Gets the fonts collection.
        /// </summary>
        /// <value>The fonts.</value>
        internal IPDFFontCollection Fonts
        {
            get
            {
                // Reads through to the current inner document. A collection obtained before a Save
                // belongs to the inner document that the Save replaces.
                return InnerDocument.Fonts;
            }
        }
		/// <summary>
        /// Accesses the viewer preferences.
        /// </summary>
        /// <value>The viewer preferences.</value>
        public ViewerPreferences ViewerPreferences
        {
            get
            {
                return m_viewerPreferences;
            }
        }

        /// <summary>
        /// Accesses the security.
        /// </summary>
        /// <value>The security.</value>
        public Security Security
        {
            get
            {
                return m_security;
            }
        }

        /// <summary>
        /// Gets level of document's compression.
        /// </summary>
        public CompressionLevel Compression
        {
            get
            {
                // Stored only here. MappingProperty copies it to the inner document at save time,
                // so a change made after a Save affects only the next save.
                return m_compressionLevel;
            }
            set
            {
                m_compressionLevel = value;
            }
        }

        /// <summary>
        /// Gets the PDF properties.
        /// </summary>
        public Properties Properties
        {
            get
            {
                return m_properties;
            }
        }

        /// <summary>
        /// Gets collection of sections of the document.
        /// </summary>
        public IPDFSectionCollection Sections
        {
            get
            {
                // The as cast yields null when the base section collection does not implement
                // IPDFSectionCollection. CreateSectionCollectionImpl in this class supplies a
                // PDFSectionCollection.
                return base.Sections as IPDFSectionCollection;
            }
        }

        /// <summary>
        /// Gets collection of bookmarks of the document.
        /// </summary>
        public PDFBookmarkCollection BookmarkTree
        {
            get
            {
                // Created lazily. DrawBookmark reads the field, so a tree that was never accessed
                // produces no bookmarks in the output.
                if (m_bookmark == null)
                    m_bookmark = new PDFBookmarkCollection(this);
                return m_bookmark;
            }
        }

        /// <summary>
        /// Gets the PDF document's actions.
        /// </summary>
        public PDFDocumentActions Actions
        {
            get
            {
                // SetAction relies on this lazy creation. InitXDLSHolder reads Actions before the
                // action factory can call back, so m_actions is non-null when SetAction assigns to
                // it.
                if (m_actions == null)
                    m_actions = new PDFDocumentActions();
                return m_actions;
            }
        }
        #endregion

        #region Constructor
        /// <summary>
        /// Initializes a new instance of the <see cref="PDFLogicDocument"/> class.
        /// </summary>
        public PDFLogicDocument()
        {
            // Starts with an empty inner document, so InnerDocument, Fonts and CreatePDFAction can
            // be used before the first Save.
            m_innerDocument = new PDFDocument();
        }
        /// <summary>
        /// Initializes a new instance of the <see cref="PDFLogicDocument"/> class.
        /// </summary>
        /// <param name="document">Document.</param>
        protected PDFLogicDocument(PDFLogicDocument document)
        {
            m_innerDocument = new PDFDocument();
            // The copy gets its own inner document. Model content is imported through the base
            // first, and then CloneFrom copies the PDF-only settings and extras from the source.
            base.ImportContent(document);
            CloneFrom(document);
        }
        #endregion

        #region Methods

        #region Public

        /// <summary>
        /// Creates the paragraph.
        /// </summary>
        /// <returns></returns>
        /// <value>The paragraph.</value>
        public new IPDFParagraph CreateParagraph()
        {
            // Returns null if the paragraph created by the base does not implement IPDFParagraph.
            // The same applies to the style and section wrappers below.
            return base.CreateParagraph() as IPDFParagraph;
        }

        /// <summary>
        /// Adds the paragraph style.
        /// </summary>
        /// <returns></returns>
        /// <param name="styleName">Name of the style.</param>
        public new IPDFParagraphStyle AddParagraphStyle(string styleName)
        {
            return base.AddParagraphStyle(styleName) as IPDFParagraphStyle;
        }

        /// <summary>
        /// Adds the section to the document.
        /// </summary>
        /// <returns></returns>
        public new IPDFSection AddSection()
        {
            return base.AddSection() as IPDFSection;
        }

        /// <summary>
        /// Saves the document to the disk.
        /// </summary>
        /// <param name="fileName">Name of the file.</param>
        public void Save(string fileName)
        {
            if (fileName == null)
                throw new ArgumentNullException("fileName");
            // Only null and zero length are rejected. A blank or whitespace name is passed on to
            // the inner document's Save.
            if (fileName.Length == 0)
                throw new System.ArgumentException("fileName - string can not be empty");

            // A fresh inner document per call means that pages, templates and bookmarks from an
            // earlier save are not carried over. The order is fixed: replace the inner document,
            // map the settings onto it, draw the content, then write. Mapping before the
            // replacement would put the values on a document that is then discarded.
            m_innerDocument = new PDFDocument();
            //Mapping properties
            MappingProperty();
            DrawToInnerDocument();
            InnerDocument.Save(fileName);
        }

        /// <summary>
        /// Saves the document to the stream.
        /// </summary>
        /// <param name="stream">The stream.</param>
        public void Save(Stream stream)
        {
            if (stream == null)
                throw new ArgumentNullException("stream");
            // Follows the same sequence as the file overload. Only the null check applies to the
            // stream.
            m_innerDocument = new PDFDocument();
            //Mapping properties
            MappingProperty();
            DrawToInnerDocument();
            InnerDocument.Save(stream);
        }

        /// <summary>
        /// Saves the document to the HttpResponse.
        /// </summary>
        /// <param name="fileName">Name of the file.</param>
        /// <param name="response">The response.</param>
        /// <param name="type">The type.</param>
        public void Save(string fileName, HttpResponse response, HttpReadType type)
        {
            if (fileName == null)
                throw new ArgumentNullException("fileName");
            if (fileName.Length == 0)
                throw new System.ArgumentException("fileName - string can not be empty");
            if (response == null)
                throw new ArgumentNullException("response");

            // The response is checked only for null. The fresh inner document, the mapping and the
            // drawing follow the same order as the other Save overloads.
            m_innerDocument = new PDFDocument();
            //Mapping properties
            MappingProperty();
            DrawToInnerDocument();
            InnerDocument.Save(fileName, response, type);
        }

        /// <summary>
        /// Creates the general action.
        /// </summary>
        /// <param name="actionType">Type of the action.</param>
        /// <returns>Instance of the IPDFAction implementing class.</returns>
        public IPDFAction CreatePDFAction(PDFActionType actionType)
        {
            // The action is created by the current inner document, which the next Save replaces
            // with a new one.
            return InnerDocument.CreatePDFAction(actionType);
        }

        /// <summary>
        /// Clones this document.
        /// </summary>
        /// <returns></returns>
        public new PDFLogicDocument Clone()
        {
            // Null if the base clone is not a PDFLogicDocument. CloneImpl in this class always
            // returns one, built by the copy constructor.
            return base.Clone() as PDFLogicDocument;
        }

        /// <summary>
        /// Closes document.
        /// </summary>
        public void Close()
        {
            // Closes only the inner document that is current now. This method does not close inner
            // documents replaced by earlier saves.
            if (this.InnerDocument != null)
            {
                this.InnerDocument.Close();
            }
        }
        #endregion

        #region Creating font

        /// <summary>
        /// Creates the PDF font.
        /// </summary>
        /// <param name="filename">The filename.</param>
        /// <returns></returns>
        public static IPDFFont CreatePDFFont(string filename)
        {
            if (filename == null)
                throw new ArgumentNullException("filename");
            // These static factories read no document state. The filename and Font overloads
            // reject null, and the FontBaseFamily and CJKFontFace overloads pass their argument
            // straight to the factory.
            return PDFFontsFactory.CreateFont(filename);
        }

        /// <summary>
        /// Creates the PDF font.
        /// </summary>
        /// <param name="font">The font.</param>
        /// <returns></returns>
        public static IPDFFont CreatePDFFont(Font font)
        {
            // Defaults to not embedding the font.
            return CreatePDFFont(font, false);
        }

        /// <summary>
        /// Creates the PDF font.
        /// </summary>
        /// <param name="font">The font.</param>
        /// <param name="embbed">if set to <c>true</c> [embbed].</param>
        /// <returns></returns>
        public static IPDFFont CreatePDFFont(Font font, bool embbed)
        {
            if (font == null)
                throw new ArgumentNullException("font");
            return PDFFontsFactory.CreateFont(font, embbed);
        }

        /// <summary>
        /// Creates the PDF font.
        /// </summary>
        /// <param name="font">The font.</param>
        /// <returns></returns>
        public static IPDFFont CreatePDFFont(FontBaseFamily font)
        {
            return PDFFontsFactory.CreateFont(font);
        }

        /// <summary>
        /// Creates the PDF font.
        /// </summary>
        /// <param name="fontFace">The font face.</param>
        /// <returns></returns>
        public static IPDFFont CreatePDFFont(CJKFontFace fontFace)
        {
            return PDFFontsFactory.CreateFont(fontFace);
        }
        #endregion

        #region Overrides

        /// <summary>
        /// Initializes this instance.
        /// </summary>
        protected override void InitXDLSHolder()
        {
            // Registers the child collections under fixed element names so that XML reading and
            // writing can reach them. Reading Form, Areas and BookmarkTree here also creates them.
            base.XDLSHolder.AddElement("radio-groups", Form.RadioGroups);
            base.XDLSHolder.AddElement("stamps", Areas);
            base.XDLSHolder.AddElement("bookmarks", this.BookmarkTree);

            // If an open action already exists, it is registered itself. Otherwise a factory is
            // registered that hands any action it builds to SetAction, which stores it as the open
            // action.
            object act = this.Actions.Open;
            if (act == null)
            {
                AssignActionDelegate assignDel = new AssignActionDelegate(SetAction);
                act = new ActionFactory(assignDel, Document);
            }

            base.XDLSHolder.AddElement("action", act);

            // Base initialization runs after the PDF-specific elements are registered.
            base.InitXDLSHolder();
        }

        private void SetAction(PDFAction action)
        {
            // Callback for the action factory. It replaces any open action already set.
            this.m_actions.Open = action;
        }

        /// <summary>
        /// Writes the XML attributes.
        /// </summary>
        /// <param name="writer">The writer.</param>
        protected override void WriteXmlAttributes(IXDLSAttributeWriter writer)
        {
            if (writer == null)
                throw new System.ArgumentNullException("writer");

            // Writes base attributes first, then encryption, viewer preferences, compression and
            // metadata. ReadXmlAttributes reads the same attribute names.
            base.WriteXmlAttributes(writer);
            WriteEncrypt(writer);
            WriteViewerPreferences(writer);

            writer.WriteValue("CompressionLevel", this.Compression);
            writer.WriteValue("Title", m_properties.Title);
            writer.WriteValue("Author", m_properties.Author);
            writer.WriteValue("Subject", m_properties.Subject);
            writer.WriteValue("Keywords", m_properties.Keywords);
            writer.WriteValue("Producer", m_properties.Producer);
            // RoundtripKind keeps the DateTimeKind, so a UTC creation date reads back as UTC.
            // ReadXmlAttributes parses the value with the same mode.
            writer.WriteValue("CreationDate", System.Xml.XmlConvert.ToString(m_properties.CreationDate, System.Xml.XmlDateTimeSerializationMode.RoundtripKind));
        }

        /// <summary>
        /// Reads the XML attributes.
        /// </summary>
        /// <param name="reader">The reader.</param>
        protected override void ReadXmlAttributes(IXDLSAttributeReader reader)
        {
            if (reader == null)
                throw new System.ArgumentNullException("reader");
            base.ReadXmlAttributes(reader);

            // Only the presence of Encrypt is checked, not its value. A document written with
            // Encrypt false still enters ReadEncrypt, which then finds no password or permission
            // attributes to read.
            if (reader.HasAttribute("Encrypt"))
                ReadEncrypt(reader);

            // Every attribute is optional. A missing attribute leaves the current value in place,
            // including the defaults from the field initializers.
            if (reader.HasAttribute("CompressionLevel"))
                this.Compression = (CompressionLevel)reader.ReadEnum("CompressionLevel", typeof(CompressionLevel));
            if (reader.HasAttribute("Title"))
                m_properties.Title = reader.ReadString("Title");
            if (reader.HasAttribute("Author"))
                m_properties.Author = reader.ReadString("Author");
            if (reader.HasAttribute("Subject"))
                m_properties.Subject = reader.ReadString("Subject");
            if (reader.HasAttribute("Keywords"))
                m_properties.Keywords = reader.ReadString("Keywords");
            if (reader.HasAttribute("Producer"))
                m_properties.Producer = reader.ReadString("Producer");
            if (reader.HasAttribute("CreationDate"))
                m_properties.CreationDate = System.Xml.XmlConvert.ToDateTime(reader.ReadString("CreationDate"), System.Xml.XmlDateTimeSerializationMode.RoundtripKind);
            // Viewer preferences are read whether or not Encrypt is present, and each one is read
            // independently.
            ReadViewerPreferences(reader);
        }

        /// <summary>
        /// Gets the schema.
        /// </summary>
        /// <returns></returns>
        protected override XmlSchema GetSchema()
        {
            return XsdGenerator.GetDLSLocalSchema();
        }

        /// <summary>
        /// Creates the paragraph impl.
        /// </summary>
        /// <returns></returns>
        protected override IParagraph CreateParagraphImpl()
        {
            // Factory hook that the base model uses for paragraphs. Each node created here, and by
            // the other hooks, is bound to this document.
            return new PDFParagraph(this);
        }

        /// <summary>
        /// Creates the section impl.
        /// </summary>
        /// <returns></returns>
        protected override ISection CreateSectionImpl()
        {
            return new PDFSection(this);
        }

        /// <summary>
        /// Creates the paragraph item impl.
        /// </summary>
        /// <param name="itemType">Type of the item.</param>
        /// <returns></returns>
        protected override IParagraphItem CreateParagraphItemImpl(ParagraphItemType itemType)
        {
            // Each known item type maps to a PDF subclass bound to this document. MergeField
            // produces a plain PDFTextRange, and any other type yields null.
            switch (itemType)
            {
                case ParagraphItemType.TextRange:
                    return new PDFTextRange(this);
                case ParagraphItemType.Picture:
                    return new PDFPicture(this);
                case ParagraphItemType.Shape:
                    return new PDFCanvas(this);
                case ParagraphItemType.Table:
                    return new PDFTable(this);
                case ParagraphItemType.BookmarkStart:
                    return new PDFBookmarkStart(this);
                case ParagraphItemType.BookmarkEnd:
                    // BookmarkEnd and PageBreak use the shared model types because this class has
                    // no PDF-specific subclass for them.
                    return new BookmarkEnd(this);
                case ParagraphItemType.MergeField:
                    return new PDFTextRange(this);
                case ParagraphItemType.PageBreak:
                    return new PageBreak(this);
                default: return null;
            }
        }

        /// <summary>
        /// Creates paragraph item for XDLS reader.
        /// </summary>
        /// <param name="itemType">Type of the item.</param>
        /// <returns></returns>
        protected override IParagraphItem CreateParagraphItem(object itemType)
        {
            // Resolves an item name read from XML against three enums in turn: ParagraphItemType,
            // then PDFParagraphItems, then PDFFieldType. A null itemType throws at ToString. Each
            // initial value only gives StringToEnum an Enum of the right type to fill.
            Type type = typeof(ParagraphItemType);
            System.Enum value = ParagraphItemType.TextRange;
            if (Utils.StringToEnum(type, itemType.ToString(), ref value))
            {
                // A name that parses as a ParagraphItemType returns here even when
                // CreateParagraphItemImpl gives null, so the later enums are never tried for that
                // name.
                return CreateParagraphItemImpl((ParagraphItemType)value);
            }
            else if (itemType.ToString() == "MergeField")
            {
                // Handles MergeField when the parse above fails and turns it into a text range, as
                // CreateParagraphItemImpl does.
                return CreateParagraphItemImpl(ParagraphItemType.TextRange);
            }

            type = typeof(PDFParagraphItems);
            value = PDFParagraphItems.Attachment;
            if (Utils.StringToEnum(type, itemType.ToString(), ref value))
            {
                // A name that is not a ParagraphItemType but is a PDFParagraphItems member creates
                // an attachment, a signature or a comment, or null for an unlisted member.
                return CreatePDFParagraphItemImpl((PDFParagraphItems)value);
            }

            type = typeof(PDFFieldType);
            value = PDFFieldType.Unknown;
            if (Utils.StringToEnum(type, itemType.ToString(), ref value))
            {
                // Form field names are tried last. Unknown and any unlisted field type give null
                // from CreatePDFParagraphItemImpl.
                return CreatePDFParagraphItemImpl((PDFFieldType)value);
            }
            // A name that matches none of the three enums gives null, so callers of this hook must
            // handle a null item.
            return null;
        }

        /// <summary>
        /// Creates the shape format impl.
        /// </summary>
        /// <returns></returns>
        protected override ShapeFormat CreateShapeFormatImpl()
        {
            return new PDFShapeFormat();
        }

        /// <summary>
        /// Creates the character format impl.
        /// </summary>
        /// <returns></returns>
        protected override CharacterFormat CreateCharacterFormatImpl()
        {
            return new PDFCharacterFormat(this);
        }

        /// <summary>
        /// Creates the style impl.
        /// </summary>
        /// <param name="styleType">Type of the style.</param>
        /// <returns></returns>
        protected override IStyle CreateStyleImpl(StyleType styleType)
        {
            IStyle style = null;

            // Only abstract paragraph styles and master styles get PDF subclasses. Every other
            // style type comes from the base implementation.
            switch (styleType)
            {
                case StyleType.AbstractParagraphStyle:
                    style = new PDFParagraphStyle(this);
                    break;
                case StyleType.MasterStyle:
                    style = new PDFShapeStyle(this);
                    break;
                default:
                    style = base.CreateStyleImpl(styleType);
                    break;
            }
            return style;
        }

        /// <summary>
        /// Creates the section collection impl.
        /// </summary>
        /// <returns></returns>
        protected override ISectionCollection CreateSectionCollectionImpl()
        {
            return new PDFSectionCollection(this);
        }

        /// <summary>
        /// Creates the paragraph collection impl.
        /// </summary>
        /// <returns></returns>
        protected override IParagraphCollection CreateParagraphCollectionImpl()
        {
            return new PDFParagraphCollection(this);
        }

        /// <summary>
        /// Creates the paragraph collection impl.
        /// </summary>
        /// <param name="section">Section on which the collection is created.</param>
        /// <returns></returns>
        protected internal virtual IParagraphCollection CreateParagraphCollectionImpl(IPDFSection section)
        {
            // Overload for collections owned by a section. It is virtual, so a derived document
            // can supply its own collection type.
            return new PDFParagraphCollection(section);
        }
        /// <summary>
        /// Clones the impl.
        /// </summary>
        /// <returns></returns>
        protected override IDocument CloneImpl()
        {
            // The copy constructor does the work: it creates a new inner document, imports the
            // content and copies the settings.
            return new PDFLogicDocument(this);
        }

        /// <summary>
        /// Creates the table row impl.
        /// </summary>
        /// <param name="table">The table.</param>
        /// <returns></returns>
        protected override TableRow CreateTableRowImpl(Table table)
        {
            // The as cast passes null when the table is not a PDFTable. These table factories
            // therefore assume that tables and rows were built by this document's own factories.
            return new PDFTableRow(table as PDFTable);
        }

        /// <summary>
        /// Creates the table cell impl.
        /// </summary>
        /// <param name="row">The row.</param>
        /// <returns></returns>
        protected override TableCell CreateTableCellImpl(TableRow row)
        {
            return new PDFTableCell(row);
        }
        protected override TableColumn CreateTableColumnImpl(ITable table)
        {
            // Unlike the neighbouring factories, this one casts to the base Table type, so any
            // ITable that is a Table is accepted.
            return new PDFTableColumn(table as Table);
        }
        protected override Syncfusion.DLS.Collections.RowCollection CreateTableRowCollectionImpl(Table table)
        {
            return new PDFRowCollection(table as PDFTable);
        }
        protected override Syncfusion.DLS.Collections.CellCollection CreateTableCellCollectionImpl(TableRow row)
        {
            return new PDFCellCollection(row as PDFTableRow);
        }
        protected override Syncfusion.DLS.Collections.TableColumnCollection CreateTableColumnCollectionImpl(Table table)
        {
            return new PDFTableColumnCollection(table as PDFTable);
        }

        /// <summary>
        /// Create new PDF paragraph item.
        /// </summary>
        /// <param name="itemType">Type of the item we need to create.</param>
        /// <returns>
        /// Instance of paragraph item.
        /// </returns>
        protected IParagraphItem CreatePDFParagraphItemImpl(PDFParagraphItems itemType)
        {
            // Any member not listed in the switch returns null.
            switch (itemType)
            {
                case PDFParagraphItems.Attachment:
                    return new PDFFileAttachment(this);
                case PDFParagraphItems.DigitalSignature:
                    return new PDFDigitalSignature(this);
                case PDFParagraphItems.Comment:
                    return new PDFComment(this);
            }
            return null;
        }

        /// <summary>
        /// Create new PDF paragraph item.
        /// </summary>
        /// <param name="itemType">Type of the item we need to create.</param>
        /// <returns>
        /// Instance of paragraph item.
        /// </returns>
        protected IParagraphItem CreatePDFParagraphItemImpl(PDFFieldType itemType)
        {
            // Any field type not listed, including Unknown, returns null.
            switch (itemType)
            {
                case PDFFieldType.Button:
                    return new PDFButton(this);
                case PDFFieldType.CheckBox:
                    return new PDFCheckBox(this);
                case PDFFieldType.ComboBox:
                    return new PDFComboBox(this);
                case PDFFieldType.ListBox:
                    return new PDFListBox(this);
                case PDFFieldType.RadioButton:
                    return new PDFRadioButton(this);
                case PDFFieldType.TextBox:
                    return new PDFTextBox(this);
            }
            return null;
        }

        #endregion

        #region Private

        /// <summary>
        /// Mapping the pages settings.
        /// </summary>
        /// <param name="pageSettings">The page settings.</param>
        /// <param name="destination">The destination.</param>
        private void MapPagesSettings(PageSetup pageSettings, IPDFPage destination)
        {
            if (pageSettings == null)
                throw new ArgumentNullException("pageSettings");
            if (destination == null)
                throw new ArgumentNullException("destination");

            // Orientation is set only for landscape. A portrait layout page leaves whatever
            // orientation the destination already has.
            if (pageSettings.Orientation == Syncfusion.DLS.PageOrientation.Landscape)
            {
                destination.Orientation = Pdf.PageOrientation.Landscape;
            }
            // The size comes from the layout page setup. All four margins are zeroed afterwards,
            // so the inner page keeps no margin of its own.
            destination.Size = pageSettings.PageSize;
            destination.Margins.Left = 0;
            destination.Margins.Top = 0;
            destination.Margins.Right = 0;
            destination.Margins.Bottom = 0;
        }

        private void DrawStamps()
        {
            // Reads the field directly, so no collection is created here. This runs before layout,
            // so the templates are already on the inner document when the pages are drawn.
            if (m_stamps != null && m_stamps.Count > 0)
            {
                for (int i = 0, count = this.m_stamps.Count; i < count; i++)
                {
                    PDFCanvas canvas = m_stamps[i].Canvas;
                    PDFTemplateArea stamp = m_stamps[i];
                    // Each logical stamp gets a new template area on the inner document, placed at
                    // its Bounds. Its alignment, layering, docking and odd/even flags are copied
                    // across.
                    Syncfusion.Pdf.PDFTemplateArea area = m_innerDocument.Templates.Add(stamp.Bounds);
                    area.Alignment = stamp.Alignment;
                    area.Background = stamp.Background;
                    area.Dock = stamp.Dock;
                    area.Even = stamp.Even;
                    area.Foreground = stamp.Foreground;
                    area.Odd = stamp.Odd;
                    // Box links the logical stamp to the inner area just created. It is
                    // overwritten on every save because each save uses a new inner document.
                    stamp.Box = area;
                    // The canvas is pointed at the area's template before it draws, so its shapes
                    // go into the template rather than onto a page.
                    canvas.SetTemplate(area.Template);
                    canvas.TemplateDraw();
                }
            }
        }

        /// <summary>
        /// Mappings the property.
        /// </summary>
        private void MappingProperty()
        {
            // Copies every viewer preference, the compression level and the metadata onto the
            // inner document. Save calls it right after replacing the inner document, so these
            // values land on the document that gets written.
            this.m_innerDocument.ViewerPreferences.CenterWindow = m_viewerPreferences.CenterWindow;
            this.m_innerDocument.ViewerPreferences.ColorSpace = m_viewerPreferences.ColorSpace;
            this.m_innerDocument.ViewerPreferences.DisplayDocTitle = m_viewerPreferences.DisplayDocTitle;
            this.m_innerDocument.ViewerPreferences.FitWindow = m_viewerPreferences.FitWindow;
            this.m_innerDocument.ViewerPreferences.HideMenuBar = m_viewerPreferences.HideMenuBar;
            this.m_innerDocument.ViewerPreferences.HideToolbar = m_viewerPreferences.HideToolbar;
            this.m_innerDocument.ViewerPreferences.HideWindowUI = m_viewerPreferences.HideWindowUI;
            this.m_innerDocument.ViewerPreferences.NonFullScreenBehavior = m_viewerPreferences.NonFullScreenBehavior;
            this.m_innerDocument.ViewerPreferences.PageDuration = m_viewerPreferences.PageDuration;
            this.m_innerDocument.ViewerPreferences.PageLayout = m_viewerPreferences.PageLayout;
            this.m_innerDocument.ViewerPreferences.PageMode = m_viewerPreferences.PageMode;
            this.m_innerDocument.ViewerPreferences.PageScaling = m_viewerPreferences.PageScaling;
            this.m_innerDocument.ViewerPreferences.TextDirection = m_viewerPreferences.TextDirection;
            this.m_innerDocument.Compression = m_compressionLevel;
            this.m_innerDocument.Properties.Author = m_properties.Author;
            this.m_innerDocument.Properties.Keywords = m_properties.Keywords;
            this.m_innerDocument.Properties.Producer = m_properties.Producer;
            this.m_innerDocument.Properties.Subject = m_properties.Subject;
            this.m_innerDocument.Properties.Title = m_properties.Title;
            this.m_innerDocument.Properties.CreationDate = m_properties.CreationDate;
            // Security is copied only when Encrypt is on; otherwise the inner document keeps
            // whatever security a new one starts with. Null passwords are skipped, which leaves
            // the inner document's own values in place.
            if (m_security.Encrypt)
            {
                if (m_security.OwnerPassword != null)
                    this.m_innerDocument.Security.OwnerPassword = m_security.OwnerPassword;
                if (m_security.UserPassword != null)
                    this.m_innerDocument.Security.UserPassword = m_security.UserPassword;
                this.m_innerDocument.Security.AllowAssembleDocument = m_security.AllowAssembleDocument;
                this.m_innerDocument.Security.AllowCopyContent = m_security.AllowCopyContent;
                this.m_innerDocument.Security.AllowEditAnnotations = m_security.AllowEditAnnotations;
                this.m_innerDocument.Security.AllowEditContent = m_security.AllowEditContent;
                this.m_innerDocument.Security.AllowFillFormFields = m_security.AllowFillFormFields;
                this.m_innerDocument.Security.AllowPrint = m_security.AllowPrint;
                this.m_innerDocument.Security.KeyLength = m_security.KeyLength;
            }

        }
        private void DrawToInnerDocument()
        {
            //An empty document is not drawn.
            if (Sections.Count == 0)
                return;
            //Create pdf graphics
            PDFCustomGraphics pdfGr = new PDFCustomGraphics(this);
            // Stamps are saved before layout, and bookmarks are saved after all pages are drawn.
            SaveNonParagraphItems(true, pdfGr);
            DocumentLayouter layout = new DocumentLayouter();
            // Layout receives the same graphics object that then draws the pages.
            layout.Layout(this, pdfGr);

            // The first layout page is drawn onto the inner document's existing last page, and a
            // new page is created after every page except the last. For example, three layout
            // pages give draw, create, draw, create, draw, which ends with three inner pages and
            // no trailing blank page.
            for (int i = 0, count = layout.Pages.Count; i < count; i++)
            {
                // Refreshed before each page, after the previous iteration's CreatePage has run.
                pdfGr.UpdatePageGraphics();
                Page page = layout.Pages[i];
                // Page settings are mapped onto LastPage before the page is drawn.
                MapPagesSettings(page.Setup, InnerDocument.LastPage);
                page.Draw(pdfGr);
                if (i != count - 1)
                    InnerDocument.CreatePage(); 
            }
            // The open action is converted through the graphics object only after all pages are
            // drawn.
            SaveOpenAction(pdfGr);
            SaveNonParagraphItems(false, pdfGr);
        }

        /// <summary>
        /// Clones from document and assignes it to document.
        /// </summary>
        /// <param name="document">Document to clone.</param>
        private void CloneFrom(PDFLogicDocument document)
        {
            if (document == null)
                throw new ArgumentNullException("document");
            this.Compression = document.Compression;

            // Properties and viewer preferences are always copied. Security is copied only when
            // the source is encrypted.
            document.Properties.CopyTo(this.Properties);
            document.ViewerPreferences.CopyTo(this.ViewerPreferences);
            if (document.Security.Encrypt)
            {
                document.Security.CopyTo(this.Security);
            }
            // Reading document.Areas creates the source's stamp collection if it had none, so only
            // the Count test matters. An empty source leaves m_stamps null here.
            if (document.Areas != null && document.Areas.Count > 0)
            {
                this.m_stamps = document.Areas.Clone(this);
            }
            // Reading BookmarkTree creates this document's tree, which then receives the source's
            // bookmarks.
            document.BookmarkTree.CopyTo(this.BookmarkTree);
            // The open action is copied through its own Clone rather than assigned directly.
            if (document.Actions.Open != null)
                this.Actions.Open = document.Actions.Open.Clone();
        }

        /// <summary>
        /// Writes the Encrypt attribute.
        /// </summary>
        private void WriteEncrypt(IXDLSAttributeWriter writer)
        {
            if (writer == null)
                throw new ArgumentNullException("writer");
            // Passwords and permissions are written only when encryption is on.
            if (m_security.Encrypt)
            {
                // These attribute names match the ones ReadEncrypt looks for.
                writer.WriteValue("Encrypt", true);
                writer.WriteValue("UserPassword", m_security.UserPassword);
                writer.WriteValue("OwnerPassword", m_security.OwnerPassword);
                writer.WriteValue("KeyLength", m_security.KeyLength);
                writer.WriteValue("AllowEditAnnotations", m_security.AllowEditAnnotations);
                writer.WriteValue("AllowEditContent", m_security.AllowEditContent);
                writer.WriteValue("AllowPrint", m_security.AllowPrint);
                writer.WriteValue("AllowCopyContent", m_security.AllowCopyContent);
                writer.WriteValue("AllowFillFormFields", m_security.AllowFillFormFields);
                writer.WriteValue("AllowAssembleDocument", m_security.AllowAssembleDocument);
            }
            else
                writer.WriteValue("Encrypt", false);
        }

        /// <summary>
        /// Writes the ViewerPreferences attribute.
        /// </summary>
        private void WriteViewerPreferences(IXDLSAttributeWriter writer)
        {
            if (writer == null)
                throw new ArgumentNullException("writer");
            writer.WriteValue("HideToolbar", this.ViewerPreferences.HideToolbar);
            writer.WriteValue("PageDuration", this.ViewerPreferences.PageDuration);
            writer.WriteValue("HideMenuBar", this.ViewerPreferences.HideMenuBar);
            writer.WriteValue("HideWindowUI", this.ViewerPreferences.HideWindowUI);
            writer.WriteValue("FitWindow", this.ViewerPreferences.FitWindow);
            writer.WriteValue("CenterWindow", this.ViewerPreferences.CenterWindow);
            writer.WriteValue("DisplayDocTitle", this.ViewerPreferences.DisplayDocTitle);
            // PageScaling is stored under the name PrintScaling, which is also the name
            // ReadViewerPreferences reads. Every preference here is written unconditionally.
            writer.WriteValue("PrintScaling", this.ViewerPreferences.PageScaling);
            writer.WriteValue("NonFullScreenBehavior", this.ViewerPreferences.NonFullScreenBehavior);
            writer.WriteValue("TextDirection", this.ViewerPreferences.TextDirection);
            writer.WriteValue("PageMode", this.ViewerPreferences.PageMode);
            writer.WriteValue("PageLayout", this.ViewerPreferences.PageLayout);
            writer.WriteValue("ColorSpace", this.ViewerPreferences.ColorSpace);
        }

        /// <summary>
        /// Reads the XML Encrypt attributes.
        /// </summary>
        /// <param name="reader">The reader.</param>
        private void ReadEncrypt(IXDLSAttributeReader reader)
        {
            if (reader == null)
                throw new ArgumentNullException("reader");
            // Each security attribute is optional and is read only when present. A missing one
            // keeps the current value.
            if (reader.HasAttribute("OwnerPassword"))
                this.Security.OwnerPassword = reader.ReadString("OwnerPassword");

            if (reader.HasAttribute("UserPassword"))
                this.Security.UserPassword = reader.ReadString("UserPassword");

            // Enum attributes are read by name into the declared enum type and then cast.
            if (reader.HasAttribute("KeyLength"))
                this.Security.KeyLength = (EncryptionKeyLength)reader.ReadEnum("KeyLength", typeof(EncryptionKeyLength));

            if (reader.HasAttribute("AllowEditAnnotations"))
                this.Security.AllowEditAnnotations = reader.ReadBoolean("AllowEditAnnotations");

            if (reader.HasAttribute("AllowEditContent"))
                this.Security.AllowEditContent = reader.ReadBoolean("AllowEditContent");

            if (reader.HasAttribute("AllowPrint"))
                this.Security.AllowPrint = reader.ReadBoolean("AllowPrint");

            if (reader.HasAttribute("AllowCopyContent"))
                this.Security.AllowCopyContent = reader.ReadBoolean("AllowCopyContent");

            if (reader.HasAttribute("AllowFillFormFields"))
                this.Security.AllowFillFormFields = reader.ReadBoolean("AllowFillFormFields");

            if (reader.HasAttribute("AllowAssembleDocument"))
                this.Security.AllowAssembleDocument = reader.ReadBoolean("AllowAssembleDocument");
        }

        /// <summary>
        /// Reads the XML ViewerPreferences attribute.
        /// </summary>
        /// <param name="reader">The reader.</param>
        private void ReadViewerPreferences(IXDLSAttributeReader reader)
        {
            if (reader == null)
                throw new ArgumentNullException("reader");
            if (reader.HasAttribute("HideToolbar"))
                m_viewerPreferences.HideToolbar = reader.ReadBoolean("HideToolbar");
            // PageDuration is read as an integer, while the flags are read as booleans.
            if (reader.HasAttribute("PageDuration"))
                m_viewerPreferences.PageDuration = reader.ReadInt("PageDuration");
            if (reader.HasAttribute("HideMenuBar"))
                m_viewerPreferences.HideMenuBar = reader.ReadBoolean("HideMenuBar");
            if (reader.HasAttribute("HideWindowUI"))
                m_viewerPreferences.HideWindowUI = reader.ReadBoolean("HideWindowUI");
            if (reader.HasAttribute("FitWindow"))
                m_viewerPreferences.FitWindow = reader.ReadBoolean("FitWindow");
            if (reader.HasAttribute("CenterWindow"))
                m_viewerPreferences.CenterWindow = reader.ReadBoolean("CenterWindow");
            if (reader.HasAttribute("DisplayDocTitle"))
                m_viewerPreferences.DisplayDocTitle = reader.ReadBoolean("DisplayDocTitle");
            if (reader.HasAttribute("NonFullScreenBehavior"))
                m_viewerPreferences.NonFullScreenBehavior = (FullScreenBehavior)reader.ReadEnum("NonFullScreenBehavior", typeof(FullScreenBehavior));
            if (reader.HasAttribute("TextDirection"))
                m_viewerPreferences.TextDirection = (TextDirection)reader.ReadEnum("TextDirection", typeof(TextDirection));
            if (reader.HasAttribute("PageMode"))
                m_viewerPreferences.PageMode = (PageMode)reader.ReadEnum("PageMode", typeof(PageMode));
            // The XML name PrintScaling maps back to PageScaling.
            if (reader.HasAttribute("PrintScaling"))
                m_viewerPreferences.PageScaling = (PageScalingMode)reader.ReadEnum("PrintScaling", typeof(PageScalingMode));
            if (reader.HasAttribute("PageLayout"))
                m_viewerPreferences.PageLayout = (PageLayout)reader.ReadEnum("PageLayout", typeof(PageLayout));
            if (reader.HasAttribute("ColorSpace"))
                m_viewerPreferences.ColorSpace = (ColorSpace)reader.ReadEnum("ColorSpace", typeof(ColorSpace));
        }

        /// <summary>
        /// Draws the bookmarks.
        /// </summary>
        /// <param name="pdfGr">The pdf gr.</param>
        private void DrawBookmark(PDFCustomGraphics pdfGr)
        {
            if (pdfGr == null)
                throw new ArgumentNullException("pdfGr");
            // Each top-level bookmark saves itself into the inner document's bookmark list using
            // the graphics object. This runs after every page has been drawn.
            if (m_bookmark != null)
            {
                for (int i = 0, count = this.m_bookmark.Count; i < count; i++)
                {
                    this.m_bookmark[i].SaveItem(InnerDocument.Bookmarks, pdfGr);
                }
            }
        }

        private void SaveOpenAction(PDFCustomGraphics pdfGr)
        {
            if (pdfGr == null)
                throw new ArgumentNullException("pdfGr");
            // Without an open action, nothing is assigned and the inner document's open action
            // stays as it was created.
            if (Actions.Open != null)
                this.m_innerDocument.Actions.Open = pdfGr.SetAction(Actions.Open);
        }

        /// <summary>
        /// Saves the stamps.
        /// </summary>
        /// <param name="beforeDoc">if set to <c>true</c> [before doc].</param>
        /// <param name="pdfGr">The pdf gr.</param>
        private void SaveNonParagraphItems(bool beforeDoc, PDFCustomGraphics pdfGr)
        {
            if (pdfGr == null)
                throw new ArgumentNullException("pdfGr");
            // True runs before layout and draws the stamps. False runs after the pages are drawn
            // and saves the bookmarks.
            if (beforeDoc)
            {
                this.DrawStamps();
            }
            else
            {
                this.DrawBookmark(pdfGr);
            }
        }

        /// <summary>
        /// Called when [missing font].
        /// </summary>
        /// <param name="args">The <see cref="Syncfusion.Pdf.DLS.MissingFontEventArgs"/> instance containing the event data.</param>
        internal void OnMissingFont(MissingFontEventArgs args)
        {
            if (args == null)
                throw new ArgumentNullException("args");
            // With no subscriber, the args are left untouched.
            if (m_missingFont != null)
                m_missingFont(this, args);
        }

        /// <summary>
        /// Gets the new font.
        /// </summary>
        /// <param name="size">The size.</param>
        /// <param name="style">The style.</param>
        /// <returns></returns>
        internal IPDFFont GetNewFont(float size, FontStyle style)
        {
            // All handlers share one args object, so the last handler to assign Font wins. The
            // result is null when no handler is attached or none of them sets a font.
            MissingFontEventArgs args = new MissingFontEventArgs(size, style);
            OnMissingFont(args);
            return args.Font;
        }
        #endregion

        #endregion

        #region Events

        /// <summary>
        /// Occurs when font is missed.
        /// </summary>
        public event MissingFontEventHandler MissingFont
        {
            // Synchronized takes a lock on this document instance, so concurrent subscribe and
            // unsubscribe calls do not overwrite each other's result.
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            add
            {
                // Combine appends to the invocation list, so subscribing the same handler twice
                // makes it run twice. Remove takes off only its last occurrence.
                m_missingFont = (MissingFontEventHandler)Delegate.Combine(m_missingFont, value);
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            remove
            {
                m_missingFont = (MissingFontEventHandler)Delegate.Remove(m_missingFont, value);
            }
        }
        #endregion
    }
}
