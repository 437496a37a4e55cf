using Syncfusion.DLS.Collections;

namespace Syncfusion.Pdf.DLS
{
    /// <summary>
    /// Represents the rows of a table.
    /// </summary>
    public class PDFRowCollection : RowCollection
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="PDFRowCollection"/> class.
        /// </summary>
        /// <param name="table">The table.</param>
        public PDFRowCollection(PDFTable table)
            : base(table)
        {
        }

        /// <summary>
        /// Gets the row at the index.
        /// </summary>
        public new PDFTableRow this[int index]
        {
            get
            {
                return base[index] as PDFTableRow;
            }
        }
    }
}
