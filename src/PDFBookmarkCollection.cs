using System;
using System.Collections;

using Syncfusion.DLS;
using Syncfusion.DLS.XML;

namespace Syncfusion.Pdf.DLS
{
    /// <summary>
    /// Represents the entries of the outline (bookmark tree).
    /// </summary>
    public class PDFBookmarkCollection : XDLSList
    {
        #region Fields
        private PDFLogicDocument m_doc;
        #endregion

        #region Properties
        /// <summary>
        /// Gets the number of entries.
        /// </summary>
        public int Count
        {
            get
            {
                return Items.Count;
            }
        }

        /// <summary>
        /// Gets the entry at the index.
        /// </summary>
        public PDFBookmarkItem this[int index]
        {
            get
            {
                return Items[index] as PDFBookmarkItem;
            }
        }
        #endregion

        #region Constructor
        /// <summary>
        /// Initializes a new instance of the <see cref="PDFBookmarkCollection"/> class.
        /// </summary>
        /// <param name="doc">The document.</param>
        public PDFBookmarkCollection(PDFLogicDocument doc)
            : base(new ArrayList(), "bookmark")
        {
            if (doc == null)
                throw new ArgumentNullException("doc");
            m_doc = doc;
        }
        #endregion

        #region Methods
        /// <summary>
        /// Adds an entry going to the named bookmark.
        /// </summary>
        /// <param name="title">The title.</param>
        /// <param name="bookmarkName">Name of the bookmark.</param>
        /// <returns>The entry.</returns>
        public PDFBookmarkItem Add(string title, string bookmarkName)
        {
            PDFBookmarkItem item = new PDFBookmarkItem(m_doc);
            item.Title = title;
            item.BookmarkName = bookmarkName;
            Items.Add(item);
            return item;
        }

        /// <summary>
        /// Adds copies of the entries, and of those beneath them, to the target.
        /// </summary>
        /// <param name="target">The entries to add to.</param>
        internal void CopyTo(PDFBookmarkCollection target)
        {
            for (int i = 0, count = Items.Count; i < count; i++)
                this[i].Children.CopyTo(target.Add(this[i].Title, this[i].BookmarkName).Children);
        }

        protected override object CreateItem(IXDLSContentReader reader)
        {
            return new PDFBookmarkItem(m_doc);
        }
        #endregion
    }
}
