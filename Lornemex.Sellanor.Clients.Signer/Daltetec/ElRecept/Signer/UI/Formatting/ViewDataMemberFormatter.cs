/*
 * Formats a view-data value for display: null stays null, a composite format string set on the
 * item takes precedence, a date item holding a DateTime becomes a short date in the current
 * culture, and anything else goes to DefaultFormatter.
 */
using System;
using Aquasoft.Core.Assertion.Attributes;
using Aquasoft.Core.UI.Metadata.Formatting;
using Daltetec.ElRecept.Business.Signer.Model;

namespace Daltetec.ElRecept.Signer.UI.Formatting
{
    public class ViewDataMemberFormatter : DefaultFormatter
    {
        private readonly ViewDataItem viewDataItem;

        [Assert()]
        public ViewDataMemberFormatter(ViewDataItem viewDataItem)
        {
            this.viewDataItem = viewDataItem;
        }

        public override string Format(string format, object arg, IFormatProvider formatProvider)
        {
            if (arg == null)
                return null;

            // For example, Format "{0:N2}" with arg 3.5 gives "3.50" in an English culture.
            if (viewDataItem.Format != null)
                return string.Format(viewDataItem.Format, arg);

            if (viewDataItem.Type == ViewDataValueType.Date && arg is DateTime)
                return ((DateTime)arg).ToShortDateString();

            return base.Format(format, arg, formatProvider);
        }
    }
}
