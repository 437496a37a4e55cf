using Syncfusion.Pdf.Shared;
using Syncfusion.DLS;
using Syncfusion.Layouting;

namespace Syncfusion.Pdf.DLS
{
    /// <summary>
    /// Represents check box field.
    /// </summary>
    public class PDFCheckBox:PDFField
    {
        #region Fields
        private bool m_checked;
        #endregion

        #region Properties
        /// <summary>
        /// Gets or sets a value indicating whether this <see cref="PDFCheckBox"/>
        /// is checked.
        /// </summary>
        /// <value><c>true</c> if checked; otherwise, <c>false</c>.</value>
        public bool Checked
        {
            get
            {
                return m_checked;
            }
            set
            {
                if (m_checked != value)
                    m_checked = value;
            }
        }

        /// <summary>
        /// Gets the type of the field.
        /// </summary>
        public override PDFFieldType FieldType
        {
            get { return PDFFieldType.CheckBox; }
        }
        #endregion

        #region Constructor
        /// <summary>
        /// Initializes a new instance of the <see cref="PDFCheckBox"/> class.
        /// </summary>
        /// <param name="doc">The parent <see cref="IDocument"/>.</param>
        public PDFCheckBox(IDocument doc)
            : base(doc)
        {
            ((PDFLogicDocument)doc).Form.Fields.Add(this);
        }
        #endregion

        #region Overrides
        /// <summary>
        /// Clones this instance of <see cref="PDFCheckBox"/> object.
        /// </summary>
        /// <param name="paragraph">Destination paragraph.</param>
        /// <returns>Cloned instance of this field.</returns>
        public override IParagraphItem Clone(IParagraph paragraph)
        {
            // The constructor also registers the new check box in the target document's form field
            // list.
            PDFCheckBox newItem = new PDFCheckBox(paragraph.Document);
            newItem.SetOwnerParagraph(paragraph as Paragraph, StartIndex);
            // Checked is set first; CloneProperties does not touch it.
            newItem.Checked = Checked;
            CloneProperties(newItem);
            return newItem;
        }

        #region XDLS
        protected override void WriteXmlAttributes(Syncfusion.DLS.XML.IXDLSAttributeWriter writer)
        {
            // The type tag and checked state are written before the base attributes.
            writer.WriteValue("type", "CheckBox");
            writer.WriteValue("Checked", Checked);
            base.WriteXmlAttributes(writer);
        }

        protected override void ReadXmlAttributes(Syncfusion.DLS.XML.IXDLSAttributeReader reader)
        {
            base.ReadXmlAttributes(reader);
            if (reader.HasAttribute("Checked"))
                Checked = reader.ReadBoolean("Checked");
        }
        #endregion

        protected override void CreateLayoutInfo()
        {
            this.m_layoutInfo = new LayoutInfo(ChildrenLayoutDirection.Horizontal);
        }

        protected override void DrawImpl(CustomGraphics cg, LayoutedWidget ltWidget)
        {
            (cg as PDFCustomGraphics).DrawCheckBoxRange(this, ltWidget);
        }
        #endregion
    }
}
