using System.Linq;
using System.Security.Cryptography.X509Certificates;
using Aquasoft.Core.Utils;
using Daltetec.ElRecept.Business.Signer.Model;
using Daltetec.ElRecept.Business.Signer.Resources;
using Lornemex.Sellanor.Clients.Signer.Model;
using Org.BouncyCastle.Asn1.X509;
using Org.BouncyCastle.Security;

namespace Daltetec.ElRecept.Signer.Model
{
    public partial class SignatureRequestWindowModel
    {
        /// <summary>
        /// A model for a request to sign data, or a PDF document when pdfData is given.
        /// </summary>
        public SignatureRequestWindowModel(RequestData requestData, ViewData viewData, byte[] pdfData, X509Certificate2 certificate)
        {
            _requestData = requestData;
            _viewData = viewData;
            _data = pdfData;
            _isDataSignatureRequest = pdfData == null;
            _certificateInfo = CreateCertificateInfo(certificate);
            _tabs = ArrayUtils.NullToEmpty(viewData?.Tabs).Select(CreateTabViewModel).ToArray();
            if (!_isDataSignatureRequest)
                _pdfMetadata = new PdfMetadata { Duvod = Common.UI_SIGNATURE_PRESCRIPTION_REQUEST };
        }

        /// <summary>
        /// True when the user signs with the offered certificate, false when with another one.
        /// </summary>
        public bool PouzitPrednastavenyCertifikat { get; set; }

        /// <summary>
        /// Validates what the user confirms: the PDF metadata of a PDF request.
        /// </summary>
        public void Validate()
        {
            if (!_isDataSignatureRequest)
                ValidatePdfMetadata();
        }

        /// <summary>
        /// The signer's names from the given name and surname of the certificate's subject.
        /// </summary>
        internal static CertificateInfo CreateCertificateInfo(X509Certificate2 certificate)
        {
            var subject = DotNetUtilities.FromX509Certificate(certificate).SubjectDN;
            return new CertificateInfo
            {
                SerialNumber = certificate.SerialNumber,
                SignerFirstName = subject.GetValueList(X509Name.GivenName).Cast<string>().FirstOrDefault(),
                SignerSurname = subject.GetValueList(X509Name.Surname).Cast<string>().FirstOrDefault(),
                NotValidAfter = certificate.NotAfter,
                SubjectDn = certificate.Subject,
            };
        }
    }
}
