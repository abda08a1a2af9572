using System;

namespace Daltetec.ElRecept.Business.Signer.Resources.Exceptions
{
    /// <summary>
    /// A signing error whose message is shown to the user on the page that asked for the signature.
    /// </summary>
    public class SigningException : Exception
    {
        public SigningException(string message) : base(message)
        {
        }
    }
}
