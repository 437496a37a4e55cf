using Syncfusion.DLS.XML;
using Syncfusion.DLS;

using Syncfusion.Pdf;
using Syncfusion.Pdf.Implementation.XmlSerialization;

namespace Syncfusion.Pdf.DLS
{
	/// <summary>
	/// Represents document section in pdf format.
	/// </summary>
	public class PDFSection : Section , IPDFSection
    {
        /// <summary>
        /// Returns collection of <see cref="Syncfusion.Pdf.DLS.IPDFParagraph"/>.
        /// </summary>
        public new IPDFParagraphCollection Paragraphs
        {
            // The cast yields null, not an exception, when the base collection does not implement
            // IPDFParagraphCollection.
            get{ return base.Paragraphs as IPDFParagraphCollection; }
        }
        /// <summary>
        /// Initializes a new instance of the <see cref="PDFSection"/> class.
        /// </summary>
        /// <param name="doc">Document</param>
        public PDFSection( IDocument doc ) : base( doc )
		{}
        /// <summary>
        /// Initializes a new instance of the <see cref="PDFSection"/> class.
        /// </summary>
        /// <param name="section"></param>
        /// <param name="doc"></param>
        protected internal PDFSection( IPDFSection section, IDocument doc ) : base( section, doc )
        {
        }
        #region IPDFSection Members
        IPDFParagraph IPDFSection.AddParagraph()
        {
            // The explicit cast throws InvalidCastException if the base AddParagraph returns an
            // item that is not an IPDFParagraph.
            return (IPDFParagraph)AddParagraph();
        }
        #endregion
        /// <summary>
        /// Clones implementation.
        /// </summary>
        /// <returns>Cloned <see cref="PDFSection">PDFSection</see> instance.</returns>
        protected override ISection CloneImpl(IDocument document)
        {
            // Uses the copy constructor so the clone keeps the PDF-specific type and is bound to
            // the target document.
            return new PDFSection(this, document);
        }
        /// <summary>
        /// Initializes all xdls properties holder.
        /// </summary>
        protected override void InitXDLSHolder()
        {
            base.InitXDLSHolder();
        }
        /// <summary>
        /// Reads object data from reader.
        /// </summary>
        protected override void ReadXmlAttributes(IXDLSAttributeReader reader)
        {
            base.ReadXmlAttributes(reader);
        }
        /// <summary>
        /// Writes object data to writer.
        /// </summary>
        protected override void WriteXmlAttributes(IXDLSAttributeWriter writer)
        {
            base.WriteXmlAttributes(writer);
        }
	}
}
