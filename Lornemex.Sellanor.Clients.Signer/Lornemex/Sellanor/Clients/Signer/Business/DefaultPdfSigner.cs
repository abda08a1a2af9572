/*
 * Signs a PDF with a detached CMS signature using SHA-256. The key comes either from a .NET
 * certificate with an RSA key or from PKCS#12 bytes parsed by BouncyPkcsCertificateDefinition. The
 * byte-array Sign wraps the input and output in memory streams and hands them to the stream
 * overload. That overload fills in the signature's reason, location and creator, adds an optional
 * visible box, and then picks a signing path. The path depends only on whether X509Certificate is
 * set, so the constructor used decides it.
 */
using System.IO;
using Aquasoft.Core.Assertion.Attributes;
using Aquasoft.Core.Logging.Attributes;
using Aquasoft.Core.Utils;
using iText.Kernel.Geom;
using iText.Kernel.Pdf;
using iText.Signatures;
using Org.BouncyCastle.Security;
using Org.BouncyCastle.X509;
using X509Certificate2 = System.Security.Cryptography.X509Certificates.X509Certificate2;
using RSACryptoServiceProvider = System.Security.Cryptography.RSACryptoServiceProvider;

namespace Lornemex.Sellanor.Clients.Signer.Business
{
    public class DefaultPdfSigner
    {
        /// <summary>
        /// Parses the PKCS#12 bytes at once with an empty password, so unreadable bytes or a wrong
        /// password fail at construction.
        /// </summary>
        public DefaultPdfSigner(byte[]signingCertificate, string duvod, string misto, string autorPodpisu,
            bool zobrazitPodpisovouZnacku) : this(new BouncyPkcsCertificateDefinition(signingCertificate), duvod, misto,
            autorPodpisu, zobrazitPodpisovouZnacku)
        {
        }

        public DefaultPdfSigner(byte[] signingCertificate, string signingCertificatePassword, string duvod,
            string misto, string autorPodpisu, bool zobrazitPodpisovouZnacku) : this(
            new BouncyPkcsCertificateDefinition(signingCertificate, signingCertificatePassword),
            duvod, misto, autorPodpisu, zobrazitPodpisovouZnacku)
        {
        }

        public DefaultPdfSigner(BouncyPkcsCertificateDefinition certificateDefinition, string duvod, string misto,
            string autorPodpisu, bool zobrazitPodpisovouZnacku)
        {
            CertificateDefinition = certificateDefinition;
            Duvod = duvod;
            Misto = misto;
            AutorPodpisu = autorPodpisu;
            ZobrazitPodpisovouZnacku = zobrazitPodpisovouZnacku;
        }

        public DefaultPdfSigner(X509Certificate2 certificate, RSACryptoServiceProvider privateKey, string duvod, string misto,
            string autorPodpisu, bool zobrazitPodpisovouZnacku)
        {
            X509Certificate = certificate;
            // When privateKey is null, the certificate's own key is used; the cast throws if that
            // key is not an RSACryptoServiceProvider.
            Rsa = (RSACryptoServiceProvider)(privateKey ?? certificate.PrivateKey);
            Duvod = duvod;
            Misto = misto;
            AutorPodpisu = autorPodpisu;
            ZobrazitPodpisovouZnacku = zobrazitPodpisovouZnacku;
        }

        public BouncyPkcsCertificateDefinition CertificateDefinition { get; set; }
        public X509Certificate2 X509Certificate { get; set; }
        public RSACryptoServiceProvider Rsa { get; set; }
        public string Duvod { get; set; }
        public string Misto { get; set; }
        public string AutorPodpisu { get; set; }
        public bool ZobrazitPodpisovouZnacku { get; set; }

        [Log]
        [Assert]
        public virtual byte[] Sign(byte[] pdfDocumentData, int cisloStranky)
        {
            // The reader and streams are disposed on return, but ToArray copies the signed bytes
            // out first, so the result stays valid.
            using (var preSignInputStream = new MemoryStream(pdfDocumentData))
            using (var pdfReader = new PdfReader(preSignInputStream))
            using (MemoryStream outStream = new MemoryStream())
            {
                this.Sign(pdfReader, outStream, cisloStranky);
                outStream.Flush();
                return outStream.ToArray();
            }
        }

        [Log]
        [Assert]
        public virtual void Sign(PdfReader pdfReader, Stream outStream, int cisloStranky)
        {
            // PreserveEncryption keeps an encrypted input encrypted in the signed output.
            PdfSigner pdfSigner = new PdfSigner(pdfReader, outStream, new StampingProperties().PreserveEncryption());
            var appearance = pdfSigner.GetSignatureAppearance()
                .SetReuseAppearance(false)
                .SetPageNumber(cisloStranky);

            // Each text field is set only when it is non-empty, so blank values add nothing to the
            // signature dictionary.
            if(!ArrayUtils.IsNullOrEmpty(Duvod))
                appearance.SetReason(Duvod);
            if(!ArrayUtils.IsNullOrEmpty(Misto))
                appearance.SetLocation(Misto);
            if(!ArrayUtils.IsNullOrEmpty(AutorPodpisu))
                appearance.SetSignatureCreator(AutorPodpisu);
            // iText reads the rectangle as x, y, width, height in points, giving a 100 by 50 box
            // whose lower-left corner is at (50, 50) on the chosen page; without it the signature
            // has no visible box.
            if(ZobrazitPodpisovouZnacku)
                appearance.SetPageRect(new Rectangle(50, 50, 100, 50));

            if(X509Certificate != null)
            {
                IExternalSignature signature
                    = new AsymmetricAlgorithmSignature(Rsa, "SHA-256");
                
                // Only the single signer certificate is embedded, with no CRL, OCSP or timestamp
                // data; an estimated size of 0 lets iText size the signature container itself.
                pdfSigner.SignDetached(signature,
                    new []{DotNetUtilities.FromX509Certificate(X509Certificate)}, null, null,
                    null, 0, PdfSigner.CryptoStandard.CMS);
            }
            else
            {
                IExternalSignature signature
                    = new PrivateKeySignature(CertificateDefinition.Akp, "SHA-256");

                // This path needs a CertificateDefinition whose key and chain were parsed, and the
                // full chain from the archive is embedded.
                pdfSigner.SignDetached(signature,
                    CertificateDefinition.Chain, null, null,
                    null, 0, PdfSigner.CryptoStandard.CMS);
            }
        }
    }
}
