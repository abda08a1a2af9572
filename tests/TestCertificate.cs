/*
 * Generates a 2048-bit RSA key pair and a self-signed certificate once per test run and packs both
 * into a password-protected PKCS#12 blob that all tests share. Pkcs12 is filled by the static
 * initializer through Create, and Load re-imports those same bytes, so both forms carry the same
 * key and certificate.
 */
using System;
using System.Collections;
using System.IO;
using Org.BouncyCastle.Asn1.X509;
using Org.BouncyCastle.Crypto;
using Org.BouncyCastle.Crypto.Operators;
using Org.BouncyCastle.Math;
using Org.BouncyCastle.Pkcs;
using Org.BouncyCastle.Security;
using Org.BouncyCastle.X509;
using X509Certificate2 = System.Security.Cryptography.X509Certificates.X509Certificate2;
using X509KeyStorageFlags = System.Security.Cryptography.X509Certificates.X509KeyStorageFlags;

namespace Signer.Tests
{
    /// <summary>
    /// A self-signed RSA certificate of Pavel Svoboda, as PKCS#12 and as X509Certificate2.
    /// </summary>
    internal static class TestCertificate
    {
        public const string Password = "heslo";

        public static readonly DateTime NotAfter = new DateTime(2031, 1, 31, 12, 0, 0, DateTimeKind.Utc);

        /// <summary>
        /// Declared after NotAfter because static fields initialize in textual order and Create
        /// reads NotAfter; moved above it, the certificate would get default(DateTime) as its end
        /// date.
        /// </summary>
        public static readonly byte[] Pkcs12 = Create();

        /// <summary>
        /// Each call builds a new X509Certificate2 from the same bytes; Exportable marks the
        /// imported private key as exportable.
        /// </summary>
        public static X509Certificate2 Load() => new X509Certificate2(Pkcs12, Password, X509KeyStorageFlags.Exportable);

        private static byte[] Create()
        {
            var random = new SecureRandom();
            var keyPairGenerator = GeneratorUtilities.GetKeyPairGenerator("RSA");
            keyPairGenerator.Init(new KeyGenerationParameters(random, 2048));
            var keyPair = keyPairGenerator.GenerateKeyPair();

            // The subject holds a common name, given name and surname, and it is reused as the
            // issuer, which makes the certificate self-signed; the tests read the common name
            // back.
            var subject = new X509Name(new ArrayList { X509Name.CN, X509Name.GivenName, X509Name.Surname },
                new ArrayList { "Pavel Svoboda", "Pavel", "Svoboda" });
            var generator = new X509V3CertificateGenerator();
            generator.SetSerialNumber(BigInteger.ValueOf(42));
            generator.SetIssuerDN(subject);
            generator.SetSubjectDN(subject);
            // Validity starts a day in the past so that small clock differences cannot make the
            // certificate not yet valid.
            generator.SetNotBefore(DateTime.UtcNow.AddDays(-1));
            generator.SetNotAfter(NotAfter);
            generator.SetPublicKey(keyPair.Public);
            var certificate = generator.Generate(new Asn1SignatureFactory("SHA256WITHRSA", keyPair.Private, random));

            var store = new Pkcs12StoreBuilder().Build();
            // A single key entry with a one-certificate chain, so that loading the store yields
            // the key together with its certificate.
            store.SetKeyEntry("signer", new AsymmetricKeyEntry(keyPair.Private), new[] { new X509CertificateEntry(certificate) });
            using (var stream = new MemoryStream())
            {
                store.Save(stream, Password.ToCharArray(), random);
                return stream.ToArray();
            }
        }
    }
}
