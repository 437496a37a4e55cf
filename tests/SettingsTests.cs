/*
 * Checks that document-wide settings reach the saved file: the info dictionary, encryption with
 * its passwords, permissions and key length, viewer preferences in the catalog, and stream
 * compression. Each test saves a small document to bytes and opens them with iText's PdfReader,
 * passing the user password where the file is encrypted.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using iTextSharp.text.pdf;
using Xunit;

namespace Syncfusion.Pdf.DLS.Tests
{
    public class SettingsTests
    {
        private static PDFLogicDocument Document()
        {
            PDFLogicDocument doc = new PDFLogicDocument();
            doc.AddSection().AddParagraph().AppendText("settings");
            return doc;
        }

        /// <summary>
        /// Returns bytes rather than a reader so encrypted output can be opened with or without a
        /// password.
        /// </summary>
        private static byte[] Save(PDFLogicDocument doc)
        {
            MemoryStream stream = new MemoryStream();
            doc.Save(stream);
            return stream.ToArray();
        }

        [Fact]
        public void PropertiesGoToTheInfoDictionary()
        {
            PDFLogicDocument doc = Document();
            doc.Properties.Title = "The title";
            doc.Properties.Author = "An author";
            doc.Properties.Subject = "A subject";
            doc.Properties.Keywords = "one, two";
            doc.Properties.Producer = "A producer";
            doc.Properties.CreationDate = new DateTime(2020, 5, 17, 10, 30, 0);

            PdfReader reader = new PdfReader(Save(doc));
            Assert.Equal("The title", reader.Info["Title"]);
            Assert.Equal("An author", reader.Info["Author"]);
            Assert.Equal("A subject", reader.Info["Subject"]);
            Assert.Equal("one, two", reader.Info["Keywords"]);
            Assert.Equal("A producer", reader.Info["Producer"]);
            // PDF dates take the form D:YYYYMMDDHHmmSS, and only that prefix is checked since a
            // time-zone suffix may follow.
            Assert.StartsWith("D:20200517103000", reader.Info["CreationDate"]);
        }

        /// <summary>
        /// Both passwords with a 128-bit key. Opening without a password must fail, while the user
        /// password opens the file. Each Allow flag set false must clear its permission bit.
        /// </summary>
        [Fact]
        public void PasswordsEncryptWithThePermissionsAndKeyLength()
        {
            PDFLogicDocument doc = Document();
            doc.Security.UserPassword = "user";
            doc.Security.OwnerPassword = "owner";
            doc.Security.KeyLength = EncryptionKeyLength.Key128Bit;
            doc.Security.AllowPrint = false;
            doc.Security.AllowCopyContent = false;
            doc.Security.AllowFillFormFields = false;
            doc.Security.AllowAssembleDocument = false;
            byte[] data = Save(doc);

            Assert.ThrowsAny<Exception>(delegate { new PdfReader(data); });
            PdfReader reader = new PdfReader(data, System.Text.Encoding.ASCII.GetBytes("user"));
            Assert.True(reader.IsEncrypted());
            Assert.Equal(PdfWriter.STANDARD_ENCRYPTION_128, reader.GetCryptoMode());
            int permissions = (int)reader.Permissions;
            Assert.Equal(0, permissions & PdfWriter.AllowPrinting);
            Assert.Equal(0, permissions & PdfWriter.AllowCopy);
            // The edit permissions were left at their defaults and are expected to stay granted.
            Assert.NotEqual(0, permissions & PdfWriter.AllowModifyContents);
            Assert.NotEqual(0, permissions & PdfWriter.AllowModifyAnnotations);
            Assert.Equal(0, permissions & PdfWriter.AllowFillIn);
            Assert.Equal(0, permissions & PdfWriter.AllowAssembly);
            Assert.Equal("settings", PdfText.Text(reader, 1));
        }

        /// <summary>
        /// With only a user password and no key length, the test expects 40-bit encryption with
        /// just the edit permissions cleared. Compression None checks that uncompressed output
        /// still encrypts and reads back.
        /// </summary>
        [Fact]
        public void UserPasswordAloneEncryptsWithFortyBitKeysAndTheEditPermissions()
        {
            PDFLogicDocument doc = Document();
            doc.Security.UserPassword = "user";
            doc.Security.AllowEditContent = false;
            doc.Security.AllowEditAnnotations = false;
            doc.Compression = CompressionLevel.None;

            PdfReader reader = new PdfReader(Save(doc), System.Text.Encoding.ASCII.GetBytes("user"));
            Assert.Equal("settings", PdfText.Text(reader, 1));
            Assert.Equal(PdfWriter.STANDARD_ENCRYPTION_40, reader.GetCryptoMode());
            int permissions = (int)reader.Permissions;
            Assert.Equal(0, permissions & PdfWriter.AllowModifyContents);
            Assert.Equal(0, permissions & PdfWriter.AllowModifyAnnotations);
            Assert.NotEqual(0, permissions & PdfWriter.AllowPrinting);
            Assert.NotEqual(0, permissions & PdfWriter.AllowCopy);
        }

        [Fact]
        public void NoPasswordNoEncryption()
        {
            PdfReader reader = new PdfReader(Save(Document()));
            Assert.False(reader.IsEncrypted());
        }

        /// <summary>
        /// Page mode and layout go into the catalog itself, the flags and names into
        /// /ViewerPreferences, and the duration onto each page.
        /// </summary>
        [Fact]
        public void ViewerPreferencesGoToTheCatalog()
        {
            PDFLogicDocument doc = Document();
            ViewerPreferences vp = doc.ViewerPreferences;
            vp.HideToolbar = true;
            vp.HideMenuBar = true;
            vp.HideWindowUI = true;
            vp.FitWindow = true;
            vp.CenterWindow = true;
            vp.DisplayDocTitle = true;
            vp.PageMode = PageMode.FullScreen;
            vp.PageLayout = PageLayout.TwoColumnLeft;
            vp.NonFullScreenBehavior = FullScreenBehavior.UseOutlines;
            vp.TextDirection = TextDirection.R2L;
            vp.PageScaling = PageScalingMode.None;
            vp.PageDuration = 5;
            vp.ColorSpace = ColorSpace.CMYK;

            PdfReader reader = new PdfReader(Save(doc));
            PdfDictionary catalog = reader.Catalog;
            Assert.Equal(PdfName.Fullscreen, catalog.GetAsName(PdfName.Pagemode));
            Assert.Equal(PdfName.Twocolumnleft, catalog.GetAsName(PdfName.Pagelayout));
            PdfDictionary prefs = catalog.GetAsDict(PdfName.Viewerpreferences);
            foreach (PdfName name in new PdfName[] { PdfName.Hidetoolbar, PdfName.Hidemenubar, PdfName.Hidewindowui, PdfName.Fitwindow, PdfName.Centerwindow, PdfName.Displaydoctitle })
                Assert.Equal(PdfBoolean.Pdftrue, prefs.GetAsBoolean(name));
            Assert.Equal(PdfName.Useoutlines, prefs.GetAsName(PdfName.Nonfullscreenpagemode));
            Assert.Equal(PdfName.R2L, prefs.GetAsName(PdfName.Direction));
            Assert.Equal(PdfName.None, prefs.GetAsName(PdfName.Printscaling));
            // The duration is written on the page as /Dur, in seconds.
            Assert.Equal(5, reader.GetPageN(1).GetAsNumber(PdfName.Dur).IntValue);
            // Text is coloured in CMYK.
            Assert.Contains("0 0 0 1 k", PdfText.Content(reader, 1));
        }

        /// <summary>
        /// The pages' content streams and the templates they place.
        /// </summary>
        private static List<PrStream> ContentStreams(PdfReader reader)
        {
            List<PrStream> streams = new List<PrStream>();
            for (int page = 1; page <= reader.NumberOfPages; page++)
            {
                streams.Add((PrStream)PdfReader.GetPdfObject(reader.GetPageN(page).Get(PdfName.Contents)));
                PdfDictionary xobjects = reader.GetPageN(page).GetAsDict(PdfName.Resources).GetAsDict(PdfName.Xobject);
                foreach (PdfName name in xobjects.Keys)
                    streams.Add((PrStream)PdfReader.GetPdfObject(xobjects.Get(name)));
            }
            return streams;
        }

        /// <summary>
        /// Saves the same multi-page document with a stamp at each level and sums the stored stream
        /// lengths. Only None may leave streams without a /Filter, and a higher level must never
        /// give larger output.
        /// </summary>
        [Fact]
        public void CompressionLevelsDeflateAtTheirLevelAndNoneLeavesStreamsPlain()
        {
            PDFLogicDocument doc = new PDFLogicDocument();
            IPDFSection section = doc.AddSection();
            for (int i = 0; i < 80; i++)
                section.AddParagraph().AppendText("Paragraph " + i + " tells a story long enough to need more than one line on the page.");
            doc.Areas.Add(new System.Drawing.SizeF(100, 20)).Canvas.AddTextShape("stamp", new System.Drawing.RectangleF(0, 0, 100, 20));
            Dictionary<CompressionLevel, int> sizes = new Dictionary<CompressionLevel, int>();
            foreach (CompressionLevel level in new CompressionLevel[] { CompressionLevel.None, CompressionLevel.BestSpeed, CompressionLevel.Normal, CompressionLevel.Best })
            {
                doc.Compression = level;
                List<PrStream> streams = ContentStreams(new PdfReader(Save(doc)));
                // GetStreamBytesRaw gives the bytes as stored, before decoding, so the sum
                // measures the compressed size.
                sizes[level] = streams.Sum(s => PdfReader.GetStreamBytesRaw(s).Length);
                foreach (PrStream stream in streams)
                    Assert.Equal(level == CompressionLevel.None, stream.Get(PdfName.Filter) == null);
            }
            Assert.True(sizes[CompressionLevel.None] > sizes[CompressionLevel.BestSpeed]);
            Assert.True(sizes[CompressionLevel.BestSpeed] > sizes[CompressionLevel.Normal]);
            // Normal and Best may compress equally, so only greater-or-equal is required there.
            Assert.True(sizes[CompressionLevel.Normal] >= sizes[CompressionLevel.Best]);
        }
    }
}
