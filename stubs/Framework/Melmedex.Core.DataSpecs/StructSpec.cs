// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System.Collections.Generic;

namespace Melmedex.Core.DataSpecs
{
    /// <summary>The spec of a structure: the specs of its members.</summary>
    public partial class StructSpec : DataSpec
    {
        protected StructSpec() { }

        public IDictionary<string, DataSpec> GetMembers() { return MemberSpecs; }
    }
}
