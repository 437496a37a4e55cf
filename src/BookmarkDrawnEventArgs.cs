using System;

namespace Syncfusion.Pdf.DLS
{
    /// <summary>
    /// Carries the destination made when a bookmark start is drawn.
    /// </summary>
    public class BookmarkDrawnEventArgs : EventArgs
    {
        #region Fields
        private IPDFDestination m_destination;
        #endregion

        #region Properties
        /// <summary>
        /// Gets the destination.
        /// </summary>
        public IPDFDestination Destination
        {
            get
            {
                return m_destination;
            }
        }
        #endregion

        #region Constructor
        /// <summary>
        /// Initializes a new instance of the <see cref="BookmarkDrawnEventArgs"/> class.
        /// </summary>
        /// <param name="destination">The destination.</param>
        public BookmarkDrawnEventArgs(IPDFDestination destination)
        {
            m_destination = destination;
        }
        #endregion
    }
}
