/*
 * Loads a PKCS#12 archive from bytes and exposes its private key and certificate chain as
 * BouncyCastle objects. Only the constructors that take bytes parse the archive; the parameterless
 * one leaves Akp and Chain null, and setting File or Password later does not parse again. The
 * password defaults to an empty string.
 */
using System.IO;
using Org.BouncyCastle.Crypto;
using Org.BouncyCastle.Pkcs;
using Org.BouncyCastle.X509;

namespace Lornemex.Sellanor.Clients.Signer.Business
{
    public class BouncyPkcsCertificateDefinition
    {
        private AsymmetricKeyParameter akp;
        private X509Certificate[] chain;
        private byte[] file;
        private string password = "";

        public BouncyPkcsCertificateDefinition() { }

        public BouncyPkcsCertificateDefinition(byte[] cfile)
        {
            file = cfile;
            this.processCert();
        }

        public BouncyPkcsCertificateDefinition(byte[] cfile, string cpassword)
        {
            this.file = cfile;
            this.Password = cpassword;
            this.processCert();
        }

        public X509Certificate[] Chain
        {
            get { return chain; }
        }

        public AsymmetricKeyParameter Akp
        {
            get { return akp; }
        }

        public string Password
        {
            get
            {
                return password;
            }

            set
            {
                this.password = value;
            }
        }

        public byte[] File
        {
            get { return file; }
            set { file = value; }
        }

        private void processCert()
        {
            string alias = null;
            // The archive is opened with the current password, so a null Password makes
            // ToCharArray throw here.
            Pkcs12Store pfxFile = new Pkcs12Store(new MemoryStream(this.file), this.password.ToCharArray());

            // The loop stops at the first alias that holds a private key; if no entry holds one,
            // alias is left as the last alias enumerated.
            foreach (string entryAlias in pfxFile.Aliases)
            {
                alias = entryAlias;
                if (pfxFile.IsKeyEntry(alias))
                    break;
            }

            akp = pfxFile.GetKey(alias).Key;

            // find the certificate chain
            X509CertificateEntry[] chainI = pfxFile.GetCertificateChain(alias);
            // The chain entries are copied, in the store's order, into plain certificates so that
            // callers can pass them straight to the signer.
            this.chain = new X509Certificate[chainI.Length];
            for (int chainIdx = 0; chainIdx < chainI.Length; ++chainIdx)
                chain[chainIdx] = chainI[chainIdx].Certificate;

        }
    }
}
