// Stand-in for outside code that this project cannot have (the PDF engine's graphics), written
// from its callers. Drawing is recorded, in top-left page coordinates (points), and replayed onto
// iText's content when the document is saved, once the page's size is known.
using System;
using System.Collections;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.IO;
using iTextSharp.text;
using iTextSharp.text.pdf;
using Syncfusion.DLS;
using Syncfusion.Pdf.Shared;

namespace Syncfusion.Pdf
{
    /// <summary>
    /// Where recorded drawing is replayed: iText's writer and content, and the height of the page
    /// or template.
    /// </summary>
    public class PDFWriteContext
    {
        public PdfWriter Writer;
        public PdfContentByte Content;
        public float Height;
        public ColorSpace ColorSpace;
        public int PageNumber;

        /// <summary>
        /// Gets a context of the same writer and colour space for other content of a height.
        /// </summary>
        internal PDFWriteContext For(PdfContentByte content, float height)
        {
            PDFWriteContext context = (PDFWriteContext)MemberwiseClone();
            context.Content = content;
            context.Height = height;
            return context;
        }

        /// <summary>
        /// Converts a colour to the document's colour space.
        /// </summary>
        public BaseColor ToBaseColor(PDFColor color)
        {
            switch (ColorSpace)
            {
                case ColorSpace.CMYK:
                    float k = 1 - Math.Max(color.R, Math.Max(color.G, color.B)) / 255f;
                    if (k >= 1)
                        return new CmykColor(0f, 0f, 0f, 1f);
                    return new CmykColor((1 - color.R / 255f - k) / (1 - k), (1 - color.G / 255f - k) / (1 - k), (1 - color.B / 255f - k) / (1 - k), k);
                case ColorSpace.GrayScale:
                    return new GrayColor((0.299f * color.R + 0.587f * color.G + 0.114f * color.B) / 255f);
            }
            return new BaseColor(color.R, color.G, color.B);
        }

        /// <summary>
        /// Converts a top-left rectangle to PDF's bottom-left one.
        /// </summary>
        public iTextSharp.text.Rectangle ToPdfRectangle(RectangleF bounds)
        {
            return new iTextSharp.text.Rectangle(bounds.Left, Height - bounds.Bottom, bounds.Right, Height - bounds.Top);
        }
    }

    public delegate void PDFContentWriter(PDFWriteContext context);

    public interface IPDFGraphicState
    {
        TextAlignment TextAlignment { get; set; }
        PDFColor ForeColor { get; set; }
        PDFColor BackColor { get; set; }
        RenderMode RenderMode { get; set; }
        float HorizontalScaling { get; set; }
        float WordSpace { get; set; }
        float CharacterSpace { get; set; }
        float TextRise { get; set; }
        float TextLeading { get; set; }
        PDFTransparency Transparency { get; set; }
        PDFGradientBrush Brush { get; set; }
        float LineWidth { get; set; }
        PDFDashPattern Pattern { get; set; }
        LineCapStyle LineCapStyle { get; set; }
    }

    public class PDFTransformMatrix
    {
        private Matrix m_matrix = new Matrix();

        public Matrix Matrix
        {
            get { return m_matrix; }
        }
    }

    /// <summary>
    /// Opacity (0-100) and blend mode.
    /// </summary>
    public class PDFTransparency
    {
        private int m_opacity;
        private BlendMode m_mode;

        public PDFTransparency(int opacity, BlendMode mode)
        {
            m_opacity = opacity;
            m_mode = mode;
        }

        internal void Apply(PdfContentByte cb)
        {
            PdfGState gs = new PdfGState();
            gs.FillOpacity = m_opacity / 100f;
            gs.StrokeOpacity = m_opacity / 100f;
            gs.BlendMode = new PdfName(m_mode.ToString());
            cb.SetGState(gs);
        }
    }

    /// <summary>
    /// A linear gradient between two colours.
    /// </summary>
    public class PDFGradientBrush
    {
        private Color m_start;
        private Color m_end;
        private LinearGradientMode m_mode;

        public PDFGradientBrush(Color start, Color end, LinearGradientMode mode)
        {
            m_start = start;
            m_end = end;
            m_mode = mode;
        }

        /// <summary>
        /// Paints the gradient across the bounds, within the current clip.
        /// </summary>
        internal void Paint(PDFWriteContext c, RectangleF b)
        {
            PointF from = b.Location;
            PointF to = new PointF(b.Right, b.Top);
            if (m_mode == LinearGradientMode.Vertical)
                to = new PointF(b.Left, b.Bottom);
            else if (m_mode == LinearGradientMode.ForwardDiagonal)
                to = new PointF(b.Right, b.Bottom);
            else if (m_mode == LinearGradientMode.BackwardDiagonal)
            {
                from = new PointF(b.Right, b.Top);
                to = new PointF(b.Left, b.Bottom);
            }
            c.Content.PaintShading(PdfShading.SimpleAxial(c.Writer, from.X, from.Y, to.X, to.Y, c.ToBaseColor(m_start), c.ToBaseColor(m_end)));
        }
    }

    /// <summary>
    /// A dash pattern in points.
    /// </summary>
    public class PDFDashPattern
    {
        private float[] m_pattern;

        public PDFDashPattern(float[] pattern)
        {
            m_pattern = pattern;
        }

        public float[] Pattern
        {
            get { return m_pattern; }
        }

        /// <summary>
        /// Makes the pattern of the dash style, scaled by the line width.
        /// </summary>
        public static PDFDashPattern CreateDashPattern(Syncfusion.DLS.DashStyle style, float width)
        {
            switch (style)
            {
                case Syncfusion.DLS.DashStyle.Dash:
                    return new PDFDashPattern(new float[] { 3 * width, width });
                case Syncfusion.DLS.DashStyle.Dot:
                    return new PDFDashPattern(new float[] { width, width });
                case Syncfusion.DLS.DashStyle.DashDot:
                    return new PDFDashPattern(new float[] { 3 * width, width, width, width });
            }
            return null;
        }
    }

    /// <summary>
    /// What the drawing is done with: colours, text state, line and transparency.
    /// </summary>
    public class PDFGraphicState : IPDFGraphicState
    {
        private TextAlignment m_alignment = TextAlignment.Left;
        private PDFColor m_foreColor = Color.Black;
        private PDFColor m_backColor = PDFColor.Empty;
        private RenderMode m_renderMode = RenderMode.Fill;
        private float m_horizontalScaling = -1;
        private float m_wordSpace;
        private float m_characterSpace;
        private float m_textRise;
        private float m_textLeading = -1;
        private PDFTransparency m_transparency;
        private PDFGradientBrush m_brush;
        private float m_lineWidth = 1;
        private PDFDashPattern m_pattern;
        private LineCapStyle m_lineCap = LineCapStyle.ButtCap;
        private PDFTransformMatrix m_matrix = new PDFTransformMatrix();

        public TextAlignment TextAlignment { get { return m_alignment; } set { m_alignment = value; } }
        public PDFColor ForeColor { get { return m_foreColor; } set { m_foreColor = value; } }
        public PDFColor BackColor { get { return m_backColor; } set { m_backColor = value; } }
        public RenderMode RenderMode { get { return m_renderMode; } set { m_renderMode = value; } }
        public float HorizontalScaling { get { return m_horizontalScaling; } set { m_horizontalScaling = value; } }
        public float WordSpace { get { return m_wordSpace; } set { m_wordSpace = value; } }
        public float CharacterSpace { get { return m_characterSpace; } set { m_characterSpace = value; } }
        public float TextRise { get { return m_textRise; } set { m_textRise = value; } }
        public float TextLeading { get { return m_textLeading; } set { m_textLeading = value; } }
        public PDFTransparency Transparency { get { return m_transparency; } set { m_transparency = value; } }
        public PDFGradientBrush Brush { get { return m_brush; } set { m_brush = value; } }
        public float LineWidth { get { return m_lineWidth; } set { m_lineWidth = value; } }
        public PDFDashPattern Pattern { get { return m_pattern; } set { m_pattern = value; } }
        public LineCapStyle LineCapStyle { get { return m_lineCap; } set { m_lineCap = value; } }

        public PDFTransformMatrix TransformMatrix
        {
            get { return m_matrix; }
        }

        /// <summary>
        /// Sets the transform, transparency and line state on the content.
        /// </summary>
        internal void ApplyPathState(PDFWriteContext c)
        {
            PdfContentByte cb = c.Content;
            if (!m_matrix.Matrix.IsIdentity)
            {
                float[] m = m_matrix.Matrix.Elements;
                cb.ConcatCtm(m[0], m[1], m[2], m[3], m[4], m[5]);
            }
            if (m_transparency != null)
                m_transparency.Apply(cb);
            cb.SetLineWidth(m_lineWidth);
            cb.SetLineCap((int)m_lineCap);
            if (m_pattern != null)
                cb.SetLineDash(m_pattern.Pattern, 0);
            if (!m_foreColor.IsEmpty)
                cb.SetColorStroke(c.ToBaseColor(m_foreColor));
            if (!m_backColor.IsEmpty)
                cb.SetColorFill(c.ToBaseColor(m_backColor));
        }
    }

    public interface IPDFGraphics
    {
        SizeF MeasureString(string text, IPDFFont font, IPDFGraphicState state);
        void DrawString(string text, IPDFFont font, IPDFGraphicState state, RectangleF bounds);
        void DrawLine(IPDFGraphicState state, PointF start, PointF end);
        void DrawRectangle(IPDFGraphicState state, RectangleF bounds);
        void DrawEllipse(IPDFGraphicState state, RectangleF bounds);
        void DrawImage(System.Drawing.Image image, System.Drawing.Image mask, IPDFGraphicState state, RectangleF bounds);
        void Add(PDFContentWriter writer);
    }

    /// <summary>
    /// Records drawing, to be replayed on the page or template when the document is saved.
    /// </summary>
    public class PDFGraphics : IPDFGraphics
    {
        private ArrayList m_commands = new ArrayList();

        public void Add(PDFContentWriter writer)
        {
            m_commands.Add(writer);
        }

        /// <summary>
        /// Replays the drawing, each command in its own state and in top-left coordinates.
        /// </summary>
        public void Write(PDFWriteContext context)
        {
            foreach (PDFContentWriter command in m_commands)
            {
                context.Content.SaveState();
                context.Content.ConcatCtm(1, 0, 0, -1, 0, context.Height);
                command(context);
                context.Content.RestoreState();
            }
        }

        public SizeF MeasureString(string text, IPDFFont font, IPDFGraphicState state)
        {
            PDFFont f = PDFFontWrapper.GetPDFFont(font);
            BaseFont bf = f.BaseFont;
            float width = bf.GetWidthPoint(text, f.Size) + state.CharacterSpace * text.Length;
            for (int i = 0; i < text.Length; i++)
            {
                if (text[i] == ' ')
                    width += state.WordSpace;
            }
            if (state.HorizontalScaling >= 0)
                width = width * state.HorizontalScaling / 100;
            // A line of the font is as high as its ascent, descent and line gap.
            float height = bf.GetFontDescriptor(BaseFont.AWT_ASCENT, f.Size) - bf.GetFontDescriptor(BaseFont.AWT_DESCENT, f.Size) + bf.GetFontDescriptor(BaseFont.AWT_LEADING, f.Size);
            if (height <= 0)
                height = bf.GetFontDescriptor(BaseFont.ASCENT, f.Size) - bf.GetFontDescriptor(BaseFont.DESCENT, f.Size);
            return new SizeF(width, height);
        }

        public void DrawString(string text, IPDFFont font, IPDFGraphicState state, RectangleF bounds)
        {
            PDFFont f = PDFFontWrapper.GetPDFFont(font);
            PDFGraphicState s = (PDFGraphicState)state;
            float width = MeasureString(text, font, state).Width;
            Add(delegate(PDFWriteContext c)
            {
                PdfContentByte cb = c.Content;
                BaseFont bf = f.BaseFont;
                float baseline = bounds.Top + bf.GetFontDescriptor(BaseFont.ASCENT, f.Size);
                if (s.Transparency != null)
                    s.Transparency.Apply(cb);
                if (!s.ForeColor.IsEmpty)
                {
                    cb.SetColorFill(c.ToBaseColor(s.ForeColor));
                    cb.SetColorStroke(c.ToBaseColor(s.ForeColor));
                }
                cb.BeginText();
                cb.SetFontAndSize(bf, f.Size);
                if (s.RenderMode != RenderMode.Fill)
                    cb.SetTextRenderingMode((int)s.RenderMode);
                if (s.HorizontalScaling >= 0)
                    cb.SetHorizontalScaling(s.HorizontalScaling);
                float wordSpace = s.WordSpace;
                int spaces = text.TrimEnd(' ').Split(' ').Length - 1;
                if (s.TextAlignment == TextAlignment.Justify && spaces > 0 && bounds.Width > width)
                    wordSpace += (bounds.Width - width) / spaces;
                if (wordSpace != 0)
                    cb.SetWordSpacing(wordSpace);
                if (s.CharacterSpace != 0)
                    cb.SetCharacterSpacing(s.CharacterSpace);
                if (s.TextRise != 0)
                    cb.SetTextRise(s.TextRise);
                if (s.TextLeading >= 0)
                    cb.SetLeading(s.TextLeading);
                cb.SetTextMatrix(1, 0, 0, -1, bounds.Left, baseline);
                cb.ShowText(text);
                cb.EndText();
                // Lines stand in for underline and strikeout, which no font carries.
                float lineWidth = f.Size / 18;
                if (f.IsUnderline)
                    StrokeLine(cb, bounds.Left, baseline + f.Size / 8, bounds.Left + width, lineWidth);
                if (f.IsStrikeout)
                    StrokeLine(cb, bounds.Left, baseline - f.Size / 4, bounds.Left + width, lineWidth);
            });
        }

        private static void StrokeLine(PdfContentByte cb, float x1, float y, float x2, float width)
        {
            cb.SetLineWidth(width);
            cb.MoveTo(x1, y);
            cb.LineTo(x2, y);
            cb.Stroke();
        }

        public void DrawLine(IPDFGraphicState state, PointF start, PointF end)
        {
            PDFGraphicState s = (PDFGraphicState)state;
            if (s.ForeColor.IsEmpty)
                return;
            Add(delegate(PDFWriteContext c)
            {
                s.ApplyPathState(c);
                c.Content.MoveTo(start.X, start.Y);
                c.Content.LineTo(end.X, end.Y);
                c.Content.Stroke();
            });
        }

        public void DrawRectangle(IPDFGraphicState state, RectangleF bounds)
        {
            DrawPath(state, bounds, false);
        }

        public void DrawEllipse(IPDFGraphicState state, RectangleF bounds)
        {
            DrawPath(state, bounds, true);
        }

        private void DrawPath(IPDFGraphicState state, RectangleF b, bool ellipse)
        {
            PDFGraphicState s = (PDFGraphicState)state;
            Add(delegate(PDFWriteContext c)
            {
                PdfContentByte cb = c.Content;
                s.ApplyPathState(c);
                if (s.Brush != null)
                {
                    cb.SaveState();
                    AddPath(cb, b, ellipse);
                    cb.Clip();
                    cb.NewPath();
                    s.Brush.Paint(c, b);
                    cb.RestoreState();
                }
                bool fill = s.Brush == null && !s.BackColor.IsEmpty;
                bool stroke = !s.ForeColor.IsEmpty;
                if (!fill && !stroke)
                    return;
                AddPath(cb, b, ellipse);
                if (fill && stroke)
                    cb.FillStroke();
                else if (fill)
                    cb.Fill();
                else
                    cb.Stroke();
            });
        }

        private static void AddPath(PdfContentByte cb, RectangleF b, bool ellipse)
        {
            if (ellipse)
                cb.Ellipse(b.Left, b.Top, b.Right, b.Bottom);
            else
                cb.Rectangle(b.Left, b.Top, b.Width, b.Height);
        }

        public void DrawImage(System.Drawing.Image image, System.Drawing.Image mask, IPDFGraphicState state, RectangleF bounds)
        {
            PDFGraphicState s = (PDFGraphicState)state;
            MemoryStream png = new MemoryStream();
            image.Save(png, System.Drawing.Imaging.ImageFormat.Png);
            byte[] data = png.ToArray();
            byte[] maskData = null;
            int maskWidth = 0;
            int maskHeight = 0;
            if (mask != null)
            {
                // A soft mask: the mask image's brightness is the opacity.
                Bitmap bitmap = new Bitmap(mask);
                maskWidth = bitmap.Width;
                maskHeight = bitmap.Height;
                maskData = new byte[maskWidth * maskHeight];
                for (int y = 0; y < maskHeight; y++)
                    for (int x = 0; x < maskWidth; x++)
                        maskData[y * maskWidth + x] = (byte)(bitmap.GetPixel(x, y).GetBrightness() * 255);
            }
            Add(delegate(PDFWriteContext c)
            {
                iTextSharp.text.Image img = iTextSharp.text.Image.GetInstance(data);
                if (maskData != null)
                {
                    iTextSharp.text.Image maskImage = iTextSharp.text.Image.GetInstance(maskWidth, maskHeight, 1, 8, maskData);
                    maskImage.MakeMask();
                    img.ImageMask = maskImage;
                }
                if (s.Transparency != null)
                    s.Transparency.Apply(c.Content);
                c.Content.AddImage(img, bounds.Width, 0, 0, -bounds.Height, bounds.Left, bounds.Bottom);
            });
        }
    }

    public interface IPDFTemplate
    {
        PointF Location { get; }
        IPDFGraphics Graphics { get; }
    }

    /// <summary>
    /// Content drawn once and placed on pages.
    /// </summary>
    public class PDFTemplate : IPDFTemplate
    {
        private PointF m_location;
        private SizeF m_size;
        private PDFGraphics m_graphics = new PDFGraphics();

        public PDFTemplate(PointF location, SizeF size)
        {
            m_location = location;
            m_size = size;
        }

        public PointF Location
        {
            get { return m_location; }
        }

        public IPDFGraphics Graphics
        {
            get { return m_graphics; }
        }

        /// <summary>
        /// Writes the template's content into an iText template.
        /// </summary>
        internal PdfTemplate Write(PDFWriteContext context)
        {
            PdfTemplate template = context.Content.CreateTemplate(m_size.Width, m_size.Height);
            m_graphics.Write(context.For(template, m_size.Height));
            return template;
        }
    }
}
