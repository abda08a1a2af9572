using Aquasoft.Core.UI.Metadata;
using Aquasoft.Core.UI.Metadata.Formatting;
using Daltetec.ElRecept.Business.Signer.Model;

namespace Daltetec.ElRecept.Business.Signer.Model.Formatters
{
    /// <summary>
    /// класс для языка
    /// </summary>
    public partial class LanguageMemberFormatter : EnumFormatter
    {
    }
}
