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
            string pfx = Certificates.CreatePfx("secret", out certificate);
            PDFLogicDocument doc = new PDFLogicDocument();
            IPDFParagraph p = doc.AddSection().AddParagraph();
            p.AppendText("Signed below.");
            IPDFCertificate cert;
            using (IPDFCertificateStore store = doc.Security.GetCertificateStore(pfx, "secret"))
                cert = store[0];
            PDFDigitalSignature signature = p.AppendDigitalSignature(cert, new SizeF(150, 40));
            signature.Reason = "Approval";
            signature.Location = "Office";
            signature.ContactInfo = "signer@example.org";
            signature.VisualEffects = AnnotationFlags.Print | AnnotationFlags.ReadOnly;
            signature.Normal.AddShape(ShapeType.Rectangle, new RectangleF(0, 0, 150, 40));

            PdfReader reader = FormatTests.Save(doc);
            AcroFields fields = reader.AcroFields;
            string name = fields.GetSignatureNames()[0];
            Assert.True(fields.SignatureCoversWholeDocument(name));
            PdfPkcs7 pkcs7 = fields.VerifySignature(name);
            Assert.True(pkcs7.Verify());
            Assert.Equal(certificate.SerialNumber, pkcs7.SigningCertificate.SerialNumber);
            Assert.Equal("Approval", pkcs7.Reason);
            Assert.Equal("Office", pkcs7.Location);
            PdfDictionary widget = fields.GetFieldItem(name).GetMerged(0);
            Assert.Equal(68, widget.GetAsNumber(PdfName.F).IntValue & 68);
            Assert.Equal("signer@example.org", widget.GetAsDict(PdfName.V).GetAsString(PdfName.Contactinfo).ToUnicodeString());
            // The canvas is drawn in the field's place.
            Assert.Contains("150 40 re", PdfText.Content(reader, 1));
        }

        [Fact]
        public void EncryptedDocumentIsSignedWithTheOwnerPassword()
        {
            Org.BouncyCastle.X509.X509Certificate certificate;
            string pfx = Certificates.CreatePfx("secret", out certificate);
            PDFLogicDocument doc = new PDFLogicDocument();
            doc.Security.OwnerPassword = "owner";
            doc.Security.UserPassword = "user";
            using (IPDFCertificateStore store = doc.Security.GetCertificateStore(pfx, "secret"))
                doc.AddSection().AddParagraph().AppendDigitalSignature(store.FindBySerialID(certificate.SerialNumber.ToByteArrayUnsigned()), new SizeF(50, 20));
            MemoryStream stream = new MemoryStream();
            doc.Save(stream);
            PdfReader reader = new PdfReader(stream.ToArray(), System.Text.Encoding.ASCII.GetBytes("user"));
            Assert.True(reader.IsEncrypted());
            Assert.Single(reader.AcroFields.GetSignatureNames());
        }

        [Fact]
        public void NullCertificateIsRefused()
        {
            PDFLogicDocument doc = new PDFLogicDocument();
            Assert.Throws<ArgumentNullException>(delegate { doc.AddSection().AddParagraph().AppendDigitalSignature(null, new SizeF(10, 10)); });
        }
    }
}
