/*
 * Runs a one-time static initializer for this partial language formatter, derived from
 * EnumFormatter.
 */
using Aquasoft.Core.UI.Metadata;
using Aquasoft.Core.UI.Metadata.Formatting;

namespace Daltetec.ElRecept.Business.Signer.Model.Formatters
{
	/// <summary>
	/// Formats language values
	/// </summary>
	public partial class LanguageMemberFormatter : EnumFormatter
   {
		/// <summary>
		/// The runtime calls this once, before first instance creation or static member access.
		/// </summary>
		static LanguageMemberFormatter() => IncrementMemberHolder();
	} // LanguageMemberFormatter
} // Daltetec.ElRecept.Business.Signer.Model.Formatters
