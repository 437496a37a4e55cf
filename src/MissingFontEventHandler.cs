/*
 * Declares the callback signature for missing-font requests, which carry a size and a style.
 */
namespace Syncfusion.Pdf.DLS
{
    public delegate void MissingFontEventHandler(object sender, MissingFontEventArgs args);
}
