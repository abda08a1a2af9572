/*
 * Marks required fields in the WPF UI only on their labels, by appending a localized
 * required-field note; value controls keep their normal look.
 */
using System.Windows.Controls;
using Aquasoft.Core.UI.UIBuilding.Wpf;

namespace Lornemex.Sellanor.Clients.Signer.UI.UIBuilding
{
    public class DefaultWpfMemberUIDecorator : IWpfMemberUIDecorator
    {
        public void ApplyRequiredLookForValueControl(object control, bool isRequired)
        {
        }

        public void ApplyRequiredLookForLabelControl(object control, bool isRequired)
        {
            var textBlock = control as TextBlock;
            // Controls that are not TextBlocks are ignored, and each call appends the note again,
            // so calling it twice on one label doubles the text.
            if(textBlock != null && isRequired)
                textBlock.Text = textBlock.Text + " (" + Daltetec.ElRecept.Business.Signer.Resources.Common.UI_REQUIRED_FIELD + ")";
        }
    }
}
