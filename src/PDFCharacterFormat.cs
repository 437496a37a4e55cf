using System;
using Syncfusion.DLS;
using Syncfusion.DLS.XML;

using Syncfusion.Drawing;

using Syncfusion.Pdf;
using Syncfusion.Pdf.Shared;
using Syncfusion.Pdf.Implementation.XmlSerialization;

using Syncfusion.Pdf.Implementation.Utilities;
using Syncfusion.Pdf.Implementation.Objects;
using Syncfusion.Pdf.Implementation.Objects.Fonts;


namespace Syncfusion.Pdf.DLS
{
    /// <summary>
    /// Represents character formatting for PDF document.
    /// </summary>
    public class PDFCharacterFormat : CharacterFormat
    {
        #region Fields

        /// <summary>
        /// Default value for floating values.
        /// </summary>
        private const float DEF_DEFAULT_VALUE = -1;   //for default values

        private const float DEF_ZERO_VALUE = 0.0f;    //for zero values

        /// <summary>
        /// Keys 100 and above are kept apart from the base CharacterFormat keys, of which this class
        /// also reads the underline, sub/superscript and double strike keys directly.
        /// </summary>
        private const int PDFFontKey = 100;

        private const int RenderModeKey = 101;

        private const int TextLeadingKey = 102;

        private const int HorizontalScalingKey = 103;

        private const int WordSpaceKey = 104;

        private const int OpacityKey = 105;

        private const int TransparencyModeKey = 106;

        private const int FontFormKey = 107;

        private const int FontObjectTypeKey = 108;

        private const int FontFileNameKey = 109;

        private const int FontBaseFamilyKey = 110;

        private const int RecognizeUnicodeKey = 111;

        /// <summary>
        /// Default value for font name.
        /// </summary>
        private const FontBaseFamily DEF_FONT_NAME = FontBaseFamily.Helvetica;

        /// <summary>
        /// Parent document.
        /// </summary>
        private PDFLogicDocument m_document;
        #endregion

        #region Properties

        /// <summary>
        /// Recognizes unicode characters.
        /// </summary>
        public bool RecognizeUnicode
        {
            get 
            { 
                // The unboxing cast relies on GetDefValue returning a bool for this key when no
                // value has been set.
                return (bool)base[RecognizeUnicodeKey]; 
            }
            set
            {
                base[RecognizeUnicodeKey] = value;
            }
        }

        /// <summary>
        /// Returns PDF font object for current format.
        /// </summary>
        public IPDFFont PDFFont
        {
            get 
            { 
                return GetPdfFont(); 
            }
        }

        /// <summary>
        /// Gets or sets the font of the contents.
        /// </summary>
        public System.Drawing.Font Font
        {
            get 
            {
                // Each read resolves the font through the document font cache and may add a new
                // font to the document as a side effect.
                return PDFFont.ToSystemFont();
            }
            set
            {
                if( value == null )
                {
                    throw new ArgumentNullException("Font");
                }

                SetFont( value );
            }
        }

        /// <summary>
        /// A code specifying whether a PDF text object shall be filled, stroked, 
        /// erased, and so on—or used as a clipping boundary.
        /// </summary>
        public RenderMode RenderMode
        {
            get 
            { 
                return (RenderMode)base[RenderModeKey]; 
            }
            set
            {
                base[RenderModeKey] = value;
            }
        }
        /// <summary>
        /// The distance between the baselines of adjacent lines of text.
        /// </summary>
        public float TextLeading
        {
            get 
            { 
                return (float)base[TextLeadingKey]; 
            }
            set
            {
                base[TextLeadingKey] = value;
            }
        }

        /// <summary>
        /// The horizontal scaling factor.
        /// </summary>
        public float HorizontalScaling
        {
            get 
            { 
                return (float)base[HorizontalScalingKey]; 
            }
            set
            {
                base[HorizontalScalingKey] = value;
            }
        }

        /// <summary>
        /// Gets or sets value that represents additional spacing
        /// between words in a text string.
        /// </summary>
        public float WordSpace
        {
            get 
            { 
                return (float)base[WordSpaceKey]; 
            }
            set
            {
                base[WordSpaceKey] = value;
            }
        }
        /// <summary>
        /// Gets or sets value that represents opacity of element.
        /// </summary>
        /// <value>
        /// (0-100) element is opaque, (100-…) element is transparent
        /// </value>
        public int Opacity
        {
            get 
            { 
                return (int)base[OpacityKey]; 
            }
            set
            {
                base[OpacityKey] = value;
            }
        }

        /// <summary>
        /// Gets or sets value that represents transparency mode of element.
        /// </summary>
        public BlendMode TransparencyMode
        {
            get 
            { 
                return (BlendMode)base[TransparencyModeKey]; 
            }
            set
            {
                base[TransparencyModeKey] = value;
            }
        }
        /// <summary>
        /// Gets or sets value that represents "double strike" property
        /// for font.
        /// </summary>
        public bool DoubleStrike
        {
            get 
            { 
                // Reads the base double strike key directly; the setter always throws, so this only
                // ever shows a value set through the base class or its default.
                return (bool)base[DoubleStrikeKey]; 
            }
            set
            {
                throw new NotImplementedException("Property DoubleStrike is not implemented yet");
            }
        }
        /// <summary>
        /// Gets or sets value that represents text underline style for
        /// current character format.
        /// </summary>
        /// <value>Only none and single are implemented.</value>
        public UnderlineStyle UnderlineStyle
        {
            get 
            { 
                return (UnderlineStyle)base[UnderlineKey]; 
            }
            set
            {
                // Only None and Single can be stored, so every other style is rejected rather than
                // silently mapped.
                if( value == UnderlineStyle.None || value == UnderlineStyle.Single )
                    base[UnderlineKey] = value;
                else
                    throw new NotImplementedException("Property Underline is implemented only how Underline.Single.");
            }
        }

        /// <summary>
        /// Gets or sets value that represents character sub super head
        /// script type.
        /// </summary>
        public SubSuperScript SubSuperScript
        {
            get 
            { 
                return (SubSuperScript)base[SubSuperScriptKey]; 
            }
            set
            {
                throw new NotImplementedException("Property SubSuperScript is not implemented yet");
            }
        }

        #endregion

        #region Internal properties.

        /// <summary>
        /// Font family name.
        /// </summary>
        private FontBaseFamily FontBaseFamily
        {
            get
            {
                return (FontBaseFamily)base[FontBaseFamilyKey];
            }
            set
            {
                base[FontBaseFamilyKey] = value;
            }
        }

        /// <summary>
        /// Represents Font type.
        /// </summary>
        internal FontObjectType FontObjectType
        {
            get
            {
                return (FontObjectType)base[FontObjectTypeKey];
            }
            set
            {
                base[FontObjectTypeKey] = value;
            }
        }

        /// <summary>
        /// Represents font file name for embeded font type.
        /// </summary>
        protected internal string FontFileName
        {
            get
            {
                return (string)base[FontFileNameKey];
            }
            set
            {
                base[FontFileNameKey] = value;
            }
        }

        #endregion
        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="PDFCharacterFormat"/> class.
        /// </summary>
        public PDFCharacterFormat( PDFLogicDocument document ) : base()
        {
            if( document == null )
            {
                throw new ArgumentNullException("document");
            }

            this.m_document = document;
        }
        #endregion
       
        #region Overrides

        /// <summary>
        /// Returns default value for specific key.
        /// </summary>
        protected override object GetDefValue(int key)
        {
            switch( key )
            {
                case RenderModeKey:
                    return RenderMode.Fill;
                case RecognizeUnicodeKey:
                    return false;
                case HorizontalScalingKey:
                    // A value of -1 marks scaling and leading as unset, which differs from 0; word
                    // spacing defaults to a real 0 instead.
                    return DEF_DEFAULT_VALUE;
                case TextLeadingKey:
                    return DEF_DEFAULT_VALUE;
                case WordSpaceKey:
                    return DEF_ZERO_VALUE;
                case OpacityKey:
                    // The default opacity is 100, meaning fully opaque on the documented 0-100 scale.
                    return 100;
                case TransparencyModeKey:
                    return BlendMode.Normal;
                case FontObjectTypeKey:
                    return FontObjectType.TrueType;
                case FontFileNameKey:
                    return null;
                case FontBaseFamilyKey:
                    return FontBaseFamily.Helvetica;
                default:
                    return base.GetDefValue(key);
            }
        }

        /// <summary>
        /// Writes object data to writer.
        /// </summary>
        protected override void WriteXmlAttributes(IXDLSAttributeWriter writer)
        {
            if( writer == null )
            {
                throw new ArgumentNullException("writer");
            }
            base.WriteXmlAttributes( writer );

            // Only keys set explicitly are written, so defaults stay out of the XML and are
            // supplied again by GetDefValue on read.
            if( HasKey( HorizontalScalingKey ) )
                writer.WriteValue( "HorizontalScaling", HorizontalScaling );

            if( HasKey( WordSpaceKey ) )
                writer.WriteValue( "WordSpace", WordSpace );

            if( HasKey( TextLeadingKey ) )
                writer.WriteValue( "TextLeading", TextLeading );

            if( HasKey( RenderModeKey ) )
                writer.WriteValue( "RenderMode", RenderMode );

            if( HasKey( TransparencyModeKey ) )
                writer.WriteValue( "TransparencyMode", TransparencyMode );

            if( HasKey( OpacityKey ) )
                writer.WriteValue( "Opacity", Opacity );

            if(HasKey(FontObjectTypeKey))
                writer.WriteValue("FontObjectType",FontObjectType);

            if(HasKey(FontFileNameKey))
                writer.WriteValue("FontFileName",FontFileName);

            if( HasKey( RecognizeUnicodeKey ) )
                writer.WriteValue( "RecognizeUnicode", RecognizeUnicode );
        }
        /// <summary>
        /// Reads object data from reader.
        /// </summary>
        protected override void ReadXmlAttributes(IXDLSAttributeReader reader)
        {
            if( reader == null )
            {
                throw new ArgumentNullException("reader");
            }

            base.ReadXmlAttributes( reader );

            // Attributes missing from the XML leave the property unset, so it keeps returning its
            // GetDefValue default.
            if( reader.HasAttribute( "HorizontalScaling" ) )
                HorizontalScaling = reader.ReadFloat( "HorizontalScaling" );

            if( reader.HasAttribute( "WordSpace" ) )
                WordSpace = reader.ReadFloat( "WordSpace" );

            if( reader.HasAttribute( "TextLeading" ) )
                TextLeading = reader.ReadFloat( "TextLeading" );

            if( reader.HasAttribute( "RenderMode" ) )
                RenderMode = (RenderMode)reader.ReadEnum( "RenderMode", typeof( RenderMode ) );

            if( reader.HasAttribute( "TransparencyMode" ) )
                TransparencyMode = (BlendMode)reader.ReadEnum( "TransparencyMode", typeof( BlendMode ) );

            if( reader.HasAttribute( "Opacity" ) )
                Opacity = reader.ReadInt( "Opacity" );
            if(reader.HasAttribute("FontObjectType"))
                FontObjectType =(FontObjectType)reader.ReadEnum("FontObjectType",typeof(FontObjectType));
            if(reader.HasAttribute("FontFileName"))
                FontFileName = reader.ReadString("FontFileName");
            if( reader.HasAttribute( "RecognizeUnicode" ) )
                RecognizeUnicode = reader.ReadBoolean( "RecognizeUnicode" );
        }

        #endregion
        #region	Public methods

        /// <summary>
        /// Sets font using standard library font family and specified size. 
        /// Size can be changed using Font.Size properties.
        /// </summary>
        /// <param name="fontFamily">Font family enum.</param>
        /// <param name="emSize">Font size in points.</param>
        public void SetFont( FontBaseFamily fontFamily, float emSize )
        {
            // The font type is set before the name because GetPdfFont uses the type to decide how
            // FontName is parsed.
            FontObjectType = FontObjectType.Standard;
            FontSize = emSize;
            // CreateStandardFont parses FontName back into a FontBaseFamily, so the name must be
            // the enum's own text.
            this.FontName = Utils.EnumToString(fontFamily);
            this.FontBaseFamily = fontFamily;
        }
        /// <summary>
        /// Sets font using installed Windows font source. 
        /// Font size can be changed using Font.Size properties.
        /// Embedding of installed font is not supported now, 
        /// you need to use special constructors for embedding.
        /// </summary>
        /// <param name="font">Installed Windows font.</param>
        public void SetFont( System.Drawing.Font font )
        {
            if( font == null )
            {
                throw new ArgumentNullException("font");
            }
            // Bold and Italic are copied here for the TrueType cache checks, which compare them.
            FontObjectType = FontObjectType.TrueType;
            FontName = font.FontFamily.Name;
            FontSize = font.SizeInPoints;
            Bold = font.Bold;
            Italic = font.Italic;
            Strikeout = font.Strikeout;
            UnderlineStyle = ( font.Underline ) ? UnderlineStyle.Single : UnderlineStyle.None;
        }
        /// <summary>
        /// Sets embedded font using installed Windows font source. 
        /// Font size can be changed using Font.Size properties.
        /// </summary>
        /// <param name="font">Installed Windows font.</param>
        /// <param name="embedded">Embedding flag.</param>
        public void SetFont( System.Drawing.Font font, bool embedded)
        {
            if( font == null )
            {
                throw new ArgumentNullException("font");
            }
            FontObjectType = embedded ? FontObjectType.TrueTypeEmbedded : FontObjectType.TrueType;
            // A font file set before, here or in the style, would be used instead of this font.
            FontFileName = null;
            FontName = font.FontFamily.Name;
            FontSize = font.SizeInPoints;
            Bold = font.Bold;
            Italic = font.Italic;
            Strikeout = font.Strikeout;
            UnderlineStyle = ( font.Underline ) ? UnderlineStyle.Single : UnderlineStyle.None;
        }

        /// <summary>
        /// Sets embedded font using true type font file. Font file should be on disk.
        /// It is always the best way to create PDF using embedded TrueType font, because
        /// fonts size are much smaller than installed fonts size.
        /// Font size can be changed using Font.Size properties.
        /// </summary>
        /// <param name="fontFilePath">Path to true type font file on disk.</param>
        /// <param name="emSize">Font size.</param>
        public void SetFont( string fontFilePath, float emSize )
        {
            if( fontFilePath == null )
            {
                throw new ArgumentNullException("fontFilePath");
            }
            // FontName takes the file's family, so the embedded font read from the file is looked
            // up in the cache under its own name.
            FontObjectType = FontObjectType.TrueTypeEmbedded;
            FontFileName = fontFilePath;            
            FontName = PDFLogicDocument.CreatePDFFont( fontFilePath ).FontFamily;
            FontSize = emSize;
        }

        /// <summary>
        /// Sets font for specific CJK culture using standard Adobe fonts. This fonts must be installed
        /// with Adobe Reader to be correctly displayer on any computer.
        /// Font size can be changed using Font.Size properties.
        /// </summary>
        /// <param name="cjkFontType">CJK font enum.</param>
        /// <param name="emSize">Font size.</param>
        public void SetFont( CJKFontFace cjkFontType, float emSize )
        {
            FontObjectType = FontObjectType.Cjk;
            // CreateCjkFont parses this string back into a CJKFontFace with Enum.Parse, so it must
            // match an enum name.
            this.FontName =Utils.EnumToString(cjkFontType);
            FontSize = emSize;
        }

        #endregion

        #region Internal methods

        internal IPDFFont GetUnicodeFont()
        {

            // An embedded font is returned as it is; all other types get a newly added embedded
            // system font, with no cache lookup.
            if(this.FontObjectType == FontObjectType.TrueTypeEmbedded)
                return PDFFont;

            return this.CreateSystemFont(true);
        }

        internal IPDFFont GetPdfFont()
        {
            // A cached font is used only if one matches; otherwise a new font is created and added
            // to the document's font list.
            IPDFFont font = GetCachedFont();

            if( font == null )
            {
                font = CreateFontFromSettings();
            }
            return font;
        }

        #endregion

        #region Private methods

        private IPDFFont CheckStandart( IPDFFont inFont )
        {
            if( inFont == null )
            {
                throw new ArgumentNullException("inFont");
            }
            IPDFFont findedFont = null;
            
            // Bold and Italic are not compared, so cached fonts that differ only in weight or
            // slant count as the same.
            if( ( this.FontName == inFont.FontFamily )
                && ( Strikeout == inFont.IsStrikeout )
                && ( ( UnderlineStyle != UnderlineStyle.None ) == inFont.IsUnderline )
                && ( FontSize == inFont.Size ) 
                )
            {
                findedFont = inFont;
            }

            return findedFont;
        }
        private IPDFFont CheckTrueType( IPDFFont inFont )
        {
            if( inFont == null )
            {
                throw new ArgumentNullException("inFont");
            }

            IPDFFont findedFont = null;
            // Assumes the cached font is a PDFFontWrapper; any other IPDFFont makes wrapFont null
            // and the next line throw.
            PDFFontWrapper wrapFont = inFont as PDFFontWrapper;
            PDFTrueTypeFont tSysFont = wrapFont.Font as PDFTrueTypeFont;
            if( tSysFont == null )
                return null;
            // Underline is read from the wrapper but the other attributes from the inner TrueType
            // font.
            if( ( this.FontName == tSysFont.FontFamily )
                && ( Strikeout == tSysFont.IsStrikeout )
                && ( ( UnderlineStyle != UnderlineStyle.None ) == inFont.IsUnderline )
                && ( FontSize == tSysFont.Size ) 
                && ( Bold == tSysFont.IsBold )
                && ( Italic == tSysFont.IsItalic )
                )
            {
                findedFont = inFont;
            }

            return findedFont;
        }
        private IPDFFont CheckTrueTypeEmbedded( IPDFFont inFont )
        {
            if( inFont == null )
            {
                throw new ArgumentNullException("inFont");
            }
            IPDFFont findedFont = null;
            PDFTrueTypeFont tFont = ( inFont as PDFFontWrapper ).Font as PDFTrueTypeFont;
            
            if( ( this.FontName == inFont.FontFamily )
                && ( Strikeout == inFont.IsStrikeout )
                && ( ( UnderlineStyle != UnderlineStyle.None ) == inFont.IsUnderline )
                && ( FontSize == inFont.Size ) 
                && ( Bold == tFont.IsBold )
                && ( Italic == tFont.IsItalic )
                )
            {
                findedFont = inFont;
            }
            return findedFont;
        }
        private IPDFFont CheckCjk( IPDFFont inFont )
        {
            if( inFont == null )
            {
                throw new ArgumentNullException("inFont");
            }
            IPDFFont findedFont = null;

            if( ( FontName == inFont.FontFamily )
                && ( Strikeout == inFont.IsStrikeout )
                && ( ( UnderlineStyle != UnderlineStyle.None ) == inFont.IsUnderline )
                && ( FontSize == inFont.Size ) 
                )
            {
                findedFont = inFont;
            }
            return findedFont;
        }

        private IPDFFont CreateSystemFont(bool embbed)
        {
            //get system font based on a properties
            System.Drawing.FontStyle fontStyle = System.Drawing.FontStyle.Regular;
            if( Bold )
            {
                fontStyle|=System.Drawing.FontStyle.Bold;
            }
            if( Italic )
            {
                fontStyle|=System.Drawing.FontStyle.Italic;
            }
            if( UnderlineStyle != UnderlineStyle.None )
            {
                fontStyle|=System.Drawing.FontStyle.Underline;
            }
            if( Strikeout )
            {
                fontStyle|=System.Drawing.FontStyle.Strikeout;
            }

            // System.Drawing substitutes a default family when FontName is not installed, which
            // the name check below detects.
            System.Drawing.Font sFont = new System.Drawing.Font( this.FontName, FontSize, fontStyle );

            IPDFFont returnFont = null;

            if(sFont.Name != this.FontName)
            {
                // When the requested family was substituted, the document is asked for its own
                // replacement font first.
                returnFont = m_document.GetNewFont(FontSize,fontStyle);
                if(returnFont != null)
                {
                    sFont.Dispose();
                    returnFont = this.m_document.Fonts.Add(returnFont);
                }
            }

            // Falls back to adding the substituted System.Drawing font when the document offers no
            // replacement.
            if ( returnFont == null)
                returnFont = m_document.Fonts.Add( sFont , embbed );

            return returnFont;
        }

        private IPDFFont GetCachedFont()
        {
            IPDFFont cachedFont = null;

            PDFDocument sDoc = m_document.InnerDocument;

            // check already existing fonts, up to the first that matches.
            for( int i = 0, count = sDoc.Fonts.Count; i < count && cachedFont == null; i++ )
            {
                PDFFontWrapper wrapFont = sDoc.Fonts[i] as PDFFontWrapper;
                if( wrapFont != null )
                {
                    if( wrapFont.PDFFont.FontObjectType == this.FontObjectType )
                    {
                        switch( this.FontObjectType )
                        {
                            case FontObjectType.Standard:
                                cachedFont = this.CheckStandart( wrapFont );
                                break;
                            case FontObjectType.TrueType:
                                cachedFont = this.CheckTrueType( wrapFont );
                                break;
                            case FontObjectType.TrueTypeEmbedded:
                                cachedFont = this.CheckTrueTypeEmbedded( wrapFont );
                                break;
                            case FontObjectType.Cjk:
                                cachedFont = this.CheckCjk( wrapFont );
                                break;
                        }
                    }
                }
            }

            return cachedFont;
        }
        private IPDFFont CreateFontFromSettings()
        {
            IPDFFont font = null;

            // Returns null for any font type not listed, and callers then get no font.
            switch( this.FontObjectType )
            {
                case FontObjectType.Standard:
                    font = this.CreateStandardFont();
                    break;
                case FontObjectType.TrueType:
                    font = this.CreateTrueTypeFont();
                    break;
                case FontObjectType.TrueTypeEmbedded:
                    font = this.CreateTrueTypeEmbeddedFont();
                    break;
                case FontObjectType.Cjk:
                    font = this.CreateCjkFont();
                    break;
            }

            return font;
        }
        private IPDFFont CreateStandardFont()
        {
            // Throws ArgumentException when FontName is not a FontBaseFamily name, for example
            // after a TrueType font set its name.
            FontBaseFamily ff = (FontBaseFamily)Enum.Parse( typeof( FontBaseFamily ), this.FontName , true );
            
            IPDFFont font = m_document.Fonts.Add(ff);
            SetFontSettings(font);

            return font;
        }
        private IPDFFont CreateTrueTypeFont()
        {
            IPDFFont font = CreateSystemFont(false);
            SetFontSettings(font);
            return font;
        }
        private IPDFFont CreateTrueTypeEmbeddedFont()
        {
            IPDFFont font = null;
            // With no file name set, the installed system font is embedded instead.
            if(this.FontFileName != null)
            {
                font = m_document.Fonts.Add(this.FontFileName);
            }
            else
            {
                font = CreateSystemFont(true);
            }
            SetFontSettings(font);
            return font;
        }
        private IPDFFont CreateCjkFont()
        {
            CJKFontFace cjkFF = (CJKFontFace)Enum.Parse( typeof( CJKFontFace ), this.FontName , true );
            
            IPDFFont font = m_document.Fonts.Add(cjkFF);
            SetFontSettings(font);
            return font;
        }
        private void SetFontSettings(IPDFFont font)
        {
            if( font == null )
            {
                throw new ArgumentNullException("font");
            }
            // Size, underline and strikeout are applied after creation because the Fonts.Add
            // overloads do not take them.
            font.Size = this.FontSize;
            font.IsUnderline = ( UnderlineStyle != UnderlineStyle.None );
            font.IsStrikeout = Strikeout;
        }
        #endregion
    }
}
