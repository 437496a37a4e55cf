/*
 * Builds a throwaway signing identity for the signature tests: a fresh RSA key and a self-signed
 * certificate for it. Both go into a password-protected PFX file. PDFCertificateStore can then
 * load that file by its path.
 */
using System;
using System.IO;
using Org.BouncyCastle.Asn1.X509;
using Org.BouncyCastle.Crypto;
using Org.BouncyCastle.Crypto.Generators;
using Org.BouncyCastle.Crypto.Operators;
using Org.BouncyCastle.Math;
using Org.BouncyCastle.Pkcs;
using Org.BouncyCastle.Security;
using Org.BouncyCastle.X509;

namespace Syncfusion.Pdf.DLS.Tests
{
    /// <summary>
    /// Makes a self-signed certificate with its key in a PFX file.
    /// </summary>
    internal static class Certificates
    {
        /// <summary>
        /// Writes the PFX to a new temp file and returns its path, handing back the certificate so
        /// a test can compare it, for example by serial number.
        /// </summary>
        public static string CreatePfx(string password, out X509Certificate certificate)
        {
            SecureRandom random = new SecureRandom();
            RsaKeyPairGenerator generator = new RsaKeyPairGenerator();
            generator.Init(new KeyGenerationParameters(random, 2048));
            AsymmetricCipherKeyPair keys = generator.GenerateKeyPair();
            X509V3CertificateGenerator builder = new X509V3CertificateGenerator();
            X509Name name = new X509Name("CN=Test Signer");
            // A 64-bit probable prime gives a positive, nonzero serial that differs from run to
            // run.
            builder.SetSerialNumber(BigInteger.ProbablePrime(64, random));
            builder.SetIssuerDN(name);
            builder.SetSubjectDN(name);
            // A validity window from a day back to a year ahead keeps the certificate current
            // despite small clock differences.
            builder.SetNotBefore(DateTime.UtcNow.AddDays(-1));
            builder.SetNotAfter(DateTime.UtcNow.AddYears(1));
            builder.SetPublicKey(keys.Public);
            certificate = builder.Generate(new Asn1SignatureFactory("SHA256WithRSA", keys.Private, random));

            Pkcs12Store store = new Pkcs12StoreBuilder().Build();
            // The key is stored as a key entry under one alias, with a one-certificate chain.
            // PDFCertificateStore's PFX constructor skips entries that are not keys, so this is
            // the entry it picks up.
            store.SetKeyEntry("signer", new AsymmetricKeyEntry(keys.Private), new X509CertificateEntry[] { new X509CertificateEntry(certificate) });
            string path = Path.Combine(Path.GetTempPath(), "signer-" + Guid.NewGuid() + ".pfx");
            using (FileStream stream = File.Create(path))
                store.Save(stream, password.ToCharArray(), random);
            return path;
        }
    }
}
