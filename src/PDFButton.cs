/*
 * PDFButton is a form button field with a caption and a font. Its constructor adds it to the
 * owning document's form field collection, and it reads and writes itself in the XDLS format. When
 * the font is read before one is set, a default Helvetica font is created and kept, so cloning and
 * writing have a font to use. Cloning builds a new button in the target paragraph's document,
 * copies the caption and the shared field properties, and gives the copy a cloned font. Layout
 * arranges children horizontally, and drawing is handed to the PDF graphics object's button
 * routine.
 */
using System;

using Syncfusion.Pdf.Shared;
using Syncfusion.DLS;
using Syncfusion.Layouting;
using Syncfusion.Pdf.Implementation.Objects;
using Syncfusion.Pdf.Implementation.Objects.Fonts;

namespace Syncfusion.Pdf.DLS
{
    /// <summary>
    /// Represents PDF button field.
    /// </summary>
    public class PDFButton:PDFField
    {
        /// <summary>
        /// Font family used to create the font when Font is read before any font has been assigned.
        /// </summary>
        private const FontBaseFamily DEF_FONT_NAME = FontBaseFamily.Helvetica;
        private string m_caption;
        private IPDFFont m_font;

        /// <summary>
        /// Gets or sets the caption.
        /// </summary>
        /// <value>The caption.</value>
        public string Caption
        {
            get { return m_caption; }
            set 
            {
                if (m_caption != value)
                    m_caption = value;
            }
        }

        /// <summary>
        /// Gets or sets the font.
        /// </summary>
        /// <value>The font.</value>
        public IPDFFont Font
        {
            get
            {
                // The first read with no font set creates a font from the default family and
                // stores it, so later reads return that same object.
                if (m_font == null)
                {
                    m_font = PDFLogicDocument.CreatePDFFont(DEF_FONT_NAME);
                }
                return m_font;
            }
            set
            {
                if (m_font != value)
                    m_font = value;
            }
        }

        /// <summary>
        /// Gets the type of the field.
        /// </summary>
        public override PDFFieldType FieldType
        {
            get { return PDFFieldType.Button; }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="PDFButton"/> class.
        /// </summary>
        /// <param name="doc">The parent <see cref="IDocument"/>.</param>
        public PDFButton(IDocument doc)
            : base(doc)
        {
            ((PDFLogicDocument)doc).Form.Fields.Add(this);
        }

        /// <summary>
        /// Clones this instance of <see cref="PDFButton"/> object.
        /// </summary>
        /// <param name="paragraph">Destination paragraph.</param>
        /// <returns>Cloned instance of this field.</returns>
        public override IParagraphItem Clone(IParagraph paragraph)
        {
            // The constructor also adds the new button to the target document's form fields.
            PDFButton newItem = new PDFButton(paragraph.Document);
            // The owner paragraph and start index are set before any properties are copied.
            newItem.SetOwnerParagraph(paragraph as Paragraph, StartIndex);
            newItem.Caption = Caption;
            CloneProperties(newItem);
            // A wrapper holds the real font, so the inner font is cloned and the wrapper is not
            // carried over to the copy.
            if (this.Font is PDFFontWrapper)
            {
                PDFFontWrapper wrapper = this.Font as PDFFontWrapper;
                newItem.Font = (wrapper.Font as PDFFont).Clone();
            }
            else
                newItem.Font = (this.Font as PDFFont).Clone();
            return newItem;
        }

        #region XDLS
        protected override void WriteXmlAttributes(Syncfusion.DLS.XML.IXDLSAttributeWriter writer)
        {
            // The type attribute names the field kind and is written before the inherited
            // attributes.
            writer.WriteValue("type", "Button");
            writer.WriteValue("Caption", Caption);
            base.WriteXmlAttributes(writer);
        }

        protected override void ReadXmlAttributes(Syncfusion.DLS.XML.IXDLSAttributeReader reader)
        {
            // Caption changes only when its attribute is present, so a missing attribute keeps the
            // current caption.
            base.ReadXmlAttributes(reader);
            if (reader.HasAttribute("Caption"))
                Caption = reader.ReadString("Caption");
        }

        protected override void WriteXmlContent(Syncfusion.DLS.XML.IXDLSContentWriter writer)
        {
            if (writer == null)
                throw new ArgumentNullException("writer");
            base.WriteXmlContent(writer);
            // The font element follows the base content, and ReadXmlContent looks for it as a
            // PDFFont tag.
            XMLUtils.WritePDFFont(writer, Font);
        }

        protected override bool ReadXmlContent(Syncfusion.DLS.XML.IXDLSContentReader reader)
        {
            if (reader == null)
                throw new ArgumentNullException("reader");
            bool read = base.ReadXmlContent(reader);

            // Even when the base reader did not handle the current element, a PDFFont tag sets the
            // font and makes the method report the element as handled.
            if (reader.TagName == "PDFFont")
            {
                Font = XMLUtils.ReadPDFFont(reader);
                read = true;
            }
            return read;

        }
        #endregion

        protected override void CreateLayoutInfo()
        {
            this.m_layoutInfo = new LayoutInfo(ChildrenLayoutDirection.Horizontal);
        }

        /// <summary>
        /// The graphics object is cast to PDFCustomGraphics, which draws the button into its
        /// laid-out area.
        /// </summary>
        protected override void DrawImpl(CustomGraphics cg, LayoutedWidget ltWidget)
        {
            (cg as PDFCustomGraphics).DrawButtonRange(this, ltWidget);
        }
    }
}
