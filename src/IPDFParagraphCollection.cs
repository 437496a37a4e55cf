using Syncfusion.DLS;

namespace Syncfusion.Pdf.DLS
{
    /// <summary>
    /// Represents the paragraphs of a section.
    /// </summary>
    public interface IPDFParagraphCollection : IParagraphCollection
    {
        /// <summary>
        /// Gets the paragraph at the index.
        /// </summary>
        new IPDFParagraph this[int index] { get; }

        /// <summary>
        /// Adds the paragraph.
        /// </summary>
        void Add(IParagraph paragraph);
    }
}
