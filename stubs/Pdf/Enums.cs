// Stand-in for outside code that this project cannot have (the PDF engine), written from its
// callers: the engine's enumerations, with the members the project names or its jobs need.
namespace Syncfusion.Pdf
{
    public enum PageOrientation
    {
        Portrait,
        Landscape
    }

    public enum CompressionLevel
    {
        None,
        BestSpeed,
        Normal,
        Best
    }

    public enum CompressionType
    {
        None
    }

    public enum EncryptionKeyLength
    {
        Key40Bit,
        Key128Bit
    }

    public enum HttpReadType
    {
        /// <summary>Shown in the browser (inline).</summary>
        Open,
        /// <summary>Offered as a download (attachment).</summary>
        Save
    }

    public enum FontObjectType
    {
        Standard,
        TrueType,
        TrueTypeEmbedded,
        Cjk
    }

    public enum FontBaseFamily
    {
        Helvetica
    }

    public enum CJKFontFace
    {
        STSongLight
    }

    public enum RenderMode
    {
        Fill = 0,
        Stroke = 1,
        FillStroke = 2,
        Invisible = 3
    }

    public enum TextAlignment
    {
        Left,
        Justify
    }

    public enum LineCapStyle
    {
        ButtCap = 0,
        RoundCap = 1,
        SquareCap = 2
    }

    public enum ColorSpace
    {
        RGB,
        CMYK,
        GrayScale
    }

    public enum FullScreenBehavior
    {
        UseNone,
        UseOutlines,
        UseThumbs,
        UseOC
    }

    public enum TextDirection
    {
        L2R,
        R2L
    }

    public enum PageMode
    {
        UseNone,
        UseOutlines,
        UseThumbs,
        FullScreen,
        UseOC,
        UseAttachments
    }

    public enum PageScalingMode
    {
        AppDefault,
        None
    }

    public enum PageLayout
    {
        SinglePage,
        OneColumn,
        TwoColumnLeft,
        TwoColumnRight
    }

    public enum PDFActionType
    {
        JavaScript,
        Uri,
        Named
    }

    public enum StoreType
    {
        My,
        Root
    }

    [System.Flags]
    public enum AnnotationFlags
    {
        None = 0,
        Invisible = 1,
        Hidden = 2,
        Print = 4,
        NoZoom = 8,
        NoRotate = 16,
        NoView = 32,
        ReadOnly = 64
    }

    /// <summary>
    /// Icons of a text annotation.
    /// </summary>
    public enum TextLinkType
    {
        Comment,
        Key,
        Note,
        Help,
        NewParagraph,
        Paragraph,
        Insert
    }

    public enum AttachFileIconType
    {
        PushPin,
        Graph,
        Paperclip,
        Tag
    }

    public enum SoundLinkEncoding
    {
        Raw,
        Signed,
        MuLaw,
        ALaw
    }

    public enum SoundLinkChannels
    {
        Mono = 1,
        Stereo = 2
    }

    public enum SoundLinkIconType
    {
        Speaker,
        Mic
    }

    public enum PDFDockStyle
    {
        None,
        Top,
        Bottom,
        Left,
        Right,
        Fill
    }

    public enum AlignmentStyle
    {
        None,
        TopLeft,
        TopCenter,
        TopRight,
        MiddleLeft,
        MiddleCenter,
        MiddleRight,
        BottomLeft,
        BottomCenter,
        BottomRight
    }
}

namespace Syncfusion.Pdf.Shared
{
    public enum BlendMode
    {
        Normal,
        Multiply,
        Screen,
        Overlay,
        Darken,
        Lighten
    }
}
