/*
 * Pairs a signature string with a certificate string as public fields.
 */
namespace Daltetec.ElRecept.Business.Signer.Model
{
    public class ResponseData
    {
        public string signature;
        public string certificate;
    }
}
