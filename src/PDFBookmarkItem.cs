using System;

using Syncfusion.DLS;
using Syncfusion.DLS.XML;

namespace Syncfusion.Pdf.DLS
{
    /// <summary>
    /// Represents an outline entry: a title, the bookmark it goes to and the entries beneath it.
    /// </summary>
    public class PDFBookmarkItem : XDLSSerializableBase
    {
        #region Fields
        private string m_title;
        private string m_bookmarkName;
        private PDFBookmarkCollection m_children;
        #endregion

        #region Properties
        /// <summary>
        /// Gets or sets the title.
        /// </summary>
        public string Title
        {
            get
            {
                return m_title;
            }
            set
            {
                m_title = value;
            }
        }

        /// <summary>
        /// Gets or sets the name of the bookmark the entry goes to.
        /// </summary>
        public string BookmarkName
        {
            get
            {
                return m_bookmarkName;
            }
            set
            {
                m_bookmarkName = value;
            }
        }

        /// <summary>
        /// Gets the entries beneath this one.
        /// </summary>
        public PDFBookmarkCollection Children
        {
            get
            {
                return m_children;
            }
        }
        #endregion

        #region Constructor
        /// <summary>
        /// Initializes a new instance of the <see cref="PDFBookmarkItem"/> class.
        /// </summary>
        /// <param name="doc">The document.</param>
        internal PDFBookmarkItem(PDFLogicDocument doc)
            : base(doc)
        {
            m_children = new PDFBookmarkCollection(doc);
        }
        #endregion

        #region Methods
        /// <summary>
        /// Saves the entry, and those beneath it, into the outline.
        /// </summary>
        /// <param name="outline">The outline entries to add to.</param>
        /// <param name="pdfGr">The graphics the document was drawn with.</param>
        internal void SaveItem(PDFOutlineCollection outline, PDFCustomGraphics pdfGr)
        {
            if (outline == null)
                throw new ArgumentNullException("outline");
            if (pdfGr == null)
                throw new ArgumentNullException("pdfGr");
            IPDFDestination dest = null;
            Bookmark bookmark = Document.Bookmarks[m_bookmarkName];
            // An entry whose bookmark is unknown, or was never drawn, goes nowhere.
            if (bookmark != null)
                dest = ((PDFBookmarkStart)bookmark.BookmarkStart).Destination;
            PDFOutline entry = outline.Add(m_title, dest);
            for (int i = 0, count = m_children.Count; i < count; i++)
                m_children[i].SaveItem(entry.Children, pdfGr);
        }
        #endregion

        #region XDLS
        protected override void InitXDLSHolder()
        {
            XDLSHolder.AddElement("children", m_children);
        }

        protected override void WriteXmlAttributes(IXDLSAttributeWriter writer)
        {
            writer.WriteValue("Title", m_title);
            writer.WriteValue("BookmarkName", m_bookmarkName);
        }

        protected override void ReadXmlAttributes(IXDLSAttributeReader reader)
        {
            m_title = reader.ReadString("Title");
            m_bookmarkName = reader.ReadString("BookmarkName");
        }
        #endregion
    }
}
