using Syncfusion.DLS;
using Syncfusion.DLS.Collections;

namespace Syncfusion.Pdf.DLS
{
    /// <summary>
    /// Represents the paragraphs of a section.
    /// </summary>
    public class PDFParagraphCollection : ParagraphCollection, IPDFParagraphCollection
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="PDFParagraphCollection"/> class.
        /// </summary>
        /// <param name="doc">The document.</param>
        public PDFParagraphCollection(IDocument doc)
            : base(doc)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="PDFParagraphCollection"/> class.
        /// </summary>
        /// <param name="section">The section.</param>
        public PDFParagraphCollection(IPDFSection section)
            : base(((Section)section).Document)
        {
        }

        /// <summary>
        /// Gets the paragraph at the index.
        /// </summary>
        public new IPDFParagraph this[int index]
        {
            get
            {
                return base[index] as IPDFParagraph;
            }
        }
    }
}
