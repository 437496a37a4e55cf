using System;
using System.Collections;
using System.Drawing;

using Syncfusion.DLS;
using Syncfusion.DLS.XML;

namespace Syncfusion.Pdf.DLS
{
    /// <summary>
    /// Represents the template areas (stamps) of the document.
    /// </summary>
    public class PDFTemplateAreaCollection : XDLSList
    {
        #region Fields
        private PDFLogicDocument m_doc;
        #endregion

        #region Properties
        /// <summary>
        /// Gets the number of areas.
        /// </summary>
        public int Count
        {
            get
            {
                return Items.Count;
            }
        }

        /// <summary>
        /// Gets the area at the index.
        /// </summary>
        public PDFTemplateArea this[int index]
        {
            get
            {
                return Items[index] as PDFTemplateArea;
            }
        }
        #endregion

        #region Constructor
        /// <summary>
        /// Initializes a new instance of the <see cref="PDFTemplateAreaCollection"/> class.
        /// </summary>
        /// <param name="doc">The document.</param>
        public PDFTemplateAreaCollection(PDFLogicDocument doc)
            : base(new ArrayList(), "stamp")
        {
            if (doc == null)
                throw new ArgumentNullException("doc");
            m_doc = doc;
        }
        #endregion

        #region Methods
        /// <summary>
        /// Adds an area of the size at the page's origin.
        /// </summary>
        /// <param name="size">The size.</param>
        /// <returns>The area.</returns>
        public PDFTemplateArea Add(SizeF size)
        {
            PDFTemplateArea area = new PDFTemplateArea(m_doc, size);
            Items.Add(area);
            return area;
        }

        /// <summary>
        /// Adds an area of the bounds.
        /// </summary>
        /// <param name="bounds">The bounds.</param>
        /// <returns>The area.</returns>
        public PDFTemplateArea Add(RectangleF bounds)
        {
            PDFTemplateArea area = new PDFTemplateArea(m_doc, bounds);
            Items.Add(area);
            return area;
        }

        /// <summary>
        /// Clones the areas into the document.
        /// </summary>
        /// <param name="doc">The document.</param>
        /// <returns>The areas of the document.</returns>
        public PDFTemplateAreaCollection Clone(PDFLogicDocument doc)
        {
            PDFTemplateAreaCollection areas = new PDFTemplateAreaCollection(doc);
            for (int i = 0, count = Items.Count; i < count; i++)
                areas.Items.Add(this[i].Clone(doc));
            return areas;
        }

        protected override object CreateItem(IXDLSContentReader reader)
        {
            return new PDFTemplateArea(m_doc);
        }
        #endregion
    }
}
