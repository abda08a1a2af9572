// Stand-in for iText 7's signing surface (iText.Signatures): PdfSigner.SignDetached adds the
// signature field with PDFsharp's DigitalSignatureHandler, and the detached CMS SignedData over the
// byte range is made with BouncyCastle, signed through the given IExternalSignature.
using System;
using System.IO;
using System.Security.Cryptography;
using System.Threading.Tasks;
using iText.Kernel.Pdf;
using Org.BouncyCastle.Cms;
using Org.BouncyCastle.Crypto;
using Org.BouncyCastle.Crypto.Parameters;
using Org.BouncyCastle.Security;
using Org.BouncyCastle.X509;
using Org.BouncyCastle.X509.Store;
using PdfSharp.Drawing;
using PdfSharp.Fonts;
using PdfSharp.Pdf.Annotations;
using PdfDocumentOpenMode = PdfSharp.Pdf.IO.PdfDocumentOpenMode;
using PdfSharp.Pdf.Signatures;
using PdfSharp.Snippets.Font;
using Rectangle = iText.Kernel.Geom.Rectangle;

namespace iText.Signatures
{
    public interface IExternalSignature
    {
        string GetHashAlgorithm();

        string GetEncryptionAlgorithm();

        byte[] Sign(byte[] message);
    }

    /// <summary>
    /// Signs with a BouncyCastle private key (RSA or EC).
    /// </summary>
    public class PrivateKeySignature : IExternalSignature
    {
        private readonly ICipherParameters privateKey;
        private readonly string hashAlgorithm;

        public PrivateKeySignature(ICipherParameters privateKey, string hashAlgorithm)
        {
            this.privateKey = privateKey;
            // The hash name is stored as given, whereas iText's PrivateKeySignature first maps it
            // to its canonical digest name.
            this.hashAlgorithm = hashAlgorithm;
        }

        public string GetHashAlgorithm() => hashAlgorithm;

        /// <summary>
        /// Any key that is not EC is called RSA here, whereas iText also names DSA keys and rejects
        /// other key types.
        /// </summary>
        public string GetEncryptionAlgorithm() => privateKey is ECPrivateKeyParameters ? "ECDSA" : "RSA";

        public byte[] Sign(byte[] message)
        {
            ISigner signer = SignerUtilities.GetSigner(hashAlgorithm.Replace("-", "") + "with" + GetEncryptionAlgorithm());
            signer.Init(true, privateKey);
            signer.BlockUpdate(message, 0, message.Length);
            return signer.GenerateSignature();
        }
    }

    /// <summary>
    /// Signs with a .NET RSA key.
    /// </summary>
    public class AsymmetricAlgorithmSignature : IExternalSignature
    {
        private readonly RSACryptoServiceProvider algorithm;
        private readonly string hashAlgorithm;

        public AsymmetricAlgorithmSignature(RSACryptoServiceProvider algorithm, string hashAlgorithm)
        {
            this.algorithm = algorithm;
            this.hashAlgorithm = hashAlgorithm;
        }

        public string GetHashAlgorithm() => hashAlgorithm;

        public string GetEncryptionAlgorithm() => "RSA";

        public byte[] Sign(byte[] message) => algorithm.SignData(message, hashAlgorithm.Replace("-", ""));
    }

    public class PdfSignatureAppearance
    {
        internal int PageNumber { get; private set; } = 1;
        internal string Reason { get; private set; }
        internal string Location { get; private set; }
        internal string SignatureCreator { get; private set; }
        internal Rectangle PageRect { get; private set; }

        /// <summary>
        /// PDFsharp always draws a new appearance, so there is no appearance to reuse.
        /// </summary>
        public PdfSignatureAppearance SetReuseAppearance(bool reuseAppearance) => this;

        public PdfSignatureAppearance SetPageNumber(int pageNumber) { PageNumber = pageNumber; return this; }

        public PdfSignatureAppearance SetReason(string reason) { Reason = reason; return this; }

        public PdfSignatureAppearance SetLocation(string location) { Location = location; return this; }

        public PdfSignatureAppearance SetSignatureCreator(string signatureCreator) { SignatureCreator = signatureCreator; return this; }

        public PdfSignatureAppearance SetPageRect(Rectangle pageRect) { PageRect = pageRect; return this; }
    }

    public class PdfSigner
    {
        public enum CryptoStandard
        {
            CMS,
            CADES,
        }

        private readonly PdfReader reader;
        private readonly Stream outputStream;
        private readonly PdfSignatureAppearance appearance = new PdfSignatureAppearance();

        static PdfSigner()
        {
            // Off Windows PDFsharp finds no system fonts for the signature's appearance.
            if (Environment.OSVersion.Platform != PlatformID.Win32NT && GlobalFontSettings.FontResolver == null)
                GlobalFontSettings.FontResolver = new FailsafeFontResolver();
        }

        /// <summary>
        /// The StampingProperties argument is ignored here, while iText's PdfSigner opens the
        /// document with it.
        /// </summary>
        public PdfSigner(PdfReader reader, Stream outputStream, StampingProperties properties)
        {
            this.reader = reader;
            this.outputStream = outputStream;
        }

        public PdfSignatureAppearance GetSignatureAppearance() => appearance;

        /// <summary>
        /// Writes the signed document to the output stream. Revocation data and time stamps are not
        /// supported: crlList, ocspClient and tsaClient must be null. An estimatedSize of 0 reserves
        /// room for 8 KB of signature.
        /// </summary>
        public void SignDetached(IExternalSignature externalSignature, X509Certificate[] chain, object crlList,
            object ocspClient, object tsaClient, int estimatedSize, CryptoStandard sigtype)
        {
            // The sigtype argument is not used, so CMS and CADES give the same signature here.
            // iText writes the subfilter ETSI.CAdES.detached for CADES and adbe.pkcs7.detached for
            // CMS.
            var document = PdfSharp.Pdf.IO.PdfReader.Open(reader.Stream, PdfDocumentOpenMode.Modify);
            var rect = appearance.PageRect;
            var options = new DigitalSignatureOptions
            {
                Reason = appearance.Reason,
                Location = appearance.Location,
                AppName = appearance.SignatureCreator,
                PageIndex = appearance.PageNumber - 1,
                // PDFsharp needs a rectangle; an invisible signature gets a tiny one that shows nothing.
                Rectangle = rect == null ? new XRect(0, 0, 1, 1) : new XRect(rect.X, rect.Y, rect.Width, rect.Height),
                AppearanceHandler = rect == null ? new EmptyAppearanceHandler() : null,
            };
            DigitalSignatureHandler.ForDocument(document, new CmsSigner(externalSignature, chain, estimatedSize > 0 ? estimatedSize : 8192), options);
            document.Save(outputStream, false);
        }

        private class EmptyAppearanceHandler : IAnnotationAppearanceHandler
        {
            public void DrawAppearance(XGraphics gfx, XRect rect)
            {
            }
        }

        /// <summary>
        /// Makes the detached CMS SignedData over the byte range that PDFsharp hands in.
        /// </summary>
        private class CmsSigner : IDigitalSigner
        {
            private readonly IExternalSignature signature;
            private readonly X509Certificate[] chain;
            private readonly int size;

            public CmsSigner(IExternalSignature signature, X509Certificate[] chain, int size)
            {
                this.signature = signature;
                this.chain = chain;
                this.size = size;
            }

            public string CertificateName => chain[0].SubjectDN.ToString();

            public Task<int> GetSignatureSizeAsync() => Task.FromResult(size);

            public Task<byte[]> GetSignatureAsync(Stream stream)
            {
                // One read of the whole range: CopyTo fails on PDFsharp's range stream under Mono.
                var data = new byte[stream.Length];
                stream.Position = 0;
                stream.Read(data, 0, data.Length);

                var generator = new CmsSignedDataGenerator();
                generator.AddSignerInfoGenerator(new SignerInfoGeneratorBuilder().Build(new ExternalSignatureFactory(signature), chain[0]));
                generator.AddCertificates(X509StoreFactory.Create("Certificate/Collection", new X509CollectionStoreParameters(chain)));
                return Task.FromResult(generator.Generate(new CmsProcessableByteArray(data), false).GetEncoded());
            }
        }

        private class ExternalSignatureFactory : ISignatureFactory
        {
            private readonly IExternalSignature signature;

            public ExternalSignatureFactory(IExternalSignature signature)
            {
                this.signature = signature;
            }

            public object AlgorithmDetails => new DefaultSignatureAlgorithmIdentifierFinder()
                .Find(signature.GetHashAlgorithm().Replace("-", "") + "with" + signature.GetEncryptionAlgorithm());

            public IStreamCalculator CreateCalculator() => new Calculator(signature);
        }

        private class Calculator : IStreamCalculator
        {
            private readonly IExternalSignature signature;
            private readonly MemoryStream stream = new MemoryStream();

            public Calculator(IExternalSignature signature)
            {
                this.signature = signature;
            }

            public Stream Stream => stream;

            public object GetResult() => new SimpleBlockResult(signature.Sign(stream.ToArray()));
        }
    }
}
