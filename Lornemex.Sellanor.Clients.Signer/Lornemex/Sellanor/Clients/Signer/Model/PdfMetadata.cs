using System.ComponentModel.DataAnnotations;

namespace Lornemex.Sellanor.Clients.Signer.Model
{
    /// <summary>
    /// What the signature of a PDF document says of itself.
    /// </summary>
    public class PdfMetadata
    {
        /// <summary>
        /// The reason for signing.
        /// </summary>
        [Required]
        public string Duvod { get; set; }
    }
}
