/*
 * Tests that DefaultPdfSigner signs a freshly made two-page PDF so that its embedded CMS signature
 * verifies over the signed byte range. One test builds the signer from PKCS#12 bytes and a
 * password, the other from an X509Certificate2 and its RSA key. VerifySignature does the shared
 * checking: it reads /ByteRange, joins the two covered spans, decodes the hex /Contents gap
 * between them and verifies the single signer. Each test then searches the returned PDF text for
 * the reason, the location and, where asked for, the visible mark's rectangle on the chosen page.
 */
using System;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using System.Text.RegularExpressions;
using Lornemex.Sellanor.Clients.Signer.Business;
using Org.BouncyCastle.Cms;
using Org.BouncyCastle.X509;
using PdfSharp.Pdf;
using Xunit;

namespace Signer.Tests
{
    public class PdfSignerTests
    {
        /// <summary>
        /// Builds an unsigned PDF with two blank pages so that the tests can place a mark on page 2
        /// or page 1; passing false to Save leaves the stream open so that ToArray can still read
        /// it.
        /// </summary>
        private static byte[] CreatePdf()
        {
            var document = new PdfDocument();
            document.AddPage();
            document.AddPage();
            using (var stream = new MemoryStream())
            {
                document.Save(stream, false);
                return stream.ToArray();
            }
        }

        /// <summary>
        /// Verifies the CMS signature over the byte range of the signed PDF and returns the PDF as text.
        /// </summary>
        private static string VerifySignature(byte[] signedPdf)
        {
            // ISO-8859-1 maps each byte to exactly one char, so string offsets equal byte offsets
            // and the ByteRange numbers index both the text and the bytes.
            var text = Encoding.GetEncoding("ISO-8859-1").GetString(signedPdf);
            var range = Regex.Match(text, @"/ByteRange\s*\[\s*(\d+)\s+(\d+)\s+(\d+)\s+(\d+)\s*\]").Groups;
            int start1 = int.Parse(range[1].Value), length1 = int.Parse(range[2].Value);
            int start2 = int.Parse(range[3].Value), length2 = int.Parse(range[4].Value);
            // The second span must end exactly at the end of the file; for example, a range [0 840
            // 9034 1200] requires a file of 10234 bytes.
            Assert.Equal(signedPdf.Length, start2 + length2);
            var signedBytes = signedPdf.Skip(start1).Take(length1).Concat(signedPdf.Skip(start2).Take(length2)).ToArray();
            // The gap between the end of the first span and the start of the second holds the
            // /Contents hex string; trimming removes its angle brackets and any surrounding
            // spaces.
            var hex = text.Substring(start1 + length1, start2 - start1 - length1).Trim('<', '>', ' ');
            // Each pair of hex digits becomes one byte; because of the integer division, an odd
            // trailing digit would be dropped.
            var contents = Enumerable.Range(0, hex.Length / 2).Select(i => Convert.ToByte(hex.Substring(i * 2, 2), 16)).ToArray();

            // The signature is detached, so the signed content is supplied separately as the
            // joined spans, and Verify checks the digest over exactly those bytes.
            var cms = new CmsSignedData(new CmsProcessableByteArray(signedBytes), contents);
            // Single fails the test unless the CMS holds exactly one signer, and on the next line
            // exactly one certificate matching that signer.
            var signer = cms.GetSignerInfos().GetSigners().Cast<SignerInformation>().Single();
            var certificate = cms.GetCertificates("Collection").GetMatches(signer.SignerID).Cast<X509Certificate>().Single();
            Assert.True(signer.Verify(certificate));
            Assert.Equal("Pavel Svoboda", certificate.SubjectDN.GetValueList(Org.BouncyCastle.Asn1.X509.X509Name.CN)[0]);
            return text;
        }

        [Fact]
        public void SignsThroughPkcs12WithAVisibleMark()
        {
            var signer = new DefaultPdfSigner(TestCertificate.Pkcs12, TestCertificate.Password, "Podpis receptu", "Praha", "Signer", true);

            var text = VerifySignature(signer.Sign(CreatePdf(), 2));

            Assert.Contains("/Reason(Podpis receptu)", text);
            Assert.Contains("/Location(Praha)", text);
            // Captures the object number of the second reference in the first /Kids array, which
            // is the second page, so that the annotation's /P reference can be matched against it.
            var secondPage = Regex.Match(text, @"/Kids\s*\[\s*\d+ 0 R\s+(\d+) 0 R").Groups[1].Value;
            // The visible mark must point to that page and occupy the rectangle from 50,50 to
            // 150,100.
            Assert.Matches(@"/P " + secondPage + @" 0 R\s*/Rect\s*\[\s*50\s+50\s+150\s+100\s*\]", text);
        }

        [Fact]
        public void SignsThroughX509CertificateWithItsRsaKeyWithoutAMark()
        {
            var certificate = TestCertificate.Load();
            // The cast throws if the loaded private key is exposed as any type other than
            // RSACryptoServiceProvider.
            var signer = new DefaultPdfSigner(certificate, (RSACryptoServiceProvider)certificate.PrivateKey, "Podpis dat", "Brno", null, false);

            var text = VerifySignature(signer.Sign(CreatePdf(), 1));

            Assert.Contains("/Reason(Podpis dat)", text);
            Assert.Contains("/Location(Brno)", text);
            // With the mark flag set to false, no rectangle starting at 50 50 may appear anywhere
            // in the file.
            Assert.DoesNotMatch(@"/Rect\s*\[\s*50\s+50", text);
        }
    }
}
