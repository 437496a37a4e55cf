using System.Drawing;

using Syncfusion.DLS;

namespace Syncfusion.Pdf.DLS
{
    /// <summary>
    /// Represents a paragraph of the PDF document.
    /// </summary>
    public interface IPDFParagraph : IParagraph
    {
        /// <summary>
        /// Gets the character format of the paragraph.
        /// </summary>
        PDFCharacterFormat CharacterFormat { get; }

        /// <summary>
        /// Appends the text.
        /// </summary>
        IPDFTextRange AppendText(string text);

        /// <summary>
        /// Appends the picture.
        /// </summary>
        IPDFPicture AppendPicture(Image image);

        /// <summary>
        /// Appends the table.
        /// </summary>
        IPDFTable AppendTable();

        /// <summary>
        /// Appends the comment.
        /// </summary>
        PDFComment AppendComment(string content);

        /// <summary>
        /// Appends the file attachment.
        /// </summary>
        PDFFileAttachment AppendFileAttachment(string filePath);

        /// <summary>
        /// Appends the digital signature.
        /// </summary>
        PDFDigitalSignature AppendDigitalSignature(IPDFCertificate cert, SizeF size);

        /// <summary>
        /// Appends the bookmark.
        /// </summary>
        Bookmark AppendBookmark(string name);
    }
}
