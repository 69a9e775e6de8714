// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System.Collections.Generic;
using Melmedex.Core.DataSpecs;

namespace Melmedex.Core.DataModel
{
    /// <summary>The properties of a dynamic data object, by name.</summary>
    public partial class DataEntitySpec
    {
        public DataEntitySpec()
        {
            Members = new Dictionary<string, DataSpec>();
        }

        public Dictionary<string, DataSpec> Members { get; private set; }

        public void AddMember(string name, DataSpec spec)
        {
            Members[name] = spec;
        }
    }
}
