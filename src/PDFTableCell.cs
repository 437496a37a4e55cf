using System;
using Syncfusion.Pdf;
using Syncfusion.DLS;

namespace Syncfusion.Pdf.DLS
{
    #region PDFTableCell

    /// <summary>
    ///Represents a table cell in a table object.
    /// </summary>
    public class PDFTableCell : TableCell
    {
        #region Constructors
        /// <summary>
        /// Creates a new instance of TableCell class.
        /// </summary>
        /// <param name="row">Parent row.</param>
        public PDFTableCell(TableRow row)
            : base(row)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="TableCell"/> class.
        /// </summary>
        /// <param name="cell">Cell to copy from.</param>
        /// <param name="row">Row that contains this cell.</param>
        /// <exception cref="ArgumentNullException">Cell and row can't be null.</exception>
        protected internal PDFTableCell(TableCell cell, TableRow row)
            : base(cell, row)
        {
        }
        #endregion

        #region Override Methods
        /// <summary>
        /// Returns clone of the TableCell.
        /// </summary>
        /// <param name="row">Parent Row.</param>
        /// <returns>Clone of the TableCell.</returns>
        protected override TableCell CloneImpl(TableRow row)
        {
            // The override makes cloned rows hold PDFTableCell instances rather than base cells.
            return new PDFTableCell(this, row);
        } 
        #endregion
    } 
    #endregion

}
