/*
 * Base WebSocket behavior for the signer's local server: it limits which browser origins may
 * connect, restarts the client-connected timer on each incoming message, sends replies as JSON,
 * and reports errors. Signing failures are logged and, while the socket is open, sent back to the
 * client as a user message. Any other error is shown in a message box. Failures inside this error
 * handling are only logged.
 */
using System;
using System.Windows;
using Aquasoft.Core.Aspects;
using Aquasoft.Core.Logging;
using Aquasoft.Core.Logging.Attributes;
using Newtonsoft.Json;
using Daltetec.ElRecept.Business.Signer.Resources;
using Daltetec.ElRecept.Business.Signer.Resources.Exceptions;
using Daltetec.ElRecept.Signer.Initialization;
using Daltetec.ElRecept.Signer.Server.Exceptions;
using WebSocketSharp;

namespace Daltetec.ElRecept.Signer.Server
{
    public abstract class WebSocketBehavior : WebSocketSharp.Server.WebSocketBehavior
    {
        private static readonly object log = LoggingService.Service.CreateLogger(typeof(WebSocketBehavior));

        protected WebSocketBehavior()
        {
            // Setting the validator in the constructor makes every derived behavior check the
            // Origin header during the handshake, and a false result rejects the connection.
            OriginValidator = ValidateRequestOrigin;
        }

        [Log]
        private static bool ValidateRequestOrigin(string header)
        {
            if (string.IsNullOrEmpty(header))
                return false;
            if (header == "http://" + Lornemex.Sellanor.Clients.Signer.Properties.Settings.Default.WebSocketServerDomain)
                return true;
            Uri origin;
            if (!Uri.TryCreate(header, UriKind.Absolute, out origin))
                return false;
            if (string.Equals(origin.Host, "localhost", StringComparison.OrdinalIgnoreCase))
                return true;
            if (!string.Equals(origin.Scheme, Uri.UriSchemeHttps, StringComparison.OrdinalIgnoreCase))
                return false;

            // Only HTTPS origins reach here; the leading dot keeps a host such as "evilsellanor.cz"
            // from matching, while "app.sellanor.cz" does.
            return origin.Host.EndsWith(".sellanor.cz", StringComparison.OrdinalIgnoreCase)
                || origin.Host.EndsWith(".sellanor.gov.cz", StringComparison.OrdinalIgnoreCase);
        }

        protected override void OnMessage(MessageEventArgs e)
        {
            base.OnMessage(e);
            // Every message restarts the client-connected timer before the behavior handles it.
            WpfClientInitializer.Current.ResetTimerClientConnected();
        }

        protected void SendObject(object obj)
        {
            // Json.NET serializes the object with its default settings, and the result is sent as
            // a text frame.
            Send(JsonConvert.SerializeObject(obj));
        }

        protected override void OnError(ErrorEventArgs e)
        {
            try
            {
                if (e.Exception is SigningException)
                {
                    if (LoggingService.Service.IsErrorEnabled(log))
                    {
                        LoggingService.Service.Error(log, "Error occured during signing e-prescription request:", e.Exception);
                    }

                    // Sending only while the socket is open avoids writing to a closed connection;
                    // the exception's message becomes the payload.
                    if (State == WebSocketState.Open)
                    {
                        SendObject(new UserMessage<string>(e.Exception.Message));
                    }
                }
                else
                {
                    // Errors other than signing failures go to a modal dialog on the signer's
                    // machine instead of to the client.
                    MessageBox.Show(e.Exception.Message, Common.ERROR,
                                                            MessageBoxButton.OK, MessageBoxImage.Error);
                }
            }
            catch (Exception ex)
            {
                // Catching here keeps an exception from the send or the dialog from escaping the
                // error handler.
                if (LoggingService.Service.IsErrorEnabled(log))
                {
                    LoggingService.Service.Error(log, "Error occured during handling server error:", ex);
                }
            }
        }
    }
}
