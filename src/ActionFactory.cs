using System;

using Syncfusion.DLS;
using Syncfusion.DLS.XML;

namespace Syncfusion.Pdf.DLS
{
    /// <summary>
    /// Stands in the XDLS holder where no action exists yet. Reading an action element through it
    /// builds the action and hands it back through the delegate; nothing is written for it.
    /// </summary>
    public class ActionFactory : XDLSSerializableBase
    {
        #region Fields
        private AssignActionDelegate m_assign;
        #endregion

        #region Constructor
        /// <summary>
        /// Initializes a new instance of the <see cref="ActionFactory"/> class.
        /// </summary>
        /// <param name="assign">The delegate that takes the action.</param>
        /// <param name="doc">The document.</param>
        public ActionFactory(AssignActionDelegate assign, IDocument doc)
            : base(doc)
        {
            if (assign == null)
                throw new ArgumentNullException("assign");
            m_assign = assign;
        }
        #endregion

        #region XDLS
        protected override bool IsWritable
        {
            get
            {
                return false;
            }
        }

        protected override void ReadXmlAttributes(IXDLSAttributeReader reader)
        {
            PDFActionType type = (PDFActionType)reader.ReadEnum("ActionType", typeof(PDFActionType));
            m_assign(new PDFAction(type, reader.ReadString("Value")));
        }
        #endregion
    }
}
