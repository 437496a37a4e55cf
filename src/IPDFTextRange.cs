using Syncfusion.DLS;

namespace Syncfusion.Pdf.DLS
{
    /// <summary>
    /// Represents a text range of the PDF document; it may stand for a field.
    /// </summary>
    public interface IPDFTextRange : ITextRange, IField
    {
        /// <summary>
        /// Gets the character format of the text range.
        /// </summary>
        new PDFCharacterFormat CharacterFormat { get; }
    }
}
