/*
 * Extends the shared text range with what PDF output needs: a graphic state and a font that are
 * built on first read, the page and rectangle where layout placed the text, and an optional field
 * type. The field type survives cloning and XDLS round trips. When it is set, layout switches to a
 * field layout that blanks the next text range in the paragraph. GraphicState and PDFFont are kept
 * once computed, so later text or format changes do not reach them. BookmarkDrawn turns the stored
 * page and bounds into a text link, so layout must set them before the bookmark event fires.
 */
using System;
using System.Drawing;

using Syncfusion.Pdf.Exceptions;
using Syncfusion.Pdf;
using Syncfusion.DLS;
using Syncfusion.DLS.XML;
using Syncfusion.Layouting;
using Syncfusion.Pdf.Shared;
using Syncfusion.Pdf.Implementation.Utilities;

namespace Syncfusion.Pdf.DLS
{
	#region class PDFTextRange

	/// <summary>
	/// Represents chunk of paragraph text that have the same formatting.
	/// </summary>
	public class PDFTextRange : TextRange, IPDFTextRange
	{
		#region Fields

		/// <summary>
		/// Cached result of StylesConvertor.ConvertStyle; null until GraphicState is first read.
		/// </summary>
		private IPDFGraphicState m_graphicState;
		/// <summary>
		/// Cached font from CreateCachedFont or CreateFont; null until a font is first needed.
		/// </summary>
		private IPDFFont m_pdfFont;

		/// <summary>
		/// Set through LayoutPage, and together with m_layoutBounds it gives the page and the
		/// clickable area BookmarkDrawn uses for the text link.
		/// </summary>
		private IPDFPage m_layoutPage;

        /// <summary>
        /// Unknown marks a plain text range; any other value makes CreateLayoutInfo build a field
        /// layout instead of the base one.
        /// </summary>
        private DLSFieldType m_fieldType = DLSFieldType.Unknown;
        private RectangleF m_layoutBounds = RectangleF.Empty;

        #endregion

		#region Properties
		
		/// <summary>
		/// Gets character format of text range.
		/// </summary>
		public new PDFCharacterFormat CharacterFormat
		{
			get
			{
				// The cast yields null if the stored format is not a PDFCharacterFormat.
				return m_format as PDFCharacterFormat;
			}
		}

		/// <summary>
        /// Gets the graphic state.
		/// </summary>
		/// <value>The state.</value>
		protected internal IPDFGraphicState GraphicState
		{
			get
			{
				if (m_graphicState == null)
				{
					// Built once from the owning paragraph's justification and this range's
					// character format; from then on the cached state is returned, so later format
					// changes are not reflected.
					m_graphicState = StylesConvertor.ConvertStyle(this, Document as PDFLogicDocument);
				}
				return m_graphicState;
			}
		}
		/// <summary>
		/// Gets the PDF font of named text range.
		/// </summary>
		/// <value>The pdf font.</value>
		protected internal IPDFFont PDFFont
		{
			get
			{
				if (this.m_pdfFont == null)
				{
					// Chosen once from the Text present at first read, so whether the Unicode font
					// is used depends on the text at that moment.
					this.m_pdfFont = CreateCachedFont();
				}
				return this.m_pdfFont;
			}
		}

        /// <summary>
        /// Gets or sets the bounds information.
        /// </summary>
        /// <value>The layout bounds.</value>
        internal RectangleF LayoutBounds
        {
            get
            {
                return this.m_layoutBounds;
            }          
            set
            {
                if (this.m_layoutBounds != value)
                {
                    this.m_layoutBounds = value;
                }
            }
        }

        /// <summary>
        /// Gets or sets the page on which currently named text range is drawn on.
        /// </summary>
        /// <value>The layout page.</value>
        internal IPDFPage LayoutPage
        {
            get
            {
                return this.m_layoutPage;
            }
            set
            {
                if (this.m_layoutPage != value)
                {
                    this.m_layoutPage = value;
                }
            }
        }
		#endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="PDFTextRange"/> class.
        /// </summary>
        /// <param name="doc">The doc.</param>
        public PDFTextRange(IDocument doc)
            : base(doc)
        {
        }

        /// <summary>
        /// Creates a new instance
        /// </summary>
        /// <param name="txtRange">Text range to copy from.</param>
        /// <param name="paragraph">Parent paragraph.</param>
        /// <exception cref="ArgumentNullException">Text range and paragraph
        /// can't be null.</exception>
        protected internal PDFTextRange(ITextRange txtRange, IParagraph paragraph)
            : base(txtRange, paragraph)
        {
            // Only a source that exposes IField carries a field type; otherwise the copy keeps
            // Unknown.
            IField field = txtRange as IField;
            if (field != null)
                m_fieldType = field.FieldType;
        }

        #endregion

        #region Methods

        public override IParagraphItem Clone(IParagraph paragraph)
        {
            // Goes through the copying constructor, so the clone keeps this range's field type.
            return new PDFTextRange(this, paragraph);
        }
        #endregion

        #region IField Members
        
        /// <summary>
        /// Gets or sets the type of the field.
        /// </summary>
        /// <value>The type of the field.</value>
        DLSFieldType IField.FieldType
        {
            get
            {
                // Reachable only through IField, which is how WriteXmlAttributes reads it.
                return this.m_fieldType;
            }
            set
            {
                this.m_fieldType = value;
            }
        }

        #endregion

        #region XDLS serialization
        /// <summary>
        /// Creates the layout info.
        /// </summary>
        protected override void CreateLayoutInfo()
        {
            // Plain ranges keep the base layout info; the rest of the method applies to field
            // ranges only.
            if (this.m_fieldType == DLSFieldType.Unknown)
            {
                base.CreateLayoutInfo();
                return;
            }
            //Creates a LayoutInformation.
            this.m_layoutInfo = new LayoutFieldInfo(ChildrenLayoutDirection.Horizontal);

            this.m_layoutInfo.IsLineBreak = CharacterFormat.LineBreak;
            // Position shifts the range vertically through margins: a Position of 3 gives a bottom
            // margin of 3, -2 gives a top margin of 2, and zero sets neither.
            if (this.CharacterFormat.Position > 0)
            {
                this.m_layoutInfo.Margins.Bottom = this.CharacterFormat.Position;
            }
            if (this.CharacterFormat.Position < 0)
            {
                this.m_layoutInfo.Margins.Top = -this.CharacterFormat.Position;
            }
            (this.m_layoutInfo as LayoutFieldInfo).FieldType = (int)this.m_fieldType;
            // When the numeric field type is positive, the paragraph item right after this one, if
            // it exists and is a TextRange, has its text cleared, so only this field range shows
            // at that spot.
            if ((this.m_layoutInfo as LayoutFieldInfo).FieldType > 0)
            {
                int index = this.OwnerParagraph.IndexOfItem(this);
                // Guards against this range being last: at index 2 in a paragraph of 3 items, 3 >
                // 3 fails and nothing is cleared; with 4 items, item 3 is cleared.
                if (this.OwnerParagraph.ItemsCount > (index + 1))
                {
                    TextRange range = this.OwnerParagraph[(index + 1)] as TextRange;
                    if (range != null)
                    {
                        range.Text = "";
                    }
                }
            }
        }
       
        /// <summary>
        /// Writes the XmlAttributes.
        /// </summary>
        /// <param name="writer">The writer.</param>
        protected override void WriteXmlAttributes(IXDLSAttributeWriter writer)
        {
            base.WriteXmlAttributes(writer);
            // ReadXmlAttributes accepts this value back only as an exact DLSFieldType name.
            writer.WriteValue("FieldType", (this as IField).FieldType);
        }

        /// <summary>
        /// Reads the xmlAttributes.
        /// </summary>
        /// <param name="reader">The reader.</param>
        protected override void ReadXmlAttributes(IXDLSAttributeReader reader)
        {
            Type fieldEnumType = typeof(DLSFieldType);
            base.ReadXmlAttributes(reader);
            // Only an exact, case-sensitive match to a DLSFieldType name is accepted; a missing or
            // unknown value falls back to Unknown.
            string fieldType = reader.ReadString("FieldType");
            // Enum.Parse runs only after this name check succeeds, so an unrecognized value never
            // reaches it and cannot make it throw.
            string[] names = System.Enum.GetNames(fieldEnumType);
            bool isContains = false;
            foreach (string name in names)
            {
                if (name == fieldType)
                {
                    isContains = true;
                    break;
                }
            }
            if (isContains)
            {
                m_fieldType = (DLSFieldType)Enum.Parse(fieldEnumType, fieldType);
            }
            else
                m_fieldType = DLSFieldType.Unknown;
        }
        #endregion

        #region Private Methods
        private void CreateFont()
        {
            PDFLogicDocument doc = Document as PDFLogicDocument;
            // Decides how the PDF font is obtained from the format's font object type and
            // registers it in the document's font collection; any other type returns without
            // changing m_pdfFont.
            switch (this.CharacterFormat.FontObjectType)
            {
                // FontName must match a FontBaseFamily name, ignoring case, or Enum.Parse throws
                // ArgumentException.
                case FontObjectType.Standard:
                    // Parse the font name to base family.
                    FontBaseFamily family = (FontBaseFamily)Enum.Parse(typeof(FontBaseFamily), this.CharacterFormat.FontName, true);
                    // Create font.
                    this.m_pdfFont = doc.Fonts.Add(family);
                    break;
                case FontObjectType.TrueType:
                    this.m_pdfFont = doc.Fonts.Add(CreateSysFont());
                    break;
                case FontObjectType.TrueTypeEmbedded:
                    // An embedded font is loaded from FontFileName when one is set; without a file
                    // name it falls back to an installed system font, as in the TrueType case.
                    if (this.CharacterFormat.FontFileName != null)
                    {
                        this.m_pdfFont = doc.Fonts.Add(this.CharacterFormat.FontFileName);
                    }
                    else
                    {
                        this.m_pdfFont = doc.Fonts.Add(CreateSysFont());
                    }
                    break;
                case FontObjectType.Cjk:
                    // FontName must name a CJKFontFace member, matched ignoring case, or
                    // Enum.Parse throws.
                    CJKFontFace fontFace = (CJKFontFace)Enum.Parse(typeof(CJKFontFace), this.CharacterFormat.FontName, true);
                    this.m_pdfFont = doc.Fonts.Add(fontFace);
                    break;
                default:
                    return;
            }
        }

        private System.Drawing.Font CreateSysFont()
        {
            // Create font style.
            System.Drawing.FontStyle fontStyle = System.Drawing.FontStyle.Regular;
            // Starts from Regular and ORs in one flag for each set attribute; Bold with Strikeout
            // gives Bold | Strikeout, and any underline style other than None maps to the single
            // Underline flag.
            if (this.CharacterFormat.Bold)
            {
                fontStyle = fontStyle | System.Drawing.FontStyle.Bold;
            }
            if (this.CharacterFormat.Italic)
            {
                fontStyle = fontStyle | System.Drawing.FontStyle.Italic;
            }
            if (this.CharacterFormat.UnderlineStyle != UnderlineStyle.None)
            {
                fontStyle = fontStyle | System.Drawing.FontStyle.Underline;
            }
            if (this.CharacterFormat.Strikeout)
            {
                fontStyle = fontStyle | System.Drawing.FontStyle.Strikeout;
            }
            // Creates the System.Drawing font.
            return new System.Drawing.Font(this.CharacterFormat.FontName,
                this.CharacterFormat.FontSize, fontStyle);
        }

        /// <summary>
        /// Handler for a bookmark's drawn event; it links the area where this range was laid out to
        /// the bookmark's destination.
        /// </summary>
        internal void BookmarkDrawn(object sender, BookmarkDrawnEventArgs e)
        {
            if (sender == null)
            {
                throw new ArgumentNullException("sender");
            }

            if (e == null)
            {
                throw new ArgumentNullException("e");
            }

            PDFLogicDocument doc = this.Document as PDFLogicDocument;
            // Uses LayoutPage and LayoutBounds as layout stored them, so both must already be set
            // when the event fires.
            doc.InnerDocument.CreateTextLink(this.LayoutPage, e.Destination, this.LayoutBounds);

            PDFBookmarkStart bmStart = sender as PDFBookmarkStart;
            if (bmStart != null)
            {
                // Unsubscribing after the first call keeps one link per subscription, even if the
                // bookmark is drawn again.
                bmStart.BookmarkDrawn -= this.BookmarkDrawn;
            }
        }

        private IPDFFont CreateCachedFont()
        {
            IPDFFont pdfFont = null;
            // The Unicode font is used only when the format allows it and Utils.IsUnicode reports
            // the text as Unicode; otherwise the format's regular PDF font is used.
            if (CharacterFormat.RecognizeUnicode && Utils.IsUnicode(Text))
            {
                pdfFont = CharacterFormat.GetUnicodeFont();
            }
            else
            {
                pdfFont = CharacterFormat.PDFFont;
            }

            return pdfFont;
        }
        #endregion
    }
	#endregion
}
