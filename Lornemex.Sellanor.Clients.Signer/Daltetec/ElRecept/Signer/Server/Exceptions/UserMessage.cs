namespace Daltetec.ElRecept.Signer.Server.Exceptions
{
    /// <summary>
    /// A message for the user of the page that sent the request, e.g. why signing failed.
    /// </summary>
    public class UserMessage<T>
    {
        public T userMessage;

        public UserMessage(T userMessage)
        {
            this.userMessage = userMessage;
        }
    }
}
