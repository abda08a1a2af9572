/*
 * Shows a modal dialog for confirming a signing request and returns the user's choices. The static
 * ShowDialog builds a SignatureRequestWindowModel from the request, view data, PDF bytes and
 * certificate, and shows the window. After the window closes, it copies the model's
 * PouzitPrednastavenyCertifikat and PdfMetadata to its out parameters. The two sign buttons set
 * that flag and close the dialog with a true result. The PDF button writes the document to a
 * temporary file and opens it in the shell.
 */
using System;
using System.IO;
using System.Linq;
using System.Security.Cryptography.X509Certificates;
using System.Windows;
using System.Windows.Media.Imaging;
using Aquasoft.Core.Validation;
using Daltetec.ElRecept.Business.Signer.Model;
using Daltetec.ElRecept.Signer.Model;
using Daltetec.ElRecept.Signer.UI.UIBuilding;
using Lornemex.Sellanor.Clients.Signer;
using Lornemex.Sellanor.Clients.Signer.Model;

namespace Daltetec.ElRecept.Signer.Windows
{
    /// <summary>
    /// Interaction logic for SignatureRequestWindow2.xaml
    /// </summary>
    public partial class SignatureRequestWindow2
    {
        public SignatureRequestWindow2(SignatureRequestWindowModel viewModel)
        {
            // The icon is an embedded resource whose name is built from App's namespace, so the
            // resource path follows that namespace.
            Icon = BitmapFrame.Create(GetType().Assembly.GetManifestResourceStream(typeof(App).Namespace + ".icons.app_32.png"));
            ViewDataUILayout = new EntityTableLayout();
            // The layout, DataContext and ViewModel are set before InitializeComponent, so they
            // are in place when the markup loads.
            DataContext = ViewModel = viewModel;
            InitializeComponent();
        }

        public SignatureRequestWindowModel ViewModel { get; set; }

        public object ViewDataUILayout { get; }

        public static bool? ShowDialog(RequestData requestData, ViewData viewData, byte[] pdfData, X509Certificate2 certifikat, out bool pouzitPrednastavenyCertifikat, out PdfMetadata pdfMetadata)
        {
            var viewModel = new SignatureRequestWindowModel(requestData, viewData, pdfData, certifikat);
            // Only the two sign buttons set DialogResult to true, and closing the window any other
            // way yields false. The out values are copied in either case, so callers must check
            // the result.
            var result = new SignatureRequestWindow2(viewModel).ShowDialog();
            pouzitPrednastavenyCertifikat = viewModel.PouzitPrednastavenyCertifikat;
            pdfMetadata = viewModel.PdfMetadata;
            return result;
        }

        private void SignButton_OnClick(object sender, RoutedEventArgs e)
        {
            try
            {
                // Validate throws ValidationException when the model is invalid; the flag is then
                // left unchanged and the dialog stays open.
                ViewModel.Validate();
                ViewModel.PouzitPrednastavenyCertifikat = true;
                DialogResult = true;
            }
            catch (ValidationException ex)
            {
                // Each validation message is localized through the view model and shown one per
                // line.
                MessageBox.Show(string.Join(Environment.NewLine, ex.ValidationResult.Localize(localizationProvider: ViewModel).Select(v => v.Message)), Daltetec.ElRecept.Business.Signer.Resources.Common.ERROR, MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        private void SignOtherButton_OnClick(object sender, RoutedEventArgs e)
        {
            // Closes without validating, unlike the Sign button.
            ViewModel.PouzitPrednastavenyCertifikat = false;
            DialogResult = true;
        }

        private void PdfButton_OnClick(object sender, RoutedEventArgs e)
        {
            // A data request has no PDF to show.
            if (ViewModel.Data == null)
                return;
            // A new name ending in ".pdf", so the shell opens the file with the PDF viewer.
            var tempFileName = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".pdf");
            File.WriteAllBytes(tempFileName, ViewModel.Data);
            var process = System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo(tempFileName) { UseShellExecute = true });
            // Process.Start can return null when the shell hands the file to an already running
            // viewer; then the temp file is deleted when the dialog closes, unless the viewer holds it.
            if (process != null)
            {
                process.EnableRaisingEvents = true;
                process.Exited += (o, args) => File.Delete(tempFileName);
            }
            else
                Closed += (o, args) => { try { File.Delete(tempFileName); } catch (IOException) { } };
        }
    }

    public class ViewDataTabViewModel
    {
        public ViewDataTab TabData { get; set; }

        public Aquasoft.Core.UI.Metadata.EntityUIMetadata EntityUIMetadata { get; set; }
    }
}
