using Syncfusion.Pdf.Exceptions;
using Syncfusion.DLS;
using Syncfusion.Pdf;

namespace Syncfusion.Pdf.DLS
{
	#region class PDFTableColumn
	/// <summary>
	/// Represent table colum.
	/// </summary>
    public class PDFTableColumn : TableColumn
    {
        #region Constructors
        /// <summary>
        /// Creates new instance of PDFTableColumn.
        /// </summary>
        /// <param name="table">Parent table.</param>
        public PDFTableColumn(Table table)
            : base(table)
        {
        } 
        #endregion
    } 
	#endregion
}
