using Syncfusion.DLS;

namespace Syncfusion.Pdf.DLS
{
    /// <summary>
    /// Represents a section of the PDF document.
    /// </summary>
    public interface IPDFSection : ISection
    {
        /// <summary>
        /// Gets the paragraphs of the section.
        /// </summary>
        new IPDFParagraphCollection Paragraphs { get; }

        /// <summary>
        /// Adds a paragraph to the section.
        /// </summary>
        new IPDFParagraph AddParagraph();
    }
}
