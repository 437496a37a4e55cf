// Stand-in for outside code that this project cannot have (the PDF engine's annotations), written
// from its callers: text (comment), file attachment and sound annotations placed on a page.
using System;
using System.Drawing;
using iTextSharp.text.pdf;
using Syncfusion.Pdf.Shared;

namespace Syncfusion.Pdf
{
    /// <summary>
    /// An annotation in given bounds (top-left page coordinates) of a page.
    /// </summary>
    public abstract class PDFAnnotation
    {
        public RectangleF Bounds;
        public PDFColor Color;

        /// <summary>
        /// Makes the iText annotation and sets what every annotation has.
        /// </summary>
        internal PdfAnnotation Write(PDFWriteContext c)
        {
            PdfAnnotation annotation = Create(c, c.ToPdfRectangle(Bounds));
            if (!Color.IsEmpty)
                annotation.Color = c.ToBaseColor(Color);
            return annotation;
        }

        protected abstract PdfAnnotation Create(PDFWriteContext c, iTextSharp.text.Rectangle rect);

        /// <summary>
        /// Puts the annotation on the page.
        /// </summary>
        public void AddTo(IPDFPage page)
        {
            page.Graphics.Add(delegate(PDFWriteContext c)
            {
                c.Writer.AddAnnotation(Write(c));
            });
        }
    }

    /// <summary>
    /// A note with text, shown as an icon.
    /// </summary>
    public class PDFTextAnnotation : PDFAnnotation
    {
        public string Text;
        public TextLinkType Icon;
        public bool Open;

        protected override PdfAnnotation Create(PDFWriteContext c, iTextSharp.text.Rectangle rect)
        {
            return PdfAnnotation.CreateText(c.Writer, rect, null, Text, Open, Icon.ToString());
        }
    }

    /// <summary>
    /// An embedded file, shown as an icon.
    /// </summary>
    public class PDFFileAnnotation : PDFAnnotation
    {
        public string FileName;
        public byte[] Data;
        public AttachFileIconType Icon;

        protected override PdfAnnotation Create(PDFWriteContext c, iTextSharp.text.Rectangle rect)
        {
            PdfAnnotation annotation = PdfAnnotation.CreateFileAttachment(c.Writer, rect, FileName, PdfFileSpecification.FileEmbedded(c.Writer, FileName, FileName, Data));
            annotation.Put(PdfName.Name, new PdfName(Icon.ToString()));
            return annotation;
        }
    }

    /// <summary>
    /// Embedded sound samples, shown as an icon.
    /// </summary>
    public class PDFSoundAnnotation : PDFAnnotation
    {
        private static readonly string[] s_encodings = new string[] { "Raw", "Signed", "muLaw", "ALaw" };
        public byte[] Data;
        public int Rate;
        public int Bits;
        public SoundLinkChannels Channels;
        public SoundLinkEncoding Encoding;
        public SoundLinkIconType Icon;

        protected override PdfAnnotation Create(PDFWriteContext c, iTextSharp.text.Rectangle rect)
        {
            PdfStream sound = new PdfStream(Data);
            sound.Put(PdfName.TYPE, PdfName.Sound);
            sound.Put(PdfName.R, new PdfNumber(Rate));
            sound.Put(PdfName.C, new PdfNumber((int)Channels));
            sound.Put(PdfName.B, new PdfNumber(Bits));
            sound.Put(PdfName.E, new PdfName(s_encodings[(int)Encoding]));
            sound.FlateCompress();
            PdfAnnotation annotation = new PdfAnnotation(c.Writer, rect);
            annotation.Put(PdfName.Subtype, PdfName.Sound);
            annotation.Put(PdfName.Sound, c.Writer.AddToBody(sound).IndirectReference);
            annotation.Put(PdfName.Name, new PdfName(Icon.ToString()));
            return annotation;
        }
    }
}
