// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System.Collections.Generic;

namespace Melmedex.Core.DataSpecs
{
    public partial class DataSpec
    {
        private static readonly Dictionary<string, DataSpec> types = new Dictionary<string, DataSpec>();
        private readonly Dictionary<string, DataSpec> members = new Dictionary<string, DataSpec>();

        /// <summary>The spec of an entity type, one per type for the session.</summary>
        public static DataSpec OfType(string type)
        {
            lock (types)
            {
                DataSpec spec;
                if (!types.TryGetValue(type, out spec)) types[type] = spec = new DataSpec(type);
                return spec;
            }
        }

        /// <summary>The spec of a member of the type (its usage, exposure, label).</summary>
        public virtual DataSpec GetMember(string name)
        {
            lock (members)
            {
                DataSpec spec;
                if (!members.TryGetValue(name, out spec)) members[name] = spec = new DataSpec(name);
                return spec;
            }
        }
    }
}
