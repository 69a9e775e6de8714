// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System.Collections.Generic;

namespace Melmedex.Core.DataSpecs
{
    public partial class StructSpec
    {
        /// <summary>The names of the structure's members.</summary>
        public virtual IEnumerable<string> GetMemberNames() { return MemberSpecs.Keys; }
    }
}
