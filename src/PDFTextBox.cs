/*
 * Models a PDF text box form field placed inline in a paragraph, holding its caption, font,
 * multi-line, password and maximum length settings. Every text box, cloned ones included,
 * registers itself in the document's form fields when constructed. The shared field settings come
 * from PDFField through CloneProperties and the base serializers. The font is written as a
 * separate PDFFont child element, and drawing is handed to PDFCustomGraphics.DrawTextBox.
 */
using System;
using Syncfusion.Pdf.Shared;
using Syncfusion.DLS.XML;
using Syncfusion.Pdf.Implementation.Objects;
using Syncfusion.Pdf.Implementation.Objects.Fonts;
using Syncfusion.Pdf.Graphics;
using System.Drawing;
using Syncfusion.DLS;
using Syncfusion.Layouting;
using Syncfusion.Pdf.Implementation;
using Syncfusion.Pdf.Implementation.Objects.Interactive;

namespace Syncfusion.Pdf.DLS
{
    public class PDFTextBox : PDFField
    {
        /// <summary>
        /// The default font family
        /// </summary>
        const FontBaseFamily DEF_FONT_NAME = FontBaseFamily.Helvetica;
        #region Fields

        string m_caption = null;
        /// <summary>
        /// The Font getter creates this lazily as Helvetica, so reading Font never gives null
        /// unless null was assigned.
        /// </summary>
        IPDFFont m_font = null;

        bool m_multiLine = false;
        bool m_password = false;

        int m_maxLenght = 0;

        #endregion
        #region Properties

        public string Caption
        {
            get
            {
                return m_caption;
            }
            set
            {
                if (m_caption != value)
                {
                    m_caption = value;
                }
            }
        }
        public IPDFFont Font
        {
            get
            {
                if (m_font == null)
                {
                    m_font = PDFLogicDocument.CreatePDFFont(DEF_FONT_NAME);
                }
                return m_font;
            }
            set
            {
                if (m_font != value)
                {
                    m_font = value;
                }
            }
        }

        public bool MultiLine
        {
            get
            {
                return m_multiLine;
            }
            set
            {
                if (m_multiLine != value)
                {
                    m_multiLine = value;
                }
            }
        }
        public bool Password
        {
            get
            {
                return m_password;
            }
            set
            {
                if (m_password != value)
                {
                    m_password = value;
                }
            }
        }
        /// <summary>
        /// Stored as given; no range check is made here.
        /// </summary>
        public int MaxLength
        {
            get
            {
                return m_maxLenght;
            }
            set
            {
                if (m_maxLenght != value)
                {
                    m_maxLenght = value;
                }
            }
        }
        #endregion
        #region IPDFField Members

        public override PDFFieldType FieldType
        {
            get { return PDFFieldType.TextBox; }
        }

        #endregion

        public PDFTextBox(IDocument doc)
            : base(doc)
        {
            (doc as PDFLogicDocument).Form.Fields.Add(this);
        }

        public override IParagraphItem Clone(IParagraph paragraph)
        {
            // Building through the constructor registers the copy in the target document's form
            // fields, as with any new text box.
            PDFTextBox box = new PDFTextBox(paragraph.Document);
            box.SetOwnerParagraph(paragraph as Paragraph, StartIndex);
            box.Caption = this.Caption;
            box.MultiLine = this.MultiLine;
            box.Password = this.Password;
            box.MaxLength = this.MaxLength;
            // Reading this.Font below creates the default Helvetica font on the source if none was
            // set yet.
            this.CloneProperties(box);

            // A wrapped font is unwrapped first, so the copy gets a clone of the inner PDFFont
            // rather than of the wrapper; any other font must be a PDFFont.
            if (this.Font is PDFFontWrapper)
            {
                PDFFontWrapper wrap = this.Font as PDFFontWrapper;
                box.Font = (wrap.Font as PDFFont).Clone();
            }
            else
            {
                box.Font = (this.Font as PDFFont).Clone();
            }
            return box;
        }

        #region Xml Serialization
        protected override void WriteXmlAttributes(Syncfusion.DLS.XML.IXDLSAttributeWriter writer)
        {
            // Own attributes are written before the base ones, the reverse of the read order;
            // reading looks each one up by name with HasAttribute.
            writer.WriteValue("type", "TextBox");
            writer.WriteValue("Caption", this.Caption);
            writer.WriteValue("MultiLine", this.MultiLine);
            writer.WriteValue("Password", this.Password);
            writer.WriteValue("MaxLength", this.MaxLength);
            base.WriteXmlAttributes(writer);
        }

        protected override void ReadXmlAttributes(Syncfusion.DLS.XML.IXDLSAttributeReader reader)
        {
            base.ReadXmlAttributes(reader);
            if (reader.HasAttribute("Caption"))
            {
                this.Caption = reader.ReadString("Caption");
            }
            if (reader.HasAttribute("MultiLine"))
            {
                this.MultiLine = reader.ReadBoolean("MultiLine");
            }
            if (reader.HasAttribute("Password"))
            {
                this.Password = reader.ReadBoolean("Password");
            }
            // Missing attributes keep the defaults: single line, no password and a MaxLength of 0.
            if (reader.HasAttribute("MaxLength"))
            {
                this.MaxLength = reader.ReadInt("MaxLength");
            }
        }

         protected override void WriteXmlContent(Syncfusion.DLS.XML.IXDLSContentWriter writer)
         {
             if (writer == null)
             {
                 throw new ArgumentNullException("writer");
             }
             base.WriteXmlContent(writer);
             // Uses the Font getter, so a text box without an explicit font is written with the
             // default Helvetica font.
             XMLUtils.WritePDFFont(writer, this.Font);
         }

        protected override bool ReadXmlContent(Syncfusion.DLS.XML.IXDLSContentReader reader)
        {
            if (reader == null)
            {
                throw new ArgumentNullException("reader");
            }
            bool result = base.ReadXmlContent(reader);
            // A PDFFont child replaces the font and marks the tag as handled; other tags keep the
            // base result.
            if (reader.TagName == "PDFFont")
            {
                this.Font = XMLUtils.ReadPDFFont(reader);
                result = true;
            }
            return result;
        }
        #endregion

        protected override void CreateLayoutInfo()
        {
            // Uses the same horizontal child direction as the comment and signature items.
            m_layoutInfo = new LayoutInfo(ChildrenLayoutDirection.Horizontal);
        }
        /// <summary>
        /// Assumes cg is a PDFCustomGraphics.
        /// </summary>
        protected override void DrawImpl(CustomGraphics cg, LayoutedWidget ltWidget)
        {
            (cg as PDFCustomGraphics).DrawTextBox(this, ltWidget);
        }
    }
}
