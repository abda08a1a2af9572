/*
 * Parses the link given as the first argument, then starts a loopback WebSocket server with the
 * Sign service at /Sign, a tray icon whose right click opens a context menu, and a one-shot timer
 * that shuts the application down unless testing mode is on. ResetTimerClientConnected pushes that
 * deadline back, and Exit tears the three down. Current is set before parsing, so it exists even
 * when Init fails.
 */
using System;
using System.Drawing;
using System.Globalization;
using System.Net;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using Daltetec.ElRecept.Business.Signer;
using Daltetec.ElRecept.Business.Signer.Resources;
using Daltetec.ElRecept.Signer.Server;
using Lornemex.Sellanor.Clients.Signer;
using WebSocketSharp.Server;
using NotifyIcon = System.Windows.Forms.NotifyIcon;
using MouseButtons = System.Windows.Forms.MouseButtons;

namespace Daltetec.ElRecept.Signer.Initialization
{
    /// <summary>
    /// Starts the signer from its erpsign:// link: the WebSocket server for the page, the tray icon
    /// and the timer that ends the program when the page stops talking to it.
    /// </summary>
    public class WpfClientInitializer : WpfClientInitializerBase
    {
        private ArgumentsParser _arguments;
        private WebSocketServer _server;
        private NotifyIcon _notifyIcon;
        private Timer _timerClientConnected;

        public static WpfClientInitializer Current { get; private set; }

        /// <summary>
        /// The arguments of the link the program was started with.
        /// </summary>
        public ArgumentsParser Arguments => _arguments;

        public bool IsTestingMode => _arguments.TestingMode;

        public override void Init(string[] args)
        {
            base.Init(args);
            Current = this;

            try
            {
                // An empty args array fails here too, with IndexOutOfRangeException, and lands in
                // the same catch as a link that cannot be parsed.
                _arguments = new ArgumentsParser(args[0]).Parse();
            }
            catch (Exception)
            {
                MessageBox.Show(Common.EXC_INVALID_APP_ARGUMENTS, Common.ERROR, MessageBoxButton.OK, MessageBoxImage.Error);
                Application.Current.Shutdown();
                // Returning leaves the server, icon and timer null. Exit checks for that, but
                // ResetTimerClientConnected needs Init to have got past this point.
                return;
            }

            // Loopback only, so connections come from this machine alone, on the port the link
            // names.
            _server = new WebSocketServer(IPAddress.Loopback, _arguments.ServerPort);
            _server.AddWebSocketService<Sign>("/Sign");
            _server.Start();

            var menu = (ContextMenu)Application.Current.FindResource(
                Daltetec.ElRecept.Business.Signer.Properties.Settings.Default.Environment == "Development" ? "DevelopmentTrayMenu" : "TrayMenu");
            var iconStream = typeof(App).Assembly.GetManifestResourceStream(typeof(App).Namespace + ".icons.app_32.png");
            _notifyIcon = new NotifyIcon
            {
                Icon = Icon.FromHandle(new Bitmap(iconStream).GetHicon()),
                Text = Common.UI_APP_TITLE,
                Visible = true,
            };
            _notifyIcon.MouseUp += (sender, e) =>
            {
                if (e.Button == MouseButtons.Right)
                    menu.IsOpen = true;
            };

            // A due time in milliseconds with Timeout.Infinite as the period makes the timer fire
            // once. A ConnectionTimeout of 30 ends the program 30000 ms after start unless the
            // timer is reset. The callback runs on a thread-pool thread.
            _timerClientConnected = new Timer(OnTimerClientConnectedElapsed, null, _arguments.ConnectionTimeout * 1000, Timeout.Infinite);
        }

        /// <summary>
        /// Gives the page SignatureTimeout seconds more before the program ends.
        /// </summary>
        public void ResetTimerClientConnected()
        {
            // Change restarts the countdown from now and keeps it one-shot: a SignatureTimeout of
            // 120 gives 120000 ms.
            _timerClientConnected.Change(_arguments.SignatureTimeout * 1000, Timeout.Infinite);
        }

        public void Exit()
        {
            _timerClientConnected?.Dispose();
            _server?.Stop();
            if (_notifyIcon != null)
            {
                _notifyIcon.Visible = false;
                _notifyIcon.Dispose();
            }
        }

        /// <summary>
        /// Saves the language in the options and uses it from now on.
        /// </summary>
        public void ChangeLanguage(string lang)
        {
            options.Language = lang;
            options.Save();
            var culture = new CultureInfo(lang);
            // The defaults reach threads started later that set no culture of their own. The
            // current thread already has its culture, so it is set separately below.
            CultureInfo.DefaultThreadCurrentCulture = CultureInfo.DefaultThreadCurrentUICulture = culture;
            Thread.CurrentThread.CurrentCulture = Thread.CurrentThread.CurrentUICulture = culture;
        }

        private void OnTimerClientConnectedElapsed(object state)
        {
            // Shutdown must run on the UI thread, so the call is marshalled from the timer's
            // thread through the dispatcher. In testing mode the timeout leaves the program
            // running.
            if (!IsTestingMode)
                Application.Current.Dispatcher.Invoke(() => Application.Current.Shutdown());
        }
    }
}
