/*
 * PDFListBox is the list form field. It adds no state to PDFChoiceBox and adds itself to the
 * owning document's form when constructed. Cloning builds a new list box in the target paragraph's
 * document, then copies every field and choice property through CloneProperties. Its XDLS writing
 * adds only the ListBox type attribute before the inherited attributes, and drawing goes to the
 * graphics object's list box routine.
 */
using Syncfusion.Pdf.Shared;
using Syncfusion.DLS;
using Syncfusion.Layouting;

namespace Syncfusion.Pdf.DLS
{
    public class PDFListBox : PDFChoiceBox
    {
        #region Properties
        /// <summary>
        /// Gets the type of the field.
        /// </summary>
        public override PDFFieldType FieldType
        {
            get { return PDFFieldType.ListBox; }
        }
        #endregion

        #region Constructor
        public PDFListBox(IDocument doc)
            : base(doc)
        {
            ((PDFLogicDocument)doc).Form.Fields.Add(this);
        }
        #endregion

        #region Overrides
        /// <summary>
        /// Clones this instance of <see cref="PDFListBox"/> object.
        /// </summary>
        /// <param name="paragraph">Destination paragraph.</param>
        /// <returns>Cloned instance of this field.</returns>
        public override IParagraphItem Clone(IParagraph paragraph)
        {
            // The constructor adds the copy to the target document's form, and the owner paragraph
            // is set before properties are copied onto it.
            PDFListBox newItem = new PDFListBox(paragraph.Document);
            newItem.SetOwnerParagraph(paragraph as Paragraph, StartIndex);
            CloneProperties(newItem);
            return newItem;
        }
        #region XDLS
        protected override void WriteXmlAttributes(Syncfusion.DLS.XML.IXDLSAttributeWriter writer)
        {
            writer.WriteValue("type", "ListBox");
            base.WriteXmlAttributes(writer);
        }
        #endregion
        protected override void CreateLayoutInfo()
        {
            this.m_layoutInfo = new LayoutInfo(ChildrenLayoutDirection.Horizontal);
        }

        protected override void DrawImpl(CustomGraphics cg, LayoutedWidget ltWidget)
        {
            (cg as PDFCustomGraphics).DrawListBox(this, ltWidget);
        }
        #endregion
    }
}
