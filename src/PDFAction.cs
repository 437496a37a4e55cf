using System;

using Syncfusion.DLS;
using Syncfusion.DLS.XML;

namespace Syncfusion.Pdf.DLS
{
    /// <summary>
    /// Represents what an action does: its kind and its value (a script, an address or the name of
    /// a named action).
    /// </summary>
    public class PDFAction : XDLSSerializableBase
    {
        #region Fields
        private PDFActionType m_type;
        private string m_value;
        #endregion

        #region Properties
        /// <summary>
        /// Gets or sets the kind of the action.
        /// </summary>
        public PDFActionType ActionType
        {
            get
            {
                return m_type;
            }
            set
            {
                m_type = value;
            }
        }

        /// <summary>
        /// Gets or sets the script, address or name the action runs.
        /// </summary>
        public string Value
        {
            get
            {
                return m_value;
            }
            set
            {
                m_value = value;
            }
        }
        #endregion

        #region Constructor
        /// <summary>
        /// Initializes a new instance of the <see cref="PDFAction"/> class.
        /// </summary>
        /// <param name="actionType">Type of the action.</param>
        /// <param name="value">The value.</param>
        public PDFAction(PDFActionType actionType, string value)
            : base(null)
        {
            m_type = actionType;
            m_value = value;
        }
        #endregion

        #region Methods
        /// <summary>
        /// Creates a copy of the action.
        /// </summary>
        /// <returns>The copy.</returns>
        internal PDFAction Clone()
        {
            return new PDFAction(m_type, m_value);
        }
        #endregion

        #region XDLS
        protected override void WriteXmlAttributes(IXDLSAttributeWriter writer)
        {
            writer.WriteValue("ActionType", m_type);
            writer.WriteValue("Value", m_value);
        }

        protected override void ReadXmlAttributes(IXDLSAttributeReader reader)
        {
            m_type = (PDFActionType)reader.ReadEnum("ActionType", typeof(PDFActionType));
            m_value = reader.ReadString("Value");
        }
        #endregion
    }
}
