/*
 * Signs what a page sends: each public method first checks the request guid, then turns Digest or
 * Json into bytes and hands them to Podepsat, except GenerateEncryptingKey, which returns random
 * key material instead. Podepsat takes certificates from the current user's store. It offers the
 * one matching the requested signer's names, or else lets the user pick one, and then shows the
 * confirmation dialog. It then signs either with the certificate's RSA key or through
 * DefaultPdfSigner. A cancelled dialog or picker gives an empty ResponseData, and an unsupported
 * certificate throws SigningException.
 */
using System;
using System.Linq;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using Daltetec.ElRecept.Business.Signer.Model;
using Daltetec.ElRecept.Business.Signer.Resources;
using Daltetec.ElRecept.Business.Signer.Resources.Exceptions;
using Daltetec.ElRecept.Signer.Initialization;
using Daltetec.ElRecept.Signer.Model;
using Daltetec.ElRecept.Signer.Server;
using Daltetec.ElRecept.Signer.Windows;
using Lornemex.Sellanor.Clients.Signer.Business;
using Lornemex.Sellanor.Clients.Signer.Model;

namespace Daltetec.ElRecept.Signer.Business
{
    /// <summary>
    /// Signs what the page asks for with a certificate of the current user, after the user confirms
    /// the request.
    /// </summary>
    public class SignatureManager
    {
        /// <summary>
        /// Compared with the chosen certificate's key algorithm; other certificates are rejected,
        /// since both signing paths cast the private key to RSACryptoServiceProvider.
        /// </summary>
        private const string RsaKeyAlgorithm = "1.2.840.113549.1.1.1";

        /// <summary>
        /// Its only use here is to turn on the guid check in CheckRequest when it is not null.
        /// </summary>
        private readonly Sign _sign;

        /// <summary>
        /// A manager without a Sign behavior serves the program itself, not a page, and does not
        /// check the request guid.
        /// </summary>
        public SignatureManager(Sign sign)
        {
            _sign = sign;
        }

        /// <summary>
        /// A new random key and salt, base64.
        /// </summary>
        public KeyData GenerateEncryptingKey(RequestData requestData)
        {
            CheckRequest(requestData);
            // A 32-byte key and a 16-byte salt become 44 and 24 base64 characters.
            var rawData = new KeyRawData { key = new byte[32], salt = new byte[16] };
            using (var random = RandomNumberGenerator.Create())
            {
                random.GetBytes(rawData.key);
                random.GetBytes(rawData.salt);
            }
            return new KeyData { key = Convert.ToBase64String(rawData.key), salt = Convert.ToBase64String(rawData.salt) };
        }

        /// <summary>
        /// Signs the base64 data of Digest.
        /// </summary>
        public ResponseData PodepsatData(RequestData requestData)
        {
            CheckRequest(requestData);
            // A Digest that is not valid base64 makes FromBase64String throw FormatException
            // before any dialog opens.
            return Podepsat(requestData, Convert.FromBase64String(requestData.Digest), null);
        }

        /// <summary>
        /// Signs the text of Json.
        /// </summary>
        public ResponseData PodepsatJsonData(RequestData requestData)
        {
            CheckRequest(requestData);
            return Podepsat(requestData, Encoding.UTF8.GetBytes(requestData.Json), null);
        }

        /// <summary>
        /// Signs the PDF document that Digest holds in base64; the signature is the signed document.
        /// </summary>
        public ResponseData PodepsatPdf(RequestData requestData)
        {
            CheckRequest(requestData);
            // The same Digest field, but passed as pdfData, which selects the PDF path both in the
            // dialog and in the signing step.
            return Podepsat(requestData, null, Convert.FromBase64String(requestData.Digest));
        }

        private void CheckRequest(RequestData requestData)
        {
            // The guid must equal the RequestGuid in the current initializer's Arguments.
            if (_sign != null && requestData.DataGuid != WpfClientInitializer.Current.Arguments.RequestGuid)
                throw new SigningException(Common.EXC_INVALID_REQUEST_GUID);
        }

        /// <summary>
        /// A closed dialog or certificate picker answers a response without a signature.
        /// </summary>
        private ResponseData Podepsat(RequestData requestData, byte[] data, byte[] pdfData)
        {
            // ViewData is optional; left empty it stays null, and the window model then builds no
            // tabs.
            var viewData = string.IsNullOrEmpty(requestData.ViewData) ? null : ViewData.DeserializeViewData(Convert.FromBase64String(requestData.ViewData));
            var certificates = GetCertificates();
            // The offered certificate is the first one whose subject names equal the request's
            // FirstName and Surname; only when none matches does the picker open before the
            // dialog.
            var certificate = certificates.Cast<X509Certificate2>().FirstOrDefault(c => IsRequestedSigner(c, requestData)) ?? SelectCertificate(certificates);
            if (certificate == null)
                return new ResponseData();

            bool pouzitPrednastavenyCertifikat;
            PdfMetadata pdfMetadata;
            // Any dialog result other than true, including null, counts as a cancel.
            if (SignatureRequestWindow2.ShowDialog(requestData, viewData, pdfData, certificate, out pouzitPrednastavenyCertifikat, out pdfMetadata) != true)
                return new ResponseData();
            // The user declined the offered certificate, so the picker opens again over the same
            // collection.
            if (!pouzitPrednastavenyCertifikat)
                certificate = SelectCertificate(certificates);
            if (certificate == null)
                return new ResponseData();
            // Checked after the final choice, so a certificate picked in the second picker is
            // checked too.
            if (certificate.GetKeyAlgorithm() != RsaKeyAlgorithm)
                throw new SigningException(Common.EXC_UNSUPPORTED_CERT_ALGORITHM);

            // The data path hashes with SHA-256 and signs with the key. The PDF path uses the
            // reason confirmed in the dialog, no location, and the signer's full name as creator,
            // and it puts a visible mark on page 1. The null key makes DefaultPdfSigner use the
            // certificate's own key.
            var signature = pdfData == null
                ? ((RSACryptoServiceProvider)certificate.PrivateKey).SignData(data, "SHA256")
                : new DefaultPdfSigner(certificate, null, pdfMetadata.Duvod, null,
                    SignatureRequestWindowModel.CreateCertificateInfo(certificate).SignerFullName, true).Sign(pdfData, 1);
            return new ResponseData { signature = Convert.ToBase64String(signature), certificate = Convert.ToBase64String(certificate.RawData) };
        }

        private static bool IsRequestedSigner(X509Certificate2 certificate, RequestData requestData)
        {
            var certificateInfo = SignatureRequestWindowModel.CreateCertificateInfo(certificate);
            // Both names must match exactly; a certificate without a given name yields null, which
            // matches only a null FirstName.
            return certificateInfo.SignerFirstName == requestData.FirstName && certificateInfo.SignerSurname == requestData.Surname;
        }

        /// <summary>
        /// The time-valid certificates with a private key in the current user's personal store.
        /// </summary>
        private static X509Certificate2Collection GetCertificates()
        {
            var store = new X509Store(StoreName.My, StoreLocation.CurrentUser);
            store.Open(OpenFlags.ReadOnly);
            try
            {
                var certificates = new X509Certificate2Collection();
                // With validOnly false, Find filters only by validity at the local current time
                // and builds no chain; certificates without a private key are skipped because they
                // cannot sign.
                foreach (var certificate in store.Certificates.Find(X509FindType.FindByTimeValid, DateTime.Now, false))
                    if (certificate.HasPrivateKey)
                        certificates.Add(certificate);
                return certificates;
            }
            finally
            {
                // The store is closed even when Find throws.
                store.Close();
            }
        }

        private static X509Certificate2 SelectCertificate(X509Certificate2Collection certificates)
        {
            var selected = X509Certificate2UI.SelectFromCollection(certificates, Common.UI_SELECT_CERTIFICATE,
                Common.UI_SELECT_CERTIFICATE_DESCRIPTION, X509SelectionFlag.SingleSelection);
            // Cancelling the picker, or an empty collection, leaves no selection and so returns
            // null.
            return selected.Count > 0 ? selected[0] : null;
        }
    }
}
