using Syncfusion.DLS;

namespace Syncfusion.Pdf.DLS
{
    /// <summary>
    /// Represents the sections of the PDF document.
    /// </summary>
    public interface IPDFSectionCollection : ISectionCollection
    {
        /// <summary>
        /// Gets the section at the index.
        /// </summary>
        new IPDFSection this[int index] { get; }
    }
}
