namespace Syncfusion.Pdf.DLS
{
    /// <summary>
    /// Hands an action read from XML back to its owner.
    /// </summary>
    public delegate void AssignActionDelegate(PDFAction action);
}
