// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System.Collections.Generic;

namespace Melmedex.Core.DataSpecs
{
    public partial class DataSpec
    {
        private readonly Dictionary<string, DataSpec> members = new Dictionary<string, DataSpec>();

        /// <summary>A copy of the spec of the named member.</summary>
        public virtual DataSpec GetMember(string name) { return (DataSpec)members[name].MemberwiseClone(); }

        public void SetMemberSpec(string name, DataSpec spec) { members[name] = spec; }
    }
}
