using System;
using System.Drawing;

using Syncfusion.Pdf.Shared;

namespace Syncfusion.Pdf.DLS
{
    /// <summary>
    /// Carries the requested size and style to handlers. Font starts as null and is the only value
    /// a handler can set.
    /// </summary>
    public class MissingFontEventArgs : EventArgs
    {
        #region Fields

        /// <summary>
        /// Wants font.
        /// </summary>
        private IPDFFont m_font;

        /// <summary>
        /// Size of font.
        /// </summary>
        private float m_size;

        /// <summary>
        /// Defines upper font style.
        /// </summary>
        private FontStyle m_style;

        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets the font.
        /// </summary>
        /// <value>The font.</value>
        public IPDFFont Font
        {
            get
            {
                return m_font;
            }
            // Left null when no handler supplies a font, and the caller then gets null back.
            set
            {
                m_font = value;
            }
        }

        /// <summary>
        /// Gets the size of the font.
        /// </summary>
        /// <value>The size of the font.</value>
        public float FontSize
        {
            get
            {
                return m_size;
            }
        }

        /// <summary>
        /// Gets the font style.
        /// </summary>
        /// <value>The font style.</value>
        public FontStyle FontStyle
        {
            get
            {
                return m_style;
            }
        }

        #endregion

        #region Constructor
        /// <summary>
        /// Initializes a new instance of the <see cref="MissingFontEventArgs"/> class.
        /// </summary>
        /// <param name="size">The size.</param>
        /// <param name="style">The style.</param>
        public MissingFontEventArgs(float size, FontStyle style)
        {
            // Size and style are fixed at construction; handlers can only read them.
            m_size = size;
            m_style = style;
        }
        #endregion
    }
}
