/*
 * Holds one request's values as nine public string fields, with no validation or other logic.
 */
namespace Daltetec.ElRecept.Business.Signer.Model
{
    public class RequestData
    {
        public string Command;
        public string DataGuid;
        public string Digest;
        public string Json;
        public string FirstName;
        public string Surname;
        public string Prescription;
        public string ViewData;
        public string Version;
    }
}
