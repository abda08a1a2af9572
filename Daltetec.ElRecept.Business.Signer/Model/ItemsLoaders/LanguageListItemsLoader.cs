/*
 * Builds list items for a language enum, each keyed by the value's ToString text and labelled by
 * its enum name, the enum metadata caption, or a caption picked by the member's resource mode.
 */
using System;
using Aquasoft.Core.UI.Metadata;
using Aquasoft.Core.UI.Metadata.ListItemsLoading;

namespace Daltetec.ElRecept.Business.Signer.Model.ItemsLoaders
{
    public partial class LanguageListItemsLoader : EnumItemsLoader
    {
        private static ListItem CreateFormattedItem(object value, Type enumType)
        {
            // The "G" format yields the member name, or the number when no member matches.
            return new ListItem(value.ToString(), Enum.Format(enumType, value, "G"));
        }

        private static ListItem CreateCaptionItem(object value, EnumUIMetadata enumMetadata)
        {
            return new ListItem(value.ToString(), enumMetadata.Caption);
        }

        private static ListItem CreateResourceCaptionItem(object value, EnumUIMetadata enumMetadata, MemberUIMetadata memberMetadata)
        {
            // The member's resource mode selects which caption the enum metadata returns.
            return new ListItem(value.ToString(), enumMetadata.GetCaption(memberMetadata.ResourceMode));
        }
    }
}
