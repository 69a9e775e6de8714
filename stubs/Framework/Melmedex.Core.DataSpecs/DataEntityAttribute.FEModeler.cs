// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System;

namespace Melmedex.Core.DataSpecs
{
    public partial class DataEntityAttribute
    {
        public bool IsPersistent { get; set; } = true;
        public Type MemberApplicabilityHandler { get; set; }
    }
}
