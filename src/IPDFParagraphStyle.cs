using Syncfusion.DLS;

namespace Syncfusion.Pdf.DLS
{
    /// <summary>
    /// Represents a paragraph style of the PDF document.
    /// </summary>
    public interface IPDFParagraphStyle : IParagraphStyle
    {
        /// <summary>
        /// Gets the character format of the style.
        /// </summary>
        new PDFCharacterFormat CharacterFormat { get; }
    }
}
