/*
 * Marks where a bookmark starts when the document is drawn to PDF. Drawing creates a PDF
 * destination at the element's laid-out position and raises BookmarkDrawn with it, so listeners
 * can attach a bookmark to that spot. The destination is also kept for the Destination property.
 */
using System;
using Syncfusion.Pdf;
using Syncfusion.Pdf.Graphics;
using Syncfusion.Pdf.Interactive;
using Syncfusion.DLS;
using Syncfusion.Layouting;

namespace Syncfusion.Pdf.DLS
{
    /// <summary>
    /// Represents a bookmark start element in the XDLS data model.
    /// </summary>
    public class PDFBookmarkStart : BookmarkStart
    {
        ///<summary>
        /// The PDF destination to attach bookmark.
        /// </summary>
        IPDFDestination m_dest;
        #region Fields
        BookmarkDrawedEventHandler m_bookmarkDrawn;
        #endregion

        #region Properties
        /// <summary>
        /// Null until the element has been drawn; each later draw replaces it with a new
        /// destination.
        /// </summary>
        internal IPDFDestination Destination
        {
            get
            {
                return m_dest;
            }
        }
        #endregion

        #region Events
        internal event BookmarkDrawedEventHandler BookmarkDrawn
        {
            add
            {
                // Locking on the instance keeps concurrent add and remove calls from losing a
                // handler while the delegate is combined.
                lock (this)
                {
                    m_bookmarkDrawn += value;
                }
            }
            remove
            {
                lock (this)
                {
                    m_bookmarkDrawn -= value;
                }
            }
        }
        #endregion

        #region Constructor

        public PDFBookmarkStart(IDocument doc)
            : base(doc)
        {
        }
        #endregion


        protected override void DrawImpl(CustomGraphics cg, LayoutedWidget ltWidget)
        {
            PDFDocument doc = (cg as PDFCustomGraphics).Document.InnerDocument;

            // The destination points at the inner document's last page, at the top-left corner of
            // the widget's laid-out bounds.
            m_dest = doc.CreateDestination(doc.LastPage, ltWidget.Bounds.Location);

            BookmarkDrawnEventArgs args = new BookmarkDrawnEventArgs(m_dest);
            OnBookmarkDrawn(args);
        }

        private void OnBookmarkDrawn(BookmarkDrawnEventArgs args)
        {
            if (args == null)
            {
                throw new ArgumentNullException("args");
            }
            if (m_bookmarkDrawn != null)
            {
                m_bookmarkDrawn(this, args);
            }
        }
    }
}
