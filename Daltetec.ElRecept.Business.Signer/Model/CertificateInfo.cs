/*
 * Carries certificate details as plain settable values, marked serializable and read-only in its
 * UI metadata, and joins the two name parts into one full name on each read. Nothing is validated,
 * so any field may stay null.
 */
namespace Daltetec.ElRecept.Business.Signer.Model
{
    using System;
    using Aquasoft.Core.UI.Metadata.Attributes;
    using Aquasoft.Core.UI.Metadata;

    [Serializable]
    [ResourceEntityUIMetadata(Cultures = "en", EditMode = MemberEditMode.ReadOnly)]
    public class CertificateInfo
	{
		private string serialNumber;
		private string signerSurname;
		private string signerFirstName;
		private string signerRole;
		/// <summary>
		/// A non-nullable DateTime, so it reads as DateTime.MinValue until something sets it.
		/// </summary>
		private DateTime notValidAfter;
		private string subjectDn;

        public string SerialNumber
        {
            get { return serialNumber; }
            set { serialNumber = value; }
        }

        public string SignerSurname
        {
            get { return signerSurname; }
            set { signerSurname = value; }
        }

        public string SignerFirstName
        {
            get { return signerFirstName; }
            set { signerFirstName = value; }
        }

        public string SignerRole
        {
            get { return signerRole; }
            set { signerRole = value; }
        }

        public DateTime NotValidAfter
        {
            get { return notValidAfter; }
            set { notValidAfter = value; }
        }

        public string SubjectDn
        {
            get { return subjectDn; }
            set { subjectDn = value; }
        }

        public string SignerFullName
        {
            // string.Join treats a null part as empty, so first name "X" with no surname gives "X
            // " with a trailing space, and both missing give a single space.
            get { return string.Join(" ", new string[] { SignerFirstName, SignerSurname }); }
        }
    }
}
