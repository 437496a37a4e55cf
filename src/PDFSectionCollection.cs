using Syncfusion.DLS;
using Syncfusion.DLS.Collections;

namespace Syncfusion.Pdf.DLS
{
    /// <summary>
    /// Represents the sections of the PDF document.
    /// </summary>
    public class PDFSectionCollection : SectionCollection, IPDFSectionCollection
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="PDFSectionCollection"/> class.
        /// </summary>
        /// <param name="doc">The document.</param>
        public PDFSectionCollection(IDocument doc)
            : base(doc)
        {
        }

        /// <summary>
        /// Gets the section at the index.
        /// </summary>
        public new IPDFSection this[int index]
        {
            get
            {
                return base[index] as IPDFSection;
            }
        }
    }
}
