using Syncfusion.DLS;

namespace Syncfusion.Pdf.DLS
{
    /// <summary>
    /// Represents a table of the PDF document.
    /// </summary>
    public interface IPDFTable : ITable
    {
        /// <summary>
        /// Gets the rows.
        /// </summary>
        new PDFRowCollection Rows { get; }

        /// <summary>
        /// Gets the columns.
        /// </summary>
        new PDFTableColumnCollection Columns { get; }

        /// <summary>
        /// Gets the last row.
        /// </summary>
        PDFTableRow LastRow { get; }

        /// <summary>
        /// Gets the last cell.
        /// </summary>
        PDFTableCell LastCell { get; }

        /// <summary>
        /// Gets the cell at the row and column.
        /// </summary>
        PDFTableCell this[int row, int column] { get; }

        /// <summary>
        /// Adds a row.
        /// </summary>
        PDFTableRow AddRow();

        /// <summary>
        /// Adds a row, copying the last row's cells if asked.
        /// </summary>
        PDFTableRow AddRow(bool isCopyFormat);

        /// <summary>
        /// Adds a column.
        /// </summary>
        TableColumn AddColumn();
    }
}
