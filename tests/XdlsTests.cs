using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Security.Cryptography.X509Certificates;
using System.Xml.Serialization;
using iTextSharp.text.pdf;
using Syncfusion.DLS;
using Xunit;

namespace Syncfusion.Pdf.DLS.Tests
{
    public class XdlsTests
    {
        /// <summary>
        /// A document with one of each part.
        /// </summary>
        private static PDFLogicDocument FullDocument()
        {
            PDFLogicDocument doc = new PDFLogicDocument();
            doc.AddParagraphStyle("Big").CharacterFormat.SetFont(FontBaseFamily.Helvetica, 18);
            IPDFSection section = doc.AddSection();
            section.PageSetup.Orientation = Syncfusion.DLS.PageOrientation.Landscape;
            IPDFParagraph p = section.AddParagraph();
            p.StyleName = "Big";
            p.AppendBookmark("top");
            p.AppendText("Styled ");
            PDFCharacterFormat f = p.AppendText("formatted").CharacterFormat;
            f.TextColor = Color.Red;
            f.HorizontalScaling = 90;
            f.SetFont(new Font("DejaVu Sans", 11, FontStyle.Bold));
            ((IField)p.AppendText("#")).FieldType = DLSFieldType.PageNumber;
            IPDFParagraph q = section.AddParagraph();
            q.ParagraphFormat.HorizontalAlignment = HorizontalAlignment.Justify;
            q.AppendPicture(new Bitmap(6, 3));
            IPDFTable table = q.AppendTable();
            ((IPDFParagraph)table.AddRow().Cells[0].AddParagraph()).AppendText("cell");
            PDFCanvas canvas = (PDFCanvas)q.AppendParagraphItem(ParagraphItemType.Shape);
            canvas.Size = new SizeF(50, 50);
            PDFShapeFormat shape = (PDFShapeFormat)canvas.AddShape(ShapeType.Ellipse, new RectangleF(5, 5, 30, 20)).ShapeFormat;
            shape.Fill.Color = Color.Green;
            shape.Opacity = 50;
            canvas.AddTextShape("in shape", new RectangleF(0, 30, 50, 20));
            IPDFParagraph r = section.AddParagraph();
            PDFTextBox box = doc.Form.CreateTextBox(r, new SizeF(80, 20), "typed");
            box.ReadOnly = true;
            doc.Form.CreateComboBox(r, new SizeF(80, 20), new string[] { "x", "y" }).Font = PDFLogicDocument.CreatePDFFont(FontBaseFamily.Helvetica);
            PDFButton button = doc.Form.CreateButton(r, new SizeF(40, 20), "Go");
            button.Actions.Activate = new PDFAction(PDFActionType.Uri, "http://localhost/");
            PDFRadioGroup group = doc.Form.CreateRadioGroup();
            group.CreateRadioButton(r, new SizeF(10, 10));
            group.CreateRadioButton(r, new SizeF(10, 10));
            group.SetDefaultRadioButton(1);
            r.AppendComment("note").IconType = TextLinkType.Key;
            string attached = Path.GetTempFileName();
            File.WriteAllText(attached, "data");
            r.AppendFileAttachment(attached).IconColor = Color.Blue;
            doc.Areas.Add(new SizeF(100, 20)).Canvas.AddTextShape("stamp", new RectangleF(0, 0, 100, 20));
            doc.BookmarkTree.Add("Top", "top").Children.Add("Again", "top");
            doc.Actions.Open = new PDFAction(PDFActionType.JavaScript, "open();");
            doc.Security.OwnerPassword = "owner";
            doc.Security.AllowPrint = false;
            doc.ViewerPreferences.HideToolbar = true;
            doc.Compression = CompressionLevel.Best;
            return doc;
        }

        private static PdfReader Save(PDFLogicDocument doc)
        {
            MemoryStream stream = new MemoryStream();
            doc.Save(stream);
            return new PdfReader(stream.ToArray(), System.Text.Encoding.ASCII.GetBytes("owner"));
        }

        /// <summary>
        /// What a saved document shows, as text to compare.
        /// </summary>
        private static string Shows(PdfReader reader, bool navigation)
        {
            System.Text.StringBuilder shows = new System.Text.StringBuilder();
            for (int page = 1; page <= reader.NumberOfPages; page++)
                shows.Append(reader.GetPageSize(page)).Append(PdfText.Content(reader, page));
            AcroFields fields = reader.AcroFields;
            // Names are made anew for a document read back, and a radio field's value is the name of
            // the button that is on.
            foreach (string name in fields.Fields.Keys.OrderBy(k => fields.GetFieldType(k)))
            {
                int type = fields.GetFieldType(name);
                shows.Append(type).Append(type == AcroFields.FIELD_TYPE_RADIOBUTTON ? fields.GetFieldItem(name).Size.ToString() : fields.GetField(name));
            }
            shows.Append(reader.Permissions);
            if (navigation)
            {
                foreach (System.util.INullValueDictionary<string, object> entry in SimpleBookmark.GetBookmark(reader))
                    shows.Append(entry["Title"]).Append(entry["Page"]);
                shows.Append(reader.Catalog.GetAsDict(PdfName.Openaction));
            }
            return shows.ToString();
        }

        private static PDFLogicDocument ReadBack(PDFLogicDocument doc)
        {
            XmlSerializer serializer = new XmlSerializer(typeof(PDFLogicDocument));
            StringWriter xml = new StringWriter();
            serializer.Serialize(xml, doc);
            return (PDFLogicDocument)serializer.Deserialize(new StringReader(xml.ToString()));
        }

        [Fact]
        public void DocumentReadBackFromXmlSavesTheSame()
        {
            PDFLogicDocument doc = FullDocument();
            Assert.Equal(Shows(Save(doc), true), Shows(Save(ReadBack(doc)), true));
        }

        [Fact]
        public void SignatureCertificateIsFoundAgainInTheStore()
        {
            Org.BouncyCastle.X509.X509Certificate certificate;
            string pfx = Certificates.CreatePfx("secret", out certificate);
            PDFLogicDocument doc = new PDFLogicDocument();
            IPDFParagraph p = doc.AddSection().AddParagraph();
            using (IPDFCertificateStore store = doc.Security.GetCertificateStore(pfx, "secret"))
                p.AppendDigitalSignature(store[0], new SizeF(60, 20)).Reason = "Approval";
            // Not in the store: the certificate can't be found again.
            Exception missing = Assert.Throws<InvalidOperationException>(delegate { ReadBack(doc); });
            Assert.IsType<ArgumentException>(missing.InnerException);

            X509Certificate2 system = new X509Certificate2(pfx, "secret");
            X509Store my = new X509Store(StoreName.My, StoreLocation.CurrentUser);
            my.Open(OpenFlags.ReadWrite);
            my.Add(system);
            try
            {
                PDFParagraph read = (PDFParagraph)ReadBack(doc).Sections[0].Paragraphs[0];
                PDFDigitalSignature signature = (PDFDigitalSignature)read.Items[0];
                Assert.Equal("Approval", signature.Reason);
                Assert.Equal(certificate.SerialNumber.ToByteArrayUnsigned(), signature.Certificate.SerialNumber);
            }
            finally
            {
                my.Remove(system);
                my.Close();
            }
        }

        [Fact]
        public void UnknownItemTypeAndEmptyDocument()
        {
            PDFLogicDocument empty = ReadBack(new PDFLogicDocument());
            Assert.Equal(0, empty.Sections.Count);
            Assert.Equal(1, Save(empty).NumberOfPages);

            XmlSerializer serializer = new XmlSerializer(typeof(PDFLogicDocument));
            StringWriter xml = new StringWriter();
            PDFLogicDocument doc = new PDFLogicDocument();
            doc.AddSection().AddParagraph().AppendText("x");
            serializer.Serialize(xml, doc);
            string unknown = xml.ToString().Replace("type=\"TextRange\"", "type=\"Hologram\"");
            Assert.ThrowsAny<Exception>(delegate { serializer.Deserialize(new StringReader(unknown)); });
        }

        [Fact]
        public void CloneSavesTheSameAndIsIndependent()
        {
            PDFLogicDocument doc = FullDocument();
            PDFLogicDocument clone = doc.Clone();
            string original = Shows(Save(doc), false);
            Assert.Equal(original, Shows(Save(clone), false));

            clone.Sections[0].Paragraphs[0].AppendText(" more");
            clone.Properties.Title = "changed";
            PDFFileAttachment attachment = (PDFFileAttachment)((PDFParagraph)clone.Sections[0].Paragraphs[2]).Items[6];
            attachment.IconColor = Color.Red;
            attachment.DefaultSettings.IconType = AttachFileIconType.Tag;
            Assert.Equal(original, Shows(Save(doc), false));
            Assert.Equal(string.Empty, doc.Properties.Title);
            Assert.Equal(AttachFileIconType.PushPin, ((PDFFileAttachment)((PDFParagraph)doc.Sections[0].Paragraphs[2]).Items[6]).DefaultSettings.IconType);
        }
    }
}
