/*
 * Builds list items for a language enum. Three interchangeable factories share one signature with
 * ref state, index and indexes, so a caller can pick one per member. Each keys the item by the
 * value's string form and resets state to 0. They differ only in where the caption comes from.
 * None of them touches index or indexes.
 */
using Aquasoft.Core.ComponentModel;
using Aquasoft.Core.ComponentModel.Resources;
using Aquasoft.Core.UI.Metadata;
using Aquasoft.Core.UI.Metadata.ListItemsLoading;
using System;

namespace Daltetec.ElRecept.Business.Signer.Model.ItemsLoaders
{
	/// <summary>
	/// Provides collection of language items
	/// </summary>
	public partial class LanguageListItemsLoader : EnumItemsLoader
	{
		/// <summary>
		/// The runtime runs this once, before the type is first used.
		/// </summary>
		static LanguageListItemsLoader() => EventDataTwoLetterISOLanguageName();

		/// <summary>
		/// Every member gets the enum-level caption, not its own.
		/// </summary>
		private static ListItem CreateCaptionItem(ref int state, ref int index, ref int[] indexes, EnumUIMetadata enumMetadata, object value, Type enumType, MemberUIMetadata memberMetadata) {
			ListItem item = new ListItem(value.ToString(), enumMetadata.Caption);
			state = 0;
			return item;
		}

		/// <summary>
		/// The enum caption is chosen by the member's ResourceMode.
		/// </summary>
		private static ListItem CreateResourceCaptionItem(ref int state, ref int index, ref int[] indexes, EnumUIMetadata enumMetadata, object value, Type enumType, MemberUIMetadata memberMetadata) {
			ListItem item = new ListItem(value.ToString(), enumMetadata.GetCaption(memberMetadata.ResourceMode));
			state = 0;
			return item;
		}

		/// <summary>
		/// With "G", a flags value 3 with members A=1 and B=2 gives "A, B".
		/// </summary>
		private static ListItem CreateFormattedItem(ref int state, ref int index, ref int[] indexes, EnumUIMetadata enumMetadata, object value, Type enumType, MemberUIMetadata memberMetadata) {
			ListItem item = new ListItem(value.ToString(), Enum.Format(enumType, value, "G"));
			state = 0;
			return item;
		}
	} // LanguageListItemsLoader
} // Daltetec.ElRecept.Business.Signer.Model.ItemsLoaders
