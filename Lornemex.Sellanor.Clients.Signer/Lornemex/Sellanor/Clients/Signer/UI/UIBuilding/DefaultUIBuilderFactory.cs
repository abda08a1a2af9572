/*
 * Customises the base WPF UI builder factory so that member labels get no postfix and mark
 * required fields with DefaultWpfMemberUIDecorator.
 */
using System.Windows;
using Aquasoft.Core;
using Aquasoft.Core.UI.UIBuilding.Wpf;
using Daltetec.ElRecept.Business.Signer;

namespace Lornemex.Sellanor.Clients.Signer.UI.UIBuilding
{
    public class DefaultUIBuilderFactory : Aquasoft.Core.UI.UIBuilding.Wpf.DefaultUIBuilderFactory
    {
        public DefaultUIBuilderFactory()
        {
            // Clearing the inherited postfix leaves labels without any suffix added by the base
            // factory.
            labelPostfix = null;
        }

        public override Aquasoft.Core.UI.UIBuilding.MemberUIBuilder CreateMemberLabelUIBuilder(Aquasoft.Core.UI.Metadata.MemberUIMetadata memberMetadata)
        {
            var result = base.CreateMemberLabelUIBuilder(memberMetadata);
            // Only WPF builders accept a decorator; other builders are returned unchanged.
            if(result is IWpfMemberUIBuilder wpfBuilder)
                wpfBuilder.Decorator = new DefaultWpfMemberUIDecorator();
            return result;
        }
    }
}
