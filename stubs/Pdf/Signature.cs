// Stand-in for outside code that this project cannot have (the PDF engine's certificates and
// signing), written from its callers: certificate stores (a PFX file or the current user's system
// store), and a signature field signed with iText's PdfStamper on the finished bytes.
using System;
using System.Collections;
using System.Drawing;
using System.IO;
using System.Security.Cryptography.X509Certificates;
using iTextSharp.text.pdf;
using Org.BouncyCastle.Crypto;
using Org.BouncyCastle.Pkcs;
using Org.BouncyCastle.Security;

namespace Syncfusion.Pdf
{
    public interface IPDFCertificate
    {
        byte[] SerialNumber { get; }
        IPDFCertificate Clone();
    }

    public interface IPDFCertificateStore : IDisposable
    {
        IPDFCertificate this[int index] { get; }
        IPDFCertificate FindBySerialID(byte[] serial);
    }

    /// <summary>
    /// A certificate, its chain and the private key it signs with.
    /// </summary>
    public class PDFCertificate : IPDFCertificate
    {
        private Org.BouncyCastle.X509.X509Certificate[] m_chain;
        private AsymmetricKeyParameter m_key;

        public PDFCertificate(Org.BouncyCastle.X509.X509Certificate[] chain, AsymmetricKeyParameter key)
        {
            m_chain = chain;
            m_key = key;
        }

        public byte[] SerialNumber
        {
            get { return m_chain[0].SerialNumber.ToByteArrayUnsigned(); }
        }

        public Org.BouncyCastle.X509.X509Certificate[] Chain
        {
            get { return m_chain; }
        }

        public AsymmetricKeyParameter PrivateKey
        {
            get { return m_key; }
        }

        public IPDFCertificate Clone()
        {
            return new PDFCertificate((Org.BouncyCastle.X509.X509Certificate[])m_chain.Clone(), m_key);
        }
    }

    /// <summary>
    /// The certificates of a PFX file or of a store of the current user.
    /// </summary>
    public class PDFCertificateStore : IPDFCertificateStore
    {
        private ArrayList m_certificates = new ArrayList();

        public PDFCertificateStore()
            : this(StoreType.My)
        {
        }

        public PDFCertificateStore(StoreType storeType)
        {
            X509Store store = new X509Store(storeType == StoreType.Root ? StoreName.Root : StoreName.My, StoreLocation.CurrentUser);
            store.Open(OpenFlags.ReadOnly);
            try
            {
                foreach (X509Certificate2 certificate in store.Certificates)
                {
                    AsymmetricKeyParameter key = certificate.HasPrivateKey ? DotNetUtilities.GetKeyPair(certificate.PrivateKey).Private : null;
                    m_certificates.Add(new PDFCertificate(new Org.BouncyCastle.X509.X509Certificate[] { DotNetUtilities.FromX509Certificate(certificate) }, key));
                }
            }
            finally
            {
                store.Close();
            }
        }

        public PDFCertificateStore(string pfxFileName, string password)
        {
            Pkcs12Store store = new Pkcs12StoreBuilder().Build();
            using (FileStream stream = File.OpenRead(pfxFileName))
                store.Load(stream, (password ?? string.Empty).ToCharArray());
            foreach (string alias in store.Aliases)
            {
                if (!store.IsKeyEntry(alias))
                    continue;
                X509CertificateEntry[] entries = store.GetCertificateChain(alias);
                Org.BouncyCastle.X509.X509Certificate[] chain = new Org.BouncyCastle.X509.X509Certificate[entries.Length];
                for (int i = 0; i < entries.Length; i++)
                    chain[i] = entries[i].Certificate;
                m_certificates.Add(new PDFCertificate(chain, store.GetKey(alias).Key));
            }
        }

        public IPDFCertificate this[int index]
        {
            get { return (IPDFCertificate)m_certificates[index]; }
        }

        public IPDFCertificate FindBySerialID(byte[] serial)
        {
            foreach (PDFCertificate certificate in m_certificates)
            {
                byte[] own = certificate.SerialNumber;
                if (own.Length != serial.Length)
                    continue;
                int i = 0;
                while (i < own.Length && own[i] == serial[i])
                    i++;
                if (i == own.Length)
                    return certificate;
            }
            return null;
        }

        public void Dispose()
        {
            m_certificates.Clear();
        }
    }

    /// <summary>
    /// A signature field: where the document is signed, by which certificate and why.
    /// </summary>
    public class PDFSignatureField
    {
        public string Name;
        public PDFCertificate Certificate;
        public string Reason;
        public string Location;
        public string ContactInfo;
        public AnnotationFlags Flags;
        public PDFTemplate Normal;
        public PDFTemplate Rollover;
        public PDFTemplate Down;

        /// <summary>
        /// Writes the unsigned signature field, with its look in each state, in the bounds of the
        /// page.
        /// </summary>
        internal void Write(PDFWriteContext c, RectangleF bounds)
        {
            PdfFormField field = PdfFormField.CreateSignature(c.Writer);
            field.FieldName = Name;
            field.SetWidget(c.ToPdfRectangle(bounds), null);
            field.Flags = (int)Flags;
            field.SetAppearance(PdfAnnotation.AppearanceNormal, Normal.Write(c));
            field.SetAppearance(PdfAnnotation.AppearanceRollover, Rollover.Write(c));
            field.SetAppearance(PdfAnnotation.AppearanceDown, Down.Write(c));
            c.Writer.AddAnnotation(field);
        }

        /// <summary>
        /// Signs the finished document in this field.
        /// </summary>
        internal byte[] Sign(byte[] data, byte[] ownerPassword)
        {
            PdfReader reader = new PdfReader(data, ownerPassword);
            MemoryStream stream = new MemoryStream();
            PdfStamper stamper = PdfStamper.CreateSignature(reader, stream, '\0', null, true);
            PdfSignatureAppearance appearance = stamper.SignatureAppearance;
            appearance.SetCrypto(Certificate.PrivateKey, Certificate.Chain, null, PdfSignatureAppearance.WincerSigned);
            appearance.Reason = Reason;
            appearance.Location = Location;
            appearance.Contact = ContactInfo;
            appearance.SetVisibleSignature(Name);
            // The field keeps the looks the library drew; iText's own layers are left empty and
            // its appearance, which replaces them when signing, is put back.
            appearance.Acro6Layers = true;
            appearance.GetLayer(2);
            KeepAppearance keep = new KeepAppearance();
            keep.Widget = stamper.AcroFields.GetFieldItem(Name).GetWidget(0);
            keep.Appearance = keep.Widget.Get(PdfName.Ap);
            appearance.SignatureEvent = keep;
            stamper.Close();
            return stream.ToArray();
        }

        /// <summary>
        /// Puts a widget's appearance back once the signature is made.
        /// </summary>
        private class KeepAppearance : PdfSignatureAppearance.ISignatureEvent
        {
            public PdfDictionary Widget;
            public PdfObject Appearance;

            public void GetSignatureDictionary(PdfDictionary sig)
            {
                Widget.Put(PdfName.Ap, Appearance);
            }
        }
    }
}
