/*
 * Checks digital signatures end to end. Each test builds a document, adds signatures from a
 * certificate store opened on a freshly made PFX, saves it and reads it back with iText. The first
 * test checks the signature fields' signed values, widget flags and appearance streams, and uses
 * Drawn to collect what each appearance draws. The other tests check that an encrypted document
 * can be signed and that a null certificate is refused.
 */
using System;
using System.Drawing;
using System.IO;
using iTextSharp.text.pdf;
using Syncfusion.DLS;
using Xunit;

namespace Syncfusion.Pdf.DLS.Tests
{
    public class SignatureTests
    {
        [Fact]
        public void DocumentIsSignedByTheCertificateInTheField()
        {
            Org.BouncyCastle.X509.X509Certificate certificate;
            // CreatePfx also hands back the certificate it packed, so the signer can later be
            // matched by serial number.
            string pfx = Certificates.CreatePfx("secret", out certificate);
            PDFLogicDocument doc = new PDFLogicDocument();
            IPDFParagraph p = doc.AddSection().AddParagraph();
            p.AppendText("Signed below.");
            IPDFCertificate cert;
            // The store is disposed once the certificate is taken out. The certificate is still
            // used for signing after that.
            using (IPDFCertificateStore store = doc.Security.GetCertificateStore(pfx, "secret"))
                cert = store[0];
            PDFDigitalSignature signature = p.AppendDigitalSignature(cert, new SizeF(150, 40));
            signature.Reason = "Approval";
            signature.Location = "Office";
            signature.ContactInfo = "signer@example.org";
            // These flags become the widget's F entry, which is checked with a bit mask below.
            signature.VisualEffects = AnnotationFlags.Print | AnnotationFlags.ReadOnly;
            signature.Normal.AddShape(ShapeType.Rectangle, new RectangleF(0, 0, 150, 40));
            signature.Rollover.AddShape(ShapeType.Rectangle, new RectangleF(0, 0, 140, 30));
            signature.Down.AddShape(ShapeType.Rectangle, new RectangleF(0, 0, 130, 20));
            // A second, smaller signature in the same paragraph makes the saved file hold two
            // signature fields.
            p.AppendDigitalSignature(cert, new SizeF(50, 20)).Reason = "Second";

            PdfReader reader = FormatTests.Save(doc);
            AcroFields fields = reader.AcroFields;
            // The names come back in signing order here. Index 0 is the "Approval" signature and
            // index 1 is the "Second" one.
            Assert.Equal(2, fields.GetSignatureNames().Count);
            string name = fields.GetSignatureNames()[0];
            string second = fields.GetSignatureNames()[1];
            // Only the signature added last is expected to span the whole file, because each later
            // signature adds bytes after the earlier signatures' ranges.
            Assert.True(fields.SignatureCoversWholeDocument(second));
            Assert.True(fields.VerifySignature(second).Verify());
            Assert.Equal("Second", fields.VerifySignature(second).Reason);
            PdfPkcs7 pkcs7 = fields.VerifySignature(name);
            Assert.True(pkcs7.Verify());
            // The signer read from the PKCS#7 data must be the very certificate CreatePfx
            // returned, compared by serial number.
            Assert.Equal(certificate.SerialNumber, pkcs7.SigningCertificate.SerialNumber);
            Assert.Equal("Approval", pkcs7.Reason);
            Assert.Equal("Office", pkcs7.Location);
            PdfDictionary widget = fields.GetFieldItem(name).GetMerged(0);
            // Masking with 68 keeps only the Print (4) and ReadOnly (64) bits of the PDF
            // annotation flags. Any other flags the writer sets do not fail the check.
            Assert.Equal(68, widget.GetAsNumber(PdfName.F).IntValue & 68);
            // A PKCS#7 signature, which readers other than iText check too.
            Assert.Equal(PdfName.AdbePkcs7Sha1, widget.GetAsDict(PdfName.V).GetAsName(PdfName.Subfilter));
            // Contact info is a PDF string, so it is turned to Unicode before being compared.
            Assert.Equal("signer@example.org", widget.GetAsDict(PdfName.V).GetAsString(PdfName.Contactinfo).ToUnicodeString());
            // Each canvas is the field's look in its own state, none is drawn on the page, and
            // iText's own look is not kept.
            string page = PdfText.Content(reader, 1);
            PdfDictionary looks = widget.GetAsDict(PdfName.Ap);
            // The normal look is collected together with every form XObject it places, so a shape
            // drawn through a nested form still counts.
            string look = Drawn(looks.Get(PdfName.N));
            Assert.DoesNotContain("150 40 re", page);
            Assert.DoesNotContain("140 30 re", page);
            Assert.Contains("150 40 re", look);
            Assert.DoesNotContain("140 30 re", look);
            // With no text-showing operator in the normal look, no caption text was drawn into it.
            Assert.DoesNotContain("Tj", look);
            Assert.Contains("140 30 re", Drawn(looks.Get(PdfName.R)));
            Assert.Contains("130 20 re", Drawn(looks.Get(PdfName.D)));
        }

        /// <summary>
        /// What an appearance stream and the forms it places draw.
        /// </summary>
        private static string Drawn(PdfObject appearance)
        {
            // The appearance may be an indirect reference. It is resolved first, and it must be a
            // stream, or the cast throws.
            PrStream stream = (PrStream)PdfReader.GetPdfObject(appearance);
            // The stream bytes are decoded one byte to one character, so content operators such as
            // "150 40 re" can be searched as plain text.
            string drawn = System.Text.Encoding.GetEncoding(28591).GetString(PdfReader.GetStreamBytes(stream));
            PdfDictionary resources = stream.GetAsDict(PdfName.Resources);
            // A stream with no resources or no XObject dictionary adds only its own content.
            PdfDictionary xobjects = resources == null ? null : resources.GetAsDict(PdfName.Xobject);
            if (xobjects != null)
            {
                // Each placed form's content is appended after its parent's, with nested forms
                // followed recursively.
                foreach (PdfName key in xobjects.Keys)
                    drawn += Drawn(xobjects.Get(key));
            }
            return drawn;
        }

        [Fact]
        public void DocumentEncryptedWithAUserPasswordAloneIsSigned()
        {
            Org.BouncyCastle.X509.X509Certificate certificate;
            string pfx = Certificates.CreatePfx("secret", out certificate);
            PDFLogicDocument doc = new PDFLogicDocument();
            doc.Security.UserPassword = "user";
            using (IPDFCertificateStore store = doc.Security.GetCertificateStore(pfx, "secret"))
                doc.AddSection().AddParagraph().AppendDigitalSignature(store.FindBySerialID(certificate.SerialNumber.ToByteArrayUnsigned()), new SizeF(50, 20));
            MemoryStream stream = new MemoryStream();
            doc.Save(stream);
            // Opening with the user password shows that the user password alone is enough to read
            // the signed file.
            PdfReader reader = new PdfReader(stream.ToArray(), System.Text.Encoding.ASCII.GetBytes("user"));
            Assert.True(reader.IsEncrypted());
            Assert.Single(reader.AcroFields.GetSignatureNames());
        }

        [Fact]
        public void NullCertificateIsRefused()
        {
            PDFLogicDocument doc = new PDFLogicDocument();
            // The null check must come before any field is added, because the exact
            // ArgumentNullException type is expected.
            Assert.Throws<ArgumentNullException>(delegate { doc.AddSection().AddParagraph().AppendDigitalSignature(null, new SizeF(10, 10)); });
        }
    }
}
