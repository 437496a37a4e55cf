/*
 * Draws a canvas either onto the page graphics or, when a PDF template is attached, into that
 * template's graphics. With a template, Draw moves the widget to the origin, swaps the template
 * graphics into the shared PDFCustomGraphics, draws, and then restores both the graphics and the
 * bounds. TemplateDraw instead builds its own graphics object for the template and draws at the
 * template's location.
 */
using Syncfusion.Pdf.Graphics;
using Syncfusion.Pdf.Interactive;
using Syncfusion.DLS;
using System.Drawing;
using Syncfusion.Layouting;

namespace Syncfusion.Pdf.DLS
{
    public class PDFCanvas : Canvas
    {
        #region Fields
        IPDFTemplate m_pdfTemplate = null;
        #endregion 

        #region Properties
        internal IPDFTemplate Template
        {
            set
            {
                m_pdfTemplate = value;
            }
            get
            {
                return m_pdfTemplate;
            }
        }
        #endregion

        #region Constuctor
        /// <summary>
        /// Initializes a new instance of the <see cref="PDFCanvas"/> class.
        /// </summary>
        /// <param name="doc">The reference to the parental document instance.</param>
        /// <param name="template">The pdf template.</param>
        internal PDFCanvas(Document doc,IPDFTemplate template):this(doc)
        {
            m_pdfTemplate = template;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="PDFCanvas"/> class.
        /// </summary>
        /// <param name="doc">The reference to the parental document instance.</param>
        public PDFCanvas(Document doc)
            : base(doc)
        {
        }
        #endregion

        #region Methods
        internal void TemplateDraw()
        {
            if (m_pdfTemplate != null)
            {
                // Calls base.Draw rather than the override, so the bounds stay at the template's
                // location instead of being moved to the origin.
                LayoutedWidget layoutedWidget = new LayoutedWidget(this, m_pdfTemplate.Location);
                PDFCustomGraphics cg = new PDFCustomGraphics(Document as PDFLogicDocument);
                cg.PDFGraphics = m_pdfTemplate.Graphics;
                base.Draw(cg,layoutedWidget);
            }
        }
        internal void SetTemplate(IPDFTemplate template)
        {
            m_pdfTemplate = template;
        }

        public override void  Draw(CustomGraphics cg, LayoutedWidget ltWidget)
        {
            if (m_pdfTemplate == null)
            {
                base.Draw(cg, ltWidget);
                return;
            }
            // Template content is placed relative to the template itself, so the bounds move to
            // (0,0): bounds at (50,80) with size 100x40 become (0,0,100,40) and are set back to
            // (50,80) after drawing.
            RectangleF oldBounds = ltWidget.Bounds;
            RectangleF newBounds = oldBounds;
            newBounds.Location = PointF.Empty;
            ltWidget.Bounds = newBounds;

            PDFCustomGraphics pdfcg = cg as PDFCustomGraphics;
            IPDFGraphics save = pdfcg.PDFGraphics;
            pdfcg.PDFGraphics = m_pdfTemplate.Graphics;
            base.Draw(cg, ltWidget);
            pdfcg.PDFGraphics = save;

            ltWidget.Bounds = oldBounds;
        }
        #endregion
    }
}
