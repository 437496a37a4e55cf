namespace Syncfusion.Pdf.DLS
{
    /// <summary>
    /// Types of the PDF-specific paragraph items.
    /// </summary>
    public enum PDFParagraphItems
    {
        Attachment,
        DigitalSignature,
        Comment
    }
}
