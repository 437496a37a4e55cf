using Syncfusion.DLS;

namespace Syncfusion.Pdf.DLS
{
    /// <summary>
    /// Represents a style of the drawable graphical object.
    /// </summary>
    public interface IPDFShapeStyle : IShapeStyle
    {
        /// <summary>
        /// Gets the shape format of the style.
        /// </summary>
        new PDFShapeFormat ShapeFormat { get; }
    }
}
