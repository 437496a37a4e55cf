using Syncfusion.Pdf.Shared;
using Syncfusion.DLS;
using Syncfusion.Layouting;

namespace Syncfusion.Pdf.DLS
{
    /// <summary>
    /// Represents combobox field.
    /// </summary>
    public class PDFComboBox:PDFChoiceBox
    {
        #region Fields
        private bool m_editable;
        #endregion
        #region Properties
        /// <summary>
        /// Gets a value indicating whether this <see cref="PDFComboBox"/> is editable.
        /// </summary>
        /// <value><c>true</c> if editable; otherwise, <c>false</c>.</value>
        public bool Editable
        {
            get { return m_editable; }
            set 
            {
                if (m_editable != value)
                    m_editable = value;
            }
        }
        /// <summary>
        /// Gets the type of the field.
        /// </summary>
        public override PDFFieldType FieldType
        {
            get { return PDFFieldType.ComboBox; }
        }
        #endregion
        #region Constructor
        /// <summary>
        /// Initializes a new instance of the <see cref="PDFComboBox"/> class.
        /// </summary>
        /// <param name="doc">The parent <see cref="IDocument"/>.</param>
        public PDFComboBox(IDocument doc)
            : base(doc)
        {
            ((PDFLogicDocument)doc).Form.Fields.Add(this);
        }
        #endregion
        #region Overrides
        /// <summary>
        /// Clones this instance of <see cref="PDFComboBox"/> object.
        /// </summary>
        /// <param name="paragraph">Destination paragraph.</param>
        /// <returns>Cloned instance of this field.</returns>
        public override IParagraphItem Clone(IParagraph paragraph)
        {
            // The constructor also registers the new combo box in the target document's form field
            // list.
            PDFComboBox newItem = new PDFComboBox(paragraph.Document);
            newItem.SetOwnerParagraph(paragraph as Paragraph, StartIndex);
            // Editable is set first; the choice-box properties and font come from CloneProperties.
            newItem.Editable = Editable;
            CloneProperties(newItem);
            return newItem;
        }
        #region XDLS
        protected override void WriteXmlAttributes(Syncfusion.DLS.XML.IXDLSAttributeWriter writer)
        {
            // The type tag and editable flag are written before the choice-box and base
            // attributes.
            writer.WriteValue("type", "ComboBox");
            writer.WriteValue("Editable", Editable);
            base.WriteXmlAttributes(writer);
        }

        protected override void ReadXmlAttributes(Syncfusion.DLS.XML.IXDLSAttributeReader reader)
        {
            base.ReadXmlAttributes(reader);
            if (reader.HasAttribute("Editable"))
                Editable = reader.ReadBoolean("Editable");
        }
        #endregion
        protected override void CreateLayoutInfo()
        {
            this.m_layoutInfo = new LayoutInfo(ChildrenLayoutDirection.Horizontal);
        }

        protected override void DrawImpl(CustomGraphics cg, LayoutedWidget ltWidget)
        {
            (cg as PDFCustomGraphics).DrawComboBox(this, ltWidget);
        }
        #endregion
    }
}
