using System;

using Syncfusion.Pdf;
using Syncfusion.DLS;

namespace Syncfusion.Pdf.DLS
{
		#region PDFTable 

	/// <summary>
	/// Represents a table element in a document.
	/// </summary>
	public class PDFTable : Table, IPDFTable
	{
        #region Properties
        
        /// <summary>
        /// Gets the cell located in the last table row and last column.
        /// </summary>
        public new PDFTableCell LastCell
        {
            get
            {
                // The cast yields null if the base cell is not a PDFTableCell.
                return base.LastCell as PDFTableCell;
            }
        }

        /// <summary>
        /// Gets the row located in the last table row.
        /// </summary>
        public new PDFTableRow LastRow
        {
            get
            {
                return base.LastRow as PDFTableRow;
            }
        }
        #endregion


        #region Indexers
        /// <summary>
        /// Returns cell at the specified position.
        /// </summary>
        /// <param name="row">Row index of a cell.</param>
        /// <param name="column">Column index of a cell.</param>
        /// <returns>Table cell object at the specified position.</returns>
        public new PDFTableCell this[int row, int column]
        {
            get
            {
                // Index checking is left to the base indexer; a cell of another type returns null.
                return base[row, column] as PDFTableCell;
            }
        }
        #endregion
        /// <summary>
        /// Gets collection of the table rows.
        /// </summary>
        public new PDFRowCollection Rows
        {
            get
            {
                // Returns null when the base collection is not a PDFRowCollection.
                return base.Rows as PDFRowCollection;
            }
        } 
		/// <summary>
		/// Gets a collection of <see cref="TableColumn"/> objects.
		/// </summary>
		public new PDFTableColumnCollection Columns
		{
			get
			{
				return base.Columns as PDFTableColumnCollection;
			}
		}
        #region Constructors
		/// <summary>
		/// Creates a new instance of <see cref="PDFTable"/> object.
		/// </summary>
		/// <param name="document">Parent document.</param>
		public PDFTable(PDFLogicDocument document)
			: base(document)
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="Table"/> class.
		/// </summary>
		/// <param name="table">Table to copy from.</param>
		/// <param name="paragraph">Parent paragraph.</param>
		/// <exception cref="ArgumentNullException">Table and paragraph can't be null.</exception>
		protected internal PDFTable(IPDFTable table, IParagraph paragraph)
			: base(table, paragraph)
		{
		}
        #endregion

        #region Methods

        /// <summary>
        /// Adds new row to the table.
        /// </summary>
        /// <returns>New row.</returns>
        public new PDFTableRow AddRow()
        {
            // Null if the base creates a row that is not a PDFTableRow.
            return base.AddRow() as PDFTableRow;
        }

        /// <summary>
        /// Adds new row to the table
        /// </summary>
        /// <param name="isCopyFormat">Specifies do add copy of last row or not.</param>
        /// <returns>New row.</returns>
        public new PDFTableRow AddRow(bool isCopyFormat)
        {
            return base.AddRow(isCopyFormat) as PDFTableRow;
        }

        /// <summary>
		/// Creates a clone of <see cref="Table"/> instance.
		/// </summary>
		/// <param name="paragraph">Parent paragraph.</param>
		/// <returns>New instance of <see cref="Table"/> class.</returns>
		public override IParagraphItem Clone(IParagraph paragraph)
		{
			// Copies this table into the given paragraph through the copy constructor.
			return new PDFTable(this, paragraph);
		} 
        #endregion

    } 
	#endregion
}
