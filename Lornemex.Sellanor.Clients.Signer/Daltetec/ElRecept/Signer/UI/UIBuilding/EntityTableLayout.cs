/*
 * Behaves exactly as EntitySimpleLayout; only the type name differs.
 */
using Aquasoft.Core.UI.UIBuilding.Wpf;

namespace Daltetec.ElRecept.Signer.UI.UIBuilding
{
    public class EntityTableLayout : EntitySimpleLayout
    {
    }
}
