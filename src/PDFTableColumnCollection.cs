using Syncfusion.DLS.Collections;

namespace Syncfusion.Pdf.DLS
{
    /// <summary>
    /// Represents the columns of a table.
    /// </summary>
    public class PDFTableColumnCollection : TableColumnCollection
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="PDFTableColumnCollection"/> class.
        /// </summary>
        /// <param name="table">The table.</param>
        public PDFTableColumnCollection(PDFTable table)
            : base(table)
        {
        }
    }
}
