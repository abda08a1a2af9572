/*
 * Holds the state of one signature request window: the request, the data shown to the user, the
 * bytes to sign and the signed result, the confirmation flag, the PDF metadata and the tabs. UI
 * metadata for the certificate and the PDF metadata is built on first read and then reused. The
 * PDF metadata's UI metadata both supplies captions through GetCaption and drives
 * ValidatePdfMetadata. Each ViewDataTab is turned into a read-only metadata whose members bind by
 * path to the tab's items. The version text joins the assembly version, the process bitness and a
 * suffix taken from the configured environment.
 */
using Aquasoft.Core.Model;
using Aquasoft.Core.Resources;
using Aquasoft.Core.UI.Metadata;
using Aquasoft.Core.UI.Metadata.Validators;
using Aquasoft.Core.Utils;
using Daltetec.ElRecept.Business.Signer.Model;
using Daltetec.ElRecept.Business.Signer.Properties;
using Daltetec.ElRecept.Business.Signer.Resources;
using Daltetec.ElRecept.Signer.UI;
using Daltetec.ElRecept.Signer.UI.Formatting;
using Daltetec.ElRecept.Signer.Windows;
using Lornemex.Sellanor.Clients.Signer.Model;
using System;

namespace Daltetec.ElRecept.Signer.Model
{
    /// <summary>
    /// A model for the signature request window.
    /// </summary>
    public partial class SignatureRequestWindowModel : ICaptionProvider
    {
        /// <summary>
        /// Cache for CertificateUIMetadata, filled on the first read of that property.
        /// </summary>
        private EntityUIMetadata _certificateUIMetadata;
        /// <summary>
        /// Cache for PdfMetadataUIMetadata, filled on the first read of that property.
        /// </summary>
        private EntityUIMetadata _pdfMetadataUIMetadata;
        private ResourceDictionary _resources;
        private readonly bool _isDataSignatureRequest;
        private RequestData _requestData;
        private ViewData _viewData;
        private byte[] _data;
        private byte[] _signedData;
        private ViewDataTabViewModel[] _tabs;
        private readonly CertificateInfo _certificateInfo;
        private bool _confirmed;
        private PdfMetadata _pdfMetadata;
        private int _selectedTabIndex;

        /// <summary>
        /// Resources used by the window.
        /// </summary>
        public ResourceDictionary Resources
        {
            get
            {
                // The dictionary is built over Common.ResourceManager on first access, and every
                // later read returns that same instance.
                if (_resources == null)
                    _resources = new ResourceDictionary(new[] { Common.ResourceManager });
                return _resources;
            }
        }

        /// <summary>
        /// Information about the signing certificate.
        /// </summary>
        public CertificateInfo CertificateInfo => _certificateInfo;

        /// <summary>
        /// UI metadata of the certificate information.
        /// </summary>
        public EntityUIMetadata CertificateUIMetadata
        {
            get
            {
                // Built once, then cached, so any changes made to the returned metadata persist
                // for the life of this model.
                if (_certificateUIMetadata == null)
                    _certificateUIMetadata = CreateCertificateUIMetadata();
                return _certificateUIMetadata;
            }
        }

        /// <summary>
        /// Metadata of the signed PDF document.
        /// </summary>
        public PdfMetadata PdfMetadata
        {
            get { return _pdfMetadata; }
            set { _pdfMetadata = value; }
        }

        /// <summary>
        /// UI metadata of the PDF document metadata.
        /// </summary>
        public EntityUIMetadata PdfMetadataUIMetadata
        {
            get
            {
                // Built lazily and cached, so GetCaption and ValidatePdfMetadata work against the
                // same metadata instance.
                if (_pdfMetadataUIMetadata == null)
                    _pdfMetadataUIMetadata = CreatePdfMetadataUIMetadata();
                return _pdfMetadataUIMetadata;
            }
        }

        /// <summary>
        /// The signature request.
        /// </summary>
        public RequestData RequestData
        {
            get { return _requestData; }
            set { _requestData = value; }
        }

        /// <summary>
        /// Data displayed to the user.
        /// </summary>
        public ViewData ViewData
        {
            get { return _viewData; }
            set { _viewData = value; }
        }

        /// <summary>
        /// Tabs displayed to the user.
        /// </summary>
        public ViewDataTabViewModel[] Tabs
        {
            get { return _tabs; }
            set { _tabs = value; }
        }

        /// <summary>
        /// Data to be signed.
        /// </summary>
        public byte[] Data
        {
            get { return _data; }
            set { _data = value; }
        }

        /// <summary>
        /// Signed data.
        /// </summary>
        public byte[] SignedData
        {
            get { return _signedData; }
            set { _signedData = value; }
        }

        /// <summary>
        /// Whether the request has been confirmed.
        /// </summary>
        public bool Confirmed
        {
            get { return _confirmed; }
            set { _confirmed = value; }
        }

        /// <summary>
        /// Index of the selected tab.
        /// </summary>
        public int SelectedTabIndex
        {
            get { return _selectedTabIndex; }
            set { _selectedTabIndex = value; }
        }

        /// <summary>
        /// The platform of the running process.
        /// </summary>
        public string RuntimePlatformText
        {
            get
            {
                // This checks the bitness of the running process, not of the OS: a 32-bit process
                // on 64-bit Windows returns "x86".
                if (Environment.Is64BitProcess)
                    return "x64";
                return "x86";
            }
        }

        /// <summary>
        /// Suffix of the version according to the environment.
        /// </summary>
        public string VersionSuffix
        {
            get
            {
                // An empty suffix is the default. Any environment value other than exactly
                // "Development" or "Testing" keeps it, including null or a different letter case,
                // because string == is an ordinal, case-sensitive comparison.
                string suffix = "";
                string environment = Settings.Default.Environment;
                if (environment == "Development")
                    suffix = "D";
                else if (environment == "Testing")
                    suffix = "T";
                return suffix;
            }
        }

        /// <summary>
        /// Text with the application version.
        /// </summary>
        public string VersionText =>
            Common.VERZE + ": " + GetType().Assembly.GetName().Version.ToString(3) + " " + RuntimePlatformText + " " + VersionSuffix;

        /// <inheritdoc />
        public string GetCaption(Type type, string propertyName)
        {
            // Only PdfMetadata members get a caption from the UI metadata. For any other type, the
            // property name itself is returned as the caption.
            if (type == typeof(PdfMetadata))
                return PdfMetadataUIMetadata[propertyName].Caption;
            return propertyName;
        }

        /// <summary>
        /// Validates the PDF document metadata.
        /// </summary>
        public void ValidatePdfMetadata()
        {
            // Validates the current PdfMetadata against the member rules held in the lazily built
            // PDF UI metadata.
            ValidationHelpers.Validate(new MetadataEntityValidator(), PdfMetadata, PdfMetadataUIMetadata);
        }

        private EntityUIMetadata CreateCertificateUIMetadata()
        {
            // The whole certificate entity is made read-only after the default metadata is built,
            // so its fields are shown but cannot be edited.
            EntityUIMetadata metadata = EntityUIMetadata.CreateDefault(typeof(CertificateInfo), false);
            metadata.EditMode = MemberEditMode.ReadOnly;
            return metadata;
        }

        private EntityUIMetadata CreatePdfMetadataUIMetadata()
        {
            return EntityUIMetadata.CreateDefault(typeof(PdfMetadata), false);
        }

        private ViewDataTabViewModel CreateTabViewModel(ViewDataTab tab)
        {
            // The property name TabData matters, because the member paths built in
            // CreateTabMetadata start with "TabData." and resolve against this view model.
            return new ViewDataTabViewModel
            {
                TabData = tab,
                EntityUIMetadata = CreateTabMetadata(tab)
            };
        }

        private EntityUIMetadata CreateTabMetadata(ViewDataTab tab)
        {
            // ViewData is a precondition even though the tab is passed in directly. Without it, a
            // NullReferenceException is thrown before any metadata is built.
            if (ViewData == null)
                throw new NullReferenceException("SignatureRequestWindow.ViewData must not be null.");

            EntityUIMetadata metadata = new EntityUIMetadata(typeof(ViewDataItem));
            metadata.Caption = tab.Title?.LocalizedText;
            int index = 0;
            // A null Items array is treated as empty, which gives metadata with no members. The
            // index advances once per item, so the first item binds to "TabData.Items[0].Value"
            // and the second to "TabData.Items[1].Value". A missing caption becomes a single
            // space, and a missing Colspan becomes 1.
            foreach (ViewDataItem item in ArrayUtils.NullToEmpty(tab.Items))
            {
                metadata.AddMember(new SignerMemberUIMetadata(
                    metadata,
                    string.Format("TabData.Items[{0}].Value", index++),
                    item.Caption?.LocalizedText ?? " ",
                    item.Colspan.GetValueOrDefault(1),
                    new ViewDataMemberFormatter(item)));
            }
            // Read-only is set after all members have been added, so the whole tab is displayed
            // but cannot be edited.
            metadata.EditMode = MemberEditMode.ReadOnly;
            return metadata;
        }
    }
}
