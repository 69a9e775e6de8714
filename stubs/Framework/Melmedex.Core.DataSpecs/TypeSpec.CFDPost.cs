// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System.Collections.Generic;
using System.Linq;

namespace Melmedex.Core.DataSpecs
{
    public partial class TypeSpec
    {
        /// <summary>The names of the [Spec] members of the class (of the specs set on a type made at run time), then those of
        /// the dynamic members.</summary>
        public override IEnumerable<string> GetMemberNames()
        {
            IEnumerable<string> names = SystemType == null ? base.GetMemberNames() : GetSpecMembers(SystemType).Select(m => m.Name);
            return DynamicMembers == null ? names.ToList() : names.Concat(DynamicMembers.Keys).Distinct().ToList();
        }
    }
}
