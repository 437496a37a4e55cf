namespace Syncfusion.Pdf.DLS
{
    /// <summary>
    /// Raised with the bookmark start as sender once it is drawn.
    /// </summary>
    public delegate void BookmarkDrawedEventHandler(object sender, BookmarkDrawnEventArgs e);
}
