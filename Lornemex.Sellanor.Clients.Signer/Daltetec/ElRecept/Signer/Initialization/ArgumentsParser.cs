using Aquasoft.Core.Aspects;
using System;
using System.Net;
using Aquasoft.Core.Logging.Attributes;

namespace Daltetec.ElRecept.Signer.Initialization
{
    public class ArgumentsParser
    {
        public const string PROTOCOL_NAME = "erpsign://";

        private readonly string _argument;

        private string _requestGuid;
        
        private int _serverPort;

        private int _connectionTimeout;

        private int _signatureTimeout;
        
        private bool _testingMode;

        public string RequestGuid => _requestGuid;

        public int ServerPort => _serverPort;
        
        /// <summary>
        /// An unset, zero or negative value falls back to 20.
        /// </summary>
        public int ConnectionTimeout => _connectionTimeout > 0 ? _connectionTimeout : 20;

        /// <summary>
        /// Same fallback rule, with a default of 120.
        /// </summary>
        public int SignatureTimeout => _signatureTimeout > 0 ? _signatureTimeout : 120;

        public bool TestingMode => _testingMode;

        public ArgumentsParser(string argument)
        {
            _argument = argument;
        }

        [Log(LoggingStages = MethodBoundaryStage.Entry | MethodBoundaryStage.Exit | MethodBoundaryStage.Success | MethodBoundaryStage.Exception)]
        public ArgumentsParser Parse()
        {
            // Removes the prefix wherever it appears in the string, not only at the start.
            var input = _argument.Replace(PROTOCOL_NAME, "");
            var parts = input.Split(new char[] { '?' }, StringSplitOptions.RemoveEmptyEntries);

            for (int i = 0; i < parts.Length; i++)
            {
                var values = parts[i].Split(new char[] { '=' });

                // Keys match case-sensitively. Unknown keys are ignored, and a repeated key keeps
                // its last value.
                switch (values[0])
                {
                    case "port":
                        // A known key with no '=' throws IndexOutOfRangeException. Anything after
                        // a second '=' is dropped.
                        _serverPort = int.Parse(values[1]);
                        break;

                    case "guid":
                        _requestGuid = values[1];
                        break;

                    case "connectiontimeout":
                        _connectionTimeout = int.Parse(values[1]);
                        break;

                    case "signaturetimeout":
                        _signatureTimeout = int.Parse(values[1]);
                        break;

                    case "testingMode":
                        _testingMode = bool.Parse(values[1]);
                        break;
                }
            }

            // The port must be 1 to 65535. A missing port stays 0 and is rejected.
            if (ServerPort <= 0 || ServerPort > IPEndPoint.MaxPort)
                throw new ApplicationException("Invalid port specified.");

            if (string.IsNullOrEmpty(RequestGuid))
                throw new ApplicationException("Invalid request guid specified.");

            return this;
        }
    }
}
