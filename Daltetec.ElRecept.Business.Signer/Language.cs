/*
 * Lists two language values, cs and en, each carrying resource-based UI metadata from Options.
 */
namespace Daltetec.ElRecept.Business.Signer
{
    using Aquasoft.Core.UI.Metadata.Attributes;

    public enum Language
    {
        [ResourceEnumUIMetadata(typeof(Options), Cultures = "en")]
        cs = 0,
        [ResourceEnumUIMetadata(typeof(Options), Cultures = "en")]
        en = 1,
    }
}
