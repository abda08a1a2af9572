using Aquasoft.Core.Logging.ObjectLogFormatters;

namespace Daltetec.ElRecept.Signer.Logging
{
    /// <summary>
    /// Provides a log string representing a WebSocket message.
    /// </summary>
    public class MessageEventLogFormatter : IObjectLogFormatter
    {
        /// <inheritdoc />
        public string Log(object o) => ((WebSocketSharp.MessageEventArgs)o).Data;
    }
}
