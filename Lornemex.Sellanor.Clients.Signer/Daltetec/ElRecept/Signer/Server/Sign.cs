/*
 * Serves a WebSocket endpoint that answers each text message from a client. Three literal probes
 * are answered at once, and any other message is parsed as JSON into a RequestData whose Command
 * picks a SignatureManager call; the result goes back as a serialized object. The signing commands
 * run synchronously on the WPF dispatcher thread, so the socket thread waits for them. The
 * exitOnClose flag links OnMessage to OnClose: once a JSON request has been parsed outside
 * development and testing mode, closing the connection shuts the application down.
 */
using System;
using System.Windows;
using System.Windows.Threading;
using Aquasoft.Core.Aspects;
using Aquasoft.Core.Logging.Attributes;
using Newtonsoft.Json;
using Daltetec.ElRecept.Business.Signer.Model;
using Daltetec.ElRecept.Signer.Business;
using Daltetec.ElRecept.Signer.Initialization;
using WebSocketSharp;
using WebSocketSharp.Server;

namespace Daltetec.ElRecept.Signer.Server
{
    public partial class Sign : WebSocketBehavior
    {
        /// <summary>
        /// Created once per Sign instance and given this behavior, so it works for this session.
        /// </summary>
        private readonly SignatureManager signatureManager;
        private bool exitOnClose;

        public Sign()
        {
            signatureManager = new SignatureManager(this);
        }

        [Log]
        protected override void OnMessage(MessageEventArgs e)
        {
            base.OnMessage(e);
            // Cleared on every message, so a session whose last message is a probe, or fails JSON
            // parsing, does not shut the application down on close.
            exitOnClose = false;

            if (e.Data == "hello")
            {
                Send("OK");
                return;
            }

            if (e.Data == "\"hello\"")
            {
                SendObject(new { result = "OK" });
                return;
            }

            if (e.Data == "\"version\"")
            {
                SendObject(new { version = GetType().Assembly.GetName().Version.ToString(3) });
                return;
            }

            var requestData = JsonConvert.DeserializeObject<RequestData>(e.Data);
            // Set after parsing succeeds but before the command is checked, so even an unknown
            // command, which gets no reply, arms the shutdown.
            exitOnClose = Daltetec.ElRecept.Business.Signer.Properties.Settings.Default.Environment != "Development" && !WpfClientInitializer.Current.IsTestingMode;

            if (requestData.Command == "key")
            {
                SendObject(signatureManager.GenerateEncryptingKey(requestData));
                return;
            }

            if (requestData.Command == "signData")
            {
                // Invoke blocks until the delegate has finished on the UI thread. The state check
                // skips the reply if the client closed during signing, and exceptions go to Error
                // instead of out of the dispatcher call.
                Application.Current.Dispatcher.Invoke(DispatcherPriority.Normal,
                    (Action)(() =>
                    {
                        try
                        {
                            var responseData = signatureManager.PodepsatData(requestData);
                            if (State == WebSocketState.Open)
                                SendObject(responseData);
                        }
                        catch (Exception ex)
                        {
                            Error(ex.Message, ex);
                        }
                    }));
                return;
            }

            if (requestData.Command == "signJson")
            {
                Application.Current.Dispatcher.Invoke(DispatcherPriority.Normal,
                    (Action)(() =>
                    {
                        try
                        {
                            var responseData = signatureManager.PodepsatJsonData(requestData);
                            if (State == WebSocketState.Open)
                                SendObject(responseData);
                        }
                        catch (Exception ex)
                        {
                            Error(ex.Message, ex);
                        }
                    }));
                return;
            }

            if (requestData.Command == "signPdf")
            {
                Application.Current.Dispatcher.Invoke(DispatcherPriority.Normal,
                    (Action)(() =>
                    {
                        try
                        {
                            var responseData = signatureManager.PodepsatPdf(requestData);
                            if (State == WebSocketState.Open)
                                SendObject(responseData);
                        }
                        catch (Exception ex)
                        {
                            Error(ex.Message, ex);
                        }
                    }));
            }
        }

        [Log(LoggingStages = MethodBoundaryStage.Entry | MethodBoundaryStage.Success | MethodBoundaryStage.Exception | MethodBoundaryStage.Exit)]
        protected override void OnClose(CloseEventArgs e)
        {
            base.OnClose(e);

            // Send is the highest dispatcher priority, and any exception from Shutdown is ignored.
            if (exitOnClose)
                Application.Current.Dispatcher.Invoke(DispatcherPriority.Send, new Action(() =>
                {
                    // ReSharper disable once EmptyGeneralCatchClause
                    try
                    {
                        Application.Current.Shutdown();
                    }
                    catch { }
                }));
        }
    }
}
