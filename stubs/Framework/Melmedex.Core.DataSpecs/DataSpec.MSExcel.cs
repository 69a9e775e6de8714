// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System.Collections.Generic;

namespace Melmedex.Core.DataSpecs
{
    public partial class DataSpec
    {

        public void SetMemberSpec(string name, DataSpec spec) { members[name] = spec; }
    }
}
