namespace Syncfusion.Pdf.DLS
{
    /// <summary>
    /// Represents the actions of the document.
    /// </summary>
    public class PDFDocumentActions
    {
        #region Fields
        private PDFAction m_open;
        #endregion

        #region Properties
        /// <summary>
        /// Gets or sets the action run when the document is opened.
        /// </summary>
        public PDFAction Open
        {
            get
            {
                return m_open;
            }
            set
            {
                m_open = value;
            }
        }
        #endregion
    }
}
