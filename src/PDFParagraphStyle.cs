using Syncfusion.Pdf.Graphics;
using Syncfusion.Pdf.Implementation;
using Syncfusion.DLS;
using Syncfusion.Pdf.Implementation.XmpMetadata.EmbeddedSchemas;
using Syncfusion.Pdf;

namespace Syncfusion.Pdf.DLS
{
	#region PDFParagraphStyle
	
	/// <summary>
	/// Represents a paragraph style of PDFDocument.
	/// </summary>
    public class PDFParagraphStyle : ParagraphStyle, IPDFParagraphStyle
    {
        #region Properties

        /// <summary>
        /// Gets character format of current style.
        /// </summary>
        public new PDFCharacterFormat CharacterFormat
        {
            get
            {
                // Null when the base format is not a PDFCharacterFormat.
                return base.CharacterFormat as PDFCharacterFormat;
            }
        }
        #endregion
        #region Constructors
        /// <summary>
        /// Creates a new instance of <see cref="PDFParagraphStyle"/> class.
        /// </summary>
        public PDFParagraphStyle(IDocument doc)
            : base(doc)
        {
        }

        /// <summary>
        /// Copies styles properties from given style.
        /// </summary>
        /// <param name="style">Style to copy from.</param>
        /// <param name="doc">New document instance.</param>
        public PDFParagraphStyle(IPDFParagraphStyle style, IDocument doc)
            : base(style, doc)
        {
        }

        #endregion
        #region Methods
        /// <summary>
        /// Creates clone of the current instance.
        /// </summary>
        /// <param name="document">New PDFLogicDocument instance.</param>
        /// <returns>A clone of the current instance.</returns>
        protected override IParagraphStyle CloneImpl(IDocument document)
        {
            // Passes the target document so the copy belongs to it rather than to the source.
            return new PDFParagraphStyle( this,document);
        }
        #endregion
    } 
	#endregion
}
