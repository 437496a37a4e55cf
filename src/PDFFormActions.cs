namespace Syncfusion.Pdf.DLS
{
    /// <summary>
    /// Represents the actions of a form field.
    /// </summary>
    public class PDFFormActions
    {
        #region Fields
        private PDFAction m_activate;
        #endregion

        #region Properties
        /// <summary>
        /// Gets or sets the action run when the field is activated.
        /// </summary>
        public PDFAction Activate
        {
            get
            {
                return m_activate;
            }
            set
            {
                m_activate = value;
            }
        }
        #endregion
    }
}
