using System;
using System.Collections;

using Syncfusion.DLS;
using Syncfusion.DLS.XML;

namespace Syncfusion.Pdf.DLS
{
    /// <summary>
    /// Represents the radio groups of the form, by index and by name.
    /// </summary>
    public class PDFRadioGroupCollection : XDLSList
    {
        #region Fields
        private IDocument m_doc;
        #endregion

        #region Properties
        /// <summary>
        /// Gets the number of groups.
        /// </summary>
        public int Count
        {
            get
            {
                return Items.Count;
            }
        }

        /// <summary>
        /// Gets the group at the index.
        /// </summary>
        public PDFRadioGroup this[int index]
        {
            get
            {
                return Items[index] as PDFRadioGroup;
            }
        }

        /// <summary>
        /// Gets the group of the name; null if there is none.
        /// </summary>
        public PDFRadioGroup this[string name]
        {
            get
            {
                for (int i = 0, count = Items.Count; i < count; i++)
                {
                    PDFRadioGroup group = Items[i] as PDFRadioGroup;
                    if (group.Name == name)
                        return group;
                }
                return null;
            }
        }
        #endregion

        #region Constructor
        /// <summary>
        /// Initializes a new instance of the <see cref="PDFRadioGroupCollection"/> class.
        /// </summary>
        /// <param name="doc">The document.</param>
        public PDFRadioGroupCollection(IDocument doc)
            : base(new ArrayList(), "radio-group")
        {
            if (doc == null)
                throw new ArgumentNullException("doc");
            m_doc = doc;
        }
        #endregion

        #region Methods
        /// <summary>
        /// Adds the group.
        /// </summary>
        /// <param name="group">The group.</param>
        public void Add(PDFRadioGroup group)
        {
            if (group == null)
                throw new ArgumentNullException("group");
            Items.Add(group);
        }

        protected override object CreateItem(IXDLSContentReader reader)
        {
            return new PDFRadioGroup(m_doc);
        }
        #endregion
    }
}
