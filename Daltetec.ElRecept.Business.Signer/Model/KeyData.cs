/*
 * Pairs a key with its salt, as strings in KeyData and as raw bytes in KeyRawData.
 */
using System;

namespace Daltetec.ElRecept.Business.Signer.Model
{
    public class KeyData
    {
        public string key;
        public string salt;
    }

    public struct KeyRawData
    {
        public byte[] key;
        public byte[] salt;

        public string ToString()
        {
            // Both arrays must be set, because Convert.ToBase64String throws on a null array.
            return Convert.ToBase64String(key) + ", " + Convert.ToBase64String(salt);
        }
    }
}
