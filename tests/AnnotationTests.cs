/*
 * Checks that comments, file attachments and sound attachments added to a paragraph are saved as
 * page annotations with the right subtype, icon, colour and content. It also checks that
 * attachment paths are validated when the attachment is appended. Each test builds a document with
 * one annotation, saves it through FormatTests.Save and reads the first entry of page 1's Annots
 * back with iText.
 */
using System;
using System.Drawing;
using System.IO;
using iTextSharp.text.pdf;
using Xunit;

namespace Syncfusion.Pdf.DLS.Tests
{
    public class AnnotationTests
    {
        /// <summary>
        /// Each test adds exactly one annotation, so the first entry of page 1's Annots array is
        /// the one under test.
        /// </summary>
        private static PdfDictionary Annotation(PdfReader reader)
        {
            return reader.GetPageN(1).GetAsArray(PdfName.Annots).GetAsDict(0);
        }

        /// <summary>
        /// Turns a PDF number array, such as a colour's C entry, into floats so it can be compared
        /// in one Assert.Equal.
        /// </summary>
        private static float[] Numbers(PdfArray array)
        {
            float[] numbers = new float[array.Size];
            for (int i = 0; i < numbers.Length; i++)
                numbers[i] = array.GetAsNumber(i).FloatValue;
            return numbers;
        }

        [Fact]
        public void CommentIsATextAnnotation()
        {
            PDFLogicDocument doc = new PDFLogicDocument();
            IPDFParagraph p = doc.AddSection().AddParagraph();
            p.AppendText("see ");
            PDFComment comment = p.AppendComment("A remark");
            comment.Color = Color.Red;
            comment.IconType = TextLinkType.Help;
            comment.Open = true;

            PdfDictionary annotation = Annotation(FormatTests.Save(doc));
            Assert.Equal(PdfName.Text, annotation.GetAsName(PdfName.Subtype));
            Assert.Equal("A remark", annotation.GetAsString(PdfName.Contents).ToUnicodeString());
            Assert.Equal(new PdfName("Help"), annotation.GetAsName(PdfName.Name));
            Assert.Equal(PdfBoolean.Pdftrue, annotation.GetAsBoolean(PdfName.Open));
            // Color.Red becomes the RGB triple 1 0 0, each channel divided by 255.
            Assert.Equal(new float[] { 1, 0, 0 }, Numbers(annotation.GetAsArray(PdfName.C)));
            // A 16 x 16 icon after the text on the first line.
            PdfArray rect = annotation.GetAsArray(PdfName.Rect);
            Assert.Equal(16, rect.GetAsNumber(2).FloatValue - rect.GetAsNumber(0).FloatValue);
            // The icon's left edge lies past the 72pt left margin because the text "see " comes
            // before it on the line.
            Assert.True(rect.GetAsNumber(0).FloatValue > 72);

            // A null comment text is refused when the comment is appended.
            Assert.Throws<ArgumentNullException>(delegate { p.AppendComment(null); });
        }

        [Fact]
        public void FileAttachmentEmbedsTheFile()
        {
            // A unique name keeps runs from clashing, and this file name is what the file spec's F
            // entry must carry.
            string path = Path.Combine(Path.GetTempPath(), "attached-" + Guid.NewGuid() + ".txt");
            File.WriteAllText(path, "attached bytes");
            PDFLogicDocument doc = new PDFLogicDocument();
            PDFFileAttachment attachment = doc.AddSection().AddParagraph().AppendFileAttachment(path);
            attachment.DefaultSettings.IconType = AttachFileIconType.Paperclip;
            attachment.IconColor = Color.Blue;

            PdfDictionary annotation = Annotation(FormatTests.Save(doc));
            Assert.Equal(PdfName.Fileattachment, annotation.GetAsName(PdfName.Subtype));
            Assert.Equal(new PdfName("Paperclip"), annotation.GetAsName(PdfName.Name));
            Assert.Equal(new float[] { 0, 0, 1 }, Numbers(annotation.GetAsArray(PdfName.C)));
            PdfDictionary spec = annotation.GetAsDict(PdfName.Fs);
            // The file spec names the file without its directory.
            Assert.Equal(Path.GetFileName(path), spec.GetAsString(PdfName.F).ToUnicodeString());
            // The embedded copy is the F stream of the EF dictionary, and its decoded bytes must
            // equal what was written.
            PrStream file = (PrStream)PdfReader.GetPdfObject(spec.GetAsDict(new PdfName("EF")).Get(PdfName.F));
            Assert.Equal("attached bytes", System.Text.Encoding.ASCII.GetString(PdfReader.GetStreamBytes(file)));
        }

        [Fact]
        public void SoundAttachmentCarriesItsSettings()
        {
            string path = Path.GetTempFileName();
            File.WriteAllBytes(path, new byte[] { 1, 2, 3, 4 });
            PDFLogicDocument doc = new PDFLogicDocument();
            PDFFileAttachment attachment = doc.AddSection().AddParagraph().AppendFileAttachment(path);
            // Switching to SoundFile turns the same attachment into a Sound annotation, whose
            // values come from SoundSettings.
            attachment.AttachmentType = AttachmentType.SoundFile;
            attachment.SoundSettings.Rate = 8000;
            attachment.SoundSettings.Bits = 16;
            attachment.SoundSettings.Channels = SoundLinkChannels.Stereo;
            attachment.SoundSettings.Encoding = SoundLinkEncoding.Signed;
            attachment.SoundSettings.IconType = SoundLinkIconType.Speaker;

            PdfDictionary annotation = Annotation(FormatTests.Save(doc));
            Assert.Equal(PdfName.Sound, annotation.GetAsName(PdfName.Subtype));
            Assert.Equal(new PdfName("Speaker"), annotation.GetAsName(PdfName.Name));
            // The sound stream carries rate R, bits per sample B, channel count C (Stereo gives 2)
            // and encoding E, with the file's four raw bytes as its data.
            PrStream sound = (PrStream)PdfReader.GetPdfObject(annotation.Get(PdfName.Sound));
            Assert.Equal(8000, sound.GetAsNumber(PdfName.R).IntValue);
            Assert.Equal(16, sound.GetAsNumber(PdfName.B).IntValue);
            Assert.Equal(2, sound.GetAsNumber(PdfName.C).IntValue);
            Assert.Equal(new PdfName("Signed"), sound.GetAsName(PdfName.E));
            Assert.Equal(new byte[] { 1, 2, 3, 4 }, PdfReader.GetStreamBytes(sound));
        }

        [Fact]
        public void AttachmentPathMustNameAFile()
        {
            IPDFParagraph p = new PDFLogicDocument().AddSection().AddParagraph();
            // xUnit's Assert.Throws wants the exact type, so a null path must raise
            // ArgumentNullException itself, an empty one plain ArgumentException and an absent
            // file FileNotFoundException.
            Assert.Throws<ArgumentNullException>(delegate { p.AppendFileAttachment(null); });
            Assert.Throws<ArgumentException>(delegate { p.AppendFileAttachment(""); });
            Assert.Throws<FileNotFoundException>(delegate { p.AppendFileAttachment("/no/such/file.bin"); });
        }
    }
}
