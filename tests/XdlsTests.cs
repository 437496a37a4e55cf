/*
 * Checks XML round trips and cloning of a document model. FullDocument builds a document with one
 * of each part, and Save writes it and reopens it with the owner password. Shows and Dump turn the
 * saved file into comparable text: keys are sorted, objects are numbered in the order they are
 * first met, and parts that change between saves are dropped. The tests compare that text across
 * XmlSerializer round trips and clones, and cover the failing cases: a certificate missing from
 * the system store, an unknown item type and an unexpected element.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Text.RegularExpressions;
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
            // The "Big" style exists before paragraph p names it. The "Lined" shape style is added
            // only after a text shape names it, so style names are resolved later, not when they
            // are assigned.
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
            IPDFPicture picture = q.AppendPicture(new Bitmap(6, 3, PixelFormat.Format24bppRgb));
            picture.Opacity = 60;
            picture.TransparencyMode = Syncfusion.Pdf.Shared.BlendMode.Multiply;
            picture.MaskImage = new Bitmap(6, 3, PixelFormat.Format24bppRgb);
            IPDFTable table = q.AppendTable();
            ((IPDFParagraph)table.AddRow().Cells[0].AddParagraph()).AppendText("cell");
            PDFCanvas canvas = (PDFCanvas)q.AppendParagraphItem(ParagraphItemType.Shape);
            canvas.Size = new SizeF(50, 50);
            PDFShapeFormat shape = (PDFShapeFormat)canvas.AddShape(ShapeType.Ellipse, new RectangleF(5, 5, 30, 20)).ShapeFormat;
            shape.Fill.Color = Color.Green;
            shape.Opacity = 50;
            canvas.AddTextShape("in shape", new RectangleF(0, 30, 50, 20)).StyleName = "Lined";
            doc.AddShapeStyle("Lined").ShapeFormat.Line.LineColor = Color.Blue;
            IPDFParagraph r = section.AddParagraph();
            PDFTextBox box = doc.Form.CreateTextBox(r, new SizeF(80, 20), "typed");
            box.ReadOnly = true;
            box.Name = "box";
            doc.Form.CreateCheckBox(r, new SizeF(10, 10)).Checked = true;
            doc.Form.CreateComboBox(r, new SizeF(80, 20), new string[] { "x", "y" }).Font = PDFLogicDocument.CreatePDFFont(FontBaseFamily.Helvetica);
            PDFButton button = doc.Form.CreateButton(r, new SizeF(40, 20), "Go");
            button.Actions.Activate = new PDFAction(PDFActionType.Uri, "http://localhost/");
            PDFRadioGroup group = doc.Form.CreateRadioGroup();
            group.Name = "group";
            group.CreateRadioButton(r, new SizeF(10, 10));
            group.CreateRadioButton(r, new SizeF(10, 10));
            group.SetDefaultRadioButton(1);
            r.AppendComment("note").IconType = TextLinkType.Key;
            // The attachment is taken from a temporary file written just before, so it has known
            // content.
            string attached = Path.GetTempFileName();
            File.WriteAllText(attached, "data");
            r.AppendFileAttachment(attached).IconColor = Color.Blue;
            doc.Areas.Add(new SizeF(100, 20)).Canvas.AddTextShape("stamp", new RectangleF(0, 0, 100, 20));
            // One area is given only a size and the other a full rectangle. The second is also
            // drawn as background.
            PDFTemplateArea under = doc.Areas.Add(new RectangleF(0, 40, 100, 20));
            under.Background = true;
            under.Canvas.AddShape(ShapeType.Rectangle, new RectangleF(0, 0, 100, 20));
            doc.BookmarkTree.Add("Top", "top").Children.Add("Again", "top");
            doc.Actions.Open = new PDFAction(PDFActionType.JavaScript, "open();");
            doc.Properties.Title = "Full";
            doc.Properties.Author = "Author";
            // Only an owner password is set, which is why Save reopens the file with "owner".
            doc.Security.OwnerPassword = "owner";
            doc.Security.KeyLength = EncryptionKeyLength.Key128Bit;
            doc.Security.AllowPrint = false;
            doc.Security.AllowFillFormFields = false;
            doc.Security.AllowAssembleDocument = false;
            doc.ViewerPreferences.HideToolbar = true;
            doc.ViewerPreferences.ColorSpace = ColorSpace.CMYK;
            doc.Compression = CompressionLevel.Best;
            return doc;
        }

        private static PdfReader Save(PDFLogicDocument doc)
        {
            MemoryStream stream = new MemoryStream();
            doc.Save(stream);
            // Opening with the owner password lets the reader decrypt the file and read the
            // permissions set above.
            return new PdfReader(stream.ToArray(), System.Text.Encoding.ASCII.GetBytes("owner"));
        }

        /// <summary>
        /// What a saved document shows, as text to compare: the catalog with all it holds, the
        /// information dictionary, the permissions and the key length.
        /// </summary>
        private static string Shows(PdfReader reader)
        {
            StringBuilder shows = new StringBuilder();
            // One seen map is shared between the catalog and the info dictionary, so an object
            // reachable from both is written once and then referred to.
            Dictionary<int, int> seen = new Dictionary<int, int>();
            Dump(reader.Catalog, shows, seen);
            Dump(reader.Trailer.Get(PdfName.Info), shows, seen);
            // Permissions and crypto mode are appended last, so changes to the security settings
            // also change the compared text.
            return shows.Append(reader.Permissions).Append(reader.GetCryptoMode()).ToString();
        }

        /// <summary>
        /// Writes the object and what it holds; an object met before is written by the order it was
        /// first met in. Modification dates and font subset prefixes, which differ from save to
        /// save, are left out.
        /// </summary>
        private static void Dump(PdfObject obj, StringBuilder shows, Dictionary<int, int> seen)
        {
            // Indirect references are numbered by the order in which they are met, not by their
            // object numbers, which may differ between saves.
            PrIndirectReference reference = obj as PrIndirectReference;
            if (reference != null)
            {
                int first;
                if (seen.TryGetValue(reference.Number, out first))
                {
                    shows.Append('@').Append(first);
                    return;
                }
                // The next ordinal is the map's size. The first object met gets 0, the next 1, and
                // a later reference to the first one prints "@0".
                seen[reference.Number] = seen.Count;
                obj = PdfReader.GetPdfObject(obj);
            }
            PdfDictionary dictionary = obj as PdfDictionary;
            PdfArray array = obj as PdfArray;
            if (dictionary != null)
            {
                // Keys are sorted by name, so the order in which a writer stored them does not
                // change the output.
                foreach (PdfName key in dictionary.Keys.OrderBy(k => k.ToString()))
                {
                    if (key.Equals(PdfName.Moddate))
                        continue;
                    shows.Append(key);
                    Dump(dictionary.Get(key), shows, seen);
                }
                // A stream's decoded bytes follow its dictionary entries, so changes in drawn
                // content show up too.
                if (obj is PrStream)
                    shows.Append(Encoding.GetEncoding(28591).GetString(PdfReader.GetStreamBytes((PrStream)obj)));
            }
            else if (array != null)
            {
                foreach (PdfObject item in array.ArrayList)
                    Dump(item, shows, seen);
            }
            else
                shows.Append(' ').Append(Regex.Replace(obj.ToString(), "[A-Z]{6}\\+", ""));
        }

        private static PDFLogicDocument ReadBack(PDFLogicDocument doc)
        {
            // XmlSerializer writes the whole model to a string and reads it back into a new
            // document.
            XmlSerializer serializer = new XmlSerializer(typeof(PDFLogicDocument));
            StringWriter xml = new StringWriter();
            serializer.Serialize(xml, doc);
            return (PDFLogicDocument)serializer.Deserialize(new StringReader(xml.ToString()));
        }

        [Fact]
        public void DocumentReadBackFromXmlSavesTheSame()
        {
            PDFLogicDocument doc = FullDocument();
            // An open action set after a first write is written the next time.
            PDFAction open = doc.Actions.Open;
            doc.Actions.Open = null;
            ReadBack(doc);
            doc.Actions.Open = open;
            // The expected text comes from the document before any round trip.
            string expected = Shows(Save(doc));
            PDFLogicDocument read = ReadBack(doc);
            Assert.Equal(expected, Shows(Save(read)));
            // A second round trip must give the same result, so reading back is stable and not
            // right only once.
            Assert.Equal(expected, Shows(Save(ReadBack(read))));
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
            // XmlSerializer wraps errors from reading in InvalidOperationException. The inner
            // ArgumentException comes from the certificate lookup.
            Assert.IsType<ArgumentException>(missing.InnerException);

            // The PFX certificate is added to the current user's personal store, where the
            // read-back can find it again.
            X509Certificate2 system = new X509Certificate2(pfx, "secret");
            X509Store my = new X509Store(StoreName.My, StoreLocation.CurrentUser);
            my.Open(OpenFlags.ReadWrite);
            my.Add(system);
            try
            {
                PDFParagraph read = (PDFParagraph)ReadBack(doc).Sections[0].Paragraphs[0];
                PDFDigitalSignature signature = (PDFDigitalSignature)read.Items[0];
                Assert.Equal("Approval", signature.Reason);
                // The found certificate is matched by its serial number's unsigned bytes.
                Assert.Equal(certificate.SerialNumber.ToByteArrayUnsigned(), signature.Certificate.SerialNumber);
            }
            finally
            {
                // The certificate is removed even when an assertion fails, so the user's store is
                // left as it was.
                my.Remove(system);
                my.Close();
            }
        }

        [Fact]
        public void UnknownItemTypeAndEmptyDocument()
        {
            PDFLogicDocument empty = ReadBack(new PDFLogicDocument());
            Assert.Equal(0, empty.Sections.Count);
            // A document with no sections still saves with one page.
            Assert.Equal(1, Save(empty).NumberOfPages);

            XmlSerializer serializer = new XmlSerializer(typeof(PDFLogicDocument));
            StringWriter xml = new StringWriter();
            PDFLogicDocument doc = new PDFLogicDocument();
            doc.AddSection().AddParagraph().AppendText("x");
            serializer.Serialize(xml, doc);
            // Renaming the text range's type attribute makes the item type unknown, and reading is
            // then expected to fail.
            string unknown = xml.ToString().Replace("type=\"TextRange\"", "type=\"Hologram\"");
            Assert.ThrowsAny<Exception>(delegate { serializer.Deserialize(new StringReader(unknown)); });

            // An element among a choice box's items that is not an item is passed over.
            doc.Form.CreateComboBox((IPDFParagraph)doc.Sections[0].Paragraphs[0], new SizeF(80, 20), new string[] { "x", "y" });
            xml = new StringWriter();
            serializer.Serialize(xml, doc);
            string other = xml.ToString().Replace("<item Value=\"x\" />", "<note /><item Value=\"x\" />");
            // This check ensures the replace really matched. Otherwise the test below would pass
            // without inserting anything.
            Assert.NotEqual(xml.ToString(), other);
            // Reading runs on a task with a 10-second wait, so a reader stuck on the extra element
            // fails the test instead of hanging it.
            System.Threading.Tasks.Task<object> read = System.Threading.Tasks.Task.Run(delegate { return serializer.Deserialize(new StringReader(other)); });
            Assert.True(read.Wait(10000));
            PDFParagraph paragraph = (PDFParagraph)((PDFLogicDocument)read.Result).Sections[0].Paragraphs[0];
            // Item 0 is the text "x", so the combo box is item 1. Its items must come back
            // unchanged.
            Assert.Equal(new string[] { "x", "y" }, ((PDFComboBox)paragraph.Items[1]).Items);
        }

        [Fact]
        public void CloneSavesTheSameAndIsIndependent()
        {
            PDFLogicDocument doc = FullDocument();
            PDFLogicDocument clone = doc.Clone();
            string original = Shows(Save(doc));
            // Right after cloning, the clone must save exactly like the original.
            Assert.Equal(original, Shows(Save(clone)));

            // The clone's shapes take the clone's own style.
            ((IShapeStyle)clone.GetStyle("Lined")).ShapeFormat.Line.LineColor = Color.Red;
            Assert.NotEqual(original, Shows(Save(clone)));
            PDFParagraph r = (PDFParagraph)clone.Sections[0].Paragraphs[2];
            ((PDFComboBox)r.Items[2]).Items[0] = "z";
            // Going by the order in which FullDocument appends to paragraph r, index 2 is the
            // combo box and index 7 the file attachment.
            PDFFileAttachment attachment = (PDFFileAttachment)r.Items[7];
            attachment.IconColor = Color.Red;
            attachment.DefaultSettings.IconType = AttachFileIconType.Tag;
            clone.Sections[0].Paragraphs[0].AppendText(" more");
            clone.Properties.Title = "changed";
            // Every field of the clone, its radio group among them, is flattened.
            clone.Form.Flatten();
            // Flattening leaves no form fields in the saved clone.
            Assert.Empty(Save(clone).AcroFields.Fields);
            // After every change to the clone, the original still saves exactly as before, so no
            // part is shared between them.
            Assert.Equal(original, Shows(Save(doc)));
        }
    }
}
