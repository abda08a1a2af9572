/*
 * Member UI metadata for the signer's views that always reports the member type as string,
 * whatever the real member is.
 */
using System;
using Aquasoft.Core.UI.Metadata;
using Aquasoft.Core.UI.Metadata.Formatting;

namespace Daltetec.ElRecept.Signer.UI
{
    public class SignerMemberUIMetadata : MemberUIMetadata
    {
        public SignerMemberUIMetadata(EntityUIMetadata entityMetadata, string memberName)
            : base(entityMetadata, memberName)
        { }

        /// <summary>
        /// Passes null and zeros for the base arguments this overload does not take, then sets
        /// Colspan after the base constructor.
        /// </summary>
        public SignerMemberUIMetadata(EntityUIMetadata entityMetadata, string memberName, string caption, int colspan, IMemberFormatter formatter)
            : base(entityMetadata, memberName, caption, null, 0, 0, formatter)
        {
            Colspan = colspan;
        }

        public SignerMemberUIMetadata(MemberUIMetadata source) : base(source)
        { }

        protected override Type GetMemberType()
        {
            return typeof(string);
        }
    }
}
