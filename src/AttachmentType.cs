namespace Syncfusion.Pdf.DLS
{
    /// <summary>
    /// Types of file attachments.
    /// </summary>
    public enum AttachmentType
    {
        DefaultFile,
        SoundFile
    }
}
