using Syncfusion.DLS.Collections;

namespace Syncfusion.Pdf.DLS
{
    /// <summary>
    /// Represents the cells of a row.
    /// </summary>
    public class PDFCellCollection : CellCollection
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="PDFCellCollection"/> class.
        /// </summary>
        /// <param name="row">The row.</param>
        public PDFCellCollection(PDFTableRow row)
            : base(row)
        {
        }

        /// <summary>
        /// Gets the cell at the index.
        /// </summary>
        public new PDFTableCell this[int index]
        {
            get
            {
                return base[index] as PDFTableCell;
            }
        }
    }
}
