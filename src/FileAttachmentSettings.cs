namespace Syncfusion.Pdf.DLS
{
    /// <summary>
    /// Represents settings of an external file attachment.
    /// </summary>
    public class FileAttachmentSettings
    {
        #region Fields
        private AttachFileIconType m_iconType = AttachFileIconType.PushPin;
        #endregion

        #region Properties
        /// <summary>
        /// Gets or sets the icon type.
        /// </summary>
        public AttachFileIconType IconType
        {
            get
            {
                return m_iconType;
            }
            set
            {
                m_iconType = value;
            }
        }
        #endregion
    }
}
