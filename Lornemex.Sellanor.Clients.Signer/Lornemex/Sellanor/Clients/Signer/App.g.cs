#pragma warning disable 1591

namespace Lornemex.Sellanor.Clients.Signer {
    /// <summary>
    /// App
    /// </summary>
    public class App : System.Windows.Application, System.Windows.Markup.IComponentConnector {
        
        private Daltetec.ElRecept.Signer.Initialization.WpfClientInitializer _initializer;
        
        private bool _contentLoaded;
        
        /// <summary>
        /// OnStartup
        /// </summary>
        protected override void OnStartup(System.Windows.StartupEventArgs e)
        {
            base.OnStartup(e);
            Aquasoft.Core.Logging.LoggingService.Service = new Aquasoft.Core.Logging.Log4Net.Log4NetLoggingService(true);
            Daltetec.ElRecept.Business.Signer.WpfClientInitializerBase.ConfigureLogging();
            _initializer = new Daltetec.ElRecept.Signer.Initialization.WpfClientInitializer();
            _initializer.Init(e.Args);
        }
        
        protected override void OnExit(System.Windows.ExitEventArgs e)
        {
            base.OnExit(e);
            _initializer.Exit();
        }
        
        private void MenuItemExit_OnClick(object sender, System.Windows.RoutedEventArgs e)
        {
            Shutdown();
        }
        
        private void MenuItemLog_OnClick(object sender, System.Windows.RoutedEventArgs e)
        {
            System.Diagnostics.Process.Start( new System.Diagnostics.ProcessStartInfo( Daltetec.ElRecept.Business.Signer.WpfClientInitializerBase.GetLocalLogPath() ) { UseShellExecute = true } );
        }
        
        private void MenuItemCzech_OnClick(object sender, System.Windows.RoutedEventArgs e)
        {
            _initializer.ChangeLanguage("cs");
        }
        
        private void MenuItemEnglish_OnClick(object sender, System.Windows.RoutedEventArgs e)
        {
            _initializer.ChangeLanguage("en-US");
        }
        
        private void MenuItemDemoRequest_OnClick(object sender, System.Windows.RoutedEventArgs e)
        {
            try
            {
                global::Daltetec.ElRecept.Business.Signer.Model.ViewData viewData = new global::Daltetec.ElRecept.Business.Signer.Model.ViewData();
                global::Daltetec.ElRecept.Business.Signer.Model.ViewDataTab generalTab = new global::Daltetec.ElRecept.Business.Signer.Model.ViewDataTab();
                generalTab.Title = new global::Daltetec.ElRecept.Business.Signer.Model.ViewDataLocalizableText();
                generalTab.Title.Texts = new Daltetec.ElRecept.Business.Signer.Model.ViewDataLocalizableTextItem[] {new Daltetec.ElRecept.Business.Signer.Model.ViewDataLocalizableTextItem() { Text = "Data obecná" }, new Daltetec.ElRecept.Business.Signer.Model.ViewDataLocalizableTextItem() { Text = "Generic data", Lang = "en" }};
                global::Daltetec.ElRecept.Business.Signer.Model.ViewDataTab attachmentsTab = new global::Daltetec.ElRecept.Business.Signer.Model.ViewDataTab();
                attachmentsTab.Title = new global::Daltetec.ElRecept.Business.Signer.Model.ViewDataLocalizableText();
                attachmentsTab.Title.Texts = new Daltetec.ElRecept.Business.Signer.Model.ViewDataLocalizableTextItem[] {new Daltetec.ElRecept.Business.Signer.Model.ViewDataLocalizableTextItem() { Text = "Přílohy" }, new Daltetec.ElRecept.Business.Signer.Model.ViewDataLocalizableTextItem() { Text = "Attachments", Lang = "en" }};
                viewData.Tabs = new Daltetec.ElRecept.Business.Signer.Model.ViewDataTab[] {generalTab, attachmentsTab};
                viewData.Description = new Daltetec.ElRecept.Business.Signer.Model.ViewDataLocalizableText(new Daltetec.ElRecept.Business.Signer.Model.ViewDataLocalizableTextItem[] {new Daltetec.ElRecept.Business.Signer.Model.ViewDataLocalizableTextItem("Zde bude popis operace podepsání.", null), new Daltetec.ElRecept.Business.Signer.Model.ViewDataLocalizableTextItem("Here will be a description for signing operation.", "en")});
                generalTab.Items = new Daltetec.ElRecept.Business.Signer.Model.ViewDataItem[] {new Daltetec.ElRecept.Business.Signer.Model.ViewDataItem(), new Daltetec.ElRecept.Business.Signer.Model.ViewDataItem(), new Daltetec.ElRecept.Business.Signer.Model.ViewDataItem(), new Daltetec.ElRecept.Business.Signer.Model.ViewDataItem(), new Daltetec.ElRecept.Business.Signer.Model.ViewDataItem(), new Daltetec.ElRecept.Business.Signer.Model.ViewDataItem(), new Daltetec.ElRecept.Business.Signer.Model.ViewDataItem(), new Daltetec.ElRecept.Business.Signer.Model.ViewDataItem(), new Daltetec.ElRecept.Business.Signer.Model.ViewDataItem(), new Daltetec.ElRecept.Business.Signer.Model.ViewDataItem(), new Daltetec.ElRecept.Business.Signer.Model.ViewDataItem(), new Daltetec.ElRecept.Business.Signer.Model.ViewDataItem(), new Daltetec.ElRecept.Business.Signer.Model.ViewDataItem(), new Daltetec.ElRecept.Business.Signer.Model.ViewDataItem(), new Daltetec.ElRecept.Business.Signer.Model.ViewDataItem(), new Daltetec.ElRecept.Business.Signer.Model.ViewDataItem(), new Daltetec.ElRecept.Business.Signer.Model.ViewDataItem(), new Daltetec.ElRecept.Business.Signer.Model.ViewDataItem(), new Daltetec.ElRecept.Business.Signer.Model.ViewDataItem(), new Daltetec.ElRecept.Business.Signer.Model.ViewDataItem(), new Daltetec.ElRecept.Business.Signer.Model.ViewDataItem()};
                generalTab.Items[0].Caption = new Daltetec.ElRecept.Business.Signer.Model.ViewDataLocalizableText(new Daltetec.ElRecept.Business.Signer.Model.ViewDataLocalizableTextItem[] {new Daltetec.ElRecept.Business.Signer.Model.ViewDataLocalizableTextItem("Jméno", null), new Daltetec.ElRecept.Business.Signer.Model.ViewDataLocalizableTextItem("First name", "en")});
                generalTab.Items[0].Value = "Tomáš";
                generalTab.Items[0].Type = Daltetec.ElRecept.Business.Signer.Model.ViewDataValueType.Text;
                generalTab.Items[1].Caption = new Daltetec.ElRecept.Business.Signer.Model.ViewDataLocalizableText(new Daltetec.ElRecept.Business.Signer.Model.ViewDataLocalizableTextItem[] {new Daltetec.ElRecept.Business.Signer.Model.ViewDataLocalizableTextItem("Příjmení", null), new Daltetec.ElRecept.Business.Signer.Model.ViewDataLocalizableTextItem("Surname", "en")});
                generalTab.Items[1].Value = "Dvořák";
                generalTab.Items[1].Type = Daltetec.ElRecept.Business.Signer.Model.ViewDataValueType.Text;
                generalTab.Items[2].Caption = new Daltetec.ElRecept.Business.Signer.Model.ViewDataLocalizableText(new Daltetec.ElRecept.Business.Signer.Model.ViewDataLocalizableTextItem[] {new Daltetec.ElRecept.Business.Signer.Model.ViewDataLocalizableTextItem("Datum narození", null), new Daltetec.ElRecept.Business.Signer.Model.ViewDataLocalizableTextItem("Birth date", "en")});
                generalTab.Items[2].Value = new System.DateTime( 1980, 4, 15 ).ToString("s");
                generalTab.Items[2].Type = Daltetec.ElRecept.Business.Signer.Model.ViewDataValueType.Date;
                generalTab.Items[3].Caption = new Daltetec.ElRecept.Business.Signer.Model.ViewDataLocalizableText(new Daltetec.ElRecept.Business.Signer.Model.ViewDataLocalizableTextItem[] {new Daltetec.ElRecept.Business.Signer.Model.ViewDataLocalizableTextItem("Čas příchodu", null), new Daltetec.ElRecept.Business.Signer.Model.ViewDataLocalizableTextItem("Arrival time", "en")});
                generalTab.Items[3].Value = global::System.DateTime.Now.ToString("s");
                generalTab.Items[3].Type = Daltetec.ElRecept.Business.Signer.Model.ViewDataValueType.DateTime;
                generalTab.Items[4].Caption = new Daltetec.ElRecept.Business.Signer.Model.ViewDataLocalizableText(new Daltetec.ElRecept.Business.Signer.Model.ViewDataLocalizableTextItem[] {new Daltetec.ElRecept.Business.Signer.Model.ViewDataLocalizableTextItem("Hmotnost", null), new Daltetec.ElRecept.Business.Signer.Model.ViewDataLocalizableTextItem("Weight", "en")});
                generalTab.Items[4].Value = 70.6;
                generalTab.Items[4].Type = Daltetec.ElRecept.Business.Signer.Model.ViewDataValueType.Number;
                generalTab.Items[5].Caption = new Daltetec.ElRecept.Business.Signer.Model.ViewDataLocalizableText(new Daltetec.ElRecept.Business.Signer.Model.ViewDataLocalizableTextItem[] {new Daltetec.ElRecept.Business.Signer.Model.ViewDataLocalizableTextItem("Výška", null), new Daltetec.ElRecept.Business.Signer.Model.ViewDataLocalizableTextItem("Height", "en")});
                generalTab.Items[5].Value = 172;
                generalTab.Items[5].Type = Daltetec.ElRecept.Business.Signer.Model.ViewDataValueType.Number;
                generalTab.Items[6].Caption = new Daltetec.ElRecept.Business.Signer.Model.ViewDataLocalizableText(new Daltetec.ElRecept.Business.Signer.Model.ViewDataLocalizableTextItem[] {new Daltetec.ElRecept.Business.Signer.Model.ViewDataLocalizableTextItem("Adresa", null), new Daltetec.ElRecept.Business.Signer.Model.ViewDataLocalizableTextItem("Address", "en")});
                generalTab.Items[6].Value = "Zelenohorská hooodně dloouhá uuulice 2342/23, Praha - Žížaloves, 145 00";
                generalTab.Items[6].Type = Daltetec.ElRecept.Business.Signer.Model.ViewDataValueType.Text;
                generalTab.Items[6].Colspan = 2;
                generalTab.Items[7].Caption = new Daltetec.ElRecept.Business.Signer.Model.ViewDataLocalizableText(new Daltetec.ElRecept.Business.Signer.Model.ViewDataLocalizableTextItem[] {new Daltetec.ElRecept.Business.Signer.Model.ViewDataLocalizableTextItem("Jméno", null), new Daltetec.ElRecept.Business.Signer.Model.ViewDataLocalizableTextItem("First name", "en")});
                generalTab.Items[7].Value = "Tomáš";
                generalTab.Items[7].Type = Daltetec.ElRecept.Business.Signer.Model.ViewDataValueType.Text;
                generalTab.Items[8].Caption = new Daltetec.ElRecept.Business.Signer.Model.ViewDataLocalizableText(new Daltetec.ElRecept.Business.Signer.Model.ViewDataLocalizableTextItem[] {new Daltetec.ElRecept.Business.Signer.Model.ViewDataLocalizableTextItem("Příjmení", null), new Daltetec.ElRecept.Business.Signer.Model.ViewDataLocalizableTextItem("Surname", "en")});
                generalTab.Items[8].Value = "Dvořák";
                generalTab.Items[8].Type = Daltetec.ElRecept.Business.Signer.Model.ViewDataValueType.Text;
                generalTab.Items[9].Caption = new Daltetec.ElRecept.Business.Signer.Model.ViewDataLocalizableText(new Daltetec.ElRecept.Business.Signer.Model.ViewDataLocalizableTextItem[] {new Daltetec.ElRecept.Business.Signer.Model.ViewDataLocalizableTextItem("Datum narození", null), new Daltetec.ElRecept.Business.Signer.Model.ViewDataLocalizableTextItem("Birth date", "en")});
                generalTab.Items[9].Value = new System.DateTime( 1980, 4, 15 ).ToString("s");
                generalTab.Items[9].Type = Daltetec.ElRecept.Business.Signer.Model.ViewDataValueType.Date;
                generalTab.Items[10].Caption = new Daltetec.ElRecept.Business.Signer.Model.ViewDataLocalizableText(new Daltetec.ElRecept.Business.Signer.Model.ViewDataLocalizableTextItem[] {new Daltetec.ElRecept.Business.Signer.Model.ViewDataLocalizableTextItem("Čas příchodu", null), new Daltetec.ElRecept.Business.Signer.Model.ViewDataLocalizableTextItem("Arrival time", "en")});
                generalTab.Items[10].Value = global::System.DateTime.Now.ToString("s");
                generalTab.Items[10].Type = Daltetec.ElRecept.Business.Signer.Model.ViewDataValueType.DateTime;
                generalTab.Items[11].Caption = new Daltetec.ElRecept.Business.Signer.Model.ViewDataLocalizableText(new Daltetec.ElRecept.Business.Signer.Model.ViewDataLocalizableTextItem[] {new Daltetec.ElRecept.Business.Signer.Model.ViewDataLocalizableTextItem("Hmotnost", null), new Daltetec.ElRecept.Business.Signer.Model.ViewDataLocalizableTextItem("Weight", "en")});
                generalTab.Items[11].Value = 70.6;
                generalTab.Items[11].Type = Daltetec.ElRecept.Business.Signer.Model.ViewDataValueType.Number;
                generalTab.Items[11].Format ="BMI: {0}";
                generalTab.Items[12].Caption = new Daltetec.ElRecept.Business.Signer.Model.ViewDataLocalizableText(new Daltetec.ElRecept.Business.Signer.Model.ViewDataLocalizableTextItem[] {new Daltetec.ElRecept.Business.Signer.Model.ViewDataLocalizableTextItem("Výška", null), new Daltetec.ElRecept.Business.Signer.Model.ViewDataLocalizableTextItem("Height", "en")});
                generalTab.Items[12].Value = 172;
                generalTab.Items[12].Type = Daltetec.ElRecept.Business.Signer.Model.ViewDataValueType.Number;
                generalTab.Items[13].Caption = new Daltetec.ElRecept.Business.Signer.Model.ViewDataLocalizableText(new Daltetec.ElRecept.Business.Signer.Model.ViewDataLocalizableTextItem[] {new Daltetec.ElRecept.Business.Signer.Model.ViewDataLocalizableTextItem("Adresa", null), new Daltetec.ElRecept.Business.Signer.Model.ViewDataLocalizableTextItem("Address", "en")});
                generalTab.Items[13].Value = "Zelenohorská hooodně dloouhá uuulice 2342/23, Praha - Žížaloves, 145 00";
                generalTab.Items[13].Type = Daltetec.ElRecept.Business.Signer.Model.ViewDataValueType.Text;
                generalTab.Items[13].Colspan = 2;
                generalTab.Items[14].Caption = new Daltetec.ElRecept.Business.Signer.Model.ViewDataLocalizableText(new Daltetec.ElRecept.Business.Signer.Model.ViewDataLocalizableTextItem[] {new Daltetec.ElRecept.Business.Signer.Model.ViewDataLocalizableTextItem("Jméno", null), new Daltetec.ElRecept.Business.Signer.Model.ViewDataLocalizableTextItem("First name", "en")});
                generalTab.Items[14].Value = "Tomáš";
                generalTab.Items[14].Type = Daltetec.ElRecept.Business.Signer.Model.ViewDataValueType.Text;
                generalTab.Items[15].Caption = new Daltetec.ElRecept.Business.Signer.Model.ViewDataLocalizableText(new Daltetec.ElRecept.Business.Signer.Model.ViewDataLocalizableTextItem[] {new Daltetec.ElRecept.Business.Signer.Model.ViewDataLocalizableTextItem("Příjmení", null), new Daltetec.ElRecept.Business.Signer.Model.ViewDataLocalizableTextItem("Surname", "en")});
                generalTab.Items[15].Value = "Dvořák";
                generalTab.Items[15].Type = Daltetec.ElRecept.Business.Signer.Model.ViewDataValueType.Text;
                generalTab.Items[16].Caption = new Daltetec.ElRecept.Business.Signer.Model.ViewDataLocalizableText(new Daltetec.ElRecept.Business.Signer.Model.ViewDataLocalizableTextItem[] {new Daltetec.ElRecept.Business.Signer.Model.ViewDataLocalizableTextItem("Datum narození", null), new Daltetec.ElRecept.Business.Signer.Model.ViewDataLocalizableTextItem("Birth date", "en")});
                generalTab.Items[16].Value = new System.DateTime( 1980, 4, 15 ).ToString("s");
                generalTab.Items[16].Type = Daltetec.ElRecept.Business.Signer.Model.ViewDataValueType.Date;
                generalTab.Items[17].Caption = new Daltetec.ElRecept.Business.Signer.Model.ViewDataLocalizableText(new Daltetec.ElRecept.Business.Signer.Model.ViewDataLocalizableTextItem[] {new Daltetec.ElRecept.Business.Signer.Model.ViewDataLocalizableTextItem("Čas příchodu", null), new Daltetec.ElRecept.Business.Signer.Model.ViewDataLocalizableTextItem("Arrival time", "en")});
                generalTab.Items[17].Value = global::System.DateTime.Now.ToString("s");
                generalTab.Items[17].Type = Daltetec.ElRecept.Business.Signer.Model.ViewDataValueType.DateTime;
                generalTab.Items[18].Caption = new Daltetec.ElRecept.Business.Signer.Model.ViewDataLocalizableText(new Daltetec.ElRecept.Business.Signer.Model.ViewDataLocalizableTextItem[] {new Daltetec.ElRecept.Business.Signer.Model.ViewDataLocalizableTextItem("Hmotnost", null), new Daltetec.ElRecept.Business.Signer.Model.ViewDataLocalizableTextItem("Weight", "en")});
                generalTab.Items[18].Value = 70.6;
                generalTab.Items[18].Type = Daltetec.ElRecept.Business.Signer.Model.ViewDataValueType.Number;
                generalTab.Items[19].Caption = new Daltetec.ElRecept.Business.Signer.Model.ViewDataLocalizableText(new Daltetec.ElRecept.Business.Signer.Model.ViewDataLocalizableTextItem[] {new Daltetec.ElRecept.Business.Signer.Model.ViewDataLocalizableTextItem("Výška", null), new Daltetec.ElRecept.Business.Signer.Model.ViewDataLocalizableTextItem("Height", "en")});
                generalTab.Items[19].Value = 172;
                generalTab.Items[19].Type = Daltetec.ElRecept.Business.Signer.Model.ViewDataValueType.Number;
                generalTab.Items[20].Caption = new Daltetec.ElRecept.Business.Signer.Model.ViewDataLocalizableText(new Daltetec.ElRecept.Business.Signer.Model.ViewDataLocalizableTextItem[] {new Daltetec.ElRecept.Business.Signer.Model.ViewDataLocalizableTextItem("Adresa", null), new Daltetec.ElRecept.Business.Signer.Model.ViewDataLocalizableTextItem("Address", "en")});
                generalTab.Items[20].Value = "Zelenohorská hooodně dloouhá uuulice 2342/23, Praha - Žížaloves, 145 00";
                generalTab.Items[20].Type = Daltetec.ElRecept.Business.Signer.Model.ViewDataValueType.Text;
                generalTab.Items[20].Colspan = 2;
                attachmentsTab.Items = new Daltetec.ElRecept.Business.Signer.Model.ViewDataItem[] {new Daltetec.ElRecept.Business.Signer.Model.ViewDataItem(), new Daltetec.ElRecept.Business.Signer.Model.ViewDataItem()};
                attachmentsTab.Items[0].Caption = new Daltetec.ElRecept.Business.Signer.Model.ViewDataLocalizableText(new Daltetec.ElRecept.Business.Signer.Model.ViewDataLocalizableTextItem[] {new Daltetec.ElRecept.Business.Signer.Model.ViewDataLocalizableTextItem("Název souboru", null), new Daltetec.ElRecept.Business.Signer.Model.ViewDataLocalizableTextItem("File name", "en")});
                attachmentsTab.Items[0].Value = "skolka.xls";
                attachmentsTab.Items[0].Type = Daltetec.ElRecept.Business.Signer.Model.ViewDataValueType.Text;
                attachmentsTab.Items[1].Caption = new Daltetec.ElRecept.Business.Signer.Model.ViewDataLocalizableText(new Daltetec.ElRecept.Business.Signer.Model.ViewDataLocalizableTextItem[] {new Daltetec.ElRecept.Business.Signer.Model.ViewDataLocalizableTextItem("Aplikace", null), new Daltetec.ElRecept.Business.Signer.Model.ViewDataLocalizableTextItem("Application", "en")});
                attachmentsTab.Items[1].Value = "MS Excel";
                attachmentsTab.Items[1].Type = Daltetec.ElRecept.Business.Signer.Model.ViewDataValueType.Text;
                global::Daltetec.ElRecept.Business.Signer.Model.RequestData request = new global::Daltetec.ElRecept.Business.Signer.Model.RequestData {DataGuid="xxyyzz",FirstName="Pavel",Surname="Svoboda",Digest=global::System.Convert.ToBase64String(global::System.IO.File.ReadAllBytes("d:\\poukaz.pdf ")),ViewData=global::System.Convert.ToBase64String(GetViewDataBytes(viewData)),Json="{root: { prvni:ano, druhy:ne } }"};
                global::Daltetec.ElRecept.Signer.Business.SignatureManager manager = new global::Daltetec.ElRecept.Signer.Business.SignatureManager(null);
                global::Daltetec.ElRecept.Business.Signer.Model.KeyData key = manager.GenerateEncryptingKey(request);
                System.Windows.MessageBox.Show( key.key + global::System.Environment.NewLine + global::System.Environment.NewLine + key.salt );
                global::Daltetec.ElRecept.Business.Signer.Model.ResponseData response = manager.PodepsatPdf(request);
                if (!string.IsNullOrEmpty(response.signature))
                {
                    global::System.Windows.MessageBox.Show( "Signature:" + global::System.Environment.NewLine + response.signature + global::System.Environment.NewLine + "Certificate:" + global::System.Environment.NewLine + response.certificate );
                }
            }
            catch (global::System.Exception ex)
            {
                System.Windows.MessageBox.Show( global::Aquasoft.Core.Utils.ExceptionUtils.GetCompleteExceptionMessage(ex), "Chyba", System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Hand );
            }
        }
        
        private byte[] GetViewDataBytes(global::Daltetec.ElRecept.Business.Signer.Model.ViewData viewData)
        {
            string json = global::Newtonsoft.Json.JsonConvert.SerializeObject(viewData);
            return global::System.Text.Encoding.UTF8.GetBytes(json);
        }
        
        /// <summary>
        /// InitializeComponent
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("PresentationBuildTasks", "6.0.14.32")]
        public void InitializeComponent()
        {
            if (_contentLoaded) {
                return;
            }
            _contentLoaded = true;
            global::System.Uri resourceLocater = new global::System.Uri("/Lornemex.Sellanor.Clients.Signer;component/app.xaml", System.UriKind.Relative);
            global::System.Windows.Application.LoadComponent(this, resourceLocater);
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("PresentationBuildTasks", "6.0.14.32")]
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Never)]
        void System.Windows.Markup.IComponentConnector.Connect(int connectionId, object target)
        {
            switch (connectionId)
            {
                case 1:
                    ((System.Windows.Controls.MenuItem)(target)).Click += new System.Windows.RoutedEventHandler(this.MenuItemCzech_OnClick);
                    return;
                case 2:
                    ((System.Windows.Controls.MenuItem)(target)).Click += new System.Windows.RoutedEventHandler(this.MenuItemEnglish_OnClick);
                    return;
                case 3:
                    ((System.Windows.Controls.MenuItem)(target)).Click += new System.Windows.RoutedEventHandler(this.MenuItemLog_OnClick);
                    return;
                case 4:
                    ((System.Windows.Controls.MenuItem)(target)).Click += new System.Windows.RoutedEventHandler(this.MenuItemDemoRequest_OnClick);
                    return;
                case 5:
                    ((System.Windows.Controls.MenuItem)(target)).Click += new System.Windows.RoutedEventHandler(this.MenuItemExit_OnClick);
                    return;
                case 6:
                    ((System.Windows.Controls.MenuItem)(target)).Click += new System.Windows.RoutedEventHandler(this.MenuItemCzech_OnClick);
                    return;
                case 7:
                    ((System.Windows.Controls.MenuItem)(target)).Click += new System.Windows.RoutedEventHandler(this.MenuItemEnglish_OnClick);
                    return;
                case 8:
                    ((System.Windows.Controls.MenuItem)(target)).Click += new System.Windows.RoutedEventHandler(this.MenuItemLog_OnClick);
                    return;
                case 9:
                    ((System.Windows.Controls.MenuItem)(target)).Click += new System.Windows.RoutedEventHandler(this.MenuItemExit_OnClick);
                    return;
            }
            this._contentLoaded = true;
        }
        
        /// <summary>
        /// Application Entry Point.
        /// </summary>
        [global::System.STAThreadAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("PresentationBuildTasks", "6.0.14.32")]
        public static void Main()
        {
            App app = new global::Lornemex.Sellanor.Clients.Signer.App();
            app.InitializeComponent();
            app.Run();
        }
    }
}

#pragma warning restore 1591
