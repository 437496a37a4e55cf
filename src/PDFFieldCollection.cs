using System;
using System.Collections;

namespace Syncfusion.Pdf.DLS
{
    /// <summary>
    /// Represents the fields of the form.
    /// </summary>
    public class PDFFieldCollection
    {
        #region Fields
        private ArrayList m_fields = new ArrayList();
        #endregion

        #region Properties
        /// <summary>
        /// Gets the number of fields.
        /// </summary>
        public int Count
        {
            get
            {
                return m_fields.Count;
            }
        }

        /// <summary>
        /// Gets the field at the index.
        /// </summary>
        public IPDFField this[int index]
        {
            get
            {
                return m_fields[index] as IPDFField;
            }
        }
        #endregion

        #region Methods
        /// <summary>
        /// Adds the field.
        /// </summary>
        /// <param name="field">The field.</param>
        public void Add(IPDFField field)
        {
            if (field == null)
                throw new ArgumentNullException("field");
            m_fields.Add(field);
        }
        #endregion
    }
}
