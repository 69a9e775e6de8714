// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System.Collections.Generic;
using System.Linq;

namespace Melmedex.Core.DataSpecs
{
    /// <summary>The spec of a structure: the specs of its members.</summary>
    public partial class StructSpec : DataSpec
    {
        protected StructSpec() { }

        /// <summary>The specs of the members: those added to a type made at run time (a DataEntitySpec's), then those set on it.</summary>
        public IDictionary<string, DataSpec> GetMembers()
        {
            var entity = this as Melmedex.Core.DataModel.DataEntitySpec;
            if (entity == null) return MemberSpecs;
            return entity.Members.Concat(MemberSpecs.Where(member => !entity.Members.ContainsKey(member.Key))).ToDictionary(member => member.Key, member => member.Value);
        }
    }
}
