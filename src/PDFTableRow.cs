using System;

using Syncfusion.Pdf;
using Syncfusion.DLS;
using Syncfusion.Pdf.Shared;

namespace Syncfusion.Pdf.DLS
{
	#region PDFTableRow
	
	/// <summary>
	/// Represents row in the table.
	/// </summary>
    public class PDFTableRow : TableRow
    {
        #region Properties
        /// <summary>
        /// Gets or sets Collection of the row cells.
        /// </summary>
        public new PDFCellCollection Cells
        {
            get
            {
                // Null when the base collection is not a PDFCellCollection.
                return base.Cells as PDFCellCollection;
            }
            set
            {
                base.Cells = value;
            }
        }
        #endregion
        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="PDFTableRow"/> class.
        /// </summary>
        /// <param name="owner">Parent table.</param>
        public PDFTableRow(PDFTable owner )
            :base(owner)
        {
        }

        /// <summary>
        /// Initializes a new instance of TableRow class.
        /// </summary>
        /// <param name="row">Row to copy from.</param>
        /// <param name="owner">Parent table.</param>
        /// <exception cref="ArgumentNullException">Row and parent table can't be null.</exception>
        protected internal PDFTableRow(PDFTableRow row, Table owner)
            : base(row, owner)
        {
        }

        #endregion

        #region Methods

        /// <summary>
        /// Returns clone of the TableCell.
        /// </summary>
        /// <param name="table">Table</param>
        /// <returns>Clone of the TableCell.</returns>
        protected override TableRow CloneImpl(Table table)
        {
             // Keeps clones typed as PDFTableRow, so the Cells cast keeps working on copies.
             return new PDFTableRow(this, table);
        }

        #endregion

    } 
	#endregion
}
