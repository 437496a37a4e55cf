/*
 * Models a PDF comment placed inline in a paragraph, holding its text, color, icon type and open
 * state. Layout treats it as a fixed 16 by 16 leaf, and drawing is handed to
 * PDFCustomGraphics.DrawComment. The four properties round-trip through XDLS attributes.
 */
using System;

using Syncfusion.DLS;
using Syncfusion.DLS.XML;
using System.Drawing;
using Syncfusion.Pdf;
using Syncfusion.Pdf.Graphics;
using Syncfusion.Pdf.Implementation;
using Syncfusion.Layouting;
using Syncfusion.Pdf.Shared;

namespace Syncfusion.Pdf.DLS
{
    /// <summary>
    /// PDF document comment posted on a specific place  with a specified color and text display.
    /// </summary>
    public class PDFComment : ParagraphItem, ILeafWidget
    {
        /// <summary>
        /// Width and height that Measure reports for every comment, whatever its text or icon.
        /// </summary>
        const int DEF_SIZE = 16;
        #region Fields
        string m_content;
        bool m_bIsOpen = false;
        TextLinkType m_iconType;
        Color m_color;
        #endregion

        #region Properties
        public string Text
        {
            get
            {
                return m_content;
            }
            set
            {
                if (m_content != value)
                {
                    m_content = value;
                }
            }
        }
        public Color Color
        {
            get
            {
                return m_color;
            }
            set
            {
                if (m_color != value)
                {
                    m_color = value;
                }
            }
        }

        public bool Open
        {
            get
            {
                return m_bIsOpen;
            }
            set
            {
                if (m_bIsOpen != value)
                {
                    m_bIsOpen = value;
                }
            }
        }
        public TextLinkType IconType
        {
            get
            {
                return m_iconType;
            }
            set
            {
                if (m_iconType != value)
                {
                    m_iconType = value;
                }
            }
        }
        #endregion

        #region Constructor

        /// <summary>
        /// Leaves the text null and the color at Color.Empty; only the paragraph constructor sets
        /// the color to black.
        /// </summary>
        public PDFComment(IDocument doc)
            : base(doc)
        {
        }

        /// <summary>
        /// The document comes from the paragraph cast to Paragraph and is resolved before the
        /// content check runs.
        /// </summary>
        protected internal PDFComment(string content, IParagraph paragraph):this((paragraph as Paragraph).Document)
        {
            if (content == null)
            {
                throw new ArgumentNullException("content");
            }
            m_content = content;
            m_color = Color.Black;
        }
        #endregion


        public override IParagraphItem Clone(IParagraph paragraph)
        {
            // MemberwiseClone copies the text, color, icon and open flag; only the owner paragraph
            // is then reset, and the start index stays the same.
            PDFComment comment = (PDFComment)this.MemberwiseClone();

            comment.SetOwnerParagraph(paragraph as Paragraph, this.m_iStartIndex);

            return comment;
        }

        #region Xml Serialization
        protected override void WriteXmlAttributes(IXDLSAttributeWriter writer)
        {
            base.WriteXmlAttributes(writer);

            // The type attribute tags the item as a comment; ReadXmlAttributes does not read it
            // back.
            writer.WriteValue("type", "Comment");
            writer.WriteValue("Content", m_content);
            writer.WriteValue("Color", m_color);
            writer.WriteValue("IconType", m_iconType);
            writer.WriteValue("Open", m_bIsOpen);
        }

        protected override void ReadXmlAttributes(IXDLSAttributeReader reader)
        {
            base.ReadXmlAttributes(reader);
            // Each attribute is read only when present, so a missing one keeps the current value,
            // for example the black color set by the paragraph constructor.
            if (reader.HasAttribute("Content"))
            {
                m_content = reader.ReadString("Content");
            }
            if (reader.HasAttribute("IconType"))
            {
                this.m_iconType = (TextLinkType)reader.ReadEnum("IconType", typeof(TextLinkType));
            }
            if (reader.HasAttribute("Color"))
            {
                this.m_color = reader.ReadColor("Color");
            }
            if (reader.HasAttribute("Open"))
            {
                this.m_bIsOpen = reader.ReadBoolean("Open");
            }
        }
        #endregion

        protected override void CreateLayoutInfo()
        {
            // Uses the same horizontal child direction as the signature and text box items.
            m_layoutInfo = new LayoutInfo(ChildrenLayoutDirection.Horizontal);
        }

        #region ILeafWidget Members

        SizeF ILeafWidget.Measure(CustomGraphics graphics)
        {
            // graphics is only checked and never used; the size is constant.
            if (graphics == null)
            {
                throw new ArgumentNullException("graphics");
            }
            return new SizeF(DEF_SIZE,DEF_SIZE);
        }
        #endregion

        #region IWidget Members
        /// <summary>
        /// Assumes cg is a PDFCustomGraphics; the comment itself draws nothing.
        /// </summary>
        void IWidget.Draw(CustomGraphics cg, LayoutedWidget ltWidget)
        {
            (cg as PDFCustomGraphics).DrawComment(this, ltWidget);
        }
        #endregion
    }
}
